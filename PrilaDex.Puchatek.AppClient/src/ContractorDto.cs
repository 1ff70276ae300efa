/*
 * Flat transfer record for one contractor, keyed by NIP, with registration details and blacklist
 * flags for each direction.
 */
namespace PrilaDex.Puchatek.AppClient
{
    public class ContractorDto
    {
        public string NIP { get; set; }

        public string RegisteredAtUuid { get; set; }

        public string RegisteredAtName { get; set; }

        public bool RegisteredIsConfirmed { get; set; }

        public bool BlacklistedByMe { get; set; }

        public bool BlacklistedByHim { get; set; }
    }
}
