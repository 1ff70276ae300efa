/*
 * Keeps an in-memory list of report records built by scanning the report folders named in the
 * settings, and keeps each report's state in a side XML state file that sits next to an optional
 * receipt file. GetRecords rebuilds the list through GetAllFiles, and every record it reads takes
 * the next number from the count field as its id. RemoveRecord, UpdateState and GetUpo find
 * records by that id in the current list, so they only work for ids from the latest GetRecords
 * call. Only records whose module and repository match ClientContext are listed, and a caller can
 * set CancellationPending to stop a scan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;

namespace PrilaDex.JPK.Infrastructure
{
    public class JpkFileRepository : IJpkReportRepository
    {
        private IJpkSettingsService settingsService;
        /// <summary>
        /// The list that the id lookups search; GetAllFiles replaces it with a new list.
        /// </summary>
        private List<JpkReportRecord> _records;
        /// <summary>
        /// The next id to hand out. GetRecords resets it to zero, so ids are only unique within one
        /// scan.
        /// </summary>
        private int count;
        /// <summary>
        /// Its Module and Repository filter which records are listed and are written into new state
        /// files. An empty value in either one matches every record.
        /// </summary>
        public ClientContext ClientContext { get; private set; }

        /// <summary>
        /// GetAllFiles clears this flag when it starts, so only a request made during a scan stops
        /// that scan.
        /// </summary>
        public bool CancellationPending { get; set; }

        /// <summary>
        /// Chains with a null context, which the other constructor replaces with a new
        /// ClientContext.
        /// </summary>
        public JpkFileRepository(IJpkSettingsService settingsService) : this(settingsService, null)
        {
        }

        public JpkFileRepository(IJpkSettingsService settingsService, ClientContext clientContext)
        {
            CancellationPending = false;

            this.settingsService = settingsService;
            ClientContext = clientContext == null ? new ClientContext() : clientContext;
            count = 0;
            _records = new List<JpkReportRecord>();
        }

        public JpkReportRecord GetRecord(int id)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<JpkReportRecord> GetRecords()
        {
            count = 0;
            _records = GetAllFiles();

            return _records;
        }

        /// <summary>
        /// Only a record with Id 0 is accepted; any other id throws. The record is added only if no
        /// listed record has the same file path (compared ignoring case) and its .xml file exists.
        /// Otherwise the call does nothing.
        /// </summary>
        public void SaveRecord(JpkReportRecord record)
        {
            if (record.Id != 0)
            {
                throw new NotImplementedException();
            }

            var jpkFilePath = record.GetFilePath();
            if (_records.Where(x => string.Compare(x.GetFilePath(), jpkFilePath, StringComparison.InvariantCultureIgnoreCase) == 0)
                .FirstOrDefault() == null && File.Exists(record.GetFilePathWithoutExtension() + ".xml"))
            {
                record.Id = count;
                count++;
                _records.Add(record);
                // Adds the report's path to the path cache for this module and repository, and to
                // the settings' archival list, so later scans include it.
                JpkReportsPathCache.LoadPath(ClientContext.Module, ClientContext.Repository, record.FilePath);
                settingsService.AddNewArchivalPath(record.FilePath);
            }
        }

        /// <summary>
        /// Unlike the overload above, this reads the report from disk. ReadJpkFileInfo gives it an
        /// id and applies any saved state before the control check.
        /// </summary>
        public void SaveRecord(string jpkFilePath, ControlType control)
        {
            if (_records.Where(x => string.Compare(x.GetFilePath(), jpkFilePath, StringComparison.InvariantCultureIgnoreCase) == 0)
                .FirstOrDefault() == null && File.Exists(jpkFilePath))
            {
                var record = ReadJpkFileInfo(jpkFilePath);
                if (record != null)
                {
                    // The state file is written only for a report not yet sent (Signed) whose
                    // control type changed; other states keep whatever is already on disk.
                    if (record.InternalState == JpkStatus.Signed && record.Control != control)
                    {
                        record.Control = control;

                        // The new state file holds only these four fields, so any other values
                        // from an earlier state file are replaced.
                        var jpkReportState = new JpkReportState();
                        jpkReportState.Control = control;
                        jpkReportState.InternalState = JpkStatus.Signed;
                        jpkReportState.Repository = ClientContext.Repository;
                        jpkReportState.Module = ClientContext.Module;

                        var statusFilePath = record.GetStateFilePath();
                        var directoryPath = Path.GetDirectoryName(statusFilePath);
                        if (!Directory.Exists(directoryPath))
                        {
                            Directory.CreateDirectory(directoryPath);
                        }

                        var ser = new XmlSerializer(typeof(JpkReportState));
                        using (var writer = new StreamWriter(statusFilePath))
                        {
                            ser.Serialize(writer, jpkReportState);
                        }
                    }
                    _records.Add(record);
                    JpkReportsPathCache.LoadPath(ClientContext.Module, ClientContext.Repository, record.FilePath);
                    settingsService.AddNewArchivalPath(record.FilePath);
                }
            }
        }

        /// <summary>
        /// The record stays in the in-memory list until the next GetRecords, even after its files
        /// are gone. An unknown id does nothing.
        /// </summary>
        public void RemoveRecord(int id)
        {
            var record = _records.Where(x => x.Id == id)
                .FirstOrDefault();
            if (record != null)
            {
                if (File.Exists(record.GetFilePath()))
                {
                    File.Delete(record.GetFilePath());
                }

                if (File.Exists(record.GetStateFilePath()))
                {
                    File.Delete(record.GetStateFilePath());
                }

                if (File.Exists(record.GetUpoFilePath()))
                {
                    File.Delete(record.GetUpoFilePath());
                }
            }
        }

        /// <summary>
        /// The state is a short that is cast to JpkStatus without a range check. A value with no
        /// named member still casts, and ToString then writes it as a number.
        /// </summary>
        public void UpdateState(int id, short state, string upo)
        {
            var jpkRecord = _records.Where(x => x.Id == id)
                .FirstOrDefault();
            if (jpkRecord != null)
            {
                var statusFilePath = jpkRecord.GetStateFilePath();
                // The receipt and state files sit in a subfolder that may not exist yet, and
                // StreamWriter would throw without it.
                var directoryPath = Path.GetDirectoryName(statusFilePath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                if (!string.IsNullOrEmpty(upo))
                {
                    // The second argument, false, overwrites any earlier receipt instead of adding
                    // to it.
                    using (var stream = new StreamWriter(jpkRecord.GetUpoFilePath(), false))
                    {
                        stream.Write(upo);
                    }
                }

                var jpkStatus = (JpkStatus)state;

                // A new state file holds the state with the client's module and repository, which
                // the list is filtered by; an existing one is edited in place so its other fields
                // survive.
                if (!File.Exists(statusFilePath))
                {
                    var jpkReportState = new JpkReportState();
                    jpkReportState.InternalState = jpkStatus;
                    jpkReportState.Repository = ClientContext.Repository;
                    jpkReportState.Module = ClientContext.Module;

                    var ser = new XmlSerializer(typeof(JpkReportState));
                    using (var writer = new StreamWriter(statusFilePath))
                    {
                        ser.Serialize(writer, jpkReportState);
                    }
                }
                else
                {
                    var doc = new XmlDocument();
                    // With no resolver, Load does not fetch DTDs or external entities named in the
                    // file.
                    doc.XmlResolver = null;
                    doc.Load(statusFilePath);
                    // Only InternalState changes. If the file has no such element,
                    // SelectSingleNode returns null and this line throws.
                    doc.SelectSingleNode("JpkReportState/InternalState").InnerText = jpkStatus.ToString();
                    doc.Save(statusFilePath);
                }

            }
        }

        /// <summary>
        /// Archival entries with Active 0 and Active 1 go to separate lists, and the main
        /// DocumentsPath joins the Active 1 list before UniquePathLoader builds the folder set.
        /// Only MoveStateAndUpoToBramka uses this set.
        /// </summary>
        private HashSet<string> GetAllPaths()
        {
            var settings = settingsService.ReadSettings();
            var activePaths = settings.DocumentsPathsArchivalList.Where(k => k.Active == 0).Select(k => k.Path).ToList();
            var inactivePaths = settings.DocumentsPathsArchivalList.Where(k => k.Active == 1).Select(k => k.Path).ToList();

            inactivePaths.Add(settings.DocumentsPath);

            var up = new UniquePathLoader();
            return up.Read(false, inactivePaths, activePaths);
        }

        /// <summary>
        /// Starts from the cached folder set for this module and repository, then drops every
        /// folder found under an archival entry whose Active is 0.
        /// </summary>
        public HashSet<string> LoadActivePaths()
        {
            var settings = settingsService.ReadSettings();
            var sets = JpkReportsPathCache.Set.Get(ClientContext.Module, ClientContext.Repository);

            var inactivePaths = new HashSet<string>(settings.DocumentsPathsArchivalList.Where(k => k.Active == 0).Select(k => k.Path), StringComparer.InvariantCultureIgnoreCase);
            foreach (var inactive in inactivePaths)
            {
                // This is a prefix match. An entry of C:\Reports also drops C:\Reports\Old and
                // C:\ReportsB.
                sets.RemoveWhere(p => p.StartsWith(inactive, StringComparison.InvariantCultureIgnoreCase));
            }

            return sets;
        }

        public List<JpkReportRecord> GetAllFiles()
        {
            // If ReadSettings returns null, documentsPath is null and is passed on as null to the
            // metadata file search.
            var documentsPath = settingsService.ReadSettings()?.SignedMetadataDocumentsPath;
            var list = new List<JpkReportRecord>();
            // The new ids hold from here on, so a state written during the reload goes to the
            // record's own file.
            _records = list;
            CancellationPending = false;

            // Each folder is scanned once, and every report in it takes its id from count in the
            // order files are read.
            var paths = LoadActivePaths();
            if (CancellationPending)
            {
                return list;
            }

            foreach (var p in paths)
            {
                try
                {
                    // Only report files in the folder itself count. Receipts end in .upo.xml and
                    // are left out; state files end in .xml.state and do not match the pattern.
                    var files = Directory.GetFiles(p, "*.xml", SearchOption.TopDirectoryOnly).Where(f => !f.EndsWith(".upo.xml")).ToList();
                    if (CancellationPending)
                    {
                        return list;
                    }

                    if (files.Count > 0)
                    {
                        var bramkaPath = Path.Combine(p, "Bramka");
                        // Files are moved only when a Bramka folder already exists and the top
                        // level still holds at least one state file.
                        if (Directory.Exists(bramkaPath) && Directory.EnumerateFiles(p, "*.xml.state", SearchOption.TopDirectoryOnly).FirstOrDefault() != null)
                        {
                            MoveToBramka(p, bramkaPath);
                        }

                    }

                    if (CancellationPending)
                    {
                        return list;
                    }

                    foreach (var f in files)
                    {
                        if (CancellationPending)
                        {
                            //nie zwracamy częściowych danych
                            list.Clear();
                            return list;
                        }

                        var record = ReadJpkFileInfo(f);
                        if (record != null)
                        {
                            // Module is compared with case, while Repository is compared without
                            // case because the third argument is true.
                            if (string.IsNullOrEmpty(ClientContext.Module) || string.Compare(ClientContext.Module, record.Module) == 0)
                            {
                                if (string.IsNullOrEmpty(ClientContext.Repository) || string.Compare(ClientContext.Repository, record.Repository, true) == 0)
                                {
                                    bool isDirty = false;

                                    if (record.Authorization == AuthorizationType.AuthProfile)
                                    {
                                        // Only profile-authorized reports that name a metadata
                                        // file take part. The signed file is found again from the
                                        // candidate names under documentsPath, and a changed
                                        // result marks the record for saving.
                                        if (!string.IsNullOrWhiteSpace(record.MetadataFilename) || !string.IsNullOrWhiteSpace(record.SignedMetadataFilename))
                                        {
                                            var sgn = SendService.FindSignedMetadataFilename(record.GetPossibleMetadataFilenameList(documentsPath));
                                            if (record.SignedMetadataFilename != sgn)
                                            {
                                                record.SignedMetadataFilename = sgn;
                                                isDirty = true;
                                            }

                                            if (!string.IsNullOrWhiteSpace(record.MetadataFilename) && !File.Exists(record.MetadataFilename))
                                            {
                                                // Clearing a missing metadata file name does not set
                                                // isDirty on its own, so the change reaches the
                                                // state file only when another change saves it.
                                                record.MetadataFilename = string.Empty;
                                            }
                                        }
                                    }

                                    // The record is added before any state is saved, because
                                    // UpdateState looks the record up by id in the list this
                                    // method put in _records.
                                    list.Add(record);

                                    if (record.InternalState == JpkStatus.Sending)
                                    {
                                        if (record.StartSendingDate.HasValue)
                                        {
                                            // A report stuck in Sending for over an hour counts as
                                            // broken. For example, one started at 10:00 and read
                                            // at 11:30 falls before 10:30, so it becomes
                                            // ErrorWhileSending.
                                            if (record.StartSendingDate.Value < DateTime.Now.AddHours(-1))
                                            {
                                                record.InternalState = JpkStatus.ErrorWhileSending;
                                                record.Description = "Wysyłka raportu JPK została przerwana";
                                                isDirty = true;
                                            }
                                        }
                                    }

                                    if (isDirty)
                                    {
                                        var jpkReportState = new JpkReportState(record);
                                        UpdateState(jpkReportState);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return list;
        }

        /// <summary>
        /// A folder whose path already ends in \Bramka is skipped, so files are never moved into a
        /// nested Bramka\Bramka.
        /// </summary>
        private void MoveToBramka(string path, string bramkaPath)
        {
            if (path.EndsWith("\\Bramka", StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            try
            {
                if (!Directory.Exists(bramkaPath))
                {
                    Directory.CreateDirectory(bramkaPath);
                }
                // State and receipt files are moved with their names unchanged.
                var states = Directory.GetFiles(path, "*.xml.state", SearchOption.TopDirectoryOnly);
                var upos = Directory.GetFiles(path, "*.upo.xml", SearchOption.TopDirectoryOnly);

                if (states != null || upos != null)
                {
                    if (states != null && states.Length > 0)
                    {
                        MoveFiles(path, bramkaPath, states);
                    }

                    if (upos != null && upos.Length > 0)
                    {
                        MoveFiles(path, bramkaPath, upos);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void MoveFiles(string sourcePath, string targetPath, string[] files)
        {
            foreach (var f in files)
            {
                var name = Path.GetFileName(f);
                File.Move(f, Path.Combine(targetPath, name));
            }
        }

        /// <summary>
        /// JpkReader returns null for a file it cannot read, and such a file uses up no id. A
        /// readable file takes the next id, and then its saved state replaces the values read from
        /// the report.
        /// </summary>
        private JpkReportRecord ReadJpkFileInfo(string path)
        {
            var reader = new JpkReader();
            var record = reader.ReadJpkFileInfo(path);
            if (record != null)
            {
                record.Id = count;
                count++;
                ReadState(record);
            }

            return record;
        }

        /// <summary>
        /// Unlike GetAllFiles, this moves files from every folder in GetAllPaths that holds report
        /// files, even if Bramka does not exist yet (MoveToBramka creates it) and even if no state
        /// file is present.
        /// </summary>
        public void MoveStateAndUpoToBramka()
        {
            var paths = GetAllPaths();
            foreach (var p in paths)
            {
                try
                {
                    var files = Directory.GetFiles(p, "*.xml", SearchOption.TopDirectoryOnly).Where(f => !f.EndsWith(".upo.xml")).ToList();
                    if (files.Count > 0)
                    {
                        var bramkaPath = Path.Combine(p, "Bramka");
                        MoveToBramka(p, bramkaPath);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns null when the id is not in the current list or no receipt file exists.
        /// </summary>
        public string GetUpo(int id)
        {
            string upo = null;
            var jpkRecord = _records.Where(x => x.Id == id)
                .FirstOrDefault();
            if (jpkRecord != null && File.Exists(jpkRecord.GetUpoFilePath()))
            {
                using (var stream = new StreamReader(jpkRecord.GetUpoFilePath()))
                {
                    upo = stream.ReadToEnd();
                }
            }
            return upo;
        }

        /// <summary>
        /// If the state file is missing, the record keeps the values read from the report. If it
        /// cannot be deserialized, the method returns early and also leaves the record unchanged.
        /// </summary>
        public void ReadState(JpkReportRecord record)
        {
            var statusFilePath = record.GetStateFilePath();
            if (File.Exists(statusFilePath))
            {
                var ser = new XmlSerializer(typeof(JpkReportState));
                using (var reader = new StreamReader(statusFilePath))
                {
                    JpkReportState state = null;
                    try
                    {
                        state = (JpkReportState)ser.Deserialize(reader);
                    }
                    catch(Exception)
                    {
                        return;
                    }
                    record.Control = state.Control;
                    record.InternalState = state.InternalState;
                    record.SentDate = state.SentDate;
                    record.StartSendingDate = state.StartSendingDate;
                    record.ReferenceNumber = state.ReferenceNumber;
                    record.Code = state.Code;
                    record.Description = state.Description;
                    record.Details = state.Details;
                    record.Repository = state.Repository;
                    record.Module = state.Module;
                    record.Authorization = state.Authorization;
                    record.MetadataFilename = state.MetadataFilename;
                    record.SignedMetadataFilename = state.SignedMetadataFilename;
                }
            }
        }

        /// <summary>
        /// The whole state object is written to the file, replacing what was there. The record is
        /// found by the state's Id in the current list, and if none matches, nothing is written.
        /// </summary>
        public void UpdateState(JpkReportState jpkReportState)
        {
            var jpkRecord = _records.Where(x => x.Id == jpkReportState.Id)
                .FirstOrDefault();
            if (jpkRecord != null)
            {
                var statusFilePath = jpkRecord.GetStateFilePath();
                var directoryPath = Path.GetDirectoryName(statusFilePath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                var ser = new XmlSerializer(typeof(JpkReportState));
                using (var writer = new StreamWriter(statusFilePath))
                {
                    ser.Serialize(writer, jpkReportState);
                }

                // Repository, Module and Authorization go to the file but are not copied back onto
                // the in-memory record.
                jpkRecord.Control = jpkReportState.Control;
                jpkRecord.InternalState = jpkReportState.InternalState;
                jpkRecord.SentDate = jpkReportState.SentDate;
                jpkRecord.ReferenceNumber = jpkReportState.ReferenceNumber;
                jpkRecord.Code = jpkReportState.Code;
                jpkRecord.Description = jpkReportState.Description;
                jpkRecord.Details = jpkReportState.Details;
                jpkRecord.StartSendingDate = jpkReportState.StartSendingDate;
                jpkRecord.MetadataFilename = jpkReportState.MetadataFilename;
                jpkRecord.SignedMetadataFilename = jpkReportState.SignedMetadataFilename;
            }
        }

        /// <summary>
        /// Loads the path cache and then calls GetRecords, which rescans every folder and renumbers
        /// all ids. An empty nip matches reports from any taxpayer.
        /// </summary>
        public bool CheckExistsSequence(DateTime fromDate, string formCode, short sequence, string nip)
        {
            var settings = settingsService.ReadSettings();
            JpkReportsPathCache.LoadPaths(ClientContext.Module, ClientContext.Repository, settings);
            JpkReportRecord nextRecord = null;
            if (string.IsNullOrEmpty(nip))
            {
                nextRecord = GetRecords().Where(r => r.FromDate == fromDate && r.FormCode == formCode && r.Sequence == sequence).FirstOrDefault();
            }
            else
            {
                nextRecord = GetRecords().Where(r => r.FromDate == fromDate && r.FormCode == formCode && r.TaxPayerNip == nip && r.Sequence == sequence).FirstOrDefault();
            }
            if (nextRecord != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rescans like CheckExistsSequence and returns one more than the highest matching
        /// sequence, or 0 when there is none. For example, sequences 0, 1 and 2 give 3.
        /// </summary>
        public short GetNextSequence(DateTime fromDate, string formCode, string nip)
        {
            var settings = settingsService.ReadSettings();
            JpkReportsPathCache.LoadPaths(ClientContext.Module, ClientContext.Repository, settings);
            short? lastSequence;
            if (string.IsNullOrEmpty(nip))
            {
                lastSequence = GetRecords().Where(r => r.FromDate == fromDate && r.FormCode == formCode).Max(r => r.Sequence);
            }
            else
            {
                lastSequence = GetRecords().Where(r => r.FromDate == fromDate && r.FormCode == formCode && r.TaxPayerNip == nip).Max(r => r.Sequence);
            }
            if (lastSequence != null)
            {
                // In an unchecked context, 32767 plus one wraps to -32768 when cast back to short.
                return (short)(lastSequence.Value + 1);
            }
            return 0;
        }
    }
}
