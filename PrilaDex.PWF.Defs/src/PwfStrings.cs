/*
 * Supplies fixed Polish interface texts for logging in, logging out, testing the connection and
 * removing a company; RemoveCompany contains a {0} format item for string.Format.
 */
namespace PrilaDex.PWF.Defs
{
    public class PwfStrings
    {
        public static string TestConnectionLogin => "Jesteś zalogowany do Connect jako użytkownik";

        public static string TestConnectionLogout => "Nie zalogowany do Connect";

        public static string LogoutButton => "Wyloguj z Connect";

        public static string LoginButton => "Zaloguj do Connect";

        public static string TestConnection => "Test połączenia";

        public static string RemoveCompany => "Usunięcie firmy {0} z Connect";

        public static string RemoveCompanyQuestion => "Usunięcie firmy na Connect jest operacją nieodwracalną, czy chcesz kontynuować?";
    }
}
