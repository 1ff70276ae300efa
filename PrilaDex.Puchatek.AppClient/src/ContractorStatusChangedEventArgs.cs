/*
 * Event data naming, by GUID, the contractor whose status changed; the ID is fixed at construction
 * and read-only afterwards.
 */
using PrilaDex.Puchatek.Core;
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class ContractorStatusChangedEventArgs : EventArgs
    {
        private readonly Guid contractorID;

        public ContractorStatusChangedEventArgs(Guid contractorID)
        {
            this.contractorID = contractorID;
        }

        /// <summary>
        /// Gets the ID of the contractor.
        /// </summary>
        public Guid ContractorID
        {
            get { return contractorID; }
        }
    }
}
