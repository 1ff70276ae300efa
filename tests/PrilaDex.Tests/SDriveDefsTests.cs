/*
 * Checks the drive record types on their own, with no server involved. These cover how a record
 * finds its import files in a folder, how it copies from and compares with a drive file, and how a
 * list row derives its displayed acquire state. DriveFile is a plain IFile used as the copy
 * source.
 */
using System;
using System.IO;
using PrilaDex.SDrive.Defs;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>A drive file as the drive client hands it over.</summary>
    internal class DriveFile : IFile
    {
        public string FileName { get; set; }
        public string OriginalName { get; set; }
        public int Version { get; set; }
        public InternalState InternalState { get; set; }
        public DateTime FileCreationDate { get; set; }
        public DateTime FileUpdateDate { get; set; }
        public Guid? ArchiveUUID { get; set; }
        public string DocumentNumber { get; set; }
        public string ContractorNIP { get; set; }
        public string ContractorName { get; set; }
        public string EvidenceNumberExternal { get; set; }
        public string EvidenceNumberFK { get; set; }
        public DateTime DocumentDate { get; set; }
        public DocumentKind DocumentKind { get; set; }
        public DocumentState State { get; set; }
        public bool HasElectronicForm { get; set; }
        public int AcceptedVersion { get; set; }
    }

    public class SDriveDefsTests
    {
        /// <summary>
        /// The record is checked against files named after RealName, not after FileName.
        /// </summary>
        [Fact]
        public void ExistsFileToImport_NeedsTheVersionsTxt_AndItsEdpForAnElectronicForm()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                var record = new SdFileRecord { FileName = "FV_12", RealName = "FV_12.3", Version = 3 };
                Assert.False(record.ExistsFileToImport(folder));

                // The text file alone is enough while HasElectronicForm is false.
                File.WriteAllText(Path.Combine(folder, "FV_12.3.txt"), "dokument");
                Assert.True(record.ExistsFileToImport(folder));

                // With an electronic form, a matching edp file is also required.
                record.HasElectronicForm = true;
                Assert.False(record.ExistsFileToImport(folder));
                File.WriteAllText(Path.Combine(folder, "FV_12.3.edp"), "e-faktura");
                Assert.True(record.ExistsFileToImport(folder));

                // Changing RealName makes the existing files stop counting.
                record.RealName = "FV_12.4";
                Assert.False(record.ExistsFileToImport(folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CopyFromDriveFile_KeepsTheRecordsName_AndKnowsItsVersion()
        {
            var uuid = Guid.NewGuid();
            var file = new DriveFile
            {
                OriginalName = "FV_12", FileName = "FV_12_real", Version = 2, AcceptedVersion = 1,
                State = DocumentState.Sended, DocumentKind = DocumentKind.Invoice, ArchiveUUID = uuid
            };
            var record = new SdFileRecord { CompanyId = 7 };
            // The names cross over in the copy: OriginalName becomes FileName and the drive's
            // FileName becomes RealName. CompanyId is not part of IFile and keeps its value.
            record.CopyFrom(file);

            Assert.Equal("FV_12", record.FileName);
            Assert.Equal("FV_12_real", record.RealName);
            Assert.Equal((short)DocumentState.Sended, record.State);
            Assert.Equal(uuid, record.ArchiveGuid);
            Assert.Equal(7, record.CompanyId);
            Assert.True(record.IsCopiedFrom(file));
            // The name is FileName, then the version, then the drv extension: FV_12 with version 2
            // gives FV_12.2.drv.
            Assert.Equal("FV_12.2.drv", record.GenerateSmfFileName());

            file.Version = 3;
            // A version change on the drive side is enough for the record to count as no longer
            // copied.
            Assert.False(record.IsCopiedFrom(file));
        }

        [Fact]
        public void ListRow_CalculatesItsAcquireState_WhileAFilterBoundKeepsTheGivenOne()
        {
            // An item missing from the store whose accepted version 1 is below version 2 is shown
            // as ready to download with a server document error.
            var row = new SDFileRecordUI(new SdFileRecord { InternalState = (short)InternalState.NotExistInStore, AcceptedVersion = 1, Version = 2 });
            Assert.Equal(AcquireState.ReadyToDownloadServerDocError, row.AcquireState);
            Assert.Equal("Nie", row.Received_FieldName);
            // The state is computed each time it is read, so changing InternalState to Imported
            // yields None.
            row.InternalState = (short)InternalState.Imported;
            Assert.Equal(AcquireState.None, row.AcquireState);

            // A row built from null with an explicit AcquireState keeps that value. Later
            // InternalState changes do not recompute it, and a copy of the row keeps it too.
            var bound = new SDFileRecordUI((SDFileRecordUI)null) { AcquireState = AcquireState.Read, CardIndexState = CardIndexState.Buffer };
            bound.InternalState = (short)InternalState.NotExistInStore;
            Assert.Equal(AcquireState.Read, new SDFileRecordUI(bound).AcquireState);
            Assert.Equal((short)CardIndexState.Buffer, bound.CardIndex);
            Assert.Equal("Bufor", bound.CardIndexStateDescription_FieldName);

            Assert.Equal("Faktura", EnumExtensions.GetAttribute<DocumentKindInfoAttribute>(DocumentKind.Invoice).Info);
            // A value the enum does not define is described by its number.
            Assert.Equal("42", Helpers.GetDesctiption((DocumentState)42));
        }
    }
}
