/*
 * Calculates the full balance sheet or profit and loss account, each as an array of values, from
 * one parameter set.
 */
using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IFinancialStatementService
    {
        FinancialStatementValue[] CalculateBalanceSheet(FinancialStatementCalculatingParams calculatingParams);
        FinancialStatementValue[] CalculateProfitAndLossAccount(FinancialStatementCalculatingParams calculatingParams);
    }
}
