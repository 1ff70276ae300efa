/*
 * A contact person: first name, last name and position.
 */
namespace PrilaDex.Puchatek.AppClient.Company
{
    public class PersonData
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Position { get; set; }
    }
}
