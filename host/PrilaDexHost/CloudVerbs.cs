/*
 * Console verbs for the cloud document service. Each method marked with Verb receives the
 * remaining command-line arguments by position, connects afresh through Connect, makes one or a
 * few calls and prints the outcome. It returns 0 on success, 1 on failure and 2 on bad usage. Done
 * turns an IOperationResult into that printed line and exit code. Uploads and downloads use the
 * service's asynchronous API and wait on a ManualResetEvent, so each verb stays blocking. A
 * missing positional argument surfaces as IndexOutOfRangeException, and a malformed UUID as
 * FormatException from Guid.Parse.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using PrilaDex.Puchatek.AppClient;
using PrilaDex.Puchatek.AppClient.Archives;
using PrilaDex.Puchatek.Core;

namespace PrilaDexHost
{
    /// <summary>
    /// The cloud document service (002 over 010) as the host program uses it: the client made by
    /// PuchatekService.Create with the configured endpoint and the host's configuration store, logged
    /// in with the configured account (CLOUD_LOGIN / CLOUD_PASSWORD choose another).
    /// </summary>
    static class CloudVerbs
    {
        static IPuchatekService Connect()
        {
            // Environment variables take precedence over appSettings. If neither gives a login, it
            // is null and the store file name becomes "cloud-.cfg".
            var login = Environment.GetEnvironmentVariable("CLOUD_LOGIN") ?? ConfigurationManager.AppSettings["cloudLogin"];
            // The password is hashed below into 64 lowercase hex characters. If no password is
            // found, Encoding.GetBytes throws ArgumentNullException.
            var password = Environment.GetEnvironmentVariable("CLOUD_PASSWORD") ?? ConfigurationManager.AppSettings["cloudPassword"];
            // Each login gets its own configuration store file.
            var service = PuchatekService.Create(ConfigurationManager.AppSettings["cloudApiUrl"], new CloudConfigStore("cloud-" + login + ".cfg"));
            // The service takes the SHA-2 of the password.
            using (var sha = SHA256.Create())
                service.SetAuthenticationCredentials(login, string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(password)).Select(b => b.ToString("x2"))));
            return service;
        }

        /// <summary>
        /// Prints the success text, or "code: message" on failure, and returns 0 or 1 to match.
        /// Callers pass null as the success text on failure paths because it is not printed then.
        /// </summary>
        static int Done(IOperationResult result, string success = "OK")
        {
            Console.WriteLine(result.Success ? success : result.ErrorCode + ": " + result.ErrorMessage);
            return result.Success ? 0 : 1;
        }

        /// <summary>
        /// Wraps a bare boolean in a result so the same output and exit codes apply. False prints a
        /// fixed FAILED line.
        /// </summary>
        static int Done(bool success) => Done(success ? DefaultOperationResult.SuccessResult : new DefaultOperationResult("FAILED", "the service refused the call"));

        /// <summary>
        /// The recipient falls back to the e-mail address when it has no friendly name. A rejection
        /// reason is appended only when there is one.
        /// </summary>
        static void Print(DocumentMetadata d) => Console.WriteLine($"{d.UUID}  {d.Name}  {d.Size} B  {d.Status}  from {d.SenderFriendlyName} ({d.SenderNIP}) to {d.RecipientFriendlyName ?? d.RecipientEmail}{(d.RejectionReason != null ? "  reason: " + d.RejectionReason : "")}");

        /// <summary>
        /// Prints OK with exit code 0 only when CheckConnection returns true.
        /// </summary>
        [Verb("cloud-check", "")]
        static int Check(string[] args) => Done(Connect().CheckConnection(true));

        [Verb("cloud-contractor", "NIP [NAME]")]
        static int Contractor(string[] args)
        {
            // Without a NAME argument, the NIP also serves as the friendly name.
            var result = Connect().CheckContractor(new ContractorRequest { NIP = args[0], FriendlyName = args.Length > 1 ? args[1] : args[0] });
            if (!result.Success) return Done(result);
            var c = result.Result;
            // A null ID prints as "(not registered)".
            Console.WriteLine($"{c.NIP}  {c.FriendlyName}  id {c.ID?.ToString() ?? "(not registered)"}  contract: {c.HasValidContract}  blocked by me: {c.HasBlockedHim}  blocked me: {c.HasBlockedMe}  can exchange documents: {c.CanInteractWithContractor}");
            return 0;
        }

        [Verb("cloud-contractors", "")]
        static int Contractors(string[] args)
        {
            var result = Connect().GetAllContractors(true, false);
            if (result.Success)
                foreach (var c in result.Result)
                    Console.WriteLine($"{c.NIP}  {c.RegisteredAtName ?? "(not registered)"}  {c.RegisteredAtUuid}  blacklisted by me: {c.BlacklistedByMe}  by him: {c.BlacklistedByHim}");
            // Done is still called on success, to print the count line and return 0.
            return Done(result, result.Success ? result.Result.Count + " contractor(s)" : null);
        }

        [Verb("cloud-blacklist", "add|remove|list [UUID]")]
        static int Blacklist(string[] args)
        {
            var service = Connect();
            // Any first argument other than add or remove lists the blacklist, so no argument
            // check is needed for list.
            if (args[0] == "add") return Done(service.AddToBlacklist(Guid.Parse(args[1])));
            if (args[0] == "remove") return Done(service.RemoveFromBlacklist(Guid.Parse(args[1])));
            var result = service.GetBlacklist();
            if (result.Success) result.Result.ForEach(b => Console.WriteLine(b.ContracteeUUID));
            return Done(result, result.Success ? result.Result.Count + " blocked" : null);
        }

        /// <summary>
        /// Every argument is sent as one invitation address.
        /// </summary>
        [Verb("cloud-invite", "EMAIL...")]
        static int Invite(string[] args) => Done(Connect().SendInvitations(args.ToList()));

        [Verb("cloud-send", "FILE NIP [NAME]")]
        static int Send(string[] args)
        {
            var service = Connect();
            // Checked first, so an unknown or blocked contractor fails before anything is
            // uploaded. ID.Value below throws InvalidOperationException if the service returns no
            // ID.
            var contractor = service.CheckContractor(new ContractorRequest { NIP = args[1], FriendlyName = args.Length > 2 ? args[2] : args[1] });
            if (!contractor.Success) return Done(contractor);
            if (!contractor.Result.CanInteractWithContractor)
            {
                Console.WriteLine(args[1] + " cannot receive documents (no contract, or blocked)");
                return 1;
            }
            // Written by the completion handler and read only after WaitOne returns, so the wait
            // is what guarantees it is set.
            AsyncCompletedEventArgs<DocumentMetadata> completed = null;
            var done = new ManualResetEvent(false);
            // The handlers are attached before the upload starts, so even a fast completion is
            // caught.
            service.UploadDocumentProgressChanged += (s, e) => Console.WriteLine("sent " + e.ProgressPercentage + "%");
            service.UploadDocumentAsyncCompleted += (s, e) => { completed = e; done.Set(); };
            using (var file = File.OpenRead(args[0]))
            {
                // The open stream is passed both as the content and as the user state.
                service.UploadDocumentAsync(contractor.Result.ID.Value, Path.GetFileName(args[0]), null, file, (int)file.Length, file);
                // WaitOne has no timeout. The verb blocks, and the file stays open, until the
                // completion event fires.
                done.WaitOne();
            }
            // Transport errors and cancellation arrive in the event args. The service's own
            // verdict is in completed.Result.
            if (completed.Error != null || completed.Cancelled)
            {
                Console.WriteLine("upload failed: " + (completed.Error?.Message ?? "cancelled"));
                return 1;
            }
            if (completed.Result.Success) Print(completed.Result.Result);
            return Done(completed.Result);
        }

        [Verb("cloud-documents", "[UUID]")]
        static int Documents(string[] args)
        {
            var service = Connect();
            // With a UUID the verb shows one document and its history. Without one it lists the
            // available documents.
            if (args.Length > 0)
            {
                var document = service.GetDocument(Guid.Parse(args[0]));
                if (!document.Success) return Done(document);
                Print(document.Result);
                document.Result.History.ForEach(h => Console.WriteLine($"  {h.CreatedOn:yyyy-MM-dd HH:mm:ss}  {h.EntryType}  {h.CreatedByType} {h.CreatedByLogin}"));
                return 0;
            }
            var result = service.GetAvailableDocuments(true);
            if (result.Success) result.Result.ForEach(Print);
            return Done(result, result.Success ? result.Result.Count + " document(s) waiting" : null);
        }

        [Verb("cloud-download", "UUID FILE")]
        static int Download(string[] args)
        {
            var service = Connect();
            var uuid = Guid.Parse(args[0]);
            AsyncCompletedEventArgs completed = null;
            var done = new ManualResetEvent(false);
            service.DownloadDocumentAsyncCompleted += (s, e) => { completed = e; done.Set(); };
            // File.Create creates or truncates the target first, so a failed download leaves an
            // empty or partial file behind.
            using (var file = File.Create(args[1]))
            {
                service.DownloadDocumentAsync(uuid, file, file);
                done.WaitOne();
            }
            if (completed.Error != null || completed.Cancelled)
            {
                Console.WriteLine("download failed: " + (completed.Error?.Message ?? "cancelled"));
                return 1;
            }
            if (!completed.Result.Success) return Done(completed.Result);
            Console.WriteLine($"{new FileInfo(args[1]).Length} B written to {args[1]}");
            // The download is confirmed only after the file has been fully written and closed. The
            // confirmation's result decides the exit code.
            return Done(service.ConfirmSuccessfulDocumentDownload(uuid), "confirmed");
        }

        [Verb("cloud-decide", "accept|reject|cancel|archive UUID [REASON]")]
        static int Decide(string[] args)
        {
            var service = Connect();
            // The UUID is parsed before the action is checked, so an unknown action with a bad
            // UUID throws FormatException instead of printing usage.
            var uuid = Guid.Parse(args[1]);
            switch (args[0])
            {
                case "accept": return Done(service.AcceptDocument(uuid));
                // A fixed default reason is sent when none is given.
                case "reject": return Done(service.RejectDocument(uuid, args.Length > 2 ? args[2] : "odrzucony"));
                case "cancel": return Done(service.CancelDocument(uuid));
                case "archive": return Done(service.ArchiveDocument(uuid));
                default:
                    Console.Error.WriteLine("usage: cloud-decide accept|reject|cancel|archive UUID [REASON]");
                    return 2;
            }
        }

        /// <summary>
        /// Labels print by name, comma-separated.
        /// </summary>
        static void Print(ArchiveItem a) => Console.WriteLine($"{a.ArchiveUUID}  {a.fileName}  {a.Size} B  {a.CreationDate:yyyy-MM-dd HH:mm:ss}  labels: {string.Join(", ", a.TagLabels.Select(l => l.Name))}");

        [Verb("cloud-archive-put", "FILE [LABEL...]")]
        static int ArchivePut(string[] args)
        {
            var service = Connect();
            var name = Path.GetFileName(args[0]);
            // Every argument after the file becomes a label. No groups are assigned.
            var result = service.UploadFileToArchive(new PutArchiveRequest
            {
                Name = name, Size = (int)new FileInfo(args[0]).Length, FilePath = args[0], Labels = args.Skip(1).ToList(), Groups = new List<int>()
            });
            // After a successful upload, the first item the search returns for that file name is
            // printed.
            if (result.Success) Print(service.GetArchiveItems(new ArchiveRequest { FileName = name }).Data.First());
            return Done(result);
        }

        [Verb("cloud-archive-find", "PHRASE")]
        static int ArchiveFind(string[] args)
        {
            // PageLen limits the listing to 100 items per request. Records is printed as the
            // service returns it.
            var found = Connect().GetArchiveItems(new ArchiveRequest { Phrase = new Phrase { Text = args[0] }, PageLen = 100 });
            // A null answer is the only failure signal for this call.
            if (found == null) return Done(false);
            foreach (var item in found.Data) Print(item);
            Console.WriteLine(found.Records + " found");
            return 0;
        }

        [Verb("cloud-archive-get", "UUID FILE")]
        static int ArchiveGet(string[] args)
        {
            var content = Connect().GetFileContent(Guid.Parse(args[0]));
            // The file is written even when the content is empty, and empty content is what makes
            // the exit code 1.
            File.WriteAllBytes(args[1], content);
            Console.WriteLine($"{content.Length} B written to {args[1]}");
            return content.Length > 0 ? 0 : 1;
        }

        [Verb("cloud-archive-delete", "UUID")]
        static int ArchiveDelete(string[] args) => Done(Connect().DeleteFile(Guid.Parse(args[0])));

        [Verb("cloud-labels", "")]
        static int Labels(string[] args)
        {
            var labels = Connect().GetArchiveLabels();
            foreach (var label in labels) Console.WriteLine($"{label.Text}  ({label.CreationDate})");
            // Always exits with 0. Done is used only to print the count line.
            return Done(DefaultOperationResult.SuccessResult, labels.Length + " label(s)");
        }

        [Verb("cloud-logins", "")]
        static int Logins(string[] args)
        {
            var logins = Connect().GetAllLogins();
            if (logins == null) return Done(false);
            foreach (var l in logins)
                Console.WriteLine($"{l.Id}  {l.Email}{(l.isAdmin == true ? "  admin" : "")}  permissions: {string.Join(", ", l.Permissions)}  groups: {string.Join(", ", l.Groups.Select(g => g.Name))}");
            return 0;
        }

        [Verb("cloud-groups", "")]
        static int Groups(string[] args)
        {
            var groups = Connect().GetAllGroupsForContractor();
            // A null answer is treated as failure. An empty list still succeeds.
            if (groups == null) return Done(false);
            foreach (var g in groups) Console.WriteLine($"{g.Id}  {g.Name}  members: {string.Join(", ", g.Members.Select(m => m.Name))}");
            Console.WriteLine(groups.Count + " group(s)");
            return 0;
        }

        [Verb("cloud-account", "")]
        static int Account(string[] args)
        {
            var service = Connect();
            // Only a failed package call stops the verb. The calls after it are not checked, and a
            // failed archive-package call just skips those lines.
            var packages = service.GetPaymentPackages();
            if (!packages.Success) return Done(packages);
            var company = service.GetCompanyData().CurrentData;
            Console.WriteLine($"company: {company.Name}  NIP {company.NIP}  {company.PostCode} {company.City}, {company.Street} {company.StreetNo}  {company.Email}");
            var login = service.GetLoginInfo();
            Console.WriteLine($"login: {login.Login} (id {login.LoginId}) of {login.CompanyName} {login.CompanyUUID}  archive: {login.ArchiveCount} file(s), {login.ArchiveSize} B");
            var notifications = service.GetNotifications();
            Console.WriteLine($"account: valid to {notifications.ValidTo?.ToString("yyyy-MM-dd") ?? "-"}  admin: {notifications.IsAdmin}  contractors: {notifications.Contractors}  documents: {notifications.Documents}  sending packages: {notifications.AvailableSendingPackages}  incoming documents notified: {notifications.NotificationFrequency.IncomingDocuments}");
            packages.Result.ForEach(p => Console.WriteLine($"sending package: {p.DocumentsUsed}/{p.DocumentsLimit?.ToString() ?? "unlimited"} documents, valid to {p.ValidTo:yyyy-MM-dd}"));
            var archive = service.GetArchivisationPackages();
            if (archive.Success) archive.Result.ForEach(p => Console.WriteLine($"archive package: {p.SpaceUsedMB}/{p.SpaceLimitMB} MB, valid to {p.ValidTo:yyyy-MM-dd}"));
            // Both URLs are built from the company data read above.
            Console.WriteLine("registration: " + service.GetRegistrationURL(company));
            Console.WriteLine("data change: " + service.GetDataModificationURL(company));
            return 0;
        }
    }
}
