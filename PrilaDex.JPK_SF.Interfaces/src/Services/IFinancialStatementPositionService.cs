/*
 * Returns single balance sheet or profit and loss values by position number for given calculation
 * parameters, and clears all stored values.
 */
using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IFinancialStatementPositionService
    {
        FinancialStatementValue GetBalanceSheetValue(string positionNumber, FinancialStatementCalculatingParams calculatingParams);
        FinancialStatementValue GetProfitAndLossValue(string positionNumber, FinancialStatementCalculatingParams calculatingParams);
        void ClearAllValues();
    }
}
