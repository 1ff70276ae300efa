namespace PrilaDex.PWF.Defs
{
    using System.Collections.Generic;

    /// <summary>
    /// This interface was co-hesion async. It does cause dependence to presentation layer.
    /// </summary>
    public interface ISmfBusiness
    {


        /// <summary>
        /// Saves SDrive module configuration
        /// </summary>
        void Save(ConfigInfo config);
        /// <summary>
        /// Tests connection with SDrive server
        /// </summary>
        void TestConnection();

        /// <summary>
        /// Retrieves main window handle for creating owned windows
        /// </summary>
        nint GetMainWindowHandle();

        /// <summary>
        /// Opens smf account creation page
        /// </summary>
        void GoToSmfRegistrationWebPage();

        /// <summary>
        /// Checks if the user given with the smf admin privileges is valid
        /// </summary>
        /// <param name="smfAdminUser"></param>
        /// <param name="smfAdminPassword"></param>
        void ValidateAdminSmfAccount(string smfAdminUser, string smfAdminPassword);

        /// <summary>
        /// Checks if the given user is valid
        /// </summary>
        /// <param name="smfUser"></param>
        /// <param name="smfUserPassword"></param>
        void ValidateSmfAccount(string smfUser, string smfUserPassword);

        /// <summary>
        /// Gets users to invite password from smf account
        /// </summary>
        void GetUsersForAccount(string smfAdminUser, string smfAdminPassword, out Dictionary<int, string> sendersToInvite, out Dictionary<int, string> receiversToInvite);

        /// <summary>
        /// Sends users to invite password with smf account
        /// </summary>
        void SetUsersForAccount(string smfAdminUser, string smfAdminPassword, int? senderToInviteId, string senderToInvite, int? receiverToInviteId, string receiverToInvite);

        /// <summary>
        /// Checks if users to invite are correct, retrieves user details
        /// </summary>
        void ValidateUsersForAccount(string smfAdminUser, string smfAdminPassword, int? senderToInviteId, string senderToInvite, int? receiverToInviteId, string receiverToInvite, out string smfAdminCompanyName, out string smfAdminCompanyNip);

        /// <summary>
        /// Checks if invitation exists and invited user is correct, retrieves user details
        /// </summary>
        /// <param name="invitedSenderOrReceiver"></param>
        /// <param name="invitedToSmfCompanyName"></param>
        /// <param name="invitedToSmfCompanyNip"></param>
        /// <param name="invitedUser"></param>
        /// <param name="invitedPassword"></param>
        void ValidateUserInvitation(string invitedUser, string invitedPassword, out bool invitedSenderOrReceiver, out string invitedToSmfCompanyName, out string invitedToSmfCompanyNip);

        /// <summary>
        /// Confirms user invitation
        /// </summary>
        void ConfirmUserInvitation(string invitedUser, string invitedPassword);

        /// <summary>
        /// Stops smf related tasks and timers. Returns true if tasks were running, false otherwise
        /// </summary>
        bool StopSmfTasks();

        /// <summary>
        /// Starts smf related tasks and timers
        /// </summary>
        void StartSmfTasks();

        /// <summary>
        /// Shows dialog with all files on remote server
        /// </summary>
        void ShowAllFilesOnDrive();

        /// <summary>
        /// Checks if user is sender or receiver for his smf account
        /// </summary>
        bool IsSenderOrReceiver();

        /// <summary>
        /// Start SDrive synchronization
        /// </summary>
        void SynchronizeNow();

        /// <summary>
        /// On change of password in configuration
        /// </summary>
        void ModifyUserAfterPasswordChanged();


        /// <summary>
        /// After reset of configuration
        /// </summary>
        void ActionAfterResetConfiguration();

        /// <summary>
        /// If message on serwer side - to return warming
        /// </summary>
        string GetSerwerWarning();

        /// <summary>
        /// Mark to importing after validation request for change in supplier account
        /// </summary>
        void CheckUserRights();
    }
}
