namespace PrilaDex.PWF.ApplicationLayer.TasksManagement
{
    /// <summary>
    /// Tells whether a registered task still has to run when its turn comes.
    /// </summary>
    public interface ITaskAdequacy
    {
        /// <summary>
        /// Id of the file record the task works on (PwfTaskRecord.SdFileId).
        /// </summary>
        int SdFileId { get; }

        bool IsAdequate();
    }
}
