/*
 * Holds a path, an ask flag, and delegates that import the data and pick the path.
 */
using System;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IImportJpkSFDataFromFile<TData>
    {
        string FilePath { get; set; }

        bool AskForData { get; set; }

        Func<string, IJPK_SF_DocumentContext, TData> ImportData { get; set; }

        Func<IJPK_SFEditorUIService, string> GetFilePath { get; set; }
    }
}
