using System;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.JPK.ApplicationLayer.Upload
{
    /// <summary>
    /// What an operation of SendManager reports: the text to show and its progress, or, with Status
    /// set, a file's state for the repository. Count of Value files are done (before a file's report:
    /// its index). The handler may set Cancel to stop the operation.
    /// </summary>
    public class SendProgressEventArgs : EventArgs
    {
        public string Info { get; set; }

        public int PercentageProgress { get; set; }

        /// <summary>
        /// Null for a plain progress report.
        /// </summary>
        public JpkReportState Status { get; set; }

        /// <summary>
        /// True when the file's operation failed; the state is to be stored then whatever it is.
        /// </summary>
        public bool SendError { get; set; }

        public int Count { get; set; }

        public int Value { get; set; }

        public bool Cancel { get; set; }
    }
}
