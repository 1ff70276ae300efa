using System.Collections.Generic;

using PrilaDex.Puchatek.AppClient.Groups;
using PrilaDex.Puchatek.AppClient.Archives;
using PrilaDex.Puchatek.AppClient.Users;
using PrilaDex.Puchatek.AppClient.Company;
using System;
using PrilaDex.Puchatek.Core;

namespace PrilaDex.Puchatek.AppClient
{
    /// <summary>
    /// Defines common data model and service calls for all puchatek implementations.
    /// </summary>
    public interface IPuchatekServiceArchive
    {
        /// <summary>
        /// Sprawdza czy plik o podanej nazwie istnieje
        /// </summary>
        bool CheckIfFileExists(string fileName);

        /// <summary>
        /// Usuwa plik z archiwum.
        /// </summary>        
        bool DeleteFile(Guid archiveUUID);

        /// <summary>
        /// Usuwa plik z archiwum.
        /// </summary>        
        bool DeleteFile(ArchiveItem archiveItem);

        /// <summary>
        /// Pobiera elementy archiwum.
        /// </summary>        
        ArchiveResponse GetArchiveItems(ArchiveRequest request);

        /// <summary>
        /// Pobiera etykiety archiwum.
        /// </summary>        
        LabelItem[] GetArchiveLabels();

        /// <summary>
        /// Wysyła plik do archiwum.
        /// </summary>        
        bool SendFileToArchive(PutArchiveRequest request);
        
        /// <summary>
        /// Wysyła plik do archiwum.
        /// </summary>        
        IOperationResult UploadFileToArchive(PutArchiveRequest request);

        /// <summary>
        /// Pobiera zawartość pliku.
        /// </summary>        
        byte[] GetFileContent(Guid archiveUUID);

        /// <summary>
        /// Pobiera zawartość pliku.
        /// </summary>
        byte[] GetFileContent(string fileName);
        
        /// <summary>
        /// Pobiera plik.
        /// </summary>        
        bool GetFile(ArchiveItem item, string directory);

        /// <summary>
        /// Wysyła plik do indeksacji w archiwum – etap 1. Rezerwuje miejsce w archiwum i zwraca identyfikator.
        /// </summary>        
        IOperationResult<SendFileToArchiveResult> SendFileToArchiveBegin(PutArchiveRequest request);

        /// <summary>
        /// Wysyła plik do indeksacji w archiwum – etap 2. Zapisuje plik w archiwum, wymaga wcześniejszego wywołania metody SendFileToArchiveBegin.
        /// </summary>        
        IOperationResult SendFileToArchiveEnd(PutArchiveRequest request, SendFileToArchiveResult sendResult);

        /// <summary>
        /// Wysyła plik do indeksacji w archiwum – etap 2. Zapisuje plik w archiwum, wymaga wcześniejszego wywołania metody SendFileToArchiveBegin.
        /// Metoda może być wywoływana wielokrotnie z fragmentami zawartości pliku.
        /// </summary>        
        bool SendFileToArchiveEnd(byte[] content, SendFileToArchiveResult sendResult);

        /// <summary>
        /// Aktualizuje etykiety archiwum.
        /// </summary>        
        bool UpdateLabels(List<Guid> documentIds, List<string> labels);

        /// <summary>
        /// Tworzy grupę.
        /// </summary>        
        bool CreateGroup(GroupRequest requestData);

        /// <summary>
        /// Pobiera wszystkie loginy.
        /// </summary>        
        /// <returns>Lista loginów</returns>
        List<Login> GetAllLogins();

        /// <summary>
        /// Pobiera wszystkie grupy.
        /// </summary>
        /// <returns>Lista grup</returns>
        List<GroupData> GetAllGroupsForContractor();

        /// <summary>
        /// Modyfikuje grupę.
        /// </summary>        
        bool ModifyGroup(long groupId, GroupDataPost groupData);
        /// <summary>
        /// Returns the group as the GroupDataPost shape that ModifyGroup accepts, so a caller can
        /// read a group, change it and pass it back under the same groupId. Unlike most calls in
        /// this interface it gives no success flag or operation result, so failure handling rests
        /// on the implementation. ArchiveItem-based DeleteFile and Guid-based DeleteFile both
        /// report only true or false, and SendFileToArchive likewise collapses the outcome to a
        /// bool, while UploadFileToArchive and the two-stage Begin/End pair return
        /// IOperationResult; callers needing error detail should prefer those. The staged archive
        /// upload must run in order: SendFileToArchiveBegin reserves space and yields the
        /// SendFileToArchiveResult that every End call needs, and the byte[] overload of End may be
        /// repeated with consecutive chunks of the same file. GetFileContent by name and
        /// CheckIfFileExists both key on a file name rather than an archive UUID.
        /// </summary>
        GroupDataPost GetGroupData(long groupId);

        /// <summary>
        /// Sprawdza czy login jest unikalny.
        /// </summary>
        /// <param name="email">Mail który ma pobrać ze strony ForteManage.</param>
        bool IsLoginUnique(string email);

        /// <summary>
        /// Tworzy nowego użytkownika.
        /// </summary>
        bool CreateLogin(CreateLoginRequest requestData);

        /// <summary>
        /// Tworzy nowego użytkownika.
        /// </summary>
        /// <param name="email">e-mail</param>
        /// <param name="permissions">permissions</param>
        /// <param name="groups">groups</param>        
        /// <returns>Utworzony login.</returns>
        Login CreateLogin(string email, IEnumerable<Permission> permissions, IEnumerable<long> groups);

        /// <summary>
        /// Edits the login.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="permissions">The permissions.</param>
        /// <param name="groups">The groups.</param>        
        /// <returns>
        /// Zmieniony login.
        /// </returns>
        Login EditLogin(int userId, IEnumerable<Permission> permissions, IEnumerable<long> groups);

        /// <summary>
        /// Pobiera informacje na temat logowania.
        /// </summary>
        /// <returns>Informacje o użytkowniku.</returns>
        UserInfo GetLoginInfo();

        /// <summary>
        /// Pobiera powiadomienia o uruchomionych funkcjach.
        /// </summary>
        /// <returns>Powiadomienia o usługach.</returns>
        UserNotifications GetNotifications();

        /// <summary>
        /// Gets NotificationFrequency of login.
        /// </summary>
        /// <returns>NotificationFrequency</returns>
        NotificationFrequency GetNotificationFrequency();

        /// <summary>
        /// Sets NotificationFrequency of login.
        /// </summary>
        /// <returns>execution status</returns>
        bool SetNotificationsFrequency(NotificationFrequency request);

        /// <summary>
        /// Pobiera informacje o wybranym loginie.
        /// </summary>
        /// <param name="userId">Id użytkownika.</param>
        /// <returns>Informacje o loginie.</returns>
        Login GetLogin(int userId);

        /// <summary>
        /// Pobiera informacje o firmie.
        /// </summary>
        /// <returns>Informacja o firmie.</returns>
        CompanyData GetCompanyData();
    }
}
