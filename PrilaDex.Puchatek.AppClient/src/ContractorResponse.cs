/*
 * Represents a contractor together with its contract and blacklist histories. On every read it
 * derives from them, against the local clock, whether a contract is in force, whether either side
 * has blocked the other, and whether interaction is allowed. Equality compares NIP, ID and that
 * derived interaction flag.
 */
using System;
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient
{
    public class ContractorResponse : IEquatable<ContractorResponse>
    {
        public ContractorResponse()
        {
            this.ContractPeriods = new List<Contract>();
            this.BlackListedByHimPeriods = new List<BlackListPeriod>();
            this.BlackListedByMePeriods = new List<BlackListPeriod>();
            // Defaults to a confirmed account, and the three period lists start empty, so with no
            // contract periods HasValidContract is false.
            this.IsConfirmedAccount = true;
        }

        public string NIP { get; set; }

        public Guid? ID { get; set; }

        public bool IsConfirmedAccount { get; set; }

        public bool Individual { get; set; }

        public string Email { get; set; }
        
        public string FriendlyName { get; set; }

        public bool HasValidContract
        {
            get
            {
                var now = DateTime.Now;
                // The start is compared at midnight of its day but the end at its exact time, so
                // ValidTo of 1 March 00:00 excludes the rest of that day; a null end leaves the
                // period open.
                var result = ContractPeriods.Find(c => now >= c.ValidFrom.Date &&
                                                    ((!c.ValidTo.HasValue) || (now <= c.ValidTo.Value)));
                return (result != null);
            }
        }

        public bool HasBlockedMe
        {
            get
            {
                var now = DateTime.Now;
                // Same window rule as for contracts, applied to periods in which the other side
                // blacklisted this account.
                var result = BlackListedByHimPeriods.Find(c => now >= c.FromDate.Date &&
                                                             (!c.ToDate.HasValue || now <= c.ToDate.Value));
                return (result != null);
            }
        }

        public bool HasBlockedHim
        {
            get
            {
                var now = DateTime.Now;
                var result = BlackListedByMePeriods.Find(c => now >= c.FromDate.Date &&
                                                            (!c.ToDate.HasValue || now <= c.ToDate.Value));
                return (result != null);
            }
        }

        public bool CanInteractWithContractor
        {
            get
            {
                return (this.HasValidContract && !this.HasBlockedMe && !this.HasBlockedHim);
            }
        }

        public List<Contract> ContractPeriods { get; set; }

        public List<BlackListPeriod> BlackListedByHimPeriods { get; set; }

        public List<BlackListPeriod> BlackListedByMePeriods { get; set; }

        #region IEquatable<ContractorResponse> Members
        public bool Equals(ContractorResponse other)
        {
            // A null other or a null NIP on this instance throws NullReferenceException; ID is a
            // nullable Guid, so two null IDs compare equal.
            if (this.NIP.Equals(other.NIP))
            {
                if (this.ID.Equals(other.ID))
                {
                    return this.CanInteractWithContractor.Equals(other.CanInteractWithContractor);
                }
            }
            return false;
        }
        #endregion
    }
}
