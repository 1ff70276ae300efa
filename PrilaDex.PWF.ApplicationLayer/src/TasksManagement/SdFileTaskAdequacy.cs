using PrilaDex.PWF.Defs;
using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.ApplicationLayer.TasksManagement
{
    /// <summary>
    /// A task on a file record is still due while the record is in the repository at the version
    /// it was registered for.
    /// </summary>
    public class SdFileTaskAdequacy : ITaskAdequacy
    {
        private readonly ISdFileRepository fileRepository;
        private readonly SdFileRecord fileRecord;

        public SdFileTaskAdequacy(ISdFileRepository fileRepository, SdFileRecord fileRecord)
        {
            this.fileRepository = fileRepository;
            this.fileRecord = fileRecord;
        }

        public int SdFileId => fileRecord?.Id ?? 0;

        public bool IsAdequate()
        {
            var current = fileRecord == null ? null : fileRepository.GetRecord(fileRecord.Id);
            return current != null && current.Version == fileRecord.Version;
        }
    }
}
