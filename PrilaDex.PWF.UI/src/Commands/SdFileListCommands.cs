/*
 * Defines eight routed UI commands. The static constructor creates each one once, and the static
 * properties expose them so XAML and command bindings can share the same instances. Each command
 * uses its property name as both its display text and its name, with this class as owner. No input
 * gestures are given to these constructors.
 */
using System.Windows;
using System.Windows.Input;
using PrilaDex.SDrive.Defs;

namespace PrilaDex.PWF.UI.Commands
{
    public class SdFileListCommands
    {
        /// <summary>
        /// Runs before the first access to any of these properties, so every command is non-null
        /// when read.
        /// </summary>
        static SdFileListCommands()
        {
            DownloadFiles = new RoutedUICommand("DownloadFiles", "DownloadFiles", typeof(SdFileListCommands));
            DownloadFilesInternal = new RoutedUICommand("DownloadFilesInternal", "DownloadFilesInternal", typeof(SdFileListCommands));
            ImportDataToFK = new RoutedUICommand("ImportDataToFK", "ImportDataToFK", typeof(SdFileListCommands));
            HotKeysCancel = new RoutedUICommand("HotKeysCancel", "HotKeysCancel", typeof(SdFileListCommands));
            HotKeysDelay = new RoutedUICommand("HotKeysDelay", "HotKeysDelay", typeof(SdFileListCommands));
            HotKeysImportToFK = new RoutedUICommand("HotKeysImportToFK", "HotKeysImportToFK", typeof(SdFileListCommands));
            CreateFilter = new RoutedUICommand("CreateFilter", "CreateFilter", typeof(SdFileListCommands));
            NoFilter = new RoutedUICommand("NoFilter", "NoFilter", typeof(SdFileListCommands));
        }

        /// <summary>
        /// The private setters mean only the static constructor assigns these. Command bindings
        /// match commands by reference, so replacing an instance later would detach existing
        /// handlers.
        /// </summary>
        public static RoutedUICommand DownloadFiles { get; private set; }
        public static RoutedUICommand DownloadFilesInternal { get; private set; }
        public static RoutedUICommand ImportDataToFK { get; private set; }
        public static RoutedUICommand HotKeysCancel { get; private set; }
        public static RoutedUICommand HotKeysDelay { get; private set; }
        public static RoutedUICommand HotKeysImportToFK { get; private set; }
        public static RoutedUICommand CreateFilter { get; private set; }
        public static RoutedUICommand NoFilter { get; private set; }
    }
}
