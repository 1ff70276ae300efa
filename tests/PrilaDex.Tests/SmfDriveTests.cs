/*
 * Checks SmerfDrive, the document flow's drive client, against the test cloud server. The drive is
 * built from a login, password, server URL and the company's data. Records are uploaded as
 * temporary drv files, then listed, downloaded, relabelled and deleted. Further tests cover
 * logins, groups, company data, and how each call reports a server that is down.
 */
using System;
using System.IO;
using System.Linq;
using PrilaDex.Puchatek.AppClient.Company;
using PrilaDex.PWF.Defs;
using PrilaDex.SDrive.Defs;
using PrilaDex.SmfDrive;
using Xunit;

namespace PrilaDex.Tests
{
    public class SmfDriveTests
    {
        /// <summary>The drive as the document flow makes it: login, password, server, the company's registration data, the log.</summary>
        static SmerfDrive Drive(CloudStandIn cloud, string login = "a@alfa.example", string password = "pa") =>
            new SmerfDrive(login, password, cloud.Url, new CurrentData { Name = "Alfa", NIP = "1000000001", City = "Gdańsk" }, new LogRepository());

        /// <summary>
        /// The record has Version 2 in the upload test and Version 1 elsewhere. The other fields
        /// are the attributes the listing is expected to return.
        /// </summary>
        static SdFileRecord Record(string fileName, short version) => new SdFileRecord
        {
            FileName = fileName, Version = version, AcceptedVersion = 1, DocumentNumber = "FV/1/2024", ContractorName = "Beta",
            ContractorNIP = "1000000002", EvidenceNumberExternal = "ZEW/7", DocumentDate = new DateTime(2024, 5, 6),
            DocumentKind = (short)DocumentKind.Invoice, State = (short)DocumentState.Sended, InternalState = (short)InternalState.Uploaded,
            HasElectronicForm = true
        };

        /// <summary>
        /// UploadFile takes a path, so the bytes go to a temporary drv file, which is deleted
        /// whatever happens.
        /// </summary>
        static bool Upload(SmerfDrive drive, SdFileRecord record, byte[] content)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".drv");
            File.WriteAllBytes(path, content);
            try { return drive.UploadFile(path, record); }
            finally { File.Delete(path); }
        }

        [Fact]
        public void CheckConnection_AuthorizesTheAccount_AndAWrongPasswordGivesAuthenticationError()
        {
            using (var cloud = new CloudStandIn())
            using (var drive = Drive(cloud))
            {
                var changes = new System.Collections.Generic.List<string>();
                // The event receives the login when authorization is gained and an empty string
                // when it is lost.
                drive.AuthorizationChanged += changes.Add;
                Assert.True(drive.CheckConnectionToSmf().Success);
                Assert.True(drive.CheckConnection().Success);
                Assert.True(drive.IsAuthorized);

                // The call with explicit credentials replaces the drive's login, so a failure
                // clears IsAuthorized.
                Assert.Equal("AUTHENTICATION_ERROR", drive.CheckConnection("a@alfa.example", "zle").ErrorCode);
                Assert.False(drive.IsAuthorized);
                Assert.Equal(new[] { "a@alfa.example", "" }, changes);
                Assert.Equal("AUTHENTICATION_ERROR", drive.CheckConnection("", "").ErrorCode);
                Assert.Equal("NO_VALID_AGREEMENT", drive.CheckConnection("c@gamma.example", "pc").ErrorCode);
            }
        }

        [Fact]
        public void UploadedPackage_ListsBackWithItsRecordsAttributes_DownloadsByNameAndGuid_TakesANewLabelByPrefix_AndIsDeleted()
        {
            using (var cloud = new CloudStandIn())
            using (var drive = Drive(cloud))
            {
                var record = Record("FV_1", 2);
                var content = new byte[] { 80, 75, 5, 6, 1, 2, 3 };
                Assert.True(Upload(drive, record, content));

                var file = drive.GetFiles(DateTime.Today, DateTime.Now.AddDays(1), "1000000002").Single();
                // The listed name is FileName with the version appended, and OriginalName is the
                // record's FileName. EvidenceNumberFK, never set on the record, comes back as an
                // empty string.
                Assert.Equal(new object[] { "FV_1.2", "FV_1", 2, 1, "FV/1/2024", "Beta", "1000000002", "ZEW/7", "", new DateTime(2024, 5, 6), DocumentKind.Invoice, DocumentState.Sended, InternalState.Uploaded, true },
                    new object[] { file.FileName, file.OriginalName, file.Version, file.AcceptedVersion, file.DocumentNumber, file.ContractorName, file.ContractorNIP, file.EvidenceNumberExternal, file.EvidenceNumberFK, file.DocumentDate, file.DocumentKind, file.State, file.InternalState, file.HasElectronicForm });
                Assert.True(record.IsCopiedFrom(file));
                Assert.Empty(drive.GetFiles(DateTime.Today, DateTime.Now.AddDays(1), "9999999999"));
                // Files can be found by a label built from a prefix and the contractor's name.
                Assert.Single(drive.GetFilesByTagLabel(Labels.SdContractorName + "Beta"));

                Assert.Equal(content, drive.DownloadFile(record.GenerateSmfFileName()).Result);
                Assert.Equal(content, drive.DownloadFileByGuid(file.ArchiveUUID.Value).Result);
                // An unknown name downloads as an empty array, not an error.
                Assert.Empty(drive.DownloadFile("FV_9.1.drv").Result);

                // The file is found by its name plus its document-number label. The label starting
                // with the accepted-version prefix is then swapped for one that carries 2.
                Assert.True(drive.UpdateLabelByPrefix(record.GenerateSmfFileName(), Labels.SdDocNumber + record.DocumentNumber, Labels.SdAcceptedVersion, Labels.SdAcceptedVersion + "2"));
                var updated = drive.GetFile(record.GenerateSmfFileName(), Labels.SdDocNumber + record.DocumentNumber);
                Assert.Equal(2, updated.AcceptedVersion);
                Assert.Equal("FV/1/2024", updated.DocumentNumber);
                // The update time is not earlier than the original upload's.
                Assert.True(updated.FileUpdateDate >= file.FileUpdateDate);

                Assert.True(drive.DeleteFile(updated));
                Assert.Null(drive.GetFile(file));
                // Deleting by name after the file is gone returns false.
                Assert.False(drive.DeleteFile(record.GenerateSmfFileName()));
            }
        }

        [Fact]
        public void UsersAndGroup_AUserIsCreatedForTheDrive_TheGroupIsMadeOnceAndItsFilesAreTheGroups()
        {
            using (var cloud = new CloudStandIn())
            using (var drive = Drive(cloud))
            {
                Assert.True(drive.HasAdminRights("a@alfa.example"));
                Assert.False(drive.HasAdminRights("clerk@alfa.example"));
                var logins = drive.GetAllLogins();
                // GetAllLogins maps user IDs to emails. The current user's ID is the one mapped to
                // the admin email.
                var admin = logins.Single(l => l.Value == "a@alfa.example").Key;
                Assert.Equal(admin, drive.GetCurrentUserId());
                Assert.True(drive.HasAdminRights(admin));
                // The clerk's single download permission does not pass CheckPermissions.
                Assert.False(drive.CheckPermissions(logins.Single(l => l.Value == "clerk@alfa.example").Key));

                Assert.True(drive.IsLoginUnique("nadawca@alfa.example"));
                var sender = drive.CreateUser("nadawca@alfa.example", null);
                Assert.NotEqual(0, sender);
                Assert.False(drive.IsLoginUnique("nadawca@alfa.example"));
                // Creating an existing login returns 0 instead of a new ID.
                Assert.Equal(0, drive.CreateUser("nadawca@alfa.example", null));
                Assert.True(drive.CheckPermissions(sender));
                Assert.Equal(new[] { "a@alfa.example", "clerk@alfa.example", "nadawca@alfa.example" }, drive.GetAllLogins().Values);

                // A file sent while the admin is in no group is left out once the group exists.
                Assert.True(Upload(drive, Record("FV_1", 1), new byte[] { 1 }));
                Assert.Single(drive.GetAllFilesForGroup());
                var group = drive.CreateGroup(new[] { sender });
                Assert.NotEqual(0, group);
                // A second CreateGroup returns the same ID and adds the admin to the existing
                // group.
                Assert.Equal(group, drive.CreateGroup(new[] { sender, admin }));
                Assert.Equal(new[] { "a@alfa.example", "nadawca@alfa.example" }, drive.GetAllGroups().Single().Members.Select(m => m.Name).OrderBy(n => n));
                Assert.True(Upload(drive, Record("FV_2", 1), new byte[] { 2 }));
                Assert.Equal("FV_2", drive.GetAllFilesForGroup().Single().OriginalName);
                // With argument 1 the group listing is empty.
                Assert.Empty(drive.GetAllFilesForGroup(1));
            }
        }

        [Fact]
        public void CompanyOfTheLoggedUser_ItsDataArchiveAndRegistrationPage()
        {
            using (var cloud = new CloudStandIn())
            using (var drive = Drive(cloud))
            {
                var company = drive.GetSmfCompanyInfo();
                Assert.Equal(new[] { "1000000001", "Alfa" }, new[] { company.NIP, company.Name });
                Assert.Equal("Alfa", drive.GetCompanyNameForLoggedUser());
                Assert.True(drive.ArchiveIsEnabled(null));
                // An unknown GUID gives false, while null checks the logged-in company.
                Assert.False(drive.ArchiveIsEnabled(Guid.NewGuid().ToString()));
                Assert.StartsWith(cloud.Url + "/www/registration?", drive.GetCurrentRegistrationUrl());
                // Switching to Delta's credentials, whose account has no archive space, turns the
                // archive off.
                drive.SetAuthenticationcredentials("d@delta.example", "pd");
                Assert.False(drive.ArchiveIsEnabled(null));
            }
        }

        [Fact]
        public void ServerDown_DownloadsGiveConnectionError_AndTheOtherCallsNothing()
        {
            using (var cloud = new CloudStandIn(start: false))
            using (var drive = Drive(cloud))
            {
                // Only downloads report the connection failure. The other calls fall back to null,
                // false or 0, as the next lines show.
                Assert.Equal("CONNECTION_ERROR", drive.DownloadFile("FV_1.1.drv").ErrorCode);
                Assert.Null(drive.GetAllFilesForGroup());
                Assert.False(Upload(drive, Record("FV_1", 1), new byte[] { 1 }));
                Assert.Equal(0, drive.CreateGroup(new[] { 1 }));
            }
        }
    }
}
