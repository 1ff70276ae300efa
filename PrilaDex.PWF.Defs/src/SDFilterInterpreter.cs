/*
 * Turns an SDFileRecordFilter into a list of predicates and tests files against them.
 * BuildPredicat must be called before testing, and again if the set of filled criteria changes;
 * until then the list is empty and every non-null file passes. A file passes only when all
 * predicates hold, so the conditions combine with AND, and criteria left unset add no condition.
 */
using System.Collections.Generic;
using PrilaDex.SDrive.Defs;
using System;

namespace PrilaDex.PWF.Defs
{
    public class SDFilterInterpreter
    {
        /// <summary>
        /// Never null after construction.
        /// </summary>
        private SDFileRecordFilter filter;

        /// <summary>
        /// Filled only by BuildPredicat; an empty list accepts every file.
        /// </summary>
        private List<Func<IFile, bool>> predicats = new List<Func<IFile, bool>>();

        public SDFilterInterpreter(SDFileRecordFilter filter)
        {
            this.filter = filter == null ? new SDFileRecordFilter() : filter;
        }

        public void BuildPredicat()
        {
            // Clearing first lets BuildPredicat run again without stacking old conditions on new
            // ones.
            predicats.Clear();

            // For numeric criteria, zero means any value. Otherwise the file's value is converted
            // to int and compared exactly. The lambdas read the filter's values when a file is
            // tested, not when the predicate is built.
            if (filter.CommonDocumentKind != 0)
            {
                predicats.Add((f) => filter.CommonDocumentKind == Convert.ToInt32((f).DocumentKind));
            }

            if (filter.CommonState != 0)
            {
                predicats.Add(f => (filter.CommonState == Convert.ToInt32(f.State)));
            }

            if (filter.CommonInternalState != 0)
            {
                predicats.Add(f => (filter.CommonInternalState == Convert.ToInt32(f.InternalState)));
            }

            // Text criteria use ordinal, case-sensitive equality, so "abc" does not match "ABC".
            // Null or empty criteria are skipped.
            if (!String.IsNullOrEmpty(filter.CommonDocumentNumber))
            {
                predicats.Add(f => (String.CompareOrdinal(filter.CommonDocumentNumber, f.DocumentNumber) == 0));
            }

            if (!String.IsNullOrEmpty(filter.CommonContractorNIP))
            {
                predicats.Add(f => (String.CompareOrdinal(filter.CommonContractorNIP, f.ContractorNIP) == 0));
            }

            if (!String.IsNullOrEmpty(filter.CommonContractorName))
            {
                predicats.Add(f => (String.CompareOrdinal(filter.CommonContractorName, f.ContractorName) == 0));
            }

            if (!string.IsNullOrEmpty(filter.CommonEvidenceNumberExternal))
            {
                predicats.Add(f => (String.CompareOrdinal(filter.CommonEvidenceNumberExternal, f.EvidenceNumberExternal) == 0));
            }

            // Only the date parts are compared, and both bounds are inclusive: a file dated 23:59
            // on the upper-bound day still passes. The bounds are copied into locals, so later
            // changes to RecordFrom or RecordTo are not seen until the next rebuild.
            DateTime fDocFrom = filter.RecordFrom.DocumentDate.Date;
            DateTime fDocTo = filter.RecordTo.DocumentDate.Date;

            // A lower bound of MinValue or an upper bound of MaxValue's date means no limit on
            // that side, so no predicate is added.
            if (fDocFrom > DateTime.MinValue)
            {
                predicats.Add(f => (f.DocumentDate.Date >= fDocFrom));
            }

            if (fDocTo < DateTime.MaxValue.Date)
            {
                predicats.Add(f => (f.DocumentDate.Date <= fDocTo));
            }
        }

        /// <summary>
        /// Returns false for a null file. Otherwise it stops at the first predicate that fails and
        /// returns true only if none fails.
        /// </summary>
        public bool DoesItComplayTheFilter(IFile file)
        {
            if (file == null)
            {
                return false;
            }

            foreach (Func<IFile, bool> predicat in predicats)
            {
                if (predicat(file) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Picks one criterion to use as a label, in this order: document number, contractor NIP,
        /// contractor name prefixed with Labels.SdContractorName, then external evidence number.
        /// Returns an empty string when none is set.
        /// </summary>
        public string MostValuableTagValue
        {
            get
            {
                if (filter == null)
                {
                    return String.Empty;
                }

                if (!String.IsNullOrEmpty(filter.CommonDocumentNumber))
                {
                    return filter.CommonDocumentNumber;
                }

                if (!String.IsNullOrEmpty(filter.CommonContractorNIP))
                {
                    return filter.CommonContractorNIP;
                }

                if (!String.IsNullOrEmpty(filter.CommonContractorName))
                {
                    return Labels.SdContractorName + filter.CommonContractorName;
                }

                if (!String.IsNullOrEmpty(filter.CommonEvidenceNumberExternal))
                {
                    return filter.CommonEvidenceNumberExternal;
                }

                return String.Empty;
            }
        }
    }
}
