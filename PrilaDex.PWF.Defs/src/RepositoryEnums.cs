using System.ComponentModel;

namespace PrilaDex.PWF.Defs
{
    /// <summary>
    /// Permissions that a user has in smf
    /// </summary>
    public enum PermissionSet
    {
        /// <summary>
        /// Permission to send from HM request
        /// </summary>
        SendFromHm = 401,
        /// <summary>
        /// Premission to import request of changes
        /// </summary>
        ImportToFk = SendReport,
        /// <summary>
        /// Permission to send request of changes report
        /// </summary>
        SendReport = 402,
        /// <summary>
        /// Permission to view received reports
        /// </summary>
        ViewReports = 403
    }

    /// <summary>
    /// The type of the task
    /// </summary>
    public enum TypeTask : short
    {
        /// <summary>
        /// Undefined type of task
        /// </summary>
        [Description("Nieokreślony")]
        Unknown = 0,

        /// <summary>
        /// Task of data sending
        /// </summary>
        [Description("Wysyłanie")]
        UploadFile = 1,

        /// <summary>
        /// Task of data fetching
        /// </summary>
        [Description("Pobieranie")]
        GetFile = 2,

        /// <summary>
        /// Task of data deleting
        /// </summary>
        [Description("Usuwanie")]
        DeleteFile = 3,

        /// <summary>
        /// Synchronization task
        /// </summary>
        [Description("Synchronizacja")]
        Synchronize = 4,

        /// <summary>
        /// Importing document to Enterprise management system
        /// </summary>
        [Description("Import do EDS")]
        ImportElectronicForm = 5,

        /// <summary>
        /// The task of reducing the acceptance period of a document
        /// </summary>
        [Description("Redukcja")]
        ReduceExpired = 6,

        /// <summary>
        /// The task of changing the label of a file
        /// </summary>
        [Description("Zmiana etykiety")]
        UpdateLabel = 7,

        /// <summary>
        /// The task of releasing the e-documents system
        /// </summary>
        [Description("Zwalnianie EDS")]
        EdsRelease = 8
    }
}
