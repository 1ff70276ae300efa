/*
 * Exposes only a read-only default path for this repository.
 */
namespace PrilaDex.JPK_SF.Interfaces.Repositories
{
    public interface IJPK_SFFilesRepository
    {
        string DefaultPath { get; }
    }
}
