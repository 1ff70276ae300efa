/*
 * Holds a named accounting period copied from a financial year, with content equality over name,
 * year id and bound dates; == and != route through Equals.
 */
using System;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class AccountingPeriod
    {
        public AccountingPeriod()
        {
        }

        public AccountingPeriod(FinancialYear fy)
        {
            this.Name = fy.Name;
            this.StartDate = fy.StartDate;
            this.EndDate = fy.EndDate;
            this.FinancialYearId = fy.Id;
        }

        public string Name { get; set; }
        public int FinancialYearId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Name goes through String.Compare, so two null names match; dates compare by .Date only,
        /// so bounds that differ just in time of day still count as equal. Any argument that is not
        /// an AccountingPeriod, including null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            AccountingPeriod ap = obj as AccountingPeriod;
            if (ap != null)
            {
                if (String.Compare(Name, ap.Name) != 0) return false;
                if (FinancialYearId != ap.FinancialYearId) return false;
                if (StartDate.Date != ap.StartDate.Date) return false;
                if (EndDate.Date != ap.EndDate.Date) return false;

                return true;
            }

            return false;
        }

        public static bool operator ==(AccountingPeriod p1, AccountingPeriod p2)
        {
            // The object casts keep the null checks from re-entering this operator; two nulls
            // compare equal, and a null against a value does not.
            if ((object)p1 != null) return p1.Equals(p2);
            return (object)p2 == null || p2.Equals(p1);
        }

        public static bool operator !=(AccountingPeriod p1, AccountingPeriod p2)
        {
            return !(p1 == p2);
        }
    }
}
