namespace PrilaDex.PWF.ApplicationLayer
{
    using System;
    using System.Linq;

    using PrilaDex.PWF.Defs;
    using PrilaDex.SDrive.Defs;

    /// <summary>
    /// Whether the session may work with the drive: the configuration names the company and the
    /// seat's user (and password), and the drive grants that user the drive's rights. The drive's
    /// answer for the session's user is kept until Clear (a saved or reset configuration).
    /// </summary>
    public class SecurityService : ISecurityService
    {
        private readonly ISmfDrive drive;
        private readonly ConfigInfo config;
        private readonly SeatTypes seatType;
        private bool? permitted;

        public SecurityService(ISmfDrive drive, ConfigInfo config, SeatTypes seatType)
        {
            this.drive = drive;
            this.config = config;
            this.seatType = seatType;
        }

        public bool IsSdConfigured()
        {
            return IsSdConfigured(true);
        }

        public bool IsSdConfigured(bool checkPassword)
        {
            return config?.SDriveConfig?.Company != null && !string.IsNullOrEmpty(User) && (!checkPassword || IsPasswordEntered());
        }

        /// <summary>
        /// Whether the drive has already answered for the session's user.
        /// </summary>
        public bool IsSdInitialised()
        {
            return permitted.HasValue;
        }

        public bool IsPasswordEntered()
        {
            return !string.IsNullOrEmpty(Password);
        }

        public bool CheckPermisions(bool useCache = false)
        {
            return CheckPermisions(useCache, null);
        }

        public bool CheckPermisions(bool useCache, string userEmail = null)
        {
            if (userEmail != null)
            {
                return Permitted(userEmail);
            }

            if (!useCache || !permitted.HasValue)
            {
                permitted = Permitted(null);
            }
            return permitted.Value;
        }

        /// <summary>
        /// With needNotWrite the drive is asked and its answer is not kept (the background tasks'
        /// check).
        /// </summary>
        public bool CheckPermisions(bool useCache = false, bool needNotWrite = false)
        {
            return needNotWrite ? Permitted(null) : CheckPermisions(useCache);
        }

        public void Clear()
        {
            permitted = null;
        }

        private string User
        {
            get
            {
                var sd = config.SDriveConfig;
                return seatType == SeatTypes.HM ? sd.SmfSenderUser : seatType == SeatTypes.FK ? sd.SmfReceiverUser : sd.LoggedUser;
            }
        }

        private string Password
        {
            get
            {
                var sd = config?.SDriveConfig;
                if (sd == null)
                {
                    return null;
                }
                return seatType == SeatTypes.HM ? sd.SmfSenderPassword : seatType == SeatTypes.FK ? sd.SmfReceiverPassword : sd.LoggedUserPassword;
            }
        }

        private bool Permitted(string userEmail)
        {
            if (drive == null || !IsSdConfigured())
            {
                return false;
            }

            var userId = userEmail == null
                ? drive.GetCurrentUserId()
                : drive.GetAllLogins()?.FirstOrDefault(l => string.Equals(l.Value, userEmail, StringComparison.OrdinalIgnoreCase)).Key ?? 0;
            return userId != 0 && drive.CheckPermissions(userId);
        }
    }
}
