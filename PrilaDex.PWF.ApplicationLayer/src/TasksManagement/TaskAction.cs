using System;
using System.Threading;

namespace PrilaDex.PWF.ApplicationLayer.TasksManagement
{
    public class TaskAction : ITaskAction
    {
        private readonly Action<CancellationToken> action;

        public TaskAction(Action<CancellationToken> action)
        {
            this.action = action;
        }

        public virtual string TaskCode => null;

        public virtual void Execute(CancellationToken cancellationToken)
        {
            action(cancellationToken);
        }
    }

    /// <summary>
    /// A task that waits at most once under its key (e.g. the deletion of one file).
    /// </summary>
    public class UniqueTaskAction : TaskAction
    {
        private readonly string key;

        public UniqueTaskAction(string key, Action<CancellationToken> action)
            : base(action)
        {
            this.key = key;
        }

        public override string TaskCode => key;
    }
}
