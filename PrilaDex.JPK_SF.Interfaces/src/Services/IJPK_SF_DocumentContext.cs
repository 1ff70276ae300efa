/*
 * Holds the creation parameters and print options for an XML file, which can be loaded or checked
 * by path, unloaded, and saved in place or to a path.
 */
using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IJPK_SF_DocumentContext
    {
        JPK_SF_CreationParameters CreationParameters { get; }
        JPK_SF_PrintCustomOptions PrintOptions { get; }
        bool LoadContext(string xmlFilePath);
        bool HasContext(string xmlFilePath);
        void Unload();
        void SaveContext();
        void SaveContext(string xmlFilePath, JPK_SF_CreationParameters cp, JPK_SF_PrintCustomOptions po, string xsdFilePath = null);

    }
}
