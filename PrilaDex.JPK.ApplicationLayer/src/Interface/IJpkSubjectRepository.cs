/*
 * Supplies JpkSubjectData through a single parameterless getter.
 */
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.JPK.ApplicationLayer.Interface
{
    public interface IJpkSubjectRepository
    {
        JpkSubjectData GetJpkSubjectData();
    }
}
