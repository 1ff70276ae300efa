/*
 * Holds one task row: identity, owning company and session, user, state, type, timing, progress,
 * task code and the drive file the task acts on. A new record gets its own fresh GuidId. The copy
 * constructor and CopyFrom transfer every field, including Id and GuidId, so a copy refers to the
 * same task. State and TypeTask are stored as short values, not enums.
 */
using System;

namespace PrilaDex.PWF.Defs
{
    /// <summary>
    /// Class to read/write PwfTaskW SQL table content.
    /// </summary>
    public class PwfTaskRecord
    {
        /// <summary>
        /// Numeric row id; 0 in a new record.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Global unique identifier of task.
        /// </summary>
        public Guid GuidId { get; set; }

        /// <summary>
        /// Company ID.
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Indicates state of task.
        /// </summary>
        public short State { get; set; }

        /// <summary>
        /// Task description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Date of starting task.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Date of ending task.
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Value indicates progress of task.
        /// The value range from 0 to 100.
        /// </summary>
        public double Progress { get; set; }

        /// <summary>
        /// Date when task is creating.
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Date when task is modified.
        /// </summary>
        public DateTime UpdateDate { get; set; }

        /// <summary>
        /// Type of task.
        /// </summary>
        public short TypeTask { get; set; }

        /// <summary>
        /// Session ID.
        /// </summary>
        public int SessionId { get; set; }

        /// <summary>
        /// User name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// ItemId of SD file that is about to upload in drive.
        /// </summary>
        public int SdFileId { get; set; }
        
        /// <summary>
        /// Code task with type aand session id
        /// </summary>
        public string TaskCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PwfTaskRecord" /> class.
        /// </summary>
        public PwfTaskRecord()
        {
            Id = 0;
            // GuidId is the only field given a non-default value: every new record gets a distinct
            // GUID, so two freshly made records never share one.
            GuidId = Guid.NewGuid();
            CompanyId = 0;
            State = 0;
            Description = string.Empty;
            StartDate = DateTime.MinValue;
            EndDate = DateTime.MinValue;
            Progress = 0.0;
            CreationDate = DateTime.MinValue;
            UpdateDate = DateTime.MinValue;
            TypeTask = 0;
            SessionId = 0;
            UserName = string.Empty;
            SdFileId = 0;
            TaskCode = string.Empty;
        }

        /// <summary>
        /// Unlike the default constructor, this sets no field first. If the source is null,
        /// CopyFrom returns at once and every field keeps its type default: GuidId is Guid.Empty
        /// and strings are null, not empty.
        /// </summary>
        public PwfTaskRecord(PwfTaskRecord sourceRecord)
        {
            CopyFrom(sourceRecord);
        }

        /// <summary>
        /// Copies field by field. Strings are immutable and all other fields are value types, so
        /// the copy shares nothing mutable with the source. A null source leaves this record
        /// unchanged. Any field added to the class must also be added here, or copies will lose it.
        /// </summary>
        public void CopyFrom(PwfTaskRecord sourceRecord)
        {
            if (sourceRecord == null)
                return;

            Id = sourceRecord.Id;
            GuidId = sourceRecord.GuidId;
            CompanyId = sourceRecord.CompanyId;
            State = sourceRecord.State;
            Description = sourceRecord.Description;
            StartDate = sourceRecord.StartDate;
            EndDate = sourceRecord.EndDate;
            Progress = sourceRecord.Progress;
            CreationDate = sourceRecord.CreationDate;
            UpdateDate = sourceRecord.UpdateDate;
            TypeTask = sourceRecord.TypeTask;
            SessionId = sourceRecord.SessionId;
            UserName = sourceRecord.UserName;
            SdFileId = sourceRecord.SdFileId;
            TaskCode = sourceRecord.TaskCode;
        }
    }
}
