/*
 * Account state for a user: what the account may do now, an admin flag, counts of contractors,
 * documents and available sending packages, an optional validity end, and notification settings.
 * NotificationFrequency holds periods for incoming documents and status changes, plus on/off
 * switches for received, sent and archived documents.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.Users
{
    public class NotificationFrequency
    {
        /// <summary>
        /// StringEnumConverter makes NotificationPeriod go to and from JSON as its member name.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public NotificationPeriod IncomingDocuments { get; set; }

        public Boolean Received { get; set; }

        public Boolean Sended { get; set; }

        public Boolean Archived { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public NotificationPeriod ChangedStatuses { get; set; }
    }

    public class UserNotifications
    {
        public DateTime? ValidTo { get; set; }

        public bool CanRegisterAgain { get; set; }
        
        public bool CanDeclineContract { get; set; }
        
        public bool CanDeleteAccount { get; set; }
        
        public bool CanModifyData { get; set; }
        
        public bool MustProvideDetailsForPayment { get; set; }
        
        public bool IsAdmin { get; set; }
        
        public int Contractors { get; set; }
        
        public int Documents { get; set; }
        
        public int AvailableSendingPackages { get; set; }

        public NotificationFrequency NotificationFrequency { get; set; }
    }
}
