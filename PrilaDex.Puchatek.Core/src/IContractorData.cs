/*
 * Contract for a contractor record. It holds name, address and contact fields, the NIP, REGON, KRS
 * and SageSerialNumber strings, and a list of Representative entries. Every member is read-write.
 */
using System.Collections.Generic;

namespace PrilaDex.Puchatek.Core
{
    public interface IContractorData
    {
        string City { get; set; }
        string FlatNo { get; set; }
        string Name { get; set; }
        string Phone { get; set; }
        string PostCode { get; set; }
        string SageSerialNumber { get; set; }
        string Street { get; set; }
        string StreetNo { get; set; }
        string NIP { get; set; }
        string Email { get; set; }
        string REGON { get; set; }
        string KRS { get; set; }
        List<Representative> Representatives { get; set; }
    }
}
