using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// A JPK file in a folder: what its header says (JpkReader) and its sending state. Side files
    /// lie in the folder's gate folder "Bramka": the state "name.xml.state" and the receipt (UPO)
    /// "name.upo.xml".
    /// </summary>
    public class JpkReportRecord
    {
        string metadataFilename;

        /// <summary>
        /// The position in the repository's current list.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The file name without the extension ".xml".
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The folder of the file.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The form's system code without its variant, such as "JPK_V7M".
        /// </summary>
        public string SystemCode { get; set; }

        /// <summary>
        /// The form code, such as "JPK_VAT".
        /// </summary>
        public string FormCode { get; set; }

        public string TaxPayerNip { get; set; }

        public string TaxPayerName { get; set; }

        /// <summary>
        /// The first day of the period.
        /// </summary>
        public DateTime FromDate { get; set; }

        /// <summary>
        /// The purpose of the file (CelZlozenia): for JPK_VAT(3) 0 for the first file and the
        /// correction's number after; null when the header has none.
        /// </summary>
        public short? Sequence { get; set; }

        /// <summary>
        /// True when the taxpayer is a natural person.
        /// </summary>
        public bool OsobaFizyczna { get; set; }

        public string Repository { get; set; }

        public string Module { get; set; }

        public ControlType Control { get; set; }

        public JpkStatus InternalState { get; set; }

        public DateTime? SentDate { get; set; }

        public DateTime? StartSendingDate { get; set; }

        public string ReferenceNumber { get; set; }

        public short Code { get; set; }

        public string Description { get; set; }

        public string Details { get; set; }

        public AuthorizationType Authorization { get; set; }

        public JpkEpuapAction JpkEpuapAction { get; set; }

        /// <summary>
        /// The full path of the metadata file generated for the trusted profile.
        /// </summary>
        public string MetadataFilename
        {
            get { return metadataFilename; }
            set
            {
                if (metadataFilename != value)
                {
                    metadataFilename = value;
                    MetadataFilenameChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The full path of the metadata file signed with the trusted profile.
        /// </summary>
        public string SignedMetadataFilename { get; set; }

        public event EventHandler MetadataFilenameChanged;

        public string GetFileNameWithExtension()
        {
            return FileName + ".xml";
        }

        public string GetFilePathWithoutExtension()
        {
            return Path.Combine(FilePath, FileName);
        }

        public string GetFilePath()
        {
            return Path.Combine(FilePath, GetFileNameWithExtension());
        }

        public string GetStateFolderPath()
        {
            return Path.Combine(FilePath, "Bramka");
        }

        public string GetStateFilePath()
        {
            return Path.Combine(GetStateFolderPath(), FileName + ".xml.state");
        }

        public string GetUpoFilePath()
        {
            return Path.Combine(GetStateFolderPath(), FileName + ".upo.xml");
        }

        /// <summary>
        /// Where the signed copy of the metadata file may lie: in the folder of signed metadata
        /// (without one, beside the metadata file), named as the metadata file with ".xades" added
        /// or in place of its extension. The metadata file is "name.metadata.xml" in the report's
        /// folder when none has been generated yet.
        /// </summary>
        public IEnumerable<string> GetPossibleMetadataFilenameList(string docsPath)
        {
            string metadata = string.IsNullOrWhiteSpace(MetadataFilename) ? Path.Combine(FilePath, FileName + ".metadata.xml") : MetadataFilename;
            string folder = string.IsNullOrWhiteSpace(docsPath) ? Path.GetDirectoryName(metadata) : docsPath;
            return new[]
            {
                Path.Combine(folder, Path.GetFileName(metadata) + ".xades"),
                Path.Combine(folder, Path.GetFileNameWithoutExtension(metadata) + ".xades")
            };
        }

        /// <summary>
        /// Deletes the metadata file and the signed copies of it that lie where
        /// GetPossibleMetadataFilenameList looks, before the report itself is deleted.
        /// </summary>
        public void Clean(string signedMetadataPath)
        {
            foreach (string file in GetPossibleMetadataFilenameList(signedMetadataPath).Concat(new[] { MetadataFilename, SignedMetadataFilename }))
            {
                if (!string.IsNullOrWhiteSpace(file) && File.Exists(file))
                    File.Delete(file);
            }
        }
    }
}
