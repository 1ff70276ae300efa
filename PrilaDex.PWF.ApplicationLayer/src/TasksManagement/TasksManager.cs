/*
 * Keeps registered tasks in a first-in, first-out queue and runs them on one worker thread, all
 * under a single lock, gate. Registering, pausing, stopping and cancelling change the shared queue
 * or flags under gate and then PulseAll it, which wakes the worker from its Wait in Work. A task
 * runs outside the lock, so registration and cancellation go on meanwhile. Each run gets a token
 * linked to the manager's, so either Stop or CancelTasks can cancel it. Every state change goes
 * through Save, which writes the task's repository row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrilaDex.PWF.Defs;
using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.ApplicationLayer.TasksManagement
{
    /// <summary>
    /// Runs the session's registered tasks one after another on a background thread. Each task has
    /// its row in the task repository, whose State holds a TaskStatus: Created when registered,
    /// Running, then RanToCompletion, Faulted or Canceled. While the manager is paused (the drive is
    /// not connected) the tasks wait; Stop cancels the running task and the waiting ones, CancelTasks
    /// those of the ids given (the rows selected in the task grid).
    /// </summary>
    public class TasksManager
    {
        /// <summary>
        /// Lock for the shared fields below, and the monitor the worker waits on when it has
        /// nothing to do.
        /// </summary>
        private readonly object gate = new object();
        private readonly Queue<RegisteredTask> waiting = new Queue<RegisteredTask>();
        private RegisteredTask current;
        private Thread worker;
        private CancellationTokenSource cancellation;
        private bool paused;
        private Pwf pwf;

        public TaskManagerState State { get; private set; } = TaskManagerState.Ready;

        public bool IsManagerPaused
        {
            get { return paused; }
            set
            {
                lock (gate)
                {
                    paused = value;
                    // Wakes the worker so it rechecks paused; without the pulse, unpausing would
                    // leave it waiting until the next registration.
                    Monitor.PulseAll(gate);
                }
            }
        }

        /// <summary>
        /// Whether a task of this session waits or runs.
        /// </summary>
        public bool CurrenSessionActiveTaskExists
        {
            get
            {
                lock (gate)
                {
                    return current != null || waiting.Count > 0;
                }
            }
        }

        public void Initialize()
        {
            lock (gate)
            {
                waiting.Clear();
            }
        }

        /// <summary>
        /// Starts the background thread for the session (its repositories, company and user).
        /// </summary>
        public void Run(Pwf pwf)
        {
            lock (gate)
            {
                // A later call only swaps the session used for new rows and for logging; a worker
                // that is already running is kept, not restarted.
                this.pwf = pwf;
                if (worker != null)
                {
                    return;
                }

                // A new source for each run, since a cancelled source stays cancelled.
                cancellation = new CancellationTokenSource();
                State = TaskManagerState.Running;
                worker = new Thread(Work) { IsBackground = true, Name = "PWF tasks" };
                worker.Start();
            }
        }

        public void Stop()
        {
            lock (gate)
            {
                if (worker == null)
                {
                    return;
                }

                State = TaskManagerState.Stopping;
                // Stop does not wait. The running task sees its linked token cancelled; once it
                // returns, the worker marks the queue Canceled and ends.
                cancellation.Cancel();
                Monitor.PulseAll(gate);
            }
        }

        public void Deinitialize()
        {
            Stop();
            lock (gate)
            {
                waiting.Clear();
                pwf = null;
            }
        }

        public void RegisterTask(TypeTask typeTask, ITaskAction taskAction, ITaskAdequacy taskAdequacy)
        {
            lock (gate)
            {
                // Duplicates are looked for only among waiting tasks, so an equal task may be
                // queued while one runs. A null code is never deduplicated.
                if (taskAction.TaskCode != null
                    && waiting.Any(t => t.Record.TypeTask == (short)typeTask && t.Record.TaskCode == taskAction.TaskCode))
                {
                    return;
                }

                // Without a session (before Run or after Deinitialize) the row gets zero ids and
                // an empty user, and Save writes nothing.
                var session = pwf?.SessionParameters;
                var record = new PwfTaskRecord
                {
                    CompanyId = session?.CompanyId ?? 0,
                    SessionId = session?.SessionId ?? 0,
                    UserName = session?.UserLogin ?? string.Empty,
                    TypeTask = (short)typeTask,
                    Description = typeTask.GetDesctiption(),
                    TaskCode = taskAction.TaskCode ?? string.Empty,
                    SdFileId = taskAdequacy?.SdFileId ?? 0,
                    CreationDate = DateTime.Now
                };
                // Saved as Created before it is queued, so the row exists before the worker can
                // take it.
                Save(record, TaskStatus.Created);
                waiting.Enqueue(new RegisteredTask { Action = taskAction, Adequacy = taskAdequacy, Record = record });
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>
        /// A waiting task of these ids is not run; the running one has its token cancelled. Ids of
        /// other sessions' tasks are not this manager's and stay as they are.
        /// </summary>
        public void CancelTasks(IEnumerable<Guid> taskIds)
        {
            lock (gate)
            {
                var ids = new HashSet<Guid>(taskIds);
                // Rebuilds the queue from the kept tasks in their order, since a Queue cannot
                // remove items from its middle.
                var keep = waiting.Where(t => !ids.Contains(t.Record.GuidId)).ToList();
                foreach (var task in waiting.Where(t => ids.Contains(t.Record.GuidId)))
                {
                    Save(task.Record, TaskStatus.Canceled);
                }
                waiting.Clear();
                keep.ForEach(waiting.Enqueue);
                if (current != null && ids.Contains(current.Record.GuidId))
                {
                    // The run ends as Canceled only if the action throws
                    // OperationCanceledException for the token; an action that ignores the token
                    // completes normally.
                    current.Cancellation.Cancel();
                }
            }
        }

        public void RegisterTasks(TypeTask typeTask, Tuple<ITaskAction, ITaskAdequacy>[] tasks)
        {
            foreach (var task in tasks)
            {
                RegisterTask(typeTask, task.Item1, task.Item2);
            }
        }

        private void Work()
        {
            while (true)
            {
                RegisteredTask task;
                lock (gate)
                {
                    // Waits while paused or empty; a cancelled manager leaves the wait at once,
                    // even while paused.
                    while (!cancellation.IsCancellationRequested && (paused || waiting.Count == 0))
                    {
                        Monitor.Wait(gate);
                    }

                    if (cancellation.IsCancellationRequested)
                    {
                        while (waiting.Count > 0)
                        {
                            Save(waiting.Dequeue().Record, TaskStatus.Canceled);
                        }
                        // Clearing worker here, under gate, is what lets a later Run start a new
                        // thread.
                        worker = null;
                        State = TaskManagerState.Ready;
                        return;
                    }

                    task = current = waiting.Dequeue();
                    task.Cancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellation.Token);
                }

                // Runs outside the lock so that RegisterTask, CancelTasks and Stop are not blocked
                // by a long task.
                Execute(task, task.Cancellation.Token);

                lock (gate)
                {
                    current = null;
                    // current is cleared in the same lock, so CancelTasks never calls Cancel on a
                    // disposed source.
                    task.Cancellation.Dispose();
                }
            }
        }

        private void Execute(RegisteredTask task, CancellationToken cancellationToken)
        {
            // A task that is no longer due is marked Canceled without running, and gets neither a
            // StartDate nor the Running state.
            if (task.Adequacy != null && !task.Adequacy.IsAdequate())
            {
                Save(task.Record, TaskStatus.Canceled);
                return;
            }

            task.Record.StartDate = DateTime.Now;
            Save(task.Record, TaskStatus.Running);
            var state = TaskStatus.RanToCompletion;
            try
            {
                task.Action.Execute(cancellationToken);
            }
            catch (OperationCanceledException)
            {
                state = TaskStatus.Canceled;
            }
            catch (Exception e)
            {
                state = TaskStatus.Faulted;
                pwf?.LogRepository?.SaveException(e);
            }

            // Set for every run that ends, whether it completed, failed or was cancelled.
            task.Record.Progress = 100;
            Save(task.Record, state);
        }

        /// <summary>
        /// An ended task gets its end date, which the task grid keeps its row by for a while.
        /// </summary>
        private void Save(PwfTaskRecord record, TaskStatus state)
        {
            record.State = (short)state;
            record.UpdateDate = DateTime.Now;
            // TaskStatus puts RanToCompletion (5), Canceled (6) and Faulted (7) last. So Canceled,
            // 6 ≥ 5, gets an EndDate, while Running (3) does not.
            if (state >= TaskStatus.RanToCompletion)
            {
                record.EndDate = record.UpdateDate;
            }
            try
            {
                // A failed write is logged and swallowed, so neither the worker thread nor the
                // caller is stopped by it.
                pwf?.TaskRepository?.SaveRecord(record);
            }
            catch (Exception e)
            {
                pwf?.LogRepository?.SaveException(e);
            }
        }

        private class RegisteredTask
        {
            public ITaskAction Action;
            public ITaskAdequacy Adequacy;
            public PwfTaskRecord Record;
            /// <summary>
            /// Set only when the worker takes the task; null while the task waits.
            /// </summary>
            public CancellationTokenSource Cancellation;
        }
    }
}
