/*
 * Postal address with one string per part, plus a copy constructor that duplicates every field
 * from another address.
 */
namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class Address
    {
        public string Country { get; set; }  // kod kraju (opcjonalny wg schematu)
        public string Province { get; set; } // województwo
        public string District { get; set; } // powiat
        public string Commune { get; set; }  // gmina
        public string Street { get; set; }   // ulica (opcjonalna wg schematu)
        public string HouseNo { get; set; }  // nr domu
        public string ApartmentNo { get; set; } // nr lokalu (opcjonalny wg schematu)
        public string Place { get; set; }   // miejscowość
        public string PostCode { get; set; } // kod pocztowy
        public string PostOffice { get; set; } // poczta

        /// <summary>
        /// Leaves every part null.
        /// </summary>
        public Address() { }

        /// <summary>
        /// A null source leaves every field null instead of throwing, giving an empty address;
        /// strings are immutable, so the copy shares no mutable state with the source.
        /// </summary>
        public Address(Address source)
        {
            if (source == null)
                return;

            this.Country = source.Country;
            this.Province = source.Province;
            this.District = source.District;
            this.Commune = source.Commune;
            this.Street = source.Street;
            this.HouseNo = source.HouseNo;
            this.ApartmentNo = source.ApartmentNo;
            this.Place = source.Place;
            this.PostCode = source.PostCode;
            this.PostOffice = source.PostOffice;
        }
    }
}
