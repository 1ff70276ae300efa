using System;
using System.Collections.Generic;
using PrilaDex.EDK.Activation;

namespace PrilaDexHost
{
    /// <summary>
    /// The e-declarations licence as the accounting program runs it: the check before signing and
    /// sending, and the licence dialogs of its menu.
    /// </summary>
    static class LicenceVerbs
    {
        static readonly Dictionary<string, Action<LocalSecur>> Dialogs = new Dictionary<string, Action<LocalSecur>>
        {
            ["status"] = s => s.ShowStatus(),
            ["activate"] = s => s.ShowActivate(),
            ["change"] = s => s.ShowLicenceChange(),
            ["data"] = s => s.ShowChangeData(),
            ["problem"] = s => s.SendProblem(),
            ["report"] = s => s.ShowReportProblem(),
            ["card"] = s => s.Karta(),
        };

        [Verb("licence", "check|status|activate|change|data|problem|report|card")]
        static int Licence(string[] args)
        {
            string what = args.Length > 0 ? args[0] : "";
            if (what == "check")
            {
                var result = eDeklaracjeActivation.Initialize();
                Console.WriteLine("licence check: " + result);
                return result.Success ? 0 : 1;
            }
            if (!Dialogs.TryGetValue(what, out var dialog))
            {
                Console.Error.WriteLine("usage: licence check|" + string.Join("|", Dialogs.Keys));
                return 2;
            }
            // The menu works on a secur object of its own, set up as the check sets it up, so that the
            // dialogs (activation among them) are at hand also when the check was refused.
            var secure = new EDKSecurObject();
            Console.WriteLine("licence check: " + secure.Initialize());
            try
            {
                dialog(secure);
                Console.WriteLine("licence " + what + ": done");
                return 0;
            }
            catch (SecurException e)
            {
                Console.WriteLine("licence " + what + ": refused by the licence component (error " + e.Error + "): " + e.Message);
                return 1;
            }
        }
    }
}
