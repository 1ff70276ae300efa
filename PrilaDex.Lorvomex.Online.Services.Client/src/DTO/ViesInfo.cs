/*
 * Receive the VIES check replies in NetworkHelper: CheckVies reads the basic fields into ViesInfo,
 * while CheckViesDetail reads ViesInfolDetail, which adds company type and split address parts.
 */
namespace PrilaDex.Lorvomex.Online.Services.Client.DTO
{
    public class ViesInfo
    {
        public string CountryCode { get; set; }
        public string VatNumber { get; set; }
        public bool Valid { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class ViesInfolDetail : ViesInfo
    {
        public string CompanyType { get; set; }
        public string Postcode { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
    }
}
