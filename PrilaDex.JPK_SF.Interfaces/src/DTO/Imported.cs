/*
 * Variants of company data and statement values that implement ImportedObject, each adding an
 * Imported flag and a details list that is created per instance and exposed through a getter only.
 */
using System.Collections.Generic;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class ImportedCompanyData : CompanyData, ImportedObject
    {
        readonly List<string> details = new List<string>();

        public bool Imported { get; set; }
        public IList<string> Details { get { return details; } }
    }

    public class ImportedFinancialStatementValue : FinancialStatementValue, ImportedObject
    {
        readonly List<string> details = new List<string>();

        public bool Imported { get; set; }
        public IList<string> Details { get { return details; } }
    }
}
