/*
 * Stores the document-flow tables in XML files in one folder. Each table is backed by an XmlTable
 * that keeps every row in memory and rewrites its whole file after every change. The repositories
 * turn their interface queries into predicates over that table, so each query scans all rows and
 * returns copies. Ids are assigned on save as the current maximum plus one. ImportedDocuments
 * depends on SdFileRepository: its synchronization writes card indexes onto the matching file rows
 * through that repository.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PrilaDex.PWF.Defs;
using PrilaDex.PWF.Defs.Repository;
using PrilaDex.SDrive.Defs;

namespace PrilaDexHost
{
    /// <summary>
    /// A table of the host program's database, here an XML file (a list of rows) in the session's folder:
    /// read when the session opens, written after each change. Rows are handed out as copies, as a
    /// database gives them; a new row gets the next Id.
    /// </summary>
    class XmlTable<T>
    {
        /// <summary>
        /// Read once in the constructor and rewritten in full by every Change.
        /// </summary>
        readonly string path;
        /// <summary>
        /// Every read and change locks on this list, so a change and its file write happen together
        /// for concurrent callers.
        /// </summary>
        readonly List<T> rows;
        /// <summary>
        /// Applied to every row handed out and to every row Save stores; each repository supplies
        /// its own.
        /// </summary>
        readonly Func<T, T> copy;

        public XmlTable(string path, Func<T, T> copy)
        {
            this.path = path;
            this.copy = copy;
            // A missing file means an empty table; the file is created by the first Change. A file
            // that does not hold a serialized List<T> makes the constructor throw.
            rows = File.Exists(path) ? (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(new StringReader(File.ReadAllText(path))) : new List<T>();
        }

        public List<T> Where(Func<T, bool> match)
        {
            // Copies are taken while the lock is held, so a concurrent change cannot alter a row
            // while it is copied; each call returns a new list.
            lock (rows) return rows.Where(match).Select(copy).ToList();
        }

        /// <summary>
        /// Gives default(T) when nothing matches, which callers such as SynchronizeInDB test
        /// against null.
        /// </summary>
        public T First(Func<T, bool> match) => Where(match).FirstOrDefault();

        public void Change(Action<List<T>> change)
        {
            lock (rows)
            {
                // The change edits the stored rows themselves, not copies, and the whole list is
                // serialized again even when nothing changed.
                change(rows);
                // StreamWriter overwrites the file; if change throws, nothing is written, but
                // edits it made before throwing stay in memory.
                using (var writer = new StreamWriter(path))
                    new XmlSerializer(typeof(List<T>)).Serialize(writer, rows);
            }
        }

        /// <summary>Inserts the row, or replaces the one with its id.</summary>
        public void Save(T row, Func<T, int> id, Action<T, int> setId)
        {
            Change(list =>
            {
                // Id 0 means new: it gets the largest id plus one, e.g. ids 3 and 7 give 8, and an
                // empty table gives 1. setId writes the id onto the caller's object, so the caller
                // sees it.
                if (id(row) == 0) setId(row, list.Select(id).DefaultIfEmpty(0).Max() + 1);
                // Removing by id before adding turns a save of an existing id into a replacement;
                // the row moves to the end of the list, and only a copy is stored, so later edits
                // to the caller's object need another Save.
                list.RemoveAll(r => id(r) == id(row));
                list.Add(copy(row));
            });
        }
    }

    /// <summary>The task table (PwfTaskW) that the document flow's task manager writes.</summary>
    public class PwfTaskRepository : IPwfTaskRepository
    {
        readonly XmlTable<PwfTaskRecord> table;

        /// <summary>
        /// Tasks live in tasks.xml in the given folder; copies are made with the record's copy
        /// constructor.
        /// </summary>
        public PwfTaskRepository(string folder) { table = new XmlTable<PwfTaskRecord>(Path.Combine(folder, "tasks.xml"), r => new PwfTaskRecord(r)); }

        public PwfTaskRecord GetRecord(int id) => table.First(r => r.Id == id);
        public IEnumerable<PwfTaskRecord> GetRecords(int CompanyId) => table.Where(r => r.CompanyId == CompanyId);
        /// <summary>
        /// Unlike the other lists, a session's tasks come newest first by CreationDate.
        /// </summary>
        public IEnumerable<PwfTaskRecord> GetRecords(int CompanyId, int SessionId) => table.Where(r => r.CompanyId == CompanyId && r.SessionId == SessionId).OrderByDescending(r => r.CreationDate);
        public IEnumerable<PwfTaskRecord> GetRecords(int CompanyId, string UserName) => table.Where(r => r.CompanyId == CompanyId && r.UserName == UserName);
        public PwfTaskRecord GetByTaskCode(int CompanyId, string TaskCode) => table.First(r => r.CompanyId == CompanyId && r.TaskCode == TaskCode);
        /// <summary>
        /// Both date bounds here and below are strict: a task started exactly at startDateTime is
        /// in neither list, and RemoveRecordsStartedBeforeDate keeps it.
        /// </summary>
        public IEnumerable<PwfTaskRecord> GetRecordsStartedAfterDate(int CompanyId, DateTime startDateTime) => table.Where(r => r.CompanyId == CompanyId && r.StartDate > startDateTime);
        public IEnumerable<PwfTaskRecord> GetRecordsStartedBeforeDate(int CompanyId, DateTime startDateTime) => table.Where(r => r.CompanyId == CompanyId && r.StartDate < startDateTime);
        public void RemoveRecordsStartedBeforeDate(int CompanyId, DateTime startDateTime) => table.Change(l => l.RemoveAll(r => r.CompanyId == CompanyId && r.StartDate < startDateTime));
        public void SaveRecord(PwfTaskRecord pwfTast) => table.Save(pwfTast, r => r.Id, (r, id) => r.Id = id);
        public void RemoveRecord(int id) => table.Change(l => l.RemoveAll(r => r.Id == id));
        /// <summary>
        /// State holds a task status as a short; each check copies every matching row before
        /// testing whether one exists.
        /// </summary>
        public bool ExistsRecord(int CompanyId, short State) => table.Where(r => r.CompanyId == CompanyId && r.State == State).Any();
        public bool ExistsRecord(int CompanyId, int SessionId, short State) => table.Where(r => r.CompanyId == CompanyId && r.SessionId == SessionId && r.State == State).Any();
        /// <summary>
        /// States is tested with Contains, so an empty array matches no task.
        /// </summary>
        public bool ExistsRecordByType(int CompanyId, short TypeTask, params short[] States) => table.Where(r => r.CompanyId == CompanyId && r.TypeTask == TypeTask && States.Contains(r.State)).Any();
        public bool ExistsRecordByType(int CompanyId, short TypeTask, int SdFileId, short[] States) => table.Where(r => r.CompanyId == CompanyId && r.TypeTask == TypeTask && r.SdFileId == SdFileId && States.Contains(r.State)).Any();

        /// <summary>Tasks left running by an earlier run of the session wait again (Created).</summary>
        public void KickRunningRecords(int CompanyId, int SessionId) =>
            table.Change(l => l.Where(r => r.CompanyId == CompanyId && r.SessionId == SessionId && r.State == (short)System.Threading.Tasks.TaskStatus.Running).ToList()
                .ForEach(r => r.State = (short)System.Threading.Tasks.TaskStatus.Created));
    }

    /// <summary>The configuration table (PwfConfigW): one configuration XML per company.</summary>
    public class PwfConfigRepository : IPwfConfigRepository
    {
        readonly XmlTable<PwfConfigRecord> table;

        public PwfConfigRepository(string folder)
        {
            // The copy names the fields it keeps; only these five fields exist in the rows handed
            // out and stored.
            table = new XmlTable<PwfConfigRecord>(Path.Combine(folder, "config.xml"), r => new PwfConfigRecord { Id = r.Id, CompanyId = r.CompanyId, CreationDate = r.CreationDate, UpdateDate = r.UpdateDate, Configuration = r.Configuration });
        }

        public PwfConfigRecord GetRecord(int id) => table.First(r => r.Id == id);
        /// <summary>
        /// With several rows for one company, the first in the file is returned.
        /// </summary>
        public PwfConfigRecord GetRecordByCompanyId(int companyId) => table.First(r => r.CompanyId == companyId);
        public void RemoveRecord(int id) => table.Change(l => l.RemoveAll(r => r.Id == id));
        public void RemoveRecordByCompanyId(int companyId) => table.Change(l => l.RemoveAll(r => r.CompanyId == companyId));

        public void SaveRecord(PwfConfigRecord pwfConfig)
        {
            // CreationDate is set only for a new row (Id 0) and UpdateDate on every save, both in
            // local time and on the caller's object before it is copied into the table.
            if (pwfConfig.Id == 0) pwfConfig.CreationDate = DateTime.Now;
            pwfConfig.UpdateDate = DateTime.Now;
            table.Save(pwfConfig, r => r.Id, (r, id) => r.Id = id);
        }
    }

    /// <summary>
    /// The table of the documents exchanged over the drive (SdFile). A new row gets its document's
    /// identity (DocumentGuid) when it has none, as the table's column default gives it.
    /// </summary>
    public class SdFileRepository : ISdFileRepository
    {
        readonly XmlTable<SdFileRecord> table;

        public SdFileRepository(string folder) { table = new XmlTable<SdFileRecord>(Path.Combine(folder, "files.xml"), r => new SdFileRecord(r)); }

        public SdFileRecord GetRecord(int id) => table.First(r => r.Id == id);
        public SdFileRecord GetRecord(Guid DocumentGuid) => table.First(r => r.DocumentGuid == DocumentGuid);
        public SdFileRecord GetRecord(int documentId, short documentType) => table.First(r => r.DocumentId == documentId && r.DocumentType == documentType);
        public SdFileRecord GetRecord(int companyId, string fileName) => table.First(r => r.CompanyId == companyId && r.FileName == fileName);
        public IEnumerable<SdFileRecord> GetRecords(int CompanyId) => table.Where(r => r.CompanyId == CompanyId);
        public IEnumerable<SdFileRecord> GetRecords(int CompanyId, IEnumerable<string> fileNames) => table.Where(r => r.CompanyId == CompanyId && fileNames.Contains(r.FileName));
        public IEnumerable<SdFileRecord> GetRecords(int CompanyId, IEnumerable<int> fileIds) => table.Where(r => r.CompanyId == CompanyId && fileIds.Contains(r.Id));
        public IEnumerable<SdFileRecord> GetRecords(int companyId, short internalState) => table.Where(r => r.CompanyId == companyId && r.InternalState == internalState);
        public IEnumerable<SdFileRecord> GetRecords(int companyId, short internalState, short state) => table.Where(r => r.CompanyId == companyId && r.InternalState == internalState && r.State == state);
        /// <summary>
        /// Counts by building the full list of copies of the matching rows.
        /// </summary>
        public int GetRecordsCount(int companyId, short internalState, short state) => GetRecords(companyId, internalState, state).Count();
        public void SaveRecord(SdFileRecord sdFile, bool feedBack) => SaveRecord(sdFile);
        public void RemoveRecord(int id) => table.Change(l => l.RemoveAll(r => r.Id == id));
        public void UpdateInternalState(int id, short internalState) => Update(r => r.Id == id, internalState);
        public void UpdateInternalState(int companyId, string fileName, short internalState) => Update(r => r.CompanyId == companyId && r.FileName == fileName, internalState);
        public void UpdateInternalStateByCompany(int companyId, short internalState) => Update(r => r.CompanyId == companyId, internalState);

        public void SaveRecord(SdFileRecord sdFile)
        {
            // The Guid is set on the caller's object before the save, so a new row comes back with
            // both its DocumentGuid and its Id filled in.
            if (sdFile.DocumentGuid == Guid.Empty) sdFile.DocumentGuid = Guid.NewGuid();
            table.Save(sdFile, r => r.Id, (r, id) => r.Id = id);
        }

        /// <summary>The filter's fields that are set (numbers other than 0, texts, dates within the range) must match.</summary>
        public IEnumerable<SdFileRecord> GetRecordsComplyingFilter(int CompanyId, SDFileRecordFilter filter)
        {
            // A null filter returns all of the company's files; with a filter, RecordFrom and
            // RecordTo must be set, because their dates are read for every row.
            if (filter == null) return GetRecords(CompanyId);
            // Zero numbers and empty texts match anything; for example, a filter with only
            // CommonState set matches every file in that state whose dates fall in the range.
            // DocumentDate is compared by day and FileCreationDate by full time, both bounds
            // inclusive.
            return table.Where(r => r.CompanyId == CompanyId
                && (filter.CommonDocumentKind == 0 || r.DocumentKind == filter.CommonDocumentKind)
                && (filter.CommonState == 0 || r.State == filter.CommonState)
                && (filter.CommonInternalState == 0 || r.InternalState == filter.CommonInternalState)
                && (string.IsNullOrEmpty(filter.CommonDocumentNumber) || r.DocumentNumber == filter.CommonDocumentNumber)
                && (string.IsNullOrEmpty(filter.CommonContractorNIP) || r.ContractorNIP == filter.CommonContractorNIP)
                && (string.IsNullOrEmpty(filter.CommonContractorName) || r.ContractorName == filter.CommonContractorName)
                && r.DocumentDate.Date >= filter.RecordFrom.DocumentDate.Date && r.DocumentDate.Date <= filter.RecordTo.DocumentDate.Date
                && r.FileCreationDate >= filter.RecordFrom.FileCreationDate && r.FileCreationDate <= filter.RecordTo.FileCreationDate);
        }

        /// <summary>
        /// Edits the stored rows themselves and writes the file once however many rows match; when
        /// none match, the file is still rewritten.
        /// </summary>
        void Update(Func<SdFileRecord, bool> match, short internalState) => table.Change(l => l.Where(match).ToList().ForEach(r => r.InternalState = internalState));
    }

    /// <summary>
    /// The program's documents made from drive files (its registers): the example records the ones it
    /// accepted. SynchronizeInDB writes where each one stands (its card index) on its file's row.
    /// </summary>
    public class ImportedDocuments : IImportedDocuments
    {
        readonly XmlTable<ImportedDocument> table;
        readonly ISdFileRepository files;

        public ImportedDocuments(string folder, ISdFileRepository files)
        {
            this.files = files;
            // Only these five fields are carried into the copies that GetDocuments returns.
            table = new XmlTable<ImportedDocument>(Path.Combine(folder, "imported.xml"),
                d => new ImportedDocument { DocumentGuid = d.DocumentGuid, Repository = d.Repository, CompanyId = d.CompanyId, DocumentNumber = d.DocumentNumber, FileName = d.FileName });
        }

        /// <summary>
        /// The caller's object itself is stored, not a copy, so later changes to it alter the table
        /// in memory.
        /// </summary>
        public void Add(ImportedDocument document) => table.Change(l => l.Add(document));

        /// <summary>
        /// A null filter or one without a document number returns every document; otherwise only
        /// documents with that exact number.
        /// </summary>
        public IEnumerable<ImportedDocument> GetDocuments(SDFileRecordFilter filter) =>
            table.Where(d => filter == null || string.IsNullOrEmpty(filter.CommonDocumentNumber) || d.DocumentNumber == filter.CommonDocumentNumber);

        public void SynchronizeInDB()
        {
            foreach (var document in GetDocuments(null))
            {
                // Each document's file row is looked up by company and file name; a document with
                // no such row is skipped.
                var record = files.GetRecord(document.CompanyId, document.FileName);
                // The row is saved only when its card index differs, so unchanged rows cause no
                // rewrite of files.xml.
                if (record != null && record.CardIndex != (short)document.CardIndexState)
                {
                    record.CardIndex = (short)document.CardIndexState;
                    files.SaveRecord(record);
                }
            }
        }
    }
}
