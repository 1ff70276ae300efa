/*
 * Exposes only a read-only default path for this repository.
 */
namespace PrilaDex.JPK_SF.Interfaces.Repositories
{
    public interface IJPK_SFSchemaRepository
    {
        string DefaultPath { get; }
    }

}
