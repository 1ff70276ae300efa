/*
 * Public user model: email, privilege flags and activation state.
 */
namespace PrilaDex.Puchatek.AppClient
{
    public class User
    {
        public string Email { get; set; }
        public UserPrivilege Privileges { get; set; }
        public bool IsActivated { get; set; }
    }
}
