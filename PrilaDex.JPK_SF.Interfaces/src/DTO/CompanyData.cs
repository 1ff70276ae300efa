/*
 * Company identity fields with an address, plus a copying constructor.
 */
namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class CompanyData
    {
        public string Name { get; set; }
        public string ShortName { get; set; } // opcjonalne
        public string Nip { get; set; }
        public string Krs { get; set; }
        public Address Address { get; set; }

        public CompanyData() { }

        /// <summary>
        /// A null source leaves all fields null; the address is rebuilt through its own copy
        /// constructor, so a null source address yields an empty Address, not null.
        /// </summary>
        public CompanyData(CompanyData source)
        {
            if (source == null)
                return;

            Name = source.Name;
            ShortName = source.ShortName;
            Nip = source.Nip;
            Krs = source.Krs;
            Address = new Address(source.Address);
        }
    }
}
