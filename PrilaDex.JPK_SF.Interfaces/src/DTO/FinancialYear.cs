/*
 * Plain data carrier for a financial year: an id, a name, and start and end dates.
 */
using System;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class FinancialYear
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
