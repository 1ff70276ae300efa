/*
 * Event handler signatures for connection state changes, accepting, importing or entering
 * documents, requesting all files, plain actions, and an import delay given in minutes.
 */
using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.Defs
{
    public delegate void DocumentMarkAsAcceptedEventHandler(IAttributes file);
    public delegate void StateSdConnectionEventHandler(StateSdConnection connectionState);
    public delegate void MarkAcceptedEventHandler(System.Collections.Generic.IEnumerable<string> files);
    public delegate void GetAllFilesEventHandler();
    public delegate void FilesImportEventHandler(System.Collections.Generic.IEnumerable<string> files);
    public delegate void DocumentEnterEventHandler(string file);
    public delegate void ActionEventHandler();
    public delegate void ImportDelayEventHandler(int minutes);
}
