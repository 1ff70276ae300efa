using System.Threading;

namespace PrilaDex.PWF.ApplicationLayer.TasksManagement
{
    /// <summary>
    /// The work of a background task, run once by the TasksManager.
    /// </summary>
    public interface ITaskAction
    {
        /// <summary>
        /// Code under which a task is kept once among the waiting ones of its type; null when
        /// any number may wait.
        /// </summary>
        string TaskCode { get; }

        /// <summary>
        /// Runs the work; an exception fails the task, a cancellation cancels it.
        /// </summary>
        void Execute(CancellationToken cancellationToken);
    }
}
