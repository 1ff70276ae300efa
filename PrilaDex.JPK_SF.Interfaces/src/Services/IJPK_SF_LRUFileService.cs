/*
 * Keeps a history of recently used files: it lists entries per company or by a visibility mode,
 * registers a used file with either a new-document flag or a schema path, removes a path, and
 * reads or saves the maximum number of visible entries.
 */
using PrilaDex.JPK_SF.Interfaces.DTO;
using System.Collections.Generic;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IJPK_SF_LRUFileService
    {
        int MaxHistoryEntry { get; }
        IEnumerable<LRUFile> GetLRUFilesForCompany(string copanyName, int maxAmount);
        IEnumerable<LRUFile> GetLRUFiles(InListVisibility mode, int count = 0);
        void RegisterLastUsedFIle(string filePath, bool isNewDocument);
        void RegisterLastUsedFIle(string filePath, string xsdPath);

        /// <summary>
        /// Usuwa wskazany plik (wskazany ścieżką pliku) z historii
        /// </summary>
        /// <param name="fileName">Nazwa pliku</param>
        void RemovePath(string fileName);
        string GetLRUConfigFolder();

        int GetMaxVisibilityEntry();

        void SaveMaxVisibilityEntry(int maxAmount);
    }
}
