using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using PrilaDex.PWF.Defs;
using Timer = System.Timers.Timer;

namespace PrilaDex.PWF.ApplicationLayer.TasksManagement
{
    /// <summary>
    /// The rows of a task grid: the tasks of this session, or those of the company's other sessions, as
    /// the task repository holds them, each with its file record. The tasks not yet ended are read at
    /// once; then every second the rows changed since the last read are merged, until Dispose. Selected
    /// tasks are cancelled through the session's task manager, which knows only this session's tasks.
    /// </summary>
    public class SessionTasksCollection : WorkingTasksCollection
    {
        private readonly TasksManager tasksManager;
        private readonly bool otherSessions;
        private readonly Timer timer = new Timer(1000);
        private DateTime lastRead;

        public SessionTasksCollection(Pwf pwf, bool otherSessions, Dispatcher dispatcher)
            : base(pwf.TaskRepository, pwf.FileRepository, pwf.SessionParameters, dispatcher)
        {
            tasksManager = pwf.TasksManager;
            this.otherSessions = otherSessions;
            populate(Read(r => r.State < (short)TaskStatus.RanToCompletion));
            timer.Elapsed += (s, e) => Refresh();
            timer.Start();
        }

        public override int CompletedCount => this.Count(p => p.TaskRecord.State == (short)TaskStatus.RanToCompletion);

        public override int WaitingCount => this.Count(p => p.TaskRecord.State < (short)TaskStatus.Running) + createdTasks.Count;

        public override void CancelTasks(TaskRecordsPair[] toCancel)
        {
            tasksManager.CancelTasks(toCancel.Select(p => p.TaskRecord.GuidId));
        }

        private TaskRecordsPair[] Read(Func<PwfTaskRecord, bool> match)
        {
            lastRead = DateTime.Now;
            var records = otherSessions
                ? taskRepository.GetRecords(sessionParams.CompanyId).Where(r => r.SessionId != sessionParams.SessionId)
                : taskRepository.GetRecords(sessionParams.CompanyId, sessionParams.SessionId);
            return records.Where(match)
                .Select(r => new TaskRecordsPair(r, r.SdFileId == 0 ? null : fileRepository.GetRecord(r.SdFileId)))
                .ToArray();
        }

        /// <summary>
        /// A tick that finds the previous one still merging (the UI thread busy) is skipped.
        /// </summary>
        private void Refresh()
        {
            if (!Monitor.TryEnter(timer))
                return;
            try
            {
                var since = lastRead;
                refresh(false, Read(r => r.UpdateDate >= since));
            }
            catch (Exception e)
            {
                NetworkTools.TraceError(e);
            }
            finally
            {
                Monitor.Exit(timer);
            }
        }

        protected override void _disposing()
        {
            timer.Dispose();
        }
    }
}
