/*
 * Pairs a task record with its drive file record so both can be shown together. It also turns the
 * task's stored state into a Polish display label by reading it as a Task Parallel Library status.
 */
using System.Threading.Tasks;


using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.Defs
{
    public class TaskRecordsPair
    {
        private PwfTaskRecord taskRecord = null;
        private SdFileRecord fileRecord = null;

        public TaskRecordsPair(PwfTaskRecord taskRecord, SdFileRecord fileRecord)
        {
            this.taskRecord = taskRecord;
            this.fileRecord = fileRecord;
        }

        /// <summary>
        /// Leaves both records null. WorkingTasksCollection uses such an instance as the
        /// placeholder for an unmatched join and detects it by TaskRecord being null.
        /// </summary>
        public TaskRecordsPair()
        { 
        }

        /// <summary>
        /// A null source leaves this pair unchanged. The task record is updated through its own
        /// CopyFrom. The file record is replaced by a new SdFileRecord built from the source's, or
        /// by null when the source has none.
        /// </summary>
        public void CopyFrom(TaskRecordsPair source)
        {
            if (source == null)
                return;

            taskRecord.CopyFrom(source.TaskRecord);
            fileRecord = source.FileRecord == null ? null : new SdFileRecord(source.FileRecord);
        }

        /// <summary>
        /// Record of the task
        /// </summary>
        public PwfTaskRecord TaskRecord
        {
            get { return this.taskRecord; }
        }

        /// <summary>
        /// Record of the file form drive
        /// </summary>
        public SdFileRecord FileRecord
        {
            get { return this.fileRecord; }
        }

        public string TaskStatusName
        {
            get
            {
                // With no task record the label is empty.
                if (this.taskRecord == null)
                    return string.Empty;

                // State is a short read as a TaskStatus value. All eight TaskStatus members are
                // handled, so only numbers outside that enumeration reach default and give an
                // empty string.
                switch ((TaskStatus)this.taskRecord.State)
                {
                    case TaskStatus.Canceled:
                        return "Anulowany";
                    case TaskStatus.Created:
                        return "Utworzony";
                    case TaskStatus.Faulted:
                        return "Błąd";
                    case TaskStatus.Running:
                        return "Wykonywany";
                    case TaskStatus.RanToCompletion:
                        return "Sukces";
                    case TaskStatus.WaitingForActivation:
                        return "Oczekuje aktywacji";
                    case TaskStatus.WaitingForChildrenToComplete:
                        return "Oczekuje na podrzędne";
                    case TaskStatus.WaitingToRun:
                        return "Oczekuje na uruchomienie";
                    default:
                        return string.Empty;
                }
            }
        }
    }

}
