using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using PrilaDex.Puchatek.AppClient;
using PrilaDex.Puchatek.AppClient.Archives;
using PrilaDex.Puchatek.AppClient.Groups;
using PrilaDex.Puchatek.AppClient.Users;
using PrilaDex.Puchatek.Core;
using PrilaDex.SDrive.Defs;

namespace PrilaDex.SmfDrive
{
	/// <summary>
	/// The drive client over the cloud service's client (PuchatekService): the drive's files are
	/// the company's archive items "{FileName}.{Version}.drv" with their attributes in labels, its
	/// users the company's logins, and the sender and receiver share one group. The service's
	/// configuration is kept here, as its ICallbackHandler. Connection checks and downloads return
	/// the service's error codes ("AUTHENTICATION_ERROR", "CONNECTION_ERROR", ...); the other calls
	/// log a failure and return null, false or 0.
	/// </summary>
	public class SmerfDrive : ISmfDrive, ICallbackHandler
	{
		/// <summary>
		/// Name of the group that CreateGroup makes or, when it is there, sets the members of.
		/// </summary>
		public const String GroupName = "PWF";

		/// <summary>
		/// What a user made by CreateUser or EditUser may do: the drive's archive calls.
		/// </summary>
		private static readonly Permission[] DrivePermissions = { Permission.canArchiveDocument, Permission.canDeleteArchivedDocument };

		private readonly IContractorData registrationData;
		private readonly ILogRepository logRepository;
		private IPuchatekService client;
		private IDictionary<String, String> config;

		public event Action<String> AuthorizationChanged;

		public SmerfDrive(String login, String password, String apiUrl, IContractorData registrationData, ILogRepository logRepository)
		{
			this.registrationData = registrationData;
			this.logRepository = logRepository;
			client = PuchatekService.Create(apiUrl, this);
			SetAuthenticationcredentials(login, password);
		}

		public Boolean IsAuthorized { get; private set; }

		public String LoggedUserName { get; set; }

		public Boolean CommunicationSuspended { get; set; }

		/// <summary>
		/// The service takes the login and the SHA-256 (hex) of the password; without both the
		/// drive has no credentials. IsAuthorized tells the last check's result until the next one.
		/// </summary>
		public void SetAuthenticationcredentials(String login, String password)
		{
			LoggedUserName = login;
			if (String.IsNullOrEmpty(login) || String.IsNullOrEmpty(password))
			{
				client.Credentials = null;
				return;
			}

			using (var sha = SHA256.Create())
			{
				client.SetAuthenticationCredentials(login, String.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(password)).Select(b => b.ToString("x2"))));
			}
		}

		public void Deauthorize()
		{
			client.Credentials = null;
			LoggedUserName = String.Empty;
			Authorized(false);
		}

		public DefaultOperationResult CheckConnection()
		{
			var result = client.Credentials == null
				? new DefaultOperationResult("AUTHENTICATION_ERROR", "Nie podano adresu email lub hasła.")
				: Result(client.CheckConnection(true));
			Authorized(result.Success);
			return result;
		}

		public DefaultOperationResult CheckConnection(String login, String password)
		{
			SetAuthenticationcredentials(login, password);
			return CheckConnection();
		}

		public DefaultOperationResult CheckConnectionToSmf()
		{
			return Result(client.CheckConnection(false));
		}

		public Boolean ForceAuthorization()
		{
			return CheckConnection().Success;
		}

		public Boolean ArchiveIsEnabled(String companyId)
		{
			return Call(() =>
			{
				var enabled = client.GetArchivisationEnabled();
				return enabled.Success && enabled.Result
					&& (String.IsNullOrEmpty(companyId) || String.Equals(companyId, client.GetLoginInfo().CompanyUUID, StringComparison.OrdinalIgnoreCase));
			}, false);
		}

		public void DisableArchiveNotifications()
		{
			Call(() =>
			{
				var frequency = client.GetNotificationFrequency();
				if (frequency == null)
				{
					return false;
				}

				frequency.Archived = false;
				return client.SetNotificationsFrequency(frequency);
			}, false);
		}

		public DefaultOperationResult<Byte[]> DownloadFile(String fileName)
		{
			return Download(() => client.GetFileContent(fileName));
		}

		public DefaultOperationResult<Byte[]> DownloadFileByGuid(Guid archiveUUID)
		{
			return Download(() => client.GetFileContent(archiveUUID));
		}

		/// <summary>
		/// Stores the package under its record's drive name, with the record's attributes as labels,
		/// in the groups of the logged user; a name already there is archived again.
		/// </summary>
		public Boolean UploadFile(String fileToUpload, SdFileRecord fileRecord)
		{
			return Call(() =>
			{
				var result = client.UploadFileToArchive(new PutArchiveRequest
				{
					Name = fileRecord.GenerateSmfFileName(),
					Size = (Int32)new FileInfo(fileToUpload).Length,
					FilePath = fileToUpload,
					Labels = DriveFile.LabelsOf(fileRecord),
					Groups = CurrentLogin().Groups?.Select(g => (Int32)g.Id).ToList() ?? new List<Int32>(),
					ForceArchive = true
				});
				if (!result.Success)
				{
					logRepository?.SaveMessage(result.ErrorCode + ": " + result.ErrorMessage);
				}
				return result.Success;
			}, false);
		}

		public IFile GetFile(IFile fileInfo)
		{
			return GetFile(PackageName(fileInfo), Labels.SdDocNumber + fileInfo.DocumentNumber);
		}

		public IFile GetFile(String fileName, String label)
		{
			return Call(() => Files(new ArchiveRequest { FileName = fileName, LabelText = label }).FirstOrDefault(), null);
		}

		/// <summary>
		/// Files created in the period whose labels hold the label's text.
		/// </summary>
		public IEnumerable<IFile> GetFiles(DateTime fromDate, DateTime toDate, String label)
		{
			var request = new ArchiveRequest { From = fromDate, To = toDate };
			if (!String.IsNullOrEmpty(label))
			{
				request.Phrase = new Phrase { Text = label, SearchVariants = new List<PhraseArea> { PhraseArea.TAGLABEL } };
			}
			return Call(() => Files(request).ToList(), null);
		}

		public List<IFile> GetFilesByTagLabel(String tagLabel)
		{
			return Call(() => Files(new ArchiveRequest { LabelText = tagLabel }).ToList(), null);
		}

		/// <summary>
		/// Files in the groups of the logged user (all files for a user in no group); with a period,
		/// only those created at least that many days ago.
		/// </summary>
		public IEnumerable<IFile> GetAllFilesForGroup(Int32? daysPeriod = null)
		{
			return Call(() =>
			{
				var request = new ArchiveRequest();
				if (daysPeriod.HasValue)
				{
					request.To = DateTime.Now.AddDays(-daysPeriod.Value);
				}
				var groups = (CurrentLogin().Groups ?? new List<LoginGroup>()).Select(g => g.Id).ToList();
				return Files(request, i => groups.Count == 0 || (i.Groups ?? new GroupInfo[0]).Any(g => groups.Contains(g.Id))).ToList();
			}, null);
		}

		public Boolean DeleteFile(Guid id)
		{
			return Call(() => client.DeleteFile(id), false);
		}

		public Boolean DeleteFile(IFile fileToDelete)
		{
			return fileToDelete.ArchiveUUID.HasValue ? DeleteFile(fileToDelete.ArchiveUUID.Value) : DeleteFile(PackageName(fileToDelete));
		}

		/// <summary>
		/// Deletes every package stored under the name.
		/// </summary>
		public Boolean DeleteFile(String fileToDelete)
		{
			return Call(() =>
			{
				var items = Items(new ArchiveRequest { FileName = fileToDelete }).ToList();
				return items.Count > 0 && items.All(i => client.DeleteFile(i.ArchiveUUID));
			}, false);
		}

		public Boolean UpdateLabel(List<Guid> archiveIds, List<String> labels)
		{
			return Call(() => client.UpdateLabels(archiveIds, labels), false);
		}

		public Boolean UpdateLabelByFile(IFile fileInfo, List<String> labels)
		{
			var id = fileInfo.ArchiveUUID ?? GetFile(fileInfo)?.ArchiveUUID;
			return id.HasValue && UpdateLabel(new List<Guid> { id.Value }, labels);
		}

		/// <summary>
		/// Finds the package by name and label and replaces its labels that start with the prefix
		/// by the new label.
		/// </summary>
		public Boolean UpdateLabelByPrefix(String fileName, String labelToSearch, String prefix, String newLabel)
		{
			return Call(() =>
			{
				var item = Items(new ArchiveRequest { FileName = fileName, LabelText = labelToSearch }).FirstOrDefault();
				return item != null && client.UpdateLabels(new List<Guid> { item.ArchiveUUID },
					(item.TagLabels ?? new Taglabel[0]).Select(l => l.Name).Where(l => !l.StartsWith(prefix, StringComparison.Ordinal)).Concat(new[] { newLabel }).ToList());
			}, false);
		}

		/// <summary>
		/// Rewrites the file's labels from its attributes.
		/// </summary>
		public void UpdateFile(String realName, IFile sdFile)
		{
			var record = new SdFileRecord();
			record.CopyFrom(sdFile);
			UpdateLabelByFile(sdFile, DriveFile.LabelsOf(record));
		}

		public Int32 CreateUser(String email, IEnumerable<Int64> groups)
		{
			return Call(() => client.CreateLogin(email, DrivePermissions.ToList(), groups)?.Id ?? 0, 0);
		}

		public Boolean EditUser(Int32 userId, IEnumerable<Int64> groups = null)
		{
			return Call(() => client.EditLogin(userId, DrivePermissions.ToList(), groups) != null, false);
		}

		public Boolean ModifyUser(Int32 id, IEnumerable<Int64> groups, Boolean disableArchiveNotification = false)
		{
			if (disableArchiveNotification && id == GetCurrentUserId())
			{
				DisableArchiveNotifications();
			}
			return EditUser(id, groups);
		}

		/// <summary>
		/// Makes the drive's group with these members or, when it is there, sets its members;
		/// returns its id, 0 on failure.
		/// </summary>
		public Int64 CreateGroup(IEnumerable<Int32> members)
		{
			return Call(() =>
			{
				var group = client.GetAllGroupsForContractor()?.FirstOrDefault(g => g.Name == GroupName);
				var done = group == null
					? client.CreateGroup(new GroupRequest { Name = GroupName, Members = members.ToList(), Rules = new List<GroupRuleDef>() })
					: client.ModifyGroup(group.Id, new GroupDataPost { Name = GroupName, Members = members.ToList() });
				return done ? client.GetAllGroupsForContractor().First(g => g.Name == GroupName).Id : 0;
			}, 0L);
		}

		public List<GroupData> GetAllGroups()
		{
			return Call(() => client.GetAllGroupsForContractor(), null);
		}

		public Dictionary<Int32, String> GetAllLogins()
		{
			return Call(() => client.GetAllLogins().ToDictionary(l => l.Id, l => l.Email), null);
		}

		public Boolean IsLoginUnique(String email)
		{
			return Call(() => client.IsLoginUnique(email), false);
		}

		public Boolean HasAdminRights(Int32 userId)
		{
			return Call(() => client.GetLogin(userId)?.isAdmin == true, false);
		}

		public Boolean HasAdminRights(String userEmail)
		{
			return Call(() => client.GetAllLogins().Any(l => String.Equals(l.Email, userEmail, StringComparison.OrdinalIgnoreCase) && l.isAdmin == true), false);
		}

		/// <summary>
		/// Whether the user may work with the drive: an administrator, or a login with the right to
		/// the archive.
		/// </summary>
		public Boolean CheckPermissions(Int32 userId)
		{
			return Call(() =>
			{
				var login = client.GetLogin(userId);
				return login != null && (login.isAdmin == true || (login.Permissions?.Contains(Permission.canArchiveDocument) ?? false));
			}, false);
		}

		public Int32 GetCurrentUserId()
		{
			return Call(() => client.GetLoginInfo()?.LoginId ?? 0, 0);
		}

		public String GetCompanyNameForLoggedUser()
		{
			return Call(() => client.GetLoginInfo()?.CompanyName, null);
		}

		public CompanyInfo GetSmfCompanyInfo()
		{
			return Call(() =>
			{
				var data = client.GetCompanyData()?.CurrentData;
				return data == null ? null : new CompanyInfo(data.NIP, data.Name);
			}, null);
		}

		/// <summary>
		/// The address of the service's registration page for the company's data.
		/// </summary>
		public String GetCurrentRegistrationUrl()
		{
			return client.GetRegistrationURL(registrationData);
		}

		/// <summary>
		/// Points the drive at another server; the credentials stay.
		/// </summary>
		public void SetServerConfiguration(String url, Object serverType)
		{
			var credentials = client.Credentials;
			client.Dispose();
			config = null;
			client = PuchatekService.Create(url, this);
			client.Credentials = credentials;
		}

		public void Dispose()
		{
			client.Dispose();
		}

		IDictionary<String, String> ICallbackHandler.LoadConfig()
		{
			return config;
		}

		void ICallbackHandler.SaveConfig(IDictionary<String, String> config)
		{
			this.config = new Dictionary<String, String>(config);
		}

		List<ContractorRequest> ICallbackHandler.GetAllContractors()
		{
			return new List<ContractorRequest>();
		}

		private void Authorized(Boolean authorized)
		{
			if (IsAuthorized != authorized)
			{
				IsAuthorized = authorized;
				AuthorizationChanged?.Invoke(authorized ? LoggedUserName : String.Empty);
			}
		}

		/// <summary>
		/// The connection is checked first, so a failure comes back with the service's code; a
		/// package the drive does not have comes back as empty content.
		/// </summary>
		private DefaultOperationResult<Byte[]> Download(Func<Byte[]> content)
		{
			var check = CheckConnection();
			if (!check.Success)
			{
				return new DefaultOperationResult<Byte[]>(check.ErrorCode, check.ErrorMessage);
			}

			try
			{
				return new DefaultOperationResult<Byte[]>(content());
			}
			catch (Exception e)
			{
				logRepository?.SaveException(e);
				return new DefaultOperationResult<Byte[]>("CONNECTION_ERROR", e.Message);
			}
		}

		private Login CurrentLogin()
		{
			return client.GetLogin(client.GetLoginInfo().LoginId);
		}

		/// <summary>
		/// Every page of the query's document packages.
		/// </summary>
		private IEnumerable<ArchiveItem> Items(ArchiveRequest request)
		{
			var items = new List<ArchiveItem>();
			request.PageLen = 100;
			for (request.Page = 0; ; request.Page++)
			{
				var response = client.GetArchiveItems(request);
				items.AddRange(response.Data);
				if (response.Data.Length == 0 || items.Count >= response.Records)
				{
					return items.Where(DriveFile.IsPackage);
				}
			}
		}

		private IEnumerable<IFile> Files(ArchiveRequest request, Func<ArchiveItem, Boolean> which = null)
		{
			return Items(request).Where(which ?? (i => true)).Select(i => new DriveFile(i));
		}

		private static String PackageName(IFile file)
		{
			return Helpers.GenerateSmfFileName(file.DocumentNumber, file.OriginalName, file.Version.ToString());
		}

		private static DefaultOperationResult Result(IOperationResult result)
		{
			return result as DefaultOperationResult ?? (result.Success ? DefaultOperationResult.SuccessResult : new DefaultOperationResult(result.ErrorCode, result.ErrorMessage));
		}

		/// <summary>
		/// The service's archive, login and group calls throw when it cannot be reached or refuses
		/// the account: the failure is logged and the fallback returned.
		/// </summary>
		private T Call<T>(Func<T> call, T fallback)
		{
			try
			{
				return call();
			}
			catch (Exception e)
			{
				logRepository?.SaveException(e);
				return fallback;
			}
		}
	}
}
