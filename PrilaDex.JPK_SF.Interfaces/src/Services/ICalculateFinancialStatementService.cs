/*
 * Calculates one financial statement type from given parameters, keeps those parameters and a
 * calculated flag, returns values by position number, and can clear the result.
 */
using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface ICalculateFinancialStatementService
    {
        string FinancialStatementType { get; }
        FinancialStatementCalculatingParams CalculatingParams { get; }
        bool IsCalculated { get; }
        void Calculate(FinancialStatementCalculatingParams calculatingParams);
        FinancialStatementValue GetValue(string positionNumber);
        void Clear();
    }
}
