using System;
using System.Collections.Generic;
using System.Linq;
using PrilaDex.Lorvomex.Online.Services.Client.Controls;
using PrilaDex.Lorvomex.Online.Services.Client.DTO;
using PrilaDex.Lorvomex.Online.Services.Client.Helpers;

namespace PrilaDexHost
{
    /// <summary>
    /// The online services (022) as the accounting program uses them: its messages (the new ones in the banner window,
    /// all of them in the archive) and the checks of a contractor's VAT status and EU VAT number, each asked with the
    /// program's UserInfo at NetworkHelper.SosUrl (App.config points it at the stand-in).
    /// </summary>
    static class OnlineServicesVerbs
    {
        /// <summary>Who asks: this user on this machine, under the hash that the message window reports displays with,
        /// and the program's version. No licence key: the licence check refuses here.</summary>
        static UserInfo User()
        {
            return new UserInfo(Helper.GetHash(), "", typeof(OnlineServicesVerbs).Assembly.GetName().Version.ToString());
        }

        static int Show(List<CommunicationToShow> messages, Func<System.Windows.Forms.Form> window)
        {
            if (messages == null)
            {
                Console.Error.WriteLine("no answer from the online services at " + NetworkHelper.SosUrl);
                return 1;
            }
            foreach (var message in messages)
                Console.WriteLine($"{message.CommunicationId}\t{message.StartDate:yyyy-MM-dd}\t{message.Subject}");
            Console.WriteLine($"{messages.Count} message(s)");
            if (messages.Count > 0)
                using (var form = window()) form.ShowDialog();
            return 0;
        }

        [Verb("messages-new")]
        static int MessagesNew(string[] args)
        {
            var messages = NetworkHelper.DownloadNewCommunications(User());
            return Show(messages, () => new InProductBrandingForm(messages));
        }

        [Verb("messages-history")]
        static int MessagesHistory(string[] args)
        {
            var messages = NetworkHelper.DownloadAllCommunications(User());
            return Show(messages, () => new MessagesHistoryForm(messages));
        }

        [Verb("vat-check", "NIP")]
        static int VatCheck(string[] args)
        {
            string nip = args.Length == 1 ? Helper.TrimDash(args[0]) : "";
            if (Helper.HasPrefixPL(nip)) nip = Helper.GetVatNumber(nip);
            if (!Helper.IsValidNip(nip))
            {
                Console.Error.WriteLine("vat-check: a NIP has ten digits");
                return 2;
            }
            Console.WriteLine($"{nip}: {NetworkHelper.CheckNip(nip, User())}");
            return 0;
        }

        [Verb("vies-check", "CC NUMBER [--detail]")]
        static int ViesCheck(string[] args)
        {
            bool detail = args.Contains("--detail");
            args = args.Where(a => a != "--detail").ToArray();
            string country = args.Length == 2 ? args[0].ToUpperInvariant() : "", number = args.Length == 2 ? Helper.TrimDash(args[1]).ToUpperInvariant() : "";
            if (!Helper.IsValidVies(country + number))
            {
                Console.Error.WriteLine("vies-check: not an EU VAT number (country code, then the number)");
                return 2;
            }
            ViesInfo vies = detail ? NetworkHelper.CheckViesDetail(country, number, User()) : NetworkHelper.CheckVies(country, number, User());
            Console.WriteLine($"{vies.CountryCode}{vies.VatNumber}: {(vies.Valid ? "valid" : "not valid")}");
            if (vies.Valid) Console.WriteLine($"{vies.Name}\n{vies.Address}");
            if (vies.Valid && vies is ViesInfolDetail more) Console.WriteLine($"{more.CompanyType}\n{more.Street}\n{more.Postcode} {more.City}");
            return 0;
        }
    }
}
