using System.Threading.Tasks;

namespace PrilaDex.PWF.ApplicationLayer.TasksManagement
{
    /// <summary>
    /// Task states as PwfTaskRecord.State stores them: the numbers of TaskStatus, which the task
    /// grids and Pwf read.
    /// </summary>
    public enum TaskState : short
    {
        InProgress = (short)TaskStatus.Running
    }

    public enum TaskManagerState
    {
        /// <summary>
        /// No background thread runs.
        /// </summary>
        Ready,

        Running,

        /// <summary>
        /// Stop was asked; the running task is being cancelled.
        /// </summary>
        Stopping
    }
}
