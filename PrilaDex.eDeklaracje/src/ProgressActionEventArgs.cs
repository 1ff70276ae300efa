/*
 * ProgressInfo carries an action name, a position (Value) out of a total (Count) and an elapsed
 * time. ProgressActionEventArgs wraps it in a CancelEventArgs, so an event handler can read the
 * progress and set Cancel to ask the raiser to stop.
 */
using System;

namespace PrilaDex.eDeklaracje {
    public class ProgressInfo {
        int count;
        int value;
        string actionName;
        TimeSpan actionTime;
        public string ActionName { get { return actionName; } set { actionName = value; } }
        public int Count { get { return count; } set { count = value; } }
        public int Value { get { return value; } set { this.value = value; } }
        public TimeSpan ActionTime { get { return actionTime; } set { actionTime = value; } }
        /// <summary>
        /// Value comes before count in the parameters, so a call such as (name, 10, 25) means item
        /// 10 of 25.
        /// </summary>
        public ProgressInfo(string actionName, int value, int count, TimeSpan actionTime) {
            this.actionName = actionName;
            this.value = value;
            this.count = count;
            this.actionTime = actionTime;
        }
        /// <summary>
        /// Leaves the elapsed time at zero, as used for the start and progress reports.
        /// </summary>
        public ProgressInfo(string actionName, int value, int count)
            : this(actionName, value, count, new TimeSpan()) {
        }
    }
    public class ProgressActionEventArgs : System.ComponentModel.CancelEventArgs {
        ProgressInfo info;
        public ProgressInfo Info { get { return info; } set { info = value; } }
        public ProgressActionEventArgs(ProgressInfo info) 
        {
            this.info = info;
        }
    }
}
