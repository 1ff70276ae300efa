/*
 * A group a login belongs to, with a long id and a name.
 */
namespace PrilaDex.Puchatek.AppClient.Users
{
    public class LoginGroup
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
