// Stand-in for the cloud document service (used by 002 PrilaDex.Puchatek.AppClient): its endpoints.
// Each one works on the Store and answers from it, with the status codes the client maps:
// 401 (bad login, or "No valid contract."), 402 (no package), 403 with a StatusDetail, 404, 409.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    class Route
    {
        public string Method;
        public Regex Pattern;
        public bool Auth;
        public Func<Call, object> Handler;
    }

    class Api
    {
        public static readonly string[] AllPermissions =
        {
            "canDownloadDocument", "canUploadDocument", "canAcceptRejectDocument", "canAccountManagement",
            "canWwwAccess", "canArchiveDocument", "canSendArchivedDocument", "canDeleteArchivedDocument"
        };
        // The older login calls name permissions Forte*/Www* + one of these.
        static readonly string[] OldSuffixes = { "DownloadDocument", "UploadDocument", "AcceptRejectDocument", "ArchiveDocument", "UserManagement" };
        static readonly string[] BlockedExtensions = { ".exe", ".bat", ".cmd", ".com", ".scr", ".js", ".vbs", ".msi" };
        const int MaxDocumentSize = 10 * 1024 * 1024;

        public readonly Store Store;
        public readonly List<Route> Routes = new List<Route>();
        State S => Store.S;

        public Api(Store store)
        {
            Store = store;
            Open("GET", "/configuration", x => new
            {
                Timeout = 30000, RefreshTime = 60000, ServerTimestamp = DateTime.Now, ConfigRefresh = 86400000,
                WebfrontRegistrationUrl = x.Base + "/www/registration", WebfrontDataModificationUrl = x.Base + "/www/dataModification",
                CanSendDocumentToExternalUser = true
            });
            Open("GET", "/checkConnection", x => null);
            Open("POST", "/login/passwordResetRequest", PasswordReset);
            On("GET", "/forte/checkConnection", x => null);
            On("GET", "/contractor/uuid", x => x.Company.Uuid);
            On("GET", "/contractor/profile", Profile);
            On("GET", "/www/login", LoginInfo);
            On("PUT", "/login/notifications", x => { x.Login.Notifications = (JObject)x.Json; return null; });
            On("GET", "/login/unique", x => AllLogins().Any(l => Same(l.Email, x.Q["email"])) ? throw new Fail(409) : (object)null);
            On("POST", "/contractor/application/removeData", RemoveData);

            On("GET", "/contractor/{c}/paymentPackages", x => x.Company.Documents == null ? new object[0] : new object[]
            {
                new { ValidTo = x.Company.PackagesValidTo, x.Company.DocumentsUsed, DocumentsLimit = x.Company.Documents, IsBonusPackage = false }
            });
            On("GET", "/contractor/{c}/archivisation/enabled", x => x.Company.ArchiveMB != null);
            On("GET", "/contractor/{c}/archivisation/autoEnabled", x => x.Company.AutoArchive);
            On("GET", "/contractor/{c}/archivisation/packages", x => x.Company.ArchiveMB == null ? new object[0] : new object[]
            {
                new { ValidTo = x.Company.PackagesValidTo, SpaceLimit = x.Company.ArchiveMB, SpaceUsed = Math.Round(ArchiveBytes(x.Company) / 1048576m, 3) }
            });
            On("POST", "/contractor/{c}/application/declineContract", DeclineContract);
            On("POST", "/contractor/{c}/application/contractDocument", x =>
            {
                x.Company.ContractDocumentRequests.Add(ByUuid((string)x.Json).Uuid);
                return null;
            });
            On("GET", "/contractor/{c}/application/contractRequest", CompanyData);

            On("GET", "/contractor/{c}/contractee", x => x.Q["nip"] == null
                ? (object)x.Company.Contractees.Select(ce => Contractor(x.Company, ce)).ToList()
                : Contractor(x.Company, x.Company.Contractees.FirstOrDefault(ce => !ce.Individual && ce.NIP == x.Q["nip"]) ?? throw new Fail(404)));
            On("POST", "/contractor/{c}/contractee", x => { foreach (var r in x.Json) Upsert(x.Company, r, false); return null; });
            On("POST", "/contractor/{c}/contractee/edit", x => { Upsert(x.Company, x.Json, true); return null; });
            On("GET", "/contractor/{c}/contractors", x =>
            {
                var reg = S.Companies.FirstOrDefault(c => c.NIP == x.Q["nip"]) ?? throw new Fail(404);
                return Contractor(x.Company, reg, reg.NIP, false, reg.Email, reg.Name);
            });
            On("GET", "/contractor/{c}/allContractors", AllContractors);
            On("GET", "/contractor/{c}/blacklist", x => x.Company.Blacklist.Where(b => b.Active)
                .Select(b => new { ContracteeUUID = b.Uuid, WaitingForAddition = false, WaitingForRemoval = false }).ToList());
            On("POST", "/contractor/{c}/blacklist", x =>
            {
                var target = ByUuid((string)P(x.Json, "UUID"));
                if (x.Company.Blacklist.Any(b => b.Uuid == target.Uuid && b.Active)) throw new Fail(409);
                x.Company.Blacklist.Add(new Block { Uuid = target.Uuid, From = DateTime.Now });
                return null;
            });
            On("DELETE", "/contractor/{c}/blacklist/{id}", x =>
            {
                var block = x.Company.Blacklist.FirstOrDefault(b => b.Uuid.ToString() == x["id"] && b.Active) ?? throw new Fail(404);
                block.To = DateTime.Now;
                return null;
            });
            On("POST", "/contractor/{c}/invitation", x =>
            {
                x.Company.Invitations.AddRange(x.Json.Select(e => (string)e).Except(x.Company.Invitations).ToList());
                return null;
            });

            On("PUT", "/contractor/{c}/document/info", DocumentInfo);
            On("POST", "/contractor/{c}/document/{d}/upload", DocumentUpload);
            On("GET", "/contractor/{c}/document/available", x =>
            {
                var all = Same(x.Q["includeDownloaded"], "true");
                return S.Documents.Where(d => d.Uploaded && d.Recipient == x.Company.Uuid && d.Status != "Cancelled"
                    && !d.ArchivedBy.Contains(x.Company.Uuid) && (all || !d.Downloaded)).Select(d => Doc(x.Company, d)).ToList();
            });
            On("GET", "/contractor/{c}/document/archive", ArchivedDocuments);
            On("GET", "/contractor/{c}/document/updates", x =>
            {
                var since = long.Parse(x.Q["since"]);
                var page = Party(x.Company).Where(d => d.Seq > since).OrderBy(d => d.Seq).Take(20).ToList();
                return new { Records = page.Count > 0 ? page.Last().Seq : since, Data = page.Select(d => Doc(x.Company, d)) };
            });
            On("POST", "/contractor/{c}/document/status", SetStatus);
            On("POST", "/contractor/{c}/document/cancel", Cancel);
            On("POST", "/contractor/{c}/document/archive", x =>
            {
                Need(x, "canArchiveDocument");
                var d = PartyDocument(x.Company, (string)P(x.Json, "uuid"));
                if (!d.ArchivedBy.Contains(x.Company.Uuid))
                {
                    d.ArchivedBy.Add(x.Company.Uuid);
                    Touch(d, x, "Archived");
                }
                return null;
            });
            On("GET", "/contractor/{c}/document/{d}/content", Content);
            On("PUT", "/contractor/{c}/document/{d}/forte_processed", x =>
            {
                var d = PartyDocument(x.Company, x["d"]);
                if (d.Recipient != x.Company.Uuid) throw new Fail(403, "NO_ACCESS");
                MarkDownloaded(x, d);
                return null;
            });
            On("GET", "/contractor/{c}/document/{d}", x => Doc(x.Company, PartyDocument(x.Company, x["d"])));
            On("GET", "/contractor/{c}", x => Found(x.Company.Contractees.Where(ce => new[] { ce.Email, ce.FriendlyName, ce.NIP }
                .Any(v => v != null && v.IndexOf(x.Q["phrase"] ?? "", StringComparison.OrdinalIgnoreCase) >= 0)).Select(ce => Contractor(x.Company, ce))));

            On("GET", "/forte/contractor/{c}/login/permission", x => OldNames(x.Login));
            On("GET", "/forte/contractor/{c}/login", x => x.Company.Logins.Select(l => new { l.Email, Permissions = OldNames(l) }).ToList());
            On("POST", "/forte/contractor/{c}/login", x => { NewLogin(x, P(x.Json, "Email"), P(x.Json, "Permissions"), null); return null; });
            On("PUT", "/forte/contractor/{c}/login", x =>
            {
                Need(x, "canAccountManagement");
                CompanyLogin(x.Company, l => Same(l.Email, (string)P(x.Json, "Email"))).Permissions = NewNames(P(x.Json, "Permissions"));
                return null;
            });
            On("DELETE", "/forte/contractor/{c}/login", x =>
            {
                Need(x, "canAccountManagement");
                var login = CompanyLogin(x.Company, l => Same(l.Email, (string)x.Json));
                x.Company.Logins.Remove(login);
                x.Company.Groups.ForEach(g => g.Members.Remove(login.Id));
                return null;
            });
            On("GET", "/www/contractor/{c}/login", x =>
            {
                var logins = Same(x.Q["sort_by"], "Id") ? x.Company.Logins.OrderBy(l => l.Id) : x.Company.Logins.OrderBy(l => l.Email, StringComparer.OrdinalIgnoreCase);
                return (Same(x.Q["sort_dir"], "desc") ? logins.Reverse() : logins).Select(l => LoginJson(x.Company, l)).ToList();
            });
            On("POST", "/www/contractor/{c}/login", x => new Reply
            {
                Code = 201,
                Json = LoginJson(x.Company, NewLogin(x, P(x.Json, "Email"), P(x.Json, "Permissions"), P(x.Json, "Groups")))
            });
            On("GET", "/www/contractor/{c}/login/{id}", x => LoginJson(x.Company, CompanyLogin(x.Company, l => l.Id.ToString() == x["id"])));
            On("PUT", "/www/contractor/{c}/login/{id}", x =>
            {
                Need(x, "canAccountManagement");
                var login = CompanyLogin(x.Company, l => l.Id.ToString() == x["id"]);
                if (P(x.Json, "Permissions") is JArray permissions) login.Permissions = NewNames(permissions);
                SetGroups(x.Company, login, P(x.Json, "Groups"));
                return LoginJson(x.Company, login);
            });

            On("POST", "/contractors/{c}/groups", CreateGroup);
            On("GET", "/contractors/{c}/groups", x => new
            {
                Groups = x.Company.Groups.Select(g => new
                {
                    g.Id, g.Name,
                    Members = g.Members.Select(id => x.Company.Logins.FirstOrDefault(l => l.Id == id)).Where(l => l != null).Select(l => new { l.Id, Name = l.Email })
                })
            });
            On("GET", "/contractors/{c}/groups/{id}", x =>
            {
                var g = CompanyGroup(x.Company, x["id"]);
                return new
                {
                    g.Name, g.Members,
                    Rules = g.Rules.Select(r => new
                    {
                        r.Id, r.Sended, r.Received, r.Archived, r.Labels, Operation = 2,
                        Contractors = r.Contractors.Select(id => new { Id = id, Name = x.Company.Contractees.FirstOrDefault(ce => ce.Id == id)?.FriendlyName })
                    })
                };
            });
            On("PUT", "/contractors/{c}/groups/{id}", ModifyGroup);

            On("PUT", "/web/contractor/{c}/archive/info", ArchiveInfo);
            On("POST", "/web/contractor/{c}/archive/{a}/upload", x =>
            {
                var a = ArchiveItem(x.Company, x["a"]);
                if (a.Received + x.Body.Length > a.Size) throw new Fail(409);
                Store.Append(a.Uuid, x.Body);
                a.Received += x.Body.Length;
                if (a.Exists) a.History.Add(new ArchiveEntry { CreatedOn = DateTime.Now, CreatedBy = x.Login.Email, Operation = "Upload", Labels = a.Labels.ToList() });
                return null;
            });
            On("POST", "/contractors/{c}/archives/query", Query);
            On("GET", "/contractors/{c}/archives/label", x => x.Company.Labels.Select(l => new { CreationDate = l.Created.ToString("yyyy-MM-dd HH:mm:ss"), l.Text }).ToList());
            On("POST", "/web/contractor/{c}/archive/label", x =>
            {
                Need(x, "canArchiveDocument");
                var labels = P(x.Json, "labels").Select(l => (string)l).ToList();
                foreach (var a in P(x.Json, "documentIds").Select(id => ArchiveItem(x.Company, (string)id)).ToList())
                {
                    a.Labels = labels.ToList();
                    a.History.Add(new ArchiveEntry { CreatedOn = DateTime.Now, CreatedBy = x.Login.Email, Operation = "Labels", Labels = labels });
                }
                KnowLabels(x.Company, labels);
                return null;
            });
            On("GET", "/web/contractor/{c}/archive/fileExists", x => x.Company.Archive.Any(a => a.Exists && Same(a.Name, x.Q["file"])) ? (object)null : throw new Fail(404));
            On("GET", "/web/contractor/{c}/archive/{a}/content", x =>
            {
                Need(x, "canArchiveDocument");
                var a = ArchiveItem(x.Company, x["a"]);
                return a.Exists ? new Reply { Bytes = a.Size == 0 ? new byte[0] : Store.Read(a.Uuid) } : throw new Fail(404);
            });
            On("DELETE", "/web/contractor/{c}/archive/{a}", x =>
            {
                Need(x, "canDeleteArchivedDocument");
                var a = ArchiveItem(x.Company, x["a"]);
                x.Company.Archive.Remove(a);
                if (a.Received > 0) Store.Delete(a.Uuid);
                return null;
            });
        }

        void On(string method, string path, Func<Call, object> handler, bool auth = true) => Routes.Add(new Route
        {
            Method = method, Auth = auth, Handler = handler,
            Pattern = new Regex("^" + Regex.Replace(path, @"\{(\w+)\}", "(?<$1>[^/]+)") + "$")
        });

        void Open(string method, string path, Func<Call, object> handler) => On(method, path, handler, false);

        // ---- helpers ----

        static JToken P(JToken json, string name) => (json as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase);

        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        static object Found<T>(IEnumerable<T> items)
        {
            var list = items.ToList();
            return new { Records = list.Count, Data = list };
        }

        static void Need(Call x, string permission)
        {
            if (!x.Login.Admin && !x.Login.Permissions.Contains(permission)) throw new Fail(403, "INSUFFICIENT_PRIVILEGES");
        }

        IEnumerable<Login> AllLogins() => S.Companies.SelectMany(c => c.Logins);

        Company ByUuid(string uuid) => S.Companies.FirstOrDefault(c => c.Uuid.ToString() == Guid.Parse(uuid).ToString()) ?? throw new Fail(404);

        Company ByEmail(string email) => string.IsNullOrEmpty(email) ? null :
            S.Companies.FirstOrDefault(c => Same(c.Email, email) || c.Logins.Any(l => Same(l.Email, email)));

        static Login CompanyLogin(Company c, Func<Login, bool> which) => c.Logins.FirstOrDefault(which) ?? throw new Fail(404);

        static Group CompanyGroup(Company c, string id) => c.Groups.FirstOrDefault(g => g.Id.ToString() == id) ?? throw new Fail(404);

        static ArchiveFile ArchiveItem(Company c, string uuid) =>
            c.Archive.FirstOrDefault(a => Guid.TryParse(uuid, out var g) && a.Uuid == g) ?? throw new Fail(404);

        static long ArchiveBytes(Company c) => c.Archive.Sum(a => (long)a.Size);

        static bool Blocked(Company by, Company whom) => by.Blacklist.Any(b => b.Uuid == whom.Uuid && b.Active);

        void KnowLabels(Company c, IEnumerable<string> labels)
        {
            foreach (var text in labels.Where(t => !c.Labels.Any(l => l.Text == t)))
                c.Labels.Add(new Label { Id = ++S.NextId, Text = text, Created = DateTime.Now });
        }

        static void CheckName(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new Fail(400);
            if (BlockedExtensions.Contains(Path.GetExtension(name).ToLowerInvariant())) throw new Fail(403, "FILE_TYPE_NOT_ALLOWED");
        }

        // ---- account ----

        object PasswordReset(Call x)
        {
            (AllLogins().FirstOrDefault(l => Same(l.Email, x.Q["mail"])) ?? throw new Fail(404)).PasswordResetRequested = DateTime.Now;
            return null;
        }

        object Profile(Call x)
        {
            var c = x.Company;
            return new
            {
                ValidTo = c.ContractTo,
                CanRegisterAgain = c.ContractTo != null,
                CanDeclineContract = c.ContractTo == null,
                CanDeleteAccount = c.ContractTo != null,
                CanModifyData = true,
                MustProvideDetailsForPayment = c.Documents == null,
                IsAdmin = x.Login.Admin,
                Contractors = c.Contractees.Count,
                Documents = Party(c).Count(),
                AvailableSendingPackages = c.Documents > c.DocumentsUsed ? 1 : 0,
                NotificationFrequency = x.Login.Notifications ?? JObject.FromObject(new
                {
                    IncomingDocuments = "EVERYTIME", Received = true, Sended = true, Archived = false, ChangedStatuses = "EVERYDAY"
                })
            };
        }

        object LoginInfo(Call x) => new
        {
            archiveSize = (int?)x.Company.ArchiveMB,
            Login = x.Login.Email,
            LoginId = x.Login.Id,
            CompanyName = x.Company.Name,
            CompanyUUID = x.Company.Uuid.ToString(),
            PackCount = x.Company.Documents == null ? 0 : 1,
            ArchiveCount = (long)x.Company.Archive.Count,
            ArchiveSize = ArchiveBytes(x.Company)
        };

        object CompanyData(Call x)
        {
            var c = x.Company;
            return new
            {
                CurrentData = new
                {
                    ContractorUUID = c.Uuid.ToString(), c.Name, c.City, c.FlatNo, c.Phone, c.PostCode, c.Street, c.StreetNo,
                    c.NIP, c.REGON, c.KRS, c.Email, PersonList = new object[0]
                },
                IsConfirmed = c.Confirmed,
                RequestFullAccount = false,
                WaitingForVerification = !c.Confirmed,
                WaitingForFullVerification = false
            };
        }

        object DeclineContract(Call x)
        {
            Need(x, "canAccountManagement");
            if (x.Company.ContractTo != null) throw new Fail(403, "ILLEGAL_TYPE_OF_APPLICATION");
            x.Company.ContractTo = x.Json.ToObject<DateTime>();
            return null;
        }

        /// <summary>Only after the contract has been declined: the archive, contractors, labels and groups go.</summary>
        object RemoveData(Call x)
        {
            Need(x, "canAccountManagement");
            var c = x.Company;
            if (c.ContractTo == null) throw new Fail(403, "ILLEGAL_TYPE_OF_APPLICATION");
            c.Archive.Where(a => a.Received > 0).ToList().ForEach(a => Store.Delete(a.Uuid));
            c.Archive.Clear();
            c.Contractees.Clear();
            c.Blacklist.Clear();
            c.Labels.Clear();
            c.Groups.Clear();
            return null;
        }

        // ---- contractors ----

        /// <summary>A contractor as the caller sees it: the registered company behind it, its contract, the blocks both ways.</summary>
        object Contractor(Company self, Company reg, string nip, bool individual, string email, string name) => new
        {
            NIP = nip,
            ID = reg?.Uuid,
            IsConfirmedAccount = reg?.Confirmed ?? false,
            Individual = individual,
            Email = email,
            FriendlyName = name,
            ContractPeriods = reg != null && reg.Contract
                ? new object[] { new { ValidFrom = reg.ContractFrom, ValidTo = reg.ContractTo, reg.Email } } : new object[0],
            BlackListedByHimPeriods = Periods(reg, self),
            BlackListedByMePeriods = Periods(self, reg)
        };

        object Contractor(Company self, Contractee ce) =>
            Contractor(self, ce.Individual ? ByEmail(ce.Email) : S.Companies.FirstOrDefault(c => c.NIP == ce.NIP), ce.NIP, ce.Individual, ce.Email, ce.FriendlyName);

        static object Periods(Company by, Company whom) => by == null || whom == null ? new object[0]
            : by.Blacklist.Where(b => b.Uuid == whom.Uuid).Select(b => (object)new { FromDate = b.From, ToDate = b.To }).ToArray();

        /// <summary>Adds a contractor (a company by NIP, a person by e-mail); with update, also rewrites a known one.</summary>
        void Upsert(Company c, JToken r, bool update)
        {
            var individual = (bool?)P(r, "Individual") ?? false;
            var nip = (string)P(r, "NIP");
            var email = (string)P(r, "Email");
            var ce = c.Contractees.FirstOrDefault(e => e.Individual == individual && (individual ? Same(e.Email, email) : e.NIP == nip));
            if (ce != null && !update) return;
            if (ce == null) c.Contractees.Add(ce = new Contractee { Id = ++S.NextId, Individual = individual });
            ce.NIP = nip;
            ce.Email = email;
            ce.FriendlyName = (string)P(r, "FriendlyName");
            ce.PostCode = (string)P(r, "PostCode");
            ce.City = (string)P(r, "City");
            ce.Street = (string)P(r, "Street");
            ce.StreetNo = (string)P(r, "StreetNo");
            ce.FlatNo = (string)P(r, "FlatNo");
        }

        object AllContractors(Call x)
        {
            var c = x.Company;
            var withBlocked = Same(x.Q["includeActiveBlacklisted"], "true");
            return c.Contractees.Select(ce => new { ce, reg = ce.Individual ? ByEmail(ce.Email) : S.Companies.FirstOrDefault(r => r.NIP == ce.NIP) })
                .Select(p => new
                {
                    p.ce.NIP,
                    RegisteredAtUuid = p.reg?.Uuid.ToString(),
                    RegisteredAtName = p.reg?.Name,
                    RegisteredIsConfirmed = p.reg?.Confirmed ?? false,
                    BlacklistedByMe = p.reg != null && Blocked(c, p.reg),
                    BlacklistedByHim = p.reg != null && Blocked(p.reg, c)
                })
                .Where(d => withBlocked || !d.BlacklistedByMe).ToList();
        }

        // ---- documents ----

        IEnumerable<Document> Party(Company c) => S.Documents.Where(d => d.Uploaded && (d.Sender == c.Uuid || d.Recipient == c.Uuid));

        Document PartyDocument(Company c, string uuid) =>
            Party(c).FirstOrDefault(d => Guid.TryParse(uuid, out var g) && d.Uuid == g) ?? throw new Fail(404);

        object Doc(Company viewer, Document d)
        {
            var sender = S.Companies.First(c => c.Uuid == d.Sender);
            return new
            {
                UUID = d.Uuid, d.Name, d.Size,
                SenderUUID = sender.Uuid, SenderNIP = sender.NIP, SenderFriendlyName = sender.Name, SenderHasConfirmedAccount = sender.Confirmed,
                RecipientUUID = d.Recipient, d.RecipientNIP, RecipientFriendlyName = d.RecipientName, d.RecipientEmail,
                DownloadedByForte = d.Downloaded, IsArchived = d.ArchivedBy.Contains(viewer.Uuid), DocumentStatus = d.Status,
                d.History, AdditionalNote = d.Note, d.RejectionReason
            };
        }

        /// <summary>Writes a history entry and marks the document changed for the updates feed.</summary>
        void Touch(Document d, Call x, string type, string creator = null)
        {
            creator = creator ?? (d.Sender == x.Company.Uuid ? "Sender" : "Recipient");
            d.History.Add(new Entry
            {
                EntryID = ++S.NextId, CreatedOn = DateTime.Now, CreatedBy = creator == "System" ? "system" : x.Login.Email,
                CreatorType = creator, Type = type
            });
            d.Seq = ++S.Seq;
        }

        /// <summary>
        /// The first step of a send: the sender needs a sending package with documents left, the
        /// recipient (a company by UUID, NIP or e-mail, or else an outside e-mail address) a contract
        /// and no block either way. Answers where to upload the content.
        /// </summary>
        object DocumentInfo(Call x)
        {
            Need(x, "canUploadDocument");
            var c = x.Company;
            var j = x.Json;
            var d = new Document
            {
                Uuid = Guid.NewGuid(), Sender = c.Uuid, Name = (string)P(j, "name"), Size = (int)P(j, "size"), Note = (string)P(j, "note"),
                Created = DateTime.Now, RecipientEmail = (string)P(j, "contracteeEmail"), RecipientNIP = (string)P(j, "contracteeNip"),
                RecipientName = (string)P(j, "contracteeFriendlyName")
            };
            CheckName(d.Name);
            if (d.Size > MaxDocumentSize) throw new Fail(403, "FILE_SIZE_EXCEED");
            if (c.Documents == null || c.DocumentsUsed >= c.Documents || c.PackagesValidTo < DateTime.Now) throw new Fail(402);
            var recipient = P(j, "recipientUUID") != null ? ByUuid((string)P(j, "recipientUUID"))
                : S.Companies.FirstOrDefault(r => d.RecipientNIP != null && r.NIP == d.RecipientNIP) ?? ByEmail(d.RecipientEmail);
            if (recipient == null && !c.External) throw new Fail(403, "SENDING_TO_EXTERNAL_NOT_ALLOWED");
            if (recipient != null)
            {
                if (!recipient.HasValidContract || Blocked(c, recipient) || Blocked(recipient, c)) throw new Fail(403, "NO_ACCESS");
                d.Recipient = recipient.Uuid;
                d.RecipientNIP = recipient.NIP;
                d.RecipientName = recipient.Name;
                d.RecipientEmail = d.RecipientEmail ?? recipient.Email;
            }
            S.Documents.Add(d);
            return new Reply { Code = 201, Location = x.Base + "/contractor/" + c.Uuid + "/document/" + d.Uuid + "/upload" };
        }

        object DocumentUpload(Call x)
        {
            var d = S.Documents.FirstOrDefault(e => !e.Uploaded && e.Sender == x.Company.Uuid && e.Uuid.ToString() == x["d"]) ?? throw new Fail(404);
            if (x.Body.Length != d.Size) throw new Fail(409);
            Store.Append(d.Uuid, x.Body);
            d.Status = "Uploaded";
            x.Company.DocumentsUsed++;
            Touch(d, x, "DocumentUploaded");
            if (d.Recipient == null) Touch(d, x, "NotificationSent", "System");
            return Doc(x.Company, d);
        }

        object Content(Call x)
        {
            var d = PartyDocument(x.Company, x["d"]);
            Need(x, "canDownloadDocument");
            if (d.ContentDeleted) throw new Fail(403, "EXPIRED");
            if (!Same(x.Q["noConfirm"], "true") && d.Recipient == x.Company.Uuid) MarkDownloaded(x, d);
            return new Reply { Bytes = d.Size == 0 ? new byte[0] : Store.Read(d.Uuid) };
        }

        void MarkDownloaded(Call x, Document d)
        {
            Need(x, "canDownloadDocument");
            if (d.Downloaded) return;
            d.Downloaded = true;
            if (d.Status == "Uploaded") d.Status = "Downloaded";
            Touch(d, x, "DocumentDownloaded");
        }

        /// <summary>Accept or reject: only the recipient, only while the document is undecided.</summary>
        object SetStatus(Call x)
        {
            Need(x, "canAcceptRejectDocument");
            var d = PartyDocument(x.Company, (string)P(x.Json, "documentUUID"));
            var status = (string)P(x.Json, "status");
            if (status != "Accepted" && status != "Rejected") throw new Fail(400);
            if (d.Recipient != x.Company.Uuid || (d.Status != "Uploaded" && d.Status != "Downloaded")) throw new Fail(403, "NO_ACCESS");
            d.Status = status;
            d.RejectionReason = status == "Rejected" ? (string)P(x.Json, "rejectionReason") : null;
            Touch(d, x, "AcceptationStateSet");
            return null;
        }

        /// <summary>Only the sender, only while the document is undecided; its content is removed.</summary>
        object Cancel(Call x)
        {
            Need(x, "canUploadDocument");
            var d = PartyDocument(x.Company, (string)P(x.Json, "uuid"));
            if (d.Sender != x.Company.Uuid || (d.Status != "Uploaded" && d.Status != "Downloaded")) throw new Fail(403, "NO_ACCESS");
            d.Status = "Cancelled";
            Touch(d, x, "Cancelled");
            if (d.Size > 0) Store.Delete(d.Uuid);
            d.ContentDeleted = true;
            Touch(d, x, "ContentDeleted", "System");
            return null;
        }

        object ArchivedDocuments(Call x)
        {
            DateTime from = DateTime.Parse(x.Q["from"]), to = DateTime.Parse(x.Q["to"]);
            return Found(Party(x.Company).Where(d => d.ArchivedBy.Contains(x.Company.Uuid) && d.Created >= from && d.Created <= to
                    && (x.Q["senderUuid"] == null || Same(d.Sender.ToString(), x.Q["senderUuid"]))
                    && (x.Q["recipientUuid"] == null || Same(d.Recipient?.ToString(), x.Q["recipientUuid"])))
                .Select(d => Doc(x.Company, d)));
        }

        // ---- logins and groups ----

        object LoginJson(Company c, Login l) => new
        {
            l.Id, l.Email, isAdmin = l.Admin, l.Permissions,
            Groups = c.Groups.Where(g => g.Members.Contains(l.Id)).Select(g => new { g.Id, g.Name })
        };

        static string NewName(string suffix) => suffix == "UserManagement" ? "canAccountManagement" : "can" + suffix;

        static List<string> OldNames(Login l) => OldSuffixes.Where(s => l.Admin || l.Permissions.Contains(NewName(s)))
            .SelectMany(s => l.Admin || l.Permissions.Contains("canWwwAccess") ? new[] { "Forte" + s, "Www" + s } : new[] { "Forte" + s }).ToList();

        /// <summary>Permission names of either vocabulary (Forte*/Www* or can*) as the can* names kept.</summary>
        static List<string> NewNames(JToken names) => (names ?? new JArray()).Select(n => (string)n).SelectMany(n =>
            n.StartsWith("Forte") ? new[] { NewName(n.Substring(5)) } : n.StartsWith("Www") ? new[] { NewName(n.Substring(3)), "canWwwAccess" } : new[] { n })
            .Distinct().ToList();

        Login NewLogin(Call x, JToken email, JToken permissions, JToken groups)
        {
            Need(x, "canAccountManagement");
            if (string.IsNullOrEmpty((string)email)) throw new Fail(400);
            if (AllLogins().Any(l => Same(l.Email, (string)email))) throw new Fail(409);
            var login = new Login { Id = ++S.NextId, Email = (string)email, Permissions = NewNames(permissions) };
            SetGroups(x.Company, login, groups);
            x.Company.Logins.Add(login);
            return login;
        }

        static void SetGroups(Company c, Login login, JToken groups)
        {
            if (groups == null || groups.Type == JTokenType.Null) return;
            var ids = groups.Select(g => g.Type == JTokenType.Object ? (long)P(g, "Id") : (long)g).ToList();
            var chosen = ids.Select(id => CompanyGroup(c, id.ToString())).ToList();
            foreach (var g in c.Groups)
            {
                g.Members.Remove(login.Id);
                if (chosen.Contains(g)) g.Members.Add(login.Id);
            }
        }

        List<int> Members(Company c, JToken members) => (members ?? new JArray()).Select(m => (int)m)
            .Select(id => CompanyLogin(c, l => l.Id == id).Id).Distinct().ToList();

        Rule ReadRule(Rule r, JToken j)
        {
            r.Sended = (bool?)P(j, "Sended") ?? false;
            r.Received = (bool?)P(j, "Received") ?? false;
            r.Archived = (bool?)P(j, "Archived") ?? false;
            r.Contractors = (P(j, "Contractors") ?? new JArray()).Select(t => t.Type == JTokenType.Object ? (long)P(t, "Id") : (long)t).ToList();
            r.Labels = (P(j, "Labels") ?? new JArray()).Select(t => (string)t).ToList();
            return r;
        }

        object CreateGroup(Call x)
        {
            Need(x, "canAccountManagement");
            var name = (string)P(x.Json, "Name");
            if (string.IsNullOrEmpty(name)) throw new Fail(400);
            if (x.Company.Groups.Any(g => Same(g.Name, name))) throw new Fail(409);
            var group = new Group { Id = ++S.NextId, Name = name, Members = Members(x.Company, P(x.Json, "Members")) };
            group.Rules = (P(x.Json, "Rules") ?? new JArray()).Select(r => ReadRule(new Rule { Id = ++S.NextId }, r)).ToList();
            x.Company.Groups.Add(group);
            return new Reply { Code = 201, Json = new { group.Id, group.Name } };
        }

        /// <summary>Renames, sets the members, and deletes, adds or keeps each rule as its Operation says (0, 1, 2).</summary>
        object ModifyGroup(Call x)
        {
            Need(x, "canAccountManagement");
            var group = CompanyGroup(x.Company, x["id"]);
            var name = (string)P(x.Json, "Name");
            if (!string.IsNullOrEmpty(name) && x.Company.Groups.Any(g => g != group && Same(g.Name, name))) throw new Fail(409);
            group.Name = string.IsNullOrEmpty(name) ? group.Name : name;
            group.Members = Members(x.Company, P(x.Json, "Members"));
            foreach (var r in P(x.Json, "Rules") ?? new JArray())
            {
                var id = (long?)P(r, "Id") ?? 0;
                var operation = (int?)P(r, "Operation") ?? 2;
                if (operation == 1) group.Rules.Add(ReadRule(new Rule { Id = ++S.NextId }, r));
                else if (operation == 0) group.Rules.RemoveAll(k => k.Id == id);
                else ReadRule(group.Rules.FirstOrDefault(k => k.Id == id) ?? throw new Fail(404), r);
            }
            return null;
        }

        // ---- archive ----

        /// <summary>
        /// Reserves an archive item: needs an archive package with room for its size; a name
        /// already archived is refused unless ForceArchive. Answers where to upload the content.
        /// </summary>
        object ArchiveInfo(Call x)
        {
            Need(x, "canArchiveDocument");
            var c = x.Company;
            var name = (string)P(x.Json, "Name");
            var size = (int?)P(x.Json, "Size") ?? 0;
            CheckName(name);
            if (c.ArchiveMB == null || c.PackagesValidTo < DateTime.Now) throw new Fail(402);
            if (ArchiveBytes(c) + size > c.ArchiveMB * 1048576m) throw new Fail(403, "FILE_SIZE_EXCEED");
            if (!((bool?)P(x.Json, "ForceArchive") ?? false) && c.Archive.Any(a => Same(a.Name, name))) throw new Fail(409);
            var labels = (P(x.Json, "Labels") ?? new JArray()).Select(l => (string)l).ToList();
            var groups = (P(x.Json, "Groups") ?? new JArray()).Select(g => (int)CompanyGroup(c, (string)g).Id).ToList();
            var item = new ArchiveFile { Uuid = Guid.NewGuid(), Name = name, Size = size, Created = DateTime.Now, Labels = labels, Groups = groups };
            item.History.Add(new ArchiveEntry { CreatedOn = item.Created, CreatedBy = x.Login.Email, Operation = "Create", Labels = labels });
            KnowLabels(c, labels);
            c.Archive.Add(item);
            return new Reply { Code = 201, Location = x.Base + "/web/contractor/" + c.Uuid + "/archive/" + item.Uuid + "/upload" };
        }

        /// <summary>
        /// The archive search: exact file name, creation dates, whether the content is there, an
        /// exact label, a phrase in the chosen areas (names, labels, group names); sorted and paged.
        /// </summary>
        object Query(Call x)
        {
            Need(x, "canArchiveDocument");
            var c = x.Company;
            var q = x.Json;
            IEnumerable<ArchiveFile> items = c.Archive;
            var fileName = (string)P(q, "FileName");
            if (!string.IsNullOrEmpty(fileName)) items = items.Where(a => Same(a.Name, fileName));
            if (P(q, "From") is JToken from && from.Type != JTokenType.Null) items = items.Where(a => a.Created >= (DateTime)from);
            if (P(q, "To") is JToken to && to.Type != JTokenType.Null) items = items.Where(a => a.Created <= (DateTime)to);
            if ((bool?)P(q, "FileExists") is bool exists) items = items.Where(a => a.Exists == exists);
            var label = (string)P(q, "LabelText");
            if (!string.IsNullOrEmpty(label)) items = items.Where(a => a.Labels.Any(l => Same(l, label)));
            var text = (string)P(P(q, "Phrase"), "Text");
            if (!string.IsNullOrEmpty(text))
            {
                var areas = P(P(q, "Phrase"), "SearchVariants")?.Select(v => (string)v).ToList();
                bool In(string area) => areas == null || areas.Count == 0 || areas.Contains(area);
                bool Has(string value) => value != null && value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
                items = items.Where(a => (In("DOCUMENT") && Has(a.Name)) || (In("TAGLABEL") && a.Labels.Any(Has))
                    || (In("GROUP") && c.Groups.Any(g => a.Groups.Contains((int)g.Id) && Has(g.Name))));
            }
            var sort = ((string)P(q, "SortBy") ?? (string)P(q, "ArchiveSort") ?? "").ToLowerInvariant();
            var sorted = sort == "filename" ? items.OrderBy(a => a.Name, StringComparer.OrdinalIgnoreCase).ToList()
                : sort == "size" ? items.OrderBy(a => a.Size).ToList() : items.OrderBy(a => a.Created).ToList();
            if (Same((string)P(q, "SortDir"), "desc")) sorted.Reverse();
            int page = (int?)P(q, "Page") ?? 0, length = (int?)P(q, "PageLen") ?? 0;
            return new
            {
                Records = sorted.Count,
                Data = (length > 0 ? sorted.Skip(page * length).Take(length) : sorted).Select(a => new
                {
                    ArchiveUUID = a.Uuid, fileName = a.Name, a.Size, FileExists = a.Exists, CreationDate = a.Created,
                    History = a.History.Select(h => new { h.CreatedOn, h.CreatedBy, ArchiveOperationType = h.Operation, TagLabels = h.Labels }),
                    Groups = c.Groups.Where(g => a.Groups.Contains((int)g.Id)).Select(g => new { g.Id, g.Name }),
                    TagLabels = a.Labels.Select(l => new { c.Labels.First(k => k.Text == l).Id, Name = l })
                })
            };
        }
    }
}
