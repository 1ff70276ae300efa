/*
 * Print preview tool that adds help wiring, a custom Customize button and direct PDF and Excel
 * export to the DevExpress PrintTool. The constructor creates the help provider, applies the help
 * settings to the bar preview form or, when there is none, to the ribbon form, and hides the
 * built-in Customize command. BeforeShowPreview inserts the tool's own Customize button where the
 * hidden command sits, locks the toolbars and then lets the base show the preview. ExportToPdf and
 * ExportToExcel turn off the export options prompt and run the export command. During
 * ExportToExcel only, Export2ExcelCommandHandler handles the command with its own save dialog.
 */
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Narzędzie do drukowania rozszerzone o dodatkowe właściwości
    /// </summary>
    [eldelorHelpSettingsAttribute(Namespace = "Eldelor.chm", HelpKeyWord = "170002")]
    public class eldelorPrintTool : PrintTool, IkgwHelp
    {
        /// <summary>
        /// Created in the constructor and exposed through the IkgwHelp HelpProvider property.
        /// </summary>
        private HelpProvider lzgHelpProvider;

        /// <summary>
        /// A single handler instance is reused. ExportToExcel adds it before each export and
        /// removes it afterwards.
        /// </summary>
        Export2ExcelCommandHandler export2XlsCmdHandler = new Export2ExcelCommandHandler();

        /// <summary>
        /// Pokaż opcje przed eksportem
        /// </summary>
        public bool ShowOptionsBeforeExport
        {
            // Reads and writes the printing system's export options directly, so the value is
            // shared with everything using that printing system, including the export options that
            // eldelorCompositeLink.CreateDocument saves and restores.
            get { return this.PrintingSystem.ExportOptions.PrintPreview.ShowOptionsBeforeExport; }
            set { this.PrintingSystem.ExportOptions.PrintPreview.ShowOptionsBeforeExport = value; }
        }

        /// <summary>
        /// Zezwolenie na dowolną zmianę wyglądu paska narzędzi podglądu
        /// </summary>
        public bool AllowQuickCustomization
        {
            // This property and the toolbar ones below go through PreviewForm.PrintBarManager, so
            // they need the bar-based preview form to exist.
            get { return base.PreviewForm.PrintBarManager.AllowQuickCustomization; }
            set { base.PreviewForm.PrintBarManager.AllowQuickCustomization = value; }
        }

        /// <summary>
        /// Zezwolenie na przeciąganie myszą pasków narzędzi podglądu
        /// </summary>
        public bool AllowDragAndDrop
        {
            // The getter reads only the main menu bar, while the setter writes every bar. The
            // value read back therefore reflects the main menu.
            get { return base.PreviewForm.PrintBarManager.MainMenu.OptionsBar.DrawDragBorder; }
            set { foreach (Bar bar in base.PreviewForm.PrintBarManager.Bars) { bar.OptionsBar.DrawDragBorder = value; } }
        }

        /// <summary>
        /// Zezwalaj na przesuwanie pasków narzędzi podglądu
        /// </summary>
        public bool AllowMoveBarOnToolbar
        {
            get { return base.PreviewForm.PrintBarManager.AllowMoveBarOnToolbar; }
            set { base.PreviewForm.PrintBarManager.AllowMoveBarOnToolbar = value; }
        }

        /// <summary>
        /// Zezwalaj na wyświetlanie popup-a ukrytych pasków narzędzi podglądu
        /// </summary>
        public bool AllowShowToolbarsPopup
        {
            get { return base.PreviewForm.PrintBarManager.AllowShowToolbarsPopup; }
            set { base.PreviewForm.PrintBarManager.AllowShowToolbarsPopup = value; }
        }

        /// <summary>
        /// Konstruktor Obiektu
        /// </summary>
        /// <param name="printingSystemBase">PrintingSystemBase</param>
        public eldelorPrintTool(PrintingSystemBase printingSystemBase)
            : base(printingSystemBase)
        {
            this.lzgHelpProvider = new HelpProvider();
            // Help goes to the bar preview form when there is one, and to the ribbon preview form
            // otherwise.
            Form helpForm = this.PreviewForm;
            if (this.PreviewForm == null) helpForm = this.PreviewRibbonForm;
            eldelorHelper.ApplyHelpSettings(this, helpForm);
            // Hiding the built-in Customize command leaves its bar item in place. addCustomize
            // still uses that item as the position for its own button.
            this.PrintingSystem.SetCommandVisibility(PrintingSystemCommand.Customize, CommandVisibility.None);
        }

        /// <summary>
        /// addCustomize
        /// </summary>
        private void addCustomize()
        {
            try
            {
                //Dodaj Customize
                BarButtonItem customizeItem = 
                    base.PreviewForm.PrintBarManager.Items.CreateButton(Properties.Resources.CustomizeButton);
                    
                // The new button raises the internal CustomizeItemClickEventHandler event, so a
                // handler with a matching signature, such as
                // eldelorCompositeLink.OnCustomizeItemClick, can be attached to it.
                customizeItem.ItemClick += CustomizeItemClickEventHandler;
                customizeItem.Visibility = BarItemVisibility.Always;
                // Takes the first link of the hidden Customize command as the anchor. If that
                // command has no link or bar item, the exception lands in the catch block and its
                // message is shown.
                var refLink = 
                    base.PreviewForm.PrintBarManager.GetBarItemByCommand(PrintingSystemCommand.Customize).Links[0];

                BarItemLink link = 
                    base.PreviewForm.PrintBarManager.Bars[0].InsertItem(refLink, customizeItem);

                // Starts a new group before the button and reuses the anchor's image, so the
                // button looks like the built-in one.
                link.BeginGroup = true;
                link.ImageIndex = refLink.ImageIndex;
            }
            catch (Exception zxx)
            {
                MessageBox.Show(zxx.Message);
            }
        }

        internal event ItemClickEventHandler CustomizeItemClickEventHandler;

        /// <summary>
        /// Na wejściu uzupełnij parametry wydruku
        /// </summary>
        /// <param name="form">XtraForm</param>
        /// <param name="lookAndFee">UserLookAndFeel</param>
        protected override void BeforeShowPreview(XtraForm form, UserLookAndFeel lookAndFee)
        {
            // The button is added before the base call, so the toolbar is complete when the
            // preview opens.
            addCustomize();
            // The options prompt is switched back on for interactive use, because the export
            // methods below switch it off and it stays off until the next preview.
            if (!ShowOptionsBeforeExport) ShowOptionsBeforeExport = true;
            AllowQuickCustomization = false;
            AllowDragAndDrop = false;
            AllowMoveBarOnToolbar = false;
            AllowShowToolbarsPopup = false;
            base.BeforeShowPreview(form, lookAndFee);
        }

        /// <summary>
        /// Eksportuj do pdf
        /// </summary>
        public void ExportToPdf()
        {
            // With the prompt off, the PDF export runs without the options dialog. UpdateCommands
            // refreshes the command states before ExecCommand runs.
            if (ShowOptionsBeforeExport) ShowOptionsBeforeExport = false;
            base.PreviewForm.PrintBarManager.UpdateCommands();
            this.PrintingSystem.ExecCommand(PrintingSystemCommand.ExportPdf);
        }

        /// <summary>
        /// Eksportuj do excel
        /// </summary>
        public void ExportToExcel()
        {
            if (ShowOptionsBeforeExport) ShowOptionsBeforeExport = false;

            try
            {
                //obsługa export2xls dla komend eksportu, realizowana po stronie komendy
                if(export2XlsCmdHandler != null)
                    PrintingSystem.AddCommandHandler(export2XlsCmdHandler);

                base.PreviewForm.PrintBarManager.UpdateCommands();
                this.PrintingSystem.ExecCommand(PrintingSystemCommand.ExportXls);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
            finally
            {
                PrintingSystem.RemoveCommandHandler(export2XlsCmdHandler);
            }
        }

        #region IkgwHelp Members

        /// <summary>
        /// Provider bazy systemu pomocy
        /// </summary>
        public HelpProvider HelpProvider
        {
            get { return lzgHelpProvider; }
        }

        /// <summary>
        /// Ustawienia dla systemu pomocy
        /// </summary>
        public eldelorHelpSettingsAttribute[] HelpSettingsAttribute
        {
            // GetType() reads the runtime type, so for a subclass the search starts at that
            // subclass. The cast works because GetCustomAttributes with a type argument returns an
            // array of that attribute type.
            get { return (eldelorHelpSettingsAttribute[])GetType().GetCustomAttributes(typeof(eldelorHelpSettingsAttribute), true); }
        }

        #endregion
    }

    //Obsługa eksportu do xls/xlsx
    public class Export2ExcelCommandHandler : ICommandHandler 
    {
        #region ICommandHandler Members

        /// <summary>
        /// Claims only the two Excel export commands and leaves every other command to the printing
        /// system.
        /// </summary>
        public bool CanHandleCommand(PrintingSystemCommand command, DevExpress.XtraPrinting.IPrintControl printControl)
        {
            return command == PrintingSystemCommand.ExportXls || command == PrintingSystemCommand.ExportXlsx;
        }

        public void HandleCommand(PrintingSystemCommand command, object[] args, DevExpress.XtraPrinting.IPrintControl printControl, ref bool handled)
        {
            // For any other command it returns without touching handled.
            if (!CanHandleCommand(command, printControl)) return;

            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                // The filter has two entries, and FilterIndex counts from 1. Index 1 therefore
                // exports .xls and any other index exports .xlsx.
                saveFileDialog.Filter = String.Format("{0}|*.xls|{1}|*.xlsx"
                    , Properties.Resources.DocumentXLS
                    , Properties.Resources.DocumentXLSX);
                // The dialog starts from the preview's default file name and directory in the
                // export options.
                saveFileDialog.FileName = printControl.PrintingSystem.ExportOptions.PrintPreview.DefaultFileName;
                saveFileDialog.InitialDirectory = printControl.PrintingSystem.ExportOptions.PrintPreview.DefaultDirectory;
                
                
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    var strm = saveFileDialog.OpenFile();
                    if (saveFileDialog.FilterIndex == 1)
                    {
                        printControl.PrintingSystem.ExportToXls(strm);
                    }
                    else
                    {
                        printControl.PrintingSystem.ExportToXlsx(strm); 
                    }
                    strm.Close();
                    
                    // After a successful save the user is asked whether to open the file.
                    // Process.Start then opens the saved path through the shell.
                    if (XtraMessageBox.Show(Properties.Resources.OpenFileQuestion
                    , Properties.Resources.OpenFileDialogName
                    , MessageBoxButtons.YesNo
                    , MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start(saveFileDialog.FileName);
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }

            // Set to true even when the user cancels or an error was shown, so the built-in Excel
            // export does not also run for this command.
            handled = true;
        }

        #endregion
    }
}
