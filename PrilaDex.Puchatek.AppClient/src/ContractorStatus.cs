/*
 * Internal summary of one contractor: identity, display name, optional UUID and contract validity.
 */
using System;

namespace PrilaDex.Puchatek.AppClient
{
    class ContractorStatus
    {
        public string NIP { get; set; }
        public string FriendlyName { get; set; }

        public Guid? UUID { get; set; }
        public bool HasValidContract { get; set; }
    }
}
