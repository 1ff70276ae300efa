using PrilaDex.Company.Interfaces.DTO;

namespace PrilaDex.Company.Interfaces.Services
{
    /// <summary>
    /// The company card of the accounting program, which hands it to the parts.
    /// </summary>
    public interface ICompanyDataService
    {
        /// <summary>
        /// Null when no company is open.
        /// </summary>
        CompanyData GetCompanyData();
    }
}
