using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.JPK.ApplicationLayer.Interface
{
    /// <summary>
    /// The module's VAT declarations, which a JPK_V7 file may carry.
    /// </summary>
    public interface IDeclarationRepository
    {
        Declaration GetDeclaration(int id);
    }
}
