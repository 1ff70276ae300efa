using System;

namespace PrilaDex.Puchatek.AppClient
{
    /// <summary>
    /// Defines the privileges of an external user
    /// </summary>
    [Flags]
    public enum UserPrivilege : uint
    {
        /// <summary>
        /// No privilege
        /// </summary>
        None = 0,
        /// <summary>
        /// The Forte user can download documents
        /// </summary>
        ForteDownloadDocument = 1,
        /// <summary>
        /// The Forte user can upload documents
        /// </summary>
        ForteUploadDocument = 1 << 1,
        /// <summary>
        /// The Forte user can accept and reject documents
        /// </summary>
        ForteAcceptRejectDocument = 1 << 2,
        /// <summary>
        /// The Forte user can archive documents
        /// </summary>
        ForteArchiveDocument = 1 << 3,
        /// <summary>
        /// The Forte user can manage other external users
        /// </summary>
        ForteUserManagement = 1 << 4,
        /// <summary>
        /// The WWW user can download documents
        /// </summary>
        WwwDownloadDocument = 1 << 16,
        /// <summary>
        /// The WWW user can upload documents
        /// </summary>
        WwwUploadDocument = 1 << 17,
        /// <summary>
        /// The WWW user can accept and reject documents
        /// </summary>
        WwwAcceptRejectDocument = 1 << 18,
        /// <summary>
        /// The WWW user can archive documents
        /// </summary>
        WwwArchiveDocument = 1 << 19,
        /// <summary>
        /// The WWW user can manage other external users
        /// </summary>
        WwwUserManagement = 1 << 20
    }
}
