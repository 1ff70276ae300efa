/*
 * A company's registration and contact record, implementing IContractorData: address, phone,
 * registry identifiers, login email and password, promotion code, contact persons, approval flags
 * and representatives. The constructor creates an empty PersonList, but Representatives stays null
 * until it is assigned.
 */
using System;
using System.Collections.Generic;
using PrilaDex.Puchatek.Core;

namespace PrilaDex.Puchatek.AppClient.Company
{
    public class CurrentData : IContractorData
    {
        public CurrentData()
        {
            this.PersonList = new List<PersonData>();
        }
        public string ContractorUUID { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string FlatNo { get; set; }
        public string Phone { get; set; }
        public string PostCode { get; set; }
        public string Street { get; set; }
        public string StreetNo { get; set; }
        public string SageSerialNumber { get; set; }
        public string SageSerialNumberHash { get; set; }
        public string NIP { get; set; }
        public string REGON { get; set; }
        public string KRS { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string PromotionCode { get; set; }
        public List<PersonData> PersonList { get; set; }
        /// <summary>
        /// Nullable, so it can hold "no answer" as well as yes or no, while ContactApproval is a
        /// plain bool that defaults to false.
        /// </summary>
        public bool? DataProcessingApproval { get; set; }
        public bool ContactApproval { get; set; }
        public bool FullAccount { get; set; }
        public Boolean? DocToken { get; set; }

        public List<Representative> Representatives { get; set; }
    }
}
