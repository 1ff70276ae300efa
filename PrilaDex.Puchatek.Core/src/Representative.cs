/*
 * Name and position entry listed in IContractorData.Representatives.
 */
namespace PrilaDex.Puchatek.Core
{
    public class Representative
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Position { get; set; }
    }
}
