using System;
using System.Collections.Generic;

using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.Defs
{
    /// <summary>
    /// Defines function to work with task records
    /// </summary>
    public interface IPwfTaskRepository
    {
        /// <summary>
        /// Return task record by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        PwfTaskRecord GetRecord(int id);

        /// <summary>
        /// Returns task records by company ID
        /// </summary>
        /// <param name="CompanyId"></param>
        /// <returns></returns>
        IEnumerable<PwfTaskRecord> GetRecords(int CompanyId);

        /// <summary>
        /// Returns task records by company ID, sorted by ReportDate descanding (newset first)
        /// </summary>
        /// <param name="CompanyId"></param>
        /// <param name="SessionId"></param>
        /// <returns></returns>
        IEnumerable<PwfTaskRecord> GetRecords(int CompanyId, int SessionId);

        /// <summary>
        /// Returns task records by company ID and user name
        /// </summary>
        /// <param name="CompanyId"></param>
        /// <param name="UserName"></param>
        /// <returns></returns>
        IEnumerable<PwfTaskRecord> GetRecords(int CompanyId, string UserName);

        /// <summary>
        /// Returns task record by unique task code
        /// </summary>
        /// <param name="CompanyId"></param>
        /// <param name="TaskCode"></param>
        /// <returns></returns>
        PwfTaskRecord GetByTaskCode(int CompanyId, string TaskCode);

        /// <summary>
        /// Returns task records that are started after given date
        /// </summary>
        /// <param name="CompanyId"></param>
        /// <param name="startDateTime"></param>
        /// <returns></returns>
        IEnumerable<PwfTaskRecord> GetRecordsStartedAfterDate(int CompanyId, DateTime startDateTime);

        /// <summary>
        /// Removes task records that where started before a given date
        /// </summary>
        /// <param name="CompanyId"></param>
        /// <param name="startDateTime"></param>
        void RemoveRecordsStartedBeforeDate(int CompanyId, DateTime startDateTime);

        /// <summary>
        /// Returns task records that where started before a given date
        /// </summary>
        /// <param name="CompanyId"></param>
        /// <param name="startDateTime"></param>
        IEnumerable<PwfTaskRecord> GetRecordsStartedBeforeDate(int CompanyId, DateTime startDateTime);

        /// <summary>
        /// Insert or update record with values, record id passed
        /// </summary>
        /// <param name="pwfTast"></param>
        void SaveRecord(PwfTaskRecord pwfTast);


        /// <summary>
        /// Retakes records which were running in previous term sets statuses to Waiting 
        /// </summary>
        /// <param name="CompanyId">Base identifier</param>
        /// <param name="SessionId">Application identifier</param>
        void KickRunningRecords(int CompanyId, int SessionId);

        /// <summary>
        /// Remove - delete record by id
        /// </summary>
        /// <param name="id"></param>
        void RemoveRecord(int id);

        /// <summary>
        /// Check if record exists
        /// </summary>
        /// <param name="CompanyId">Base identifier</param>
        /// <param name="State">Record state</param>
        /// <returns></returns>
        bool ExistsRecord(int CompanyId, Int16 State);

        /// <summary>
        /// Check if record exists
        /// </summary>
        /// <param name="CompanyId">Base identifier</param>
        /// <param name="SessionId">Unique session id</param>
        /// <param name="State">Record state</param>
        /// <returns></returns>
        bool ExistsRecord(int CompanyId, int SessionId, Int16 State);

        /// <summary>
        /// Checks if the record for the given type of task with passed state already exists
        /// </summary>
        /// <param name="CompanyId">Base identifier</param>
        /// <param name="TypeTask">Type of task</param>
        /// <param name="States">Array of possible states</param>
        /// <returns></returns>
        bool ExistsRecordByType(int CompanyId, Int16 TypeTask, params Int16[] States);

        /// <summary>
        /// Checks if the record for the given type of task with passed state already exists
        /// </summary>
        /// <param name="CompanyId">Base identifier</param>
        /// <param name="TypeTask">Type of task</param>
        /// <param name="SdFileId">File identifier</param>
        /// <param name="States">Array of possible states</param>
        /// <returns></returns>
        bool ExistsRecordByType(int CompanyId, Int16 TypeTask, int SdFileId, Int16[] States);
    }

    /// <summary>
    /// Filters are stored and deleted by name; Last keeps the most recently used one.
    /// </summary>
    public interface ISdFileFiltersRepository
    {
        void SaveFilter(SDFileRecordFilter filter2Save);

        SDFileRecordFilter GetFilter(string name);

        void DeleteFilter(string name);

        SDFileRecordFilter Last { get; set; }
    }

    public interface IPwfConfigRepository
    {
        /// <summary>
        /// Returns a SMF config record
        /// </summary>
        /// <param name="id"></param>
        PwfConfigRecord GetRecord(int id);

        /// <summary>
        /// Returns a SMF config record by company id
        /// </summary>
        /// <param name="companyId"></param>
        PwfConfigRecord GetRecordByCompanyId(int companyId);

        /// <summary>
        /// Inserts or updates a SMF config record
        /// </summary>
        /// <param name="pwfConfig"></param>
        void SaveRecord(PwfConfigRecord pwfConfig);

        /// <summary>
        /// Removes a SMF config record
        /// </summary>
        /// <param name="id"></param>
        void RemoveRecord(int id);

        /// <summary>
        /// Remove - delete SMF config record by company id
        /// </summary>
        /// <param name="companyId"></param>
        void RemoveRecordByCompanyId(int companyId);
    }

    /// <summary>
    /// Defines functions to work with file records
    /// </summary>
    public interface ISdFileRepository
    {
        /// <summary>
        /// Retrieve record by id
        /// </summary>
        SdFileRecord GetRecord(int id);
        /// <summary>
        /// Look up by document identity rather than by row id.
        /// </summary>
        SdFileRecord GetRecord(Guid DocumentGuid);

        /// <summary>
        /// documentId alone is ambiguous; it is unique only together with documentType.
        /// </summary>
        SdFileRecord GetRecord(int documentId, Int16 documentType);

        /// <summary>
        /// Retrieve file record by name
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        SdFileRecord GetRecord(int companyId, string fileName);

        /// <summary>
        /// Retrieves all records of the company
        /// </summary>
        /// <param name="CompanyId"></param>
        /// <returns></returns>
        IEnumerable<SdFileRecord> GetRecords(int CompanyId);

        /// <summary>
        /// Company scope is applied in addition to the filter's own criteria.
        /// </summary>
        IEnumerable<SdFileRecord> GetRecordsComplyingFilter(int CompanyId, SDFileRecordFilter filter);
        
        IEnumerable<SdFileRecord> GetRecords(int CompanyId, IEnumerable<string> fileNames);

        IEnumerable<SdFileRecord> GetRecords(int CompanyId, IEnumerable<int> fileIds);

        /// <summary>
        /// Saves file data as record
        /// </summary>
        /// <param name="sdFile"></param>
        void SaveRecord(SdFileRecord sdFile);

        /// <summary>
        /// The feedBack flag is left to the implementation to interpret.
        /// </summary>
        void SaveRecord(SdFileRecord sdFile, bool feedBack);

        /// <summary>
        /// Remove - delete record by id
        /// </summary>
        /// <param name="id"></param>
        void RemoveRecord(int id);

        /// <summary>
        /// Returns all file recored for given company and internal state
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="internalState"></param>
        /// <returns></returns>
        IEnumerable<SdFileRecord> GetRecords(int companyId, Int16 internalState);

        /// <summary>
        /// Returns all file recored for given company, internal state and state
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="internalState"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        IEnumerable<SdFileRecord> GetRecords(int companyId, Int16 internalState, Int16 state);

        /// <summary>
        /// Update internal state of file record by id
        /// </summary>
        /// <param name="id"></param>
        /// <param name="internalState"></param>
        void UpdateInternalState(int id, Int16 internalState);

        /// <summary>
        /// Identifies the file by name within a company instead of by row id.
        /// </summary>
        void UpdateInternalState(int companyId, string fileName, Int16 internalState);

        /// <summary>
        /// Update internal state of all files in the given company
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="internalState"></param>
        void UpdateInternalStateByCompany(int companyId, Int16 internalState);

        /// <summary>
        /// Returns file record count
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="internalState"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        int GetRecordsCount(int companyId, Int16 internalState, Int16 state);
    }
}
