/*
 * Wires an IkgwHelp implementer's HelpProvider to a control from the first
 * eldelorHelpSettingsAttribute it reports. It locates the help file and sets HelpNamespace, then
 * applies the keyword, string, navigator and show-help flag to the control.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

namespace PrilaDex.Charts.UI
{
    public class eldelorHelper
    {
        public static void ApplyHelpSettings(IkgwHelp ht)
        {
            // Uses the help object itself as the target control.
            ApplyHelpSettings(ht, ht as Control);
        }

        public static void ApplyHelpSettings(IkgwHelp ht, Control c)
        {
            try
            {
                eldelorHelpSettingsAttribute[] help = ht.HelpSettingsAttribute;
                if (help == null || help.Length == 0)
                {
                    // With no attribute, help is switched off for the control.
                    ht.HelpProvider.SetShowHelp(c, false);
                    return;
                }
                // Only the first attribute is read.
                eldelorHelpSettingsAttribute helpInfo = help[0];
                try
                {
                    // Relative path under the common program files folders, built from the
                    // executing assembly's version and the attribute's Namespace as the file name.
                    string eldelorHelpDir = "\\Vendorix\\help\\ELDELOR" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "\\" + helpInfo.Namespace;
                    if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + eldelorHelpDir))
                    {
                        ht.HelpProvider.HelpNamespace = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + eldelorHelpDir;
                    }
                    else if (Environment.Is64BitOperatingSystem && File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86) + eldelorHelpDir))
                    {
                        ht.HelpProvider.HelpNamespace = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86) + eldelorHelpDir;
                    }
                    else
                    {
                        // The program's folder is searched for the help file.
                        string dllPath = AppDomain.CurrentDomain.BaseDirectory;
                        // Namespace is used as a search pattern in the application base directory;
                        // with no match the method returns before any per-control setting is
                        // applied.
                        if (Directory.GetFiles(dllPath, helpInfo.Namespace).Count() < 1)
                            return;

                        ht.HelpProvider.HelpNamespace = Path.Combine(dllPath, helpInfo.Namespace);
                    }
                }
                catch (Exception ex)
                {
                    // A lookup failure is shown but does not stop the per-control settings below.
                    MessageBox.Show(ex.Message);
                }
                ht.HelpProvider.SetHelpKeyword(c, helpInfo.HelpKeyWord);
                ht.HelpProvider.SetHelpString(c, helpInfo.HelpString);
                ht.HelpProvider.SetHelpNavigator(c, helpInfo.Navigator);
                ht.HelpProvider.SetShowHelp(c, helpInfo.ShowHelp);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a null help object or provider, is reported in a
                // message box and not rethrown.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
