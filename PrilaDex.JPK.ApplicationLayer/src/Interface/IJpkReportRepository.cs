using System;
using System.Collections.Generic;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.JPK.ApplicationLayer.Interface
{
    /// <summary>
    /// The JPK files of a client and their sending states and receipts (UPO).
    /// </summary>
    public interface IJpkReportRepository
    {
        JpkReportRecord GetRecord(int id);

        IEnumerable<JpkReportRecord> GetRecords();

        void SaveRecord(JpkReportRecord record);

        void SaveRecord(string jpkFilePath, ControlType control);

        void RemoveRecord(int id);

        /// <summary>
        /// Stores a state (a JpkStatus number) and, when given, the UPO.
        /// </summary>
        void UpdateState(int id, short state, string upo);

        void UpdateState(JpkReportState jpkReportState);

        string GetUpo(int id);

        bool CheckExistsSequence(DateTime fromDate, string formCode, short sequence, string nip);

        short GetNextSequence(DateTime fromDate, string formCode, string nip);
    }
}
