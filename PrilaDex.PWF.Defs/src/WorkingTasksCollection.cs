/*
 * Keeps an observable list of task/file record pairs in step with batches of task records supplied
 * by subclasses, so a bound view can show running, waiting and recently finished tasks. Subclasses
 * call populate to replace the whole list, insert to add unseen tasks, and refresh to merge a
 * batch either as updates or as removals. Refresh and insert run their work through the dispatcher
 * when one is given. All three change the list under lockObj and share the processed GUID set, the
 * createdCount tally and the createdTasks overflow queue. Loaded and Closing attach and detach a
 * dispatcher-wide handler for unhandled exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;


using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.Defs
{
    /// <summary>
    /// Base class to define work with collection that works with local task cache
    /// </summary>
    public class WorkingTasksCollection : ObservableCollection<TaskRecordsPair>
    {
        /// <summary>
        /// Repositories and session data are kept for subclasses. The constructor rejects null for
        /// all three, but the dispatcher may be null.
        /// </summary>
        protected  SessionParameters sessionParams;
        protected  IPwfTaskRepository taskRepository;
        protected ISdFileRepository fileRepository;
        public WorkingTasksCollection(IPwfTaskRepository taskRepository, ISdFileRepository fileRepository, SessionParameters sessionParams, Dispatcher dispatcher)
        {
            if (taskRepository == null)
                throw new ArgumentNullException("taskReposiotry");

            if (fileRepository == null)
                throw new ArgumentNullException("fileRepository");

            if (sessionParams == null)
                throw new ArgumentNullException("sessionParameters");

            this.sessionParams = sessionParams;
            this.taskRepository = taskRepository;
            this.fileRepository = fileRepository;

            // With a null dispatcher, refresh and insert run their work directly on the calling
            // thread.
            this.dispatcher = dispatcher;
        }

        private Dictionary<Guid,int> recordsLog = new Dictionary<Guid,int>();
        /// <summary>
        /// Serialises populate, refresh and insert against each other. Refresh and insert take the
        /// lock inside the dispatcher call.
        /// </summary>
        protected object lockObj = new object();


        #region Dispose pattern

        private bool disposed;
        /// <summary>
        /// Runs the subclass cleanup hook once; later calls return early because disposed stays
        /// set.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }



        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                _disposing();
            }

            disposed = true;
        }

        /// <summary>
        /// Override point for subclass cleanup, reached only from Dispose(true) and at most once.
        /// </summary>
        protected virtual void _disposing() { }
        #endregion Dispose pattern

        public virtual void Closing()
        {
            // Must mirror Loaded: each Loaded call adds one subscription, so each needs a matching
            // Closing to remove it.
            if (dispatcher != null)
                dispatcher.UnhandledException -= dispatcherUnhandledException;
        }

        public virtual void Loaded()
        {
            if (dispatcher != null)
                dispatcher.UnhandledException += dispatcherUnhandledException;
        }

        /// <summary>
        /// Choke on uncaught exceptions in UI thread :/
        /// </summary>
        private void dispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marks every unhandled exception on this dispatcher as handled, not only ones raised
            // by this collection, so the dispatcher keeps running; the exception is only traced.
            e.Handled = true;
            NetworkTools.TraceError(e.Exception);
        }

        private Dispatcher dispatcher = null;
        /// <summary>
        /// True while a refresh or insert pass is changing the list. It is reset in finally, even
        /// on early return or exception.
        /// </summary>
        protected bool refreshing = false;
        /// <summary>
        /// Running tally raised for added tasks and lowered for pruned, removed and canceled ones.
        /// It can therefore differ from the number of Created rows actually listed.
        /// </summary>
        protected int createdCount = 0;
        /// <summary>
        /// From manager collection, do merge to actual collection
        /// </summary>
        /// <param name="actualTasks"></param>
        protected void refresh(bool removed, IEnumerable<TaskRecordsPair> actualTasks)
        {
            // A null batch does nothing. An empty batch still prunes finished rows before
            // returning.
            if (actualTasks == null)
                return;

            Action updateAction = () =>
            {
                lock (lockObj)
                {
                    refreshing = true;
                    try
                    {
                        // Finished rows are pruned on every call by their age since EndDate. A
                        // completed task ended 10 s ago is removed (over 8 s), while a canceled
                        // one of the same age stays until it passes 12 s.
                        DateTime now = DateTime.Now;
                        long nowTicks = now.Ticks;
                        var toRemove = this.Where(pair =>
                            (pair.TaskRecord.State == (short)TaskStatus.RanToCompletion && new TimeSpan(nowTicks - pair.TaskRecord.EndDate.Ticks).TotalSeconds > 8)      //Z8 (8 sek), mogą zniknąć
                            || (pair.TaskRecord.State == (short)TaskStatus.Canceled && new TimeSpan(nowTicks - pair.TaskRecord.EndDate.Ticks).TotalSeconds > 12)//Z12 (12 sek), mogą zniknąć
                        ).ToArray();

                        foreach (var item in toRemove)
                        {
                            this.Remove(item);
                        }
                        // The tally drops by the number of pruned rows.
                        createdCount -= toRemove.Length;

                        // processed survives between calls only while overflow tasks wait in
                        // createdTasks. With the queue empty it is reset on every refresh.
                        if (createdTasks.Count == 0)
                            processed.Clear();

                        if (actualTasks.Count() == 0)
                            return;




                        #region Removed flow
                        // Removed flow: the batch lists tasks that are gone. Their GUIDs go into
                        // processed, so a later update batch cannot add them back while processed
                        // is kept.
                        if (removed)
                        {
                            // Add completed tasks to the processed collection
                            foreach (var pair in actualTasks)
                            {
                                if (!processed.ContainsKey(pair.TaskRecord.GuidId))
                                    processed.Add(pair.TaskRecord.GuidId, 0);
                            }

                            // Left join of the current rows to the batch; rows without a match get
                            // an empty TaskRecordsPair whose TaskRecord is null. ToArray below
                            // materialises the join before the list changes, because changing an
                            // ObservableCollection while enumerating it throws.
                            var joined =
                                from my in this
                                join rem in actualTasks on my.TaskRecord.GuidId equals rem.TaskRecord.GuidId into taskGroup
                                from item in taskGroup.DefaultIfEmpty(new TaskRecordsPair())
                                select new { my, item };

                            #region check data for belong in subset, which was removed
                            foreach (var needRefresh in joined.ToArray())
                            {
                                if (needRefresh.item.TaskRecord == null)       //Nie istnieje wiersz działania po stronie serwera, pozostaw bez zmian
                                    continue;

                                // If the state differs, the row is replaced by the batch version,
                                // unless the row is already completed or canceled, in which case
                                // it keeps its final state.
                                if (needRefresh.item.TaskRecord.State != needRefresh.my.TaskRecord.State)    //Wiersz istnieje, ale różnią się stan
                                {
                                    if (needRefresh.my.TaskRecord.State == (short)TaskStatus.RanToCompletion || needRefresh.my.TaskRecord.State == (short)TaskStatus.Canceled)
                                        continue;

                                    var i = this.IndexOf(needRefresh.my);
                                    this[i] = needRefresh.item;        //Nadpisz zmiany (Zazwyczaj na wykonany)
                                }
                                else
                                {
                                    // If the state is the same, the row is dropped, except for
                                    // faulted rows, which stay visible.
                                    if (needRefresh.my.TaskRecord.State == (short)TaskStatus.Faulted)
                                        continue;

                                    this.Remove(needRefresh.my);
                                    createdCount--;
                                }
                            }
                            #endregion

                            return;
                        }
                        #endregion

                        #region Updated flow
                        // Updated flow: left join of the batch to the current rows, so each
                        // incoming task is matched to its listed row or to an empty placeholder.
                        var joined2 =

                            from fromMan in actualTasks
                            join my in this on fromMan.TaskRecord.GuidId equals my.TaskRecord.GuidId into taskGroup
                            from item in taskGroup.DefaultIfEmpty(new TaskRecordsPair())
                            select new { fromMan, item };

                        int faultCounter = 0;
                        #region check data for belong in actual subset, which was updated
                        foreach (var needRefresh in joined2.ToArray())
                        {
                            if (needRefresh.item.TaskRecord == null)       //Następuje włączenie nowego działania (nowy startuje WaitingTasksCollection)
                            {
                                // Unlisted tasks are added only if their GUID is not in processed.
                                // Recording the GUID at once also stops a second batch entry with
                                // the same GUID from being added in this pass, since the join was
                                // materialised before any add.
                                if(!processed.ContainsKey(needRefresh.fromMan.TaskRecord.GuidId))
                                { 
                                    this.Add(needRefresh.fromMan);
                                    processed.Add(needRefresh.fromMan.TaskRecord.GuidId, 0);
                                    createdCount++;
                                }
                                continue;
                            }

                            // A row that is already completed is never overwritten by a batch
                            // entry.
                            if (needRefresh.item.TaskRecord.State == (short)TaskStatus.RanToCompletion)
                                continue;

                            // Each canceled entry lowers the tally and is recorded in processed.
                            // From the 201st canceled entry in one pass, the row is removed
                            // instead of being replaced.
                            if (needRefresh.fromMan.TaskRecord.State == (short)TaskStatus.Canceled)
                            {
                                faultCounter++;

                                createdCount--;

                                if (!processed.ContainsKey(needRefresh.fromMan.TaskRecord.GuidId))
                                    processed.Add(needRefresh.fromMan.TaskRecord.GuidId, 0);

                                if (faultCounter > 200)
                                {
                                    this.Remove(needRefresh.item);
                                    continue;
                                }
                            }

                            // Otherwise the batch entry replaces the row in place, which raises a
                            // Replace notification.
                            var i = this.IndexOf(needRefresh.item);
                            this[i] = needRefresh.fromMan;        //Nadpisz zmiany
                        }
                        #endregion
                        #endregion


                        return;
                    }
                    finally
                    {
                        refreshing = false;
                    }
                }
            };
            
            // Invoke is synchronous, so refresh returns only after the merge has run on the
            // dispatcher thread, where the collection-changed events are raised.
            if (dispatcher != null)
                dispatcher.Invoke(DispatcherPriority.Normal, updateAction);
            else
                updateAction();
        }

        /// <summary>
        /// GUIDs of tasks already added, removed or canceled, checked to stop them being added
        /// again; the value is always 0 and only the key matters.
        /// </summary>
        protected Dictionary<Guid, byte> processed = new Dictionary<Guid, byte>();

        /// <summary>
        /// Add new row
        /// </summary>
        /// <param name="actualTasks"></param>
        protected void insert(IEnumerable<TaskRecordsPair> actualTasks)
        {
            // Adds batch tasks that are neither listed nor in processed, and does not prune or
            // update existing rows. Unlike refresh, it does not record added GUIDs, so duplicate
            // GUIDs within one batch are each added.
            if (actualTasks == null)
                return;

            Action insertAction = () =>
            {
                lock (lockObj)
                {
                    refreshing = true;
                    try
                    {
                        var joined2 = from fromMan in actualTasks
                                      join my in this on fromMan.TaskRecord.GuidId equals my.TaskRecord.GuidId into taskGroup
                                      from item in taskGroup.DefaultIfEmpty(new TaskRecordsPair())
                                      select new { fromMan, item };

                        // Any exception in this loop is caught and discarded; rows added before it
                        // stay in the list.
                        foreach (var needRefresh in joined2.ToArray())
                        {
                            if (needRefresh.item.TaskRecord == null)       //Następuje włączenie nowego działania (nowy startuje WaitingTasksCollection)
                            {
                                if (!processed.ContainsKey(needRefresh.fromMan.TaskRecord.GuidId))
                                {
                                    this.Add(needRefresh.fromMan);
                                    createdCount++;
                                }
                            }
                        }
                    }
                    catch (Exception ex) { }
                    finally
                    {
                        refreshing = false;
                    }
                }
            };

            if (dispatcher != null)
                dispatcher.Invoke(DispatcherPriority.Normal, insertAction);
            else
                insertAction();
        }

        /// <summary>
        /// Populate all rows and clean previously existed one - without merging
        /// </summary>
        /// <param name="actualTasks"></param>
        protected void populate(IEnumerable<TaskRecordsPair> actualTasks)
        {
            // Runs directly on the calling thread rather than through the dispatcher, holding
            // lockObj while it clears and refills the list.
            lock (lockObj)
            {
                this.Clear();

                createdCount = 0;
                foreach (var pair in actualTasks)
                {
                    if (pair.TaskRecord.State == (short)TaskStatus.Created)
                    {
                        // Created tasks are capped. The check passes for counts 0 to 100, so the
                        // first 101 are listed and the 102nd onward go to createdTasks. Other
                        // states are always listed and never counted. The queue is not emptied
                        // here, so earlier entries remain.
                        if (createdCount > 100)
                        {
                            createdTasks.Enqueue(pair);
                            continue;
                        }

                        this.Add(pair);
                        createdCount++;
                        continue;
                    }
                    
                    this.Add(pair);
                }
            }
        }

        /// <summary>
        /// Overflow of Created tasks from populate; while it is non-empty, refresh keeps processed
        /// between calls.
        /// </summary>
        protected  ConcurrentQueue<TaskRecordsPair> createdTasks = new ConcurrentQueue<TaskRecordsPair>();

        /// <summary>
        /// The default does nothing; subclasses override it to cancel the given rows.
        /// </summary>
        public virtual void CancelTasks(TaskRecordsPair[] toCancel)
        {

        }

        /// <summary>
        /// Zero by default; subclasses supply the real counts.
        /// </summary>
        public virtual int CompletedCount { get { return 0; } }
        public virtual int WaitingCount { get { return 0; } }
    }
}
