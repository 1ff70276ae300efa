/*
 * One statement position with current, previous and transformed previous amounts; ToString prints
 * the number and two amounts to two decimals with group separators, per current culture.
 */
namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class FinancialStatementValue
    {
        public string PositionNumber { get; set; }
        public string PositionDescription { get; set; } // dostępne tylko w RZiS
        public decimal CurrentValue { get; set; }
        public decimal PreviousValue { get; set; }

        public decimal TransformedPreviousValue { get; set; } // do celów bufora przejściowego

        public override string ToString()
        {
            return string.Format("{0}  Curr: {1:n2}  Prev: {2:n2}", PositionNumber, CurrentValue, PreviousValue);
        }
    }
}
