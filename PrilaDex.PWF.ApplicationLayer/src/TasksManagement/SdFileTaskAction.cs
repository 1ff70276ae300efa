using System;
using System.Threading;
using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.ApplicationLayer.TasksManagement
{
    /// <summary>
    /// Work on a file record; when it succeeds the record is given its new internal state through
    /// the state change handler (by file name). A failure leaves the record as it was.
    /// </summary>
    public class SdFileTaskAction : ITaskAction
    {
        private readonly Action<SdFileRecord, CancellationToken> action;
        private readonly Action<string, InternalState> changeState;
        private readonly InternalState internalState;

        public SdFileTaskAction(SdFileRecord fileRecord, InternalState internalState, Action<SdFileRecord, CancellationToken> action, Action<string, InternalState> changeState)
        {
            FileRecord = fileRecord;
            this.internalState = internalState;
            this.action = action;
            this.changeState = changeState;
        }

        public SdFileTaskAction(SdFileRecord fileRecord, Action<SdFileRecord, CancellationToken> action)
            : this(fileRecord, InternalState.Undefined, action, null)
        {
        }

        public SdFileRecord FileRecord { get; }

        public string TaskCode => null;

        public void Execute(CancellationToken cancellationToken)
        {
            action(FileRecord, cancellationToken);
            changeState?.Invoke(FileRecord.FileName, internalState);
        }
    }

    /// <summary>
    /// Work on a file record together with its file on the drive.
    /// </summary>
    public class SdFileIFileTaskAction : ITaskAction
    {
        private readonly Action<SdFileRecord, IFile, CancellationToken> action;
        private readonly Action<string, InternalState> changeState;
        private readonly InternalState internalState;

        public SdFileIFileTaskAction(SdFileRecord fileRecord, IFile file, InternalState internalState, Action<SdFileRecord, IFile, CancellationToken> action, Action<string, InternalState> changeState)
        {
            FileRecord = fileRecord;
            File = file;
            this.internalState = internalState;
            this.action = action;
            this.changeState = changeState;
        }

        public SdFileRecord FileRecord { get; }

        public IFile File { get; }

        public string TaskCode => null;

        public void Execute(CancellationToken cancellationToken)
        {
            action(FileRecord, File, cancellationToken);
            changeState?.Invoke(FileRecord.FileName, internalState);
        }
    }
}
