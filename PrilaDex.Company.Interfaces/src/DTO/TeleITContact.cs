namespace PrilaDex.Company.Interfaces.DTO
{
    /// <summary>
    /// Telephone and e-mail of the company's contact.
    /// </summary>
    public class TeleITContact
    {
        public string Telephone1 { get; set; }

        public string Email { get; set; }
    }
}
