/*
 * Exercises the document-flow definitions directly, with no screens. It covers the XML round trip
 * of ConfigInfo and which user's password it hands back, the on-disk filter repository, the filter
 * interpreter's predicate over drive files, and the merging of task rows in
 * WorkingTasksCollection. Only the repository test touches the disk: it works under a random
 * temporary folder, and its finally block removes both that folder and the one the repository's
 * constructor chose. The task-row test reaches the collection's protected populate and refresh
 * through the nested TaskRows subclass, whose repositories throw on any call.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using PrilaDex.PWF.Defs;
using PrilaDex.SDrive.Defs;
using Xunit;

namespace PrilaDex.Tests
{
    public class PWFDefsTests
    {
        [Fact]
        public void ConfigInfo_XmlRoundTrip_KeepsBothUsers_EncryptsPasswords_AndTheSessionsSeat()
        {
            // The seat given here becomes SeatTypeForSession. FromXML takes a seat again as its
            // own argument, and that argument decides which user's password becomes
            // LoggedUserPassword.
            var config = new ConfigInfo(SeatTypes.FK);
            config.SDriveConfig.SmfSenderUser = "nadawca@firma.pl";
            config.SDriveConfig.SmfSenderPassword = "Nadawca#1";
            config.SDriveConfig.SmfReceiverUser = "odbiorca@biuro.pl";
            config.SDriveConfig.SmfReceiverPassword = "Odbiorca#2";
            config.SDriveConfig.SynchronizationInterval = TimeSpan.FromMinutes(45);

            // The plain passwords must not appear in the XML text, yet the round trip below
            // recovers them.
            var xml = ConfigInfo.ToXML(config);
            Assert.DoesNotContain("Nadawca#1", xml);
            Assert.DoesNotContain("Odbiorca#2", xml);

            var receiver = ConfigInfo.FromXML(xml, SeatTypes.FK);
            Assert.Equal(SeatTypes.FK, receiver.SeatTypeForSession);
            Assert.Equal("nadawca@firma.pl", receiver.SDriveConfig.SmfSenderUser);
            Assert.Equal("odbiorca@biuro.pl", receiver.SDriveConfig.SmfReceiverUser);
            Assert.Equal("Nadawca#1", receiver.SDriveConfig.SmfSenderPassword);
            // With the FK seat the logged user is the receiver, so LoggedUserPassword is the
            // receiver's recovered password.
            Assert.Equal("Odbiorca#2", receiver.SDriveConfig.LoggedUserPassword);
            Assert.Equal(TimeSpan.FromMinutes(45), receiver.SDriveConfig.SynchronizationInterval);

            // Reading the same XML for the HM seat makes the sender the logged user instead.
            Assert.Equal("Nadawca#1", ConfigInfo.FromXML(xml, SeatTypes.HM).SDriveConfig.LoggedUserPassword);

            // Malformed XML does not throw: FromXML returns a default configuration that still
            // carries the requested seat and an empty, not null, sender user.
            var broken = ConfigInfo.FromXML("<ConfigInfo>", SeatTypes.HM);
            Assert.Equal(SeatTypes.HM, broken.SeatTypeForSession);
            Assert.Equal(string.Empty, broken.SDriveConfig.SmfSenderUser);
        }

        [Fact]
        public void FilterRepository_SavesListsLoadsAndDeletesANamedFilter()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var repository = new SDFileFilterRepository("5260250995");
            // The constructor already fixed a folder from the company number. It is remembered for
            // cleanup before the repository is pointed at the temporary folder.
            var companyFolder = repository.FullFolderPath;
            repository.FullFolderPath = folder;
            try
            {
                var filter = new SDFileRecordFilter { Name = "Kontrahent" };
                filter.CommonContractorNIP = "7740001454";
                // CommonCardIndex is a short, so the enum is cast both when it is set and when it
                // is compared.
                filter.CommonCardIndex = (short)CardIndexState.Read;
                filter.CommonAcquireState = AcquireState.ReadyToDownloadServerDocError;
                filter.RecordFrom.DocumentDate = new DateTime(2024, 3, 1);

                repository.SaveFilter(filter);
                Assert.Equal(new[] { "Kontrahent" }, repository.FilterNames);

                var loaded = repository.GetFilter("Kontrahent");
                Assert.Equal("7740001454", loaded.CommonContractorNIP);
                Assert.Equal((short)CardIndexState.Read, loaded.CommonCardIndex);
                Assert.Equal(AcquireState.ReadyToDownloadServerDocError, loaded.CommonAcquireState);
                Assert.Equal(new DateTime(2024, 3, 1), loaded.RecordFrom.DocumentDate);
                // RecordTo was never set, so it loads as DateTime.MaxValue, meaning no upper
                // bound.
                Assert.Equal(DateTime.MaxValue, loaded.RecordTo.DocumentDate);
                // An unknown name gives null rather than an exception.
                Assert.Null(repository.GetFilter("Brak"));

                repository.DeleteFilter("Kontrahent");
                Assert.Empty(repository.FilterNames);
                Assert.Null(repository.GetFilter("Kontrahent"));
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
                // This delete is not recursive, so it succeeds only while the constructor's folder
                // stays empty; all saving went to the temporary folder.
                Directory.Delete(companyFolder);
            }
        }

        [Fact]
        public void FilterInterpreter_KeepsTheFilesTheFilterMatches()
        {
            var filter = new SDFileRecordFilter();
            filter.CommonContractorNIP = "7740001454";
            filter.CommonState = (short)DocumentState.Sended;
            filter.RecordFrom.DocumentDate = new DateTime(2024, 3, 1);
            filter.RecordTo.DocumentDate = new DateTime(2024, 3, 31);
            var interpreter = new SDFilterInterpreter(filter);
            // The predicate is built from the filter's current values before any file is tested
            // against it.
            interpreter.BuildPredicat();

            // Each file's date is an offset in days from the filter's start date.
            DriveFile File(string nip, DocumentState state, int day) => new DriveFile { ContractorNIP = nip, State = state, DocumentDate = new DateTime(2024, 3, 1).AddDays(day) };
            var files = new[]
            {
                File("7740001454", DocumentState.Sended, 0),
                File("7740001454", DocumentState.Sended, 30),
                File("5260250995", DocumentState.Sended, 5),
                File("7740001454", DocumentState.Draft, 5),
                File("7740001454", DocumentState.Sended, 31),
                null
            };

            // Offset 0 gives day 1 and offset 30 gives day 31, both inside the inclusive range.
            // The other contractor and the Draft state fail, offset 31 lands on the next month's
            // first day past the end, and the null entry is rejected without throwing.
            var kept = files.Where(interpreter.DoesItComplayTheFilter).ToList();
            Assert.Equal(new[] { 1, 31 }, kept.Select(f => f.DocumentDate.Day));
            Assert.Equal("7740001454", interpreter.MostValuableTagValue);

            // Changing the filter after BuildPredicat still changes MostValuableTagValue, so the
            // tag is read from the filter when asked. With no contractor number, the name is used
            // behind the SdContractorName label prefix.
            filter.CommonContractorNIP = null;
            filter.CommonContractorName = "Biuro Rachunkowe";
            Assert.Equal(Labels.SdContractorName + "Biuro Rachunkowe", interpreter.MostValuableTagValue);
        }

        [Fact]
        public void WorkingTasks_MergeUpdatesAddsAndDropsRows()
        {
            var rows = new TaskRows();
            var running = Row(TaskStatus.Running);
            var waiting = Row(TaskStatus.WaitingToRun);
            var faulted = Row(TaskStatus.Faulted);
            rows.Populate(running, waiting, faulted);

            // Sharing the running row's GuidId makes the refresh below replace that row instead of
            // adding one.
            var done = Row(TaskStatus.RanToCompletion, running.TaskRecord.GuidId);
            // Ten seconds ago is past the 8-second limit that the second refresh applies.
            done.TaskRecord.EndDate = DateTime.Now.AddSeconds(-10);
            var added = Row(TaskStatus.Created);
            rows.Refresh(false, done, added);
            // In a refresh that is not a removal, the matched row is replaced in place by the new
            // instance and the unknown row is appended at the end.
            Assert.Equal(new[] { done, waiting, faulted, added }, rows);

            // Rows reported as removed leave unless they failed; a row completed over 8 s ago goes.
            rows.Refresh(true, Row(TaskStatus.WaitingToRun, waiting.TaskRecord.GuidId), Row(TaskStatus.Faulted, faulted.TaskRecord.GuidId));
            // The waiting row leaves as reported, and the faulted one stays as its original
            // instance, not the one passed in. The done row goes by age though it was not
            // reported, and the added row is untouched.
            Assert.Equal(new[] { faulted, added }, rows);
        }

        /// <summary>
        /// Builds a row whose record carries the status as a short. Given an id, the row stands for
        /// an existing row of the collection; the pair's second member is left null.
        /// </summary>
        static TaskRecordsPair Row(TaskStatus state, Guid? id = null)
        {
            var record = new PwfTaskRecord { State = (short)state };
            if (id.HasValue)
                record.GuidId = id.Value;
            return new TaskRecordsPair(record, null);
        }

        /// <summary>The task rows of a grid, fed as the task manager feeds them.</summary>
        class TaskRows : WorkingTasksCollection
        {
            /// <summary>
            /// Any repository call from the collection would throw, so these tests pass only while
            /// populate and refresh leave the repositories alone. The last argument is null.
            /// </summary>
            public TaskRows() : base(Unused<IPwfTaskRepository>(), Unused<ISdFileRepository>(), new SessionParameters(), null) { }

            public void Populate(params TaskRecordsPair[] rows) => populate(rows);

            public void Refresh(bool removed, params TaskRecordsPair[] rows) => refresh(removed, rows);

            /// <summary>
            /// Returns a transparent proxy typed as T, whose every method call is routed to Invoke.
            /// </summary>
            static T Unused<T>() => (T)new UnusedProxy(typeof(T)).GetTransparentProxy();

            class UnusedProxy : RealProxy
            {
                public UnusedProxy(Type type) : base(type) { }

                public override IMessage Invoke(IMessage msg) => throw new NotSupportedException();
            }
        }
    }
}
