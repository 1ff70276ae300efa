namespace PrilaDex.JPK_SF.Interfaces.Repositories
{
    /// <summary>
    /// Interfejs ma za zadanie określić bazowe adresy dla plików schematów dla określonej wersji.
    /// </summary>
    public interface IJPK_SFVersionedSchemaRepository
    {
        /// <summary>
        /// Ostatnia obsługiwana wersja schematu.
        /// </summary>
        string ActualSchemaVersion { get; }
        string DefaultPath { get; }

        /// <summary>
        /// Maps a report's path to the base path of the schema version it uses.
        /// </summary>
        string GetReportBaseSchemaPath(string reportPath);
    }
}
