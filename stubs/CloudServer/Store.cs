// Stand-in for the cloud document service (used by 002 PrilaDex.Puchatek.AppClient): what it keeps.
// Companies with their logins, contractors, blacklist, archive, labels and groups, and the documents
// sent between companies. The whole state is kept as state.json in the data folder, file contents
// beside it under files/; the accounts file given on the command line adds or updates companies and
// logins at every start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace CloudServer
{
    class State
    {
        public List<Company> Companies = new List<Company>();
        public List<Document> Documents = new List<Document>();
        public long Seq;
        public int NextId;
    }

    class Company
    {
        public Guid Uuid;
        public string NIP, Name, Email, City, PostCode, Street, StreetNo, FlatNo, Phone, REGON, KRS;
        public bool Contract, External, AutoArchive, Confirmed = true;
        public DateTime ContractFrom;
        public DateTime? ContractTo;
        public int? Documents;
        public int DocumentsUsed;
        public decimal? ArchiveMB;
        public List<Login> Logins = new List<Login>();
        public List<Contractee> Contractees = new List<Contractee>();
        public List<Block> Blacklist = new List<Block>();
        public List<string> Invitations = new List<string>();
        public List<Guid> ContractDocumentRequests = new List<Guid>();
        public List<Label> Labels = new List<Label>();
        public List<Group> Groups = new List<Group>();
        public List<ArchiveFile> Archive = new List<ArchiveFile>();

        public bool HasValidContract => Contract && (ContractTo == null || ContractTo > DateTime.Now);
        public DateTime PackagesValidTo => ContractTo ?? ContractFrom.AddYears(1);
    }

    class Login
    {
        public int Id;
        public string Email, Password;
        public bool Admin;
        public List<string> Permissions = new List<string>();
        public Newtonsoft.Json.Linq.JObject Notifications;
        public DateTime? PasswordResetRequested;
    }

    class Contractee
    {
        public int Id;
        public string NIP, FriendlyName, Email, PostCode, City, Street, StreetNo, FlatNo;
        public bool Individual;
    }

    class Block
    {
        public Guid Uuid;
        public DateTime From;
        public DateTime? To;
        public bool Active => To == null || To > DateTime.Now;
    }

    class Label
    {
        public int Id;
        public string Text;
        public DateTime Created;
    }

    class Group
    {
        public long Id;
        public string Name;
        public List<int> Members = new List<int>();
        public List<Rule> Rules = new List<Rule>();
    }

    class Rule
    {
        public long Id;
        public bool Sended, Received, Archived;
        public List<long> Contractors = new List<long>();
        public List<string> Labels = new List<string>();
    }

    class ArchiveFile
    {
        public Guid Uuid;
        public string Name;
        public int Size, Received;
        public DateTime Created;
        public List<int> Groups = new List<int>();
        public List<string> Labels = new List<string>();
        public List<ArchiveEntry> History = new List<ArchiveEntry>();
        public bool Exists => Received == Size;
    }

    class ArchiveEntry
    {
        public DateTime CreatedOn;
        public string CreatedBy, Operation;
        public List<string> Labels;
    }

    class Document
    {
        public Guid Uuid, Sender;
        public Guid? Recipient;
        public string Name, Note, RecipientEmail, RecipientNIP, RecipientName, Status, RejectionReason;
        public int Size;
        public bool Downloaded, ContentDeleted;
        public List<Guid> ArchivedBy = new List<Guid>();
        public List<Entry> History = new List<Entry>();
        public DateTime Created;
        public long Seq;
        public bool Uploaded => Status != null;
    }

    class Entry
    {
        public long EntryID;
        public DateTime CreatedOn;
        public string CreatedBy, CreatorType, Type;
    }

    /// <summary>The state with its folder: loads, saves and keeps the file contents.</summary>
    class Store
    {
        readonly string folder;
        public readonly State S;

        public Store(string accountsFile, string dataFolder)
        {
            folder = dataFolder;
            Directory.CreateDirectory(Path.Combine(folder, "files"));
            var statePath = Path.Combine(folder, "state.json");
            S = File.Exists(statePath) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(statePath)) : new State();
            foreach (var given in JsonConvert.DeserializeObject<List<Company>>(File.ReadAllText(accountsFile)))
            {
                var logins = given.Logins;
                var company = S.Companies.FirstOrDefault(c => c.NIP == given.NIP);
                if (company == null)
                {
                    company = given;
                    company.Uuid = Guid.NewGuid();
                    company.ContractFrom = DateTime.Today;
                    company.Logins = new List<Login>();
                    S.Companies.Add(company);
                }
                else
                {
                    company.Name = given.Name;
                    company.Contract = given.Contract;
                    company.Documents = given.Documents;
                    company.ArchiveMB = given.ArchiveMB;
                    company.External = given.External;
                    company.AutoArchive = given.AutoArchive;
                }
                foreach (var login in logins)
                {
                    var known = company.Logins.FirstOrDefault(l => l.Email == login.Email);
                    if (known == null)
                    {
                        known = login;
                        known.Id = ++S.NextId;
                        company.Logins.Add(known);
                    }
                    known.Password = login.Password;
                    known.Admin = login.Admin;
                    if (known.Admin) known.Permissions = Api.AllPermissions.ToList();
                }
            }
            Save();
        }

        public void Save()
        {
            File.WriteAllText(Path.Combine(folder, "state.json"), JsonConvert.SerializeObject(S, Formatting.Indented));
        }

        string FilePath(Guid id) => Path.Combine(folder, "files", id.ToString());

        public void Append(Guid id, byte[] bytes)
        {
            using (var f = new FileStream(FilePath(id), FileMode.Append)) f.Write(bytes, 0, bytes.Length);
        }

        public byte[] Read(Guid id) => File.ReadAllBytes(FilePath(id));

        public void Delete(Guid id) => File.Delete(FilePath(id));
    }
}
