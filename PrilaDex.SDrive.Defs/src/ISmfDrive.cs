using System;
using System.Collections.Generic;

using PrilaDex.Puchatek.AppClient.Groups;
using PrilaDex.Puchatek.Core;

namespace PrilaDex.SDrive.Defs
{
	/// <summary>
	/// SMF drive service definition
	/// </summary>
	public interface ISmfDrive : IDisposable
	{
		/// <summary>
		/// Event raised when SMF authorization changed
		/// </summary>
		event Action<String> AuthorizationChanged;

		/// <summary>
		/// SMF SD Authorization status.
		/// </summary>
		/// <value>
		///   <c>true</c> if authorized; otherwise, <c>false</c>.
		/// </value>
		Boolean IsAuthorized { get; }

		/// <summary>
		/// Logged user name.
		/// </summary>
		String LoggedUserName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether archive operations should be suspended.
		/// </summary>
		/// <value>
		///   <c>true</c> if communication suspended; otherwise, <c>false</c>.
		/// </value>
		Boolean CommunicationSuspended { get; set; }

		/// <summary>
		/// Archiwizacja plików włączona.
		/// </summary>
		/// <param name="companyId">The identifier.</param>
		/// <returns>True if archived</returns>
		Boolean ArchiveIsEnabled(String companyId);

		/// <summary>
		/// Checks the connection.
		/// </summary>
		/// <returns>Operation result</returns>
		DefaultOperationResult CheckConnection();

		/// <summary>
		/// Checks the connection.
		/// </summary>
		/// <param name="login">The login.</param>
		/// <param name="password">The password.</param>
		/// <returns>Operation result</returns>
		DefaultOperationResult CheckConnection(String login, String password);

		/// <summary>
		/// Metoda sprawdza połączenie
		/// </summary>
		DefaultOperationResult CheckConnectionToSmf();

		/// <summary>
		/// Checks the permissions.
		/// </summary>
		/// <param name="userId">The user.</param>
		/// <returns><c>true</c> if OK</returns>
		Boolean CheckPermissions(Int32 userId);

		/// <summary>
		/// Creates the group.
		/// </summary>
		/// <param name="members">The member ids.</param>
		/// <returns>Group id</returns>
		Int64 CreateGroup(IEnumerable<Int32> members);

		/// <summary>
		/// Creates the user.
		/// </summary>
		/// <param name="email">The e-mail.</param>
		/// <param name="groups">The groups.</param>
		/// <returns>User id</returns>
		Int32 CreateUser(String email, IEnumerable<Int64> groups);

		/// <summary>
		/// Deauthorizes this instance.
		/// </summary>
		void Deauthorize();

		/// <summary>
		/// Deletes the file.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <returns><c>true</c> if deleted</returns>
		Boolean DeleteFile(Guid id);

		/// <summary>
		/// Deletes the file.
		/// </summary>
		/// <param name="fileToDelete">The file to delete.</param>
		/// <returns><c>true</c> if deleted</returns>
		Boolean DeleteFile(IFile fileToDelete);

		/// <summary>
		/// Deletes the file.
		/// </summary>
		/// <param name="fileToDelete">The file to delete.</param>
		/// <returns><c>true</c> if deleted</returns>
		Boolean DeleteFile(String fileToDelete);

		/// <summary>
		/// Disables archive notifications
		/// </summary>
		void DisableArchiveNotifications();

		/// <summary>
		/// Releases the resources.
		/// </summary>
		void Dispose();

		/// <summary>
		/// Downloads the file.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns>Downloaded bytes</returns>
		DefaultOperationResult<Byte[]> DownloadFile(String fileName);

		/// <summary>
		/// Downloads the file by its GUID.
		/// </summary>
		/// <param name="archiveUUID">Archive GUID.</param>
		/// <returns>Operation result with file data</returns>
		DefaultOperationResult<byte[]> DownloadFileByGuid(Guid archiveUUID);

		/// <summary>
		/// Edits the user.
		/// </summary>
		/// <param name="userId">The user identifier.</param>
		/// <param name="groups">The groups.</param>
		/// <returns><c>true</c> if OK</returns>
		Boolean EditUser(Int32 userId, IEnumerable<Int64> groups = null);

		/// <summary>
		/// Wymuszenie reauoryzacji na serwerze.
		/// </summary>
		Boolean ForceAuthorization();

		/// <summary>
		/// Gets the files for specified group.
		/// </summary>
		/// <param name="daysPeriod">File creation period in days.</param>
		/// <returns>List of succesfuly fetched files.</returns>
		IEnumerable<IFile> GetAllFilesForGroup(Int32? daysPeriod = null);

		/// <summary>
		/// Gets all groups.
		/// </summary>
		/// <returns>Operation result.</returns>
		List<GroupData> GetAllGroups();

		/// <summary>
		/// Gets all logins for loaded company.
		/// </summary>
		/// <returns>Logins</returns>
		Dictionary<Int32, String> GetAllLogins();

		/// <summary>
		/// Gets the name of the company for logged user.
		/// </summary>
		String GetCompanyNameForLoggedUser();

		/// <summary>
		/// Gets the current registration URL.
		/// </summary>
		String GetCurrentRegistrationUrl();

		/// <summary>
		/// Gets the current user identifier.
		/// </summary>
		/// <returns>User id</returns>
		Int32 GetCurrentUserId();

		/// <summary>
		/// Gets the SMF file info.
		/// </summary>
		/// <param name="fileInfo">File info.</param>
		/// <returns>File info SD scheme</returns>
		IFile GetFile(IFile fileInfo);

		/// <summary>
		/// Gets the SMF file.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <param name="label">File SDriveLabel.</param>
		/// <returns>File info SD scheme</returns>
		IFile GetFile(String fileName,
			String label);

		/// <summary>
		/// Gets the SMF files.
		/// </summary>
		/// <param name="fromDate">Date /time from.</param>
		/// <param name="toDate">Date / time to.</param>
		/// <param name="label">The label.</param>
		/// <returns>Založone na powyższych kryteriach</returns>
		IEnumerable<IFile> GetFiles(DateTime fromDate,
			DateTime toDate,
			String label);

		/// <summary>
		/// Gets the files by tag label.
		/// </summary>
		/// <param name="tagLabel">The tag label.</param>
		/// <returns>Founded files</returns>
		List<IFile> GetFilesByTagLabel(String tagLabel);

		/// <summary>
		/// Gets the SMF company information.
		/// </summary>
		/// <returns>Company info</returns>
		CompanyInfo GetSmfCompanyInfo();

		/// <summary>
		/// Determines whether the User has administrator rights.
		/// </summary>
		/// <param name="userId">id of user to check</param>
		/// <returns><c>true</c> when user is Admin or AdminUser</returns>
		Boolean HasAdminRights(Int32 userId);

		/// <summary>
		/// Determines whether the User has administrator rights.
		/// </summary>
		/// <param name="userEmail">e-mail of user to check</param>
		/// <returns><c>true</c> when user is Admin or AdminUser</returns>
		Boolean HasAdminRights(String userEmail);

		/// <summary>
		/// Checks the login uniqueness.
		/// </summary>
		/// <param name="email">The login.</param>
		/// <returns><c>true</c> if unique</returns>
		Boolean IsLoginUnique(String email);

		/// <summary>
		/// Modifies the user.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <param name="groups">The groups.</param>
		/// <param name="disableArchiveNotification">if set to <c>true</c> [disable archive notification].</param>
		/// <returns><c>true</c> if modified</returns>
		Boolean ModifyUser(Int32 id,
			IEnumerable<Int64> groups,
			Boolean disableArchiveNotification = false);

		/// <summary>
		/// Sets the authentication credentials.
		/// </summary>
		/// <param name="login">The login.</param>
		/// <param name="password">The password.</param>
		void SetAuthenticationcredentials(String login, String password);

		/// <summary>
		/// Sets the server configuration.
		/// </summary>
		/// <param name="url">The registration url.</param>
		/// <param name="serverType">The server type.</param>
		void SetServerConfiguration(String url, Object serverType);

		/// <summary>
		/// Updates the file.
		/// </summary>
		/// <param name="realName">File realName.</param>
		/// <param name="sdFile">File SDriveDef.</param>
		void UpdateFile(string realName, IFile sdFile);

		/// <summary>
		/// Updates the labels.
		/// </summary>
		/// <param name="archiveIds">The archive identifiers.</param>
		/// <param name="labels">The labels.</param>
		/// <returns><c>true</c> if success</returns>
		Boolean UpdateLabel(List<Guid> archiveIds,
			List<String> labels);

		/// <summary>
		/// Updates the labels.
		/// </summary>
		/// <param name="fileInfo">File UUID.</param>
		/// <param name="labels">The labels.</param>
		/// <returns><c>true</c> if success</returns>
		Boolean UpdateLabelByFile(IFile fileInfo,
			List<String> labels);

		/// <summary>
		/// Updates the label by prefix.
		/// </summary>
		/// <param name="fileName">The file name.</param>
		/// <param name="labelToSearch">The label to search.</param>
		/// <param name="prefix">The prefix.</param>
		/// <param name="newLabel">The new label.</param>
		/// <returns>True - success</returns>
		Boolean UpdateLabelByPrefix(String fileName,
			String labelToSearch,
			String prefix,
			String newLabel);

		/// <summary>
		/// Uploads the file.
		/// </summary>
		/// <param name="fileToUpload">The file to upload.</param>
		/// <param name="fileRecord">The file information record.</param>
		/// <returns>True if file has been sent</returns>
		Boolean UploadFile(String fileToUpload,
			SdFileRecord fileRecord);
	}
}
