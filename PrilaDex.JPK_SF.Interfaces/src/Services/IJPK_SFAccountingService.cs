/*
 * Lists financial years and, for a given financial year id, the available BilansSchema and
 * RZiSSchema entries.
 */
using PrilaDex.JPK_SF.Interfaces.DTO;
using System.Collections.Generic;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IJPK_SFAccountingService
    {
        IEnumerable<FinancialYear> GetFinancialYears();

        IEnumerable<BilansSchema> GetBilansSchemas(int FinancialYearId);

        IEnumerable<RZiSSchema> GetRZiSSchemas(int FinancialYearId);
    }
}
