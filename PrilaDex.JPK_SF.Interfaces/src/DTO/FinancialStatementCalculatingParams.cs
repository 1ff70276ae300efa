/*
 * Carries the inputs for calculating a named financial statement: financial year, period range,
 * buffer flag and whether amounts are in thousands.
 */
using System;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class FinancialStatementCalculatingParams
    {
        public string FinancialStatementName { get; set; }
        public int FinancialYearId { get; set; }
        public DateTime PeriodFrom { get; set; }
        public DateTime PeriodTo { get; set; }
        public bool WithBuffer { get; set; }
        public bool InThousands { get; set; }
    }
}
