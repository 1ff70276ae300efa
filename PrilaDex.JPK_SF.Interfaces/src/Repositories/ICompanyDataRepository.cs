using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK_SF.Interfaces.Repositories
{
    /// <summary>
    /// Repozytorium dostepu do danych o firmie
    /// </summary>
    public interface ICompanyDataRepository
    {
        CompanyData GetCompanyData();
        /// <summary>
        /// Drops cached company data so the next GetCompanyData reads it afresh.
        /// </summary>
        void Clear();
    }
}
