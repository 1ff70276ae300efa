using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.IO;
using PrilaDex.Puchatek.Core;
using PrilaDex.Puchatek.AppClient.Archives;
using PrilaDex.Puchatek.AppClient.Company;
using PrilaDex.Puchatek.AppClient.Users;
using System.ComponentModel;
using PrilaDex.Puchatek.AppClient.Groups;

namespace PrilaDex.Puchatek.AppClient
{
    /// <summary>
    /// Defines common data model and service calls for all puchatek implementations.
    /// </summary>
    public interface IPuchatekService : IPuchatekServiceArchive, IDisposable
    {
        /// <summary>
        /// Gets the API end point URI that specifies the Puchatek server the client application is configured to connect to.
        /// </summary>
        string APIEndPoint { get; }

        /// <summary>
        /// Gets the API connection timeout in milliseconds.
        /// </summary>
        int ConnectionTimeout { get; }

        /// <summary>
        /// Gets or sets the credentials used for basic (non-proxy) authentication.
        /// </summary>
        NetworkCredential Credentials { get; set; }

        /// <summary>
        /// Gets or sets the API key (if api key based authentication is used instead of <see cref="Credentials"/>).
        /// </summary>
        string ApiKey { get; set; }

        /// <summary>
        /// Sets the authentication credentials.
        /// </summary>
        /// <param name="user">User.</param>
        /// <param name="password">SHA2 of password.</param>
        void SetAuthenticationCredentials(string user, string password);

        /// <summary>
        /// Sets the API key for authentication.
        /// </summary>        
        /// <param name="apiKey">API Key.</param>
        void SetApiKey(string apiKey);

        /// <summary>
        /// Starts the background worker which is responsible for periodically polling Puchatek server.
        /// </summary>
        void StartBackgroundWorker();

        /// <summary>
        /// Stops the background worker.
        /// </summary>
        void StopBackgroundWorker();

        /// <summary>
        /// Gets a value indicating whether background worker thread is active.
        /// </summary>
        bool IsBackgroundWorkerActive { get; }

        /// <summary>
        /// Raised on request for credentials to authenticate at a proxy servers.
        /// </summary>
        event EventHandler ProxyAuthenticationRequired;

        /// <summary>
        /// Sets credentials for M$ ISA proxy authentication.
        /// </summary>
        /// <param name="proxyCredential">Proxy credentials.</param>
        void SetProxyCredentials(NetworkCredential proxyCredential);

        /// <summary>
        /// Adds a contractor to the blacklist.
        /// </summary>
        /// <param name="contractorUUID">UUID of the contractor</param>
        /// <returns>Status of the operation</returns>
        IOperationResult AddToBlacklist(Guid contractorUUID);

        /// <summary>
        /// Removes a contractor from the blacklist.
        /// </summary>
        /// <param name="contractorUUID">UUID of the contractor</param>
        /// <returns>Status of the operation</returns>
        IOperationResult RemoveFromBlacklist(Guid contractorUUID);

        /// <summary>
        /// Gets list of contractors from the blacklist.
        /// </summary>
        /// <returns>Blacklist</returns>
        IOperationResult<List<BlackListItem>> GetBlacklist();

        /// <summary>
        /// Gets all contractors
        /// </summary>
        /// <param name="includeActiveBlacklisted">Determines whether active blocked contractors (i.e. contractor which has been attempted to be added and the request has successfully been sent to the contractor and has not yet been reacted upon) should be included or not.</param>
        /// <param name="excludeWaitingBlacklisted">Determines whether blocked contractors which are waiting to be stamped should be excluded or not.</param>
        IOperationResult<List<ContractorDto>> GetAllContractors(bool includeActiveBlacklisted, bool excludeWaitingBlacklisted);

        /// <summary>
        /// Checks a given contractor.
        /// </summary>
        /// <param name="contractor">Conractor to be checked.</param>
        /// <returns>Decision</returns>
        IOperationResult<ContractorResponse> CheckContractor(ContractorRequest contractor);

        /// <summary>
        /// Checks if given individual contractor exists in database.
        /// </summary>
        /// <param name="contractor">Individual contractor to be checked.</param>
        /// <returns>Outcome and personal data connected to particular document type.</returns>
        IOperationResult<ContractorResponse> CheckIndividualContractor(ContractorRequest contractor);

        /// <summary>
        /// Checks a given contractor.
        /// </summary>
        /// <param name="nip">NIP of the contractor to be checked.</param>
        /// <returns>Contractor's data</returns>
        IOperationResult<ContractorResponse> CheckContractor(string nip);

        /// <summary>
        /// Checks a given collection of contractors asynchronously.
        /// </summary>
        /// <param name="contractorsToCheck">List of contractors to be checked</param>
        /// <returns>Waithandle for the asynchronous operation.</returns>
        WaitHandle CheckContractorsAsync(List<ContractorRequest> contractorsToCheck);

        /// <summary>
        /// Event raised when asynchronous operation completes.
        /// </summary>
        event AsyncCompletedEventHandler<List<ContractorResponse>> CheckContractorsAsyncCompleted;

        /// <summary>
        /// Event raised when a new contractor accepts a terms of use (i.e. results in a non-blocked status).
        /// </summary>
        event EventHandler<ContractorStatusChangedEventArgs> ContractorAdded;

        /// <summary>
        /// Event raised when an existing active (i.e. terms of use has been accepted) contractor has requested Puchatek's removal (or simply, added to blacklist).        
        /// </summary>
        event EventHandler<ContractorStatusChangedEventArgs> ContractorRemoved;

        /// <summary>
        /// Declines the contract.
        /// </summary>
        /// <param name="endingDate">The ending date.</param>
        /// <returns>Status of the performed operation</returns>
        IOperationResult DeclineContract(DateTime endingDate);

        /// <summary>
        /// Removes client's data.
        /// </summary>
        /// <returns>Execution result.</returns>
        IOperationResult RemoveData();

        /// <summary>
        /// Gets URL that can be provided to an external party to register themselves. This URL contains unique, encrypted version of contractor data.
        /// </summary>
        /// <param name="application">contractor data</param>
        /// <returns>Registration URL</returns>
        string GetRegistrationURL(IContractorData application);

        /// <summary>
        /// Gets URL that can be provided to an external party to update their registered Puchatek data. This URL contains unique, encrypted version of contractor data.
        /// </summary>
        /// <param name="application">contractor data</param>
        /// <returns>Data modification URL</returns>
        string GetDataModificationURL(IContractorData application);

        /// <summary>
        /// Requests for a contract document to be sent to the contractor.
        /// </summary>
        /// <param name="contracteeUUID">Contractee UUID</param>
        /// <returns>Status of the operation</returns>
        IOperationResult RequestContractDocument(Guid contracteeUUID);

        /// <summary>
        /// Sends an batch of invitations to those who are not yet registered in Puchatek.
        /// </summary>
        /// <param name="emailList">Email list of contractors to be invited.</param>
        /// <returns>Status of the operation</returns>
        IOperationResult SendInvitations(List<string> emailList);

        /// <summary>
        /// Sends the password recovery link.
        /// </summary>
        /// <param name="email">The email.</param>
        IOperationResult SendPasswordRecoveryLink(string email);

        /// <summary>
        /// Gets a value indicating whether this client can send <see cref="UploadDocumentAsync(string,string,string,string,System.IO.Stream,int,object)"/> to external recipient identified by email.
        /// </summary>        
        bool CanSendDocumentToExternalUser();        

        /// <summary>
        /// Uploads a document to the existent contractor recipient asynchronously.
        /// </summary>
        /// <param name="recipientUUID">Recipient UUID.</param>
        /// <param name="documentName">Document name.</param>
        /// <param name="additionalNote">Additional note.</param>
        /// <param name="contentInputStream">Source content to be uploaded.</param>
        /// <param name="documentSize">Size of the document to be uploaded [bytes].</param>        
        /// <param name="userState">User object.</param>
        /// <returns>Waithandle for the asynchronous operation (which supports cancellation through <see cref="CancelUploadDocumentAsync"/> method).</returns>
         WaitHandle UploadDocumentAsync(Guid recipientUUID, string documentName, string additionalNote, Stream contentInputStream, int documentSize, object userState);

        /// <summary>
        /// Uploads a document to the existent or non-existent (identified by the email) contractor asynchronously.
        /// </summary>
        /// <param name="email">Email for the contractor to be searched or sent to if doesn't exist</param>
        /// <param name="nip">NIP for the contractor</param>
        /// <param name="friendlyName">friendly name of the contractor</param>
        /// <param name="documentName">Document name.</param>
        /// <param name="additionalNote">Additional note.</param>
        /// <param name="contentInputStream">Source content to be uploaded.</param>
        /// <param name="documentSize">Size of the document to be uploaded [bytes].</param>
        /// <param name="userState">User object.</param>
        /// <returns>Waithandle for the asynchronous operation (which supports cancellation through <see cref="CancelUploadDocumentAsync"/> method).</returns>
        WaitHandle UploadDocumentAsync(string email, string nip, string friendlyName, string documentName, string additionalNote, System.IO.Stream contentInputStream, int documentSize, object userState);

        /// <summary>
        /// Uploads a document to the existent or non-existent (identified by the email) contractor asynchronously.
        /// </summary>
        /// <param name="email">Email for the contractor to be searched or sent to if doesn't exist</param>
        /// <param name="friendlyName">friendly name of the contractor</param>
        /// <param name="documentName">Document name.</param>
        /// <param name="additionalNote">Additional note.</param>
        /// <param name="contentInputStream">Source content to be uploaded.</param>
        /// <param name="documentSize">Size of the document to be uploaded [bytes].</param>
        /// <param name="userState">User object.</param>
        /// <returns>Waithandle for the asynchronous operation (which supports cancellation through <see cref="CancelUploadDocumentAsync"/> method).</returns>
        WaitHandle UploadDocumentAsync(string email, string friendlyName, string documentName, string additionalNote, System.IO.Stream contentInputStream, int documentSize, object userState);

        /// <summary>
        /// Cancels pending or ongoing asynchronous document upload operation.
        /// </summary>
        /// <param name="userState">User object passed to <see cref="UploadDocumentAsync"/>.</param>
        void CancelUploadDocumentAsync(object userState);

        /// <summary>
        /// Event raised when asynchronous operation completes.
        /// </summary>
        event AsyncCompletedEventHandler<DocumentMetadata> UploadDocumentAsyncCompleted;

        /// <summary>
        /// Event raised when data of the uploading document has been successfully received by the server.
        /// </summary>
        event ProgressChangedEventHandler UploadDocumentProgressChanged;
        
        /// <summary>
        /// Downloads a document content asynchronously.
        /// </summary>        
        /// <param name="documentUUID">Document UUID identifying document content to be downloaded.</param>
        /// <param name="contentOutputStream">Target stream to be filled with downloaded data.</param>
        /// <param name="userState">User object.</param>
        /// <returns>Waithandle for the asynchronous operation (which supports cancellation through <see cref="CancelDownloadDocumentAsync"/> method).</returns>
        WaitHandle DownloadDocumentAsync(Guid documentUUID, System.IO.Stream contentOutputStream, object userState);

        /// <summary>
        /// Cancels pending or ongoing asynchronous document download operation.
        /// </summary>
        /// <param name="userState">User object passed to <see cref="DownloadDocumentAsync"/>.</param>
        void CancelDownloadDocumentAsync(object userState);

        /// <summary>
        /// Confirms successful document download. Driver calls that method once all document data has been received.
        /// </summary>
        /// <param name="documentUUID">Document uuid identifying an document.</param>
        /// <returns>Execution result.</returns>
        IOperationResult ConfirmSuccessfulDocumentDownload(Guid documentUUID);

        /// <summary>
        /// Event raised when asynchronous operation completes.
        /// </summary>
        event AsyncCompletedEventHandler DownloadDocumentAsyncCompleted;

        /// <summary>
        /// Event raised when data of the downloading document has been successfully received.
        /// </summary>
        event ProgressChangedEventHandler DownloadDocumentProgressChanged;        

        /// <summary>
        /// Gets the available documents for the contractor.
        /// </summary>
        /// <param name="includeDownloaded">if set to true downloded but not archived documents will also be included.</param>
        /// <returns>list of documents</returns>
        IOperationResult<List<DocumentMetadata>> GetAvailableDocuments(bool includeDownloaded);

        /// <summary>
        /// Gets the archived documents for the contractor.
        /// </summary>
        /// <param name="from">From date.</param>
        /// <param name="to">To date.</param>
        /// <param name="senderUUID">The sender UUID.</param>
        /// <param name="recipientUUID">The recipient UUID.</param>
        /// <returns>list of documents</returns>
        IOperationResult<List<DocumentMetadata>> GetArchivedDocuments(DateTime from, DateTime to, Guid? senderUUID, Guid? recipientUUID);

        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <param name="documentUUID">document uuid</param>
        /// <returns>document</returns>
        IOperationResult<DocumentMetadata> GetDocument(Guid documentUUID);

        /// <summary>
        /// Accepts the document.
        /// </summary>
        /// <param name="documentUUID">document uuid</param>
        /// <returns>execution status</returns>
        IOperationResult AcceptDocument(Guid documentUUID);

        /// <summary>
        /// Rejects the document.
        /// </summary>
        /// <param name="documentUUID">document uuid</param>
        /// <param name="rejectionReason">rejection reason</param>
        /// <returns>execution status</returns>
        IOperationResult RejectDocument(Guid documentUUID, string rejectionReason);

        /// <summary>
        /// Cancels the document.
        /// </summary>
        /// <param name="documentUUID">document uuid</param>
        /// <returns>execution status</returns>
        IOperationResult CancelDocument(Guid documentUUID);

        /// <summary>
        /// Archives the document.
        /// </summary>
        /// <param name="documentUUID">document uuid</param>
        /// <returns>execution status</returns>
        IOperationResult ArchiveDocument(Guid documentUUID);

        /// <summary>
        /// Event raised when a document history has been changed (i.e. a user has either sent, accepted, etc. this document).
        /// </summary>
        event EventHandler<DocumentHistoryChangedEventArgs> DocumentHistoryChanged;

        /// <summary>
        /// Gets a value indicating whether archivisation is enabled.
        /// </summary>
        /// <returns>execution status</returns>
        IOperationResult<bool> GetArchivisationEnabled();

        /// <summary>
        /// Gets a value indicating whether automatic archivisation is enabled.
        /// </summary>
        /// <returns>execution status</returns>
        IOperationResult<bool> GetAutoArchivisationEnabled();

        /// <summary>
        /// Gets the archivisation packages.
        /// </summary>
        /// <returns>archivisation packages</returns>
        IOperationResult<List<ArchivisationPackage>> GetArchivisationPackages();

        /// <summary>
        /// Gets users.
        /// </summary>
        /// <returns>users</returns>
        IOperationResult<List<User>> GetUsers();

        /// <summary>
        /// Adds the user.
        /// </summary>
        /// <param name="email">e-mail</param>
        /// <param name="privileges">privileges</param>
        /// <returns>execution status</returns>
        IOperationResult AddUser(string email, UserPrivilege privileges);

        /// <summary>
        /// Deletes the user.
        /// </summary>
        /// <param name="email">e-mail</param>
        /// <returns>execution status</returns>
        IOperationResult DeleteUser(string email);

        /// <summary>
        /// Sets the user privileges.
        /// </summary>
        /// <param name="email">e-mail</param>
        /// <param name="privileges">privileges</param>
        /// <returns>execution status</returns>
        IOperationResult SetUserPrivileges(string email, UserPrivilege privileges);

        /// <summary>
        /// Gets the logged in user privileges.
        /// </summary>
        /// <returns>user privileges</returns>
        IOperationResult<UserPrivilege> GetUserPrivilegesForForte();

        /// <summary>
        /// Checks the connection to the server.
        /// </summary>
        /// <param name="withCredentials">if true check the connection with credentials</param>
        /// <returns>execution status</returns>
        IOperationResult CheckConnection(bool withCredentials);

        /// <summary>
        /// Gets the active payment packages for the contractor.
        /// </summary>
        /// <returns>payment packages</returns>
        IOperationResult<List<PaymentPackage>> GetPaymentPackages();

        /// <summary>
        /// Event raised when a background operation caused an exception.        
        /// </summary>
        event EventHandler<BackgroundErrorEventArgs> BackgroundError;
    }
}
