using System;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The sending state of a JPK file, kept beside it (XmlSerializer, root JpkReportState) in the
    /// state file of its gate folder, and handed from the sender to the repository.
    /// </summary>
    [Serializable]
    public class JpkReportState
    {
        public JpkReportState()
        {
        }

        public JpkReportState(JpkReportRecord record)
        {
            Id = record.Id;
            Control = record.Control;
            InternalState = record.InternalState;
            SentDate = record.SentDate;
            StartSendingDate = record.StartSendingDate;
            ReferenceNumber = record.ReferenceNumber;
            Code = record.Code;
            Description = record.Description;
            Details = record.Details;
            Repository = record.Repository;
            Module = record.Module;
            Authorization = record.Authorization;
            MetadataFilename = record.MetadataFilename;
            SignedMetadataFilename = record.SignedMetadataFilename;
        }

        /// <summary>
        /// The record's id in the repository's current list.
        /// </summary>
        public int Id { get; set; }

        public ControlType Control { get; set; }

        public JpkStatus InternalState { get; set; }

        public DateTime? SentDate { get; set; }

        public DateTime? StartSendingDate { get; set; }

        public string ReferenceNumber { get; set; }

        /// <summary>
        /// The gateway's status code.
        /// </summary>
        public short Code { get; set; }

        public string Description { get; set; }

        public string Details { get; set; }

        public string Repository { get; set; }

        public string Module { get; set; }

        public AuthorizationType Authorization { get; set; }

        public string MetadataFilename { get; set; }

        public string SignedMetadataFilename { get; set; }
    }
}
