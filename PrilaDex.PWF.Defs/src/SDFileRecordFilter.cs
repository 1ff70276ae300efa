/*
 * Describes a saved filter as a range between two SDFileRecordUI bounds, RecordFrom as the lower
 * end and RecordTo as the upper. A new filter is open on both date fields, from DateTime.MinValue
 * to DateTime.MaxValue, with CalculatesAcquireState off on both bounds. The Common properties are
 * XmlIgnore and express equality conditions: each setter writes the same value into both bounds
 * and each getter reads RecordFrom, so the XML holds only Name and the two bounds.
 */
using PrilaDex.SDrive.Defs;
using System;
using System.Xml.Serialization;

namespace PrilaDex.PWF.Defs
{
    [Serializable]
    public class SDFileRecordFilter
    {
        public string Name { get; set; }

        public SDFileRecordUI RecordFrom { get; set; }
        public SDFileRecordUI RecordTo { get; set; }

        public SDFileRecordFilter()
        {
            Name = string.Empty;
            RecordFrom = new SDFileRecordUI() { DocumentDate = DateTime.MinValue, FileCreationDate = DateTime.MinValue, CalculatesAcquireState = false };
            RecordTo = new SDFileRecordUI() { DocumentDate = DateTime.MaxValue, FileCreationDate = DateTime.MaxValue, CalculatesAcquireState = false };
        }

        public SDFileRecordFilter(SDFileRecordFilter source)
            : this()
        {
            // this() runs first, so a null source leaves the default open range, because CopyFrom
            // returns without touching anything.
            this.CopyFrom(source);
        }

        public void CopyFrom(SDFileRecordFilter source)
        {
            if (source == null)
            {
                return;
            }
            Name = source.Name;
            // New SDFileRecordUI objects are built from the source bounds, so the two filters
            // never share a bound object.
            RecordFrom = new SDFileRecordUI(source.RecordFrom);
            RecordTo = new SDFileRecordUI(source.RecordTo);
        }

        [XmlIgnore]
        public string CommonDocumentNumber
        {
            // Getters read RecordFrom only, so a value set directly on RecordTo alone isn't
            // reported.
            get { return ((SdFileRecord)RecordFrom).DocumentNumber; }
            set { ((SdFileRecord)RecordTo).DocumentNumber = ((SdFileRecord)RecordFrom).DocumentNumber = value; }
        }

        [XmlIgnore]
        public string CommonContractorName
        {
            get { return ((SdFileRecord)RecordFrom).ContractorName; }
            set { ((SdFileRecord)RecordTo).ContractorName = ((SdFileRecord)RecordFrom).ContractorName = value; }
        }

        [XmlIgnore]
        public string CommonContractorNIP
        {
            get { return ((SdFileRecord)RecordFrom).ContractorNIP; }
            set { ((SdFileRecord)RecordTo).ContractorNIP = ((SdFileRecord)RecordFrom).ContractorNIP = value; }
        }

        [XmlIgnore]
        public string CommonEvidenceNumberFK
        {
            get { return ((SdFileRecord)RecordFrom).EvidenceNumberFK; }
            set { ((SdFileRecord)RecordTo).EvidenceNumberFK = ((SdFileRecord)RecordFrom).EvidenceNumberFK = value; }
        }

        [XmlIgnore]
        public string CommonEvidenceNumberExternal
        {
            get { return ((SdFileRecord)RecordFrom).EvidenceNumberExternal; }
            set { ((SdFileRecord)RecordTo).EvidenceNumberExternal = ((SdFileRecord)RecordFrom).EvidenceNumberExternal = value; }
        }


        [XmlIgnore]
        public short CommonDocumentKind
        {
            get { return ((SdFileRecord)RecordFrom).DocumentKind; }
            set { ((SdFileRecord)RecordTo).DocumentKind = ((SdFileRecord)RecordFrom).DocumentKind = value; }
        }

        [XmlIgnore]
        public short CommonState
        {
            get { return ((SdFileRecord)RecordFrom).State; }
            set { ((SdFileRecord)RecordTo).State = ((SdFileRecord)RecordFrom).State = value; }
        }

        [XmlIgnore]
        public short CommonInternalState
        {
            get { return ((SdFileRecord)RecordFrom).InternalState; }
            set { ((SdFileRecord)RecordTo).InternalState = ((SdFileRecord)RecordFrom).InternalState = value; }
        }

        [XmlIgnore]
        public AcquireState CommonAcquireState
        {
            // Unlike the other Common properties, AcquireState is reached on SDFileRecordUI
            // without a cast to SdFileRecord.
            get { return RecordFrom.AcquireState; }
            set { RecordTo.AcquireState = RecordFrom.AcquireState = value; }
        }

        [XmlIgnore]
        public short CommonCardIndex
        {
            get { return ((SdFileRecord)RecordFrom).CardIndex; }
            set { ((SdFileRecord)RecordTo).CardIndex = ((SdFileRecord)RecordFrom).CardIndex = value; }
        }
    }
}
