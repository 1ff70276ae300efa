/*
 * Input record describing a contractor: identification, contact data, an optional UUID, an
 * individual-person flag and address fields.
 */
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class ContractorRequest
    {
        public string NIP { get; set; }

        public string FriendlyName { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Nullable, so a request may leave the UUID out.
        /// </summary>
        public Guid? UUID { get; set; }

        public bool Individual { get; set; }

        #region Adres
        public string PostCode { get; set; }

        public string City { get; set; }

        public string Street { get; set; }

        public string StreetNo { get; set; }

        public string FlatNo { get; set; }
        #endregion
    }
}
