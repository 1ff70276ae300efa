/*
 * Builds a form that hosts a ChartsListControl and relays the control's run, run-for-all, remove
 * and save-change requests to static events the client application subscribes to. Each private On
 * method checks its event only when the control raises a request, so clients can subscribe before
 * or after the form is opened. Because the events are static, one set of handlers serves every
 * form this class opens. When nothing is subscribed, run requests show a message box and remove or
 * save requests return a result with Status 1 and an error text.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using PrilaDex.Charts.UI;


using System.Drawing;

namespace PrilaDex.Charts.ClientFacade
{
    /// <summary>
    /// Class provides access to ChartList control definition by client aplication
    /// </summary>
    public class ChartListClientFacade
    {

        /// <summary>
        /// Event handler for RunChart event
        /// </summary>
        public static event RunChartEventHandler<ChartDataEventArgs> RunChart;

        /// <summary>
        /// Run requests return nothing, so an unhandled request can only be reported to the user
        /// with a message box.
        /// </summary>
        static void OnRunChartEventHandler(object sender, ChartDataEventArgs e)
        {
            if (RunChart != null)
                RunChart(sender, e);
            else
                MessageBox.Show(Komunikaty.BrakRejZdarzObslugiWykonaniaWykresow);
        }

        /// <summary>
        /// Event handler for RunChartForAll event
        /// </summary>
        public static event RunForAllChartEventHandler<ChartDataEventArgs> RunChartForAll;

        static void OnRunForAllChartEventHandler(object sender, ChartDataEventArgs e)
        {
            if (RunChartForAll != null)
                RunChartForAll(sender, e);
            else
                MessageBox.Show(Komunikaty.BrakRejZdarzObslugiWykonaniaWykresowDlaWszystkichWKart);
        }

        /// <summary>
        /// Event handler for RemoveChart event
        /// </summary>
        public static event RemoveChartEventHandler<ChartDataEventArgs> RemoveChartDefinition;
        /// <summary>
        /// Returns the subscriber's result, so the control learns whether the removal succeeded.
        /// </summary>
        static SaveChartDataResult OnRemoveChartEventHandler(object sender, ChartDataEventArgs e)
        {
            if (RemoveChartDefinition != null)
                return RemoveChartDefinition(sender, e);
            else
            {
                // With no subscriber, a result with Status 1 and an error description stands in
                // for the outcome, so the control never receives null.
                SaveChartDataResult result = new SaveChartDataResult();
                result.ErrorDescription = Komunikaty.BrakRejZdarzObslugiWykonaniaWykresowDlaWszystkichWKart;
                result.Status = 1;
                return result;
            }
        }

        /// <summary>
        /// Event handler for SaveChangeChart event
        /// </summary>
        public static event SaveChangeChartEventHandler<ChartDataEventArgs> SaveChangeChartDefinition;
        /// <summary>
        /// Follows the same rule as OnRemoveChartEventHandler: the subscriber's result or, with
        /// none, Status 1 with an error text.
        /// </summary>
        static SaveChartDataResult OnSaveChangeChartEventHandler(object sender, ChartDataEventArgs e)
        {
            if (SaveChangeChartDefinition != null)
                return SaveChangeChartDefinition(sender, e);
            else
            {
                SaveChartDataResult result = new SaveChartDataResult();
                result.ErrorDescription = Komunikaty.BrakRejZdarzObslugiWykonaniaWykresowDlaWszystkichWKart;
                result.Status = 1;
                return result;
            }
        }

        /// <summary>
        /// Function shows and configures ChartList control in a frame 
        /// </summary>
        public static Form ShowChartsList(IWin32Window wnd, ChartListData cd, AppSessionData daneKOnfiguracyjne, Icon icon)
        {
            ChartsListControl chartsListControl = new ChartsListControl(cd, daneKOnfiguracyjne);
            XtraForm f = new XtraForm();
            f.Icon = icon;
            f.Text = Komunikaty.ListaWykresow;
            f.StartPosition = FormStartPosition.CenterScreen;
            // The Size assigned next replaces the ClientSize taken from the control, so the form
            // starts at 524 by 200 pixels unless AutoSize enlarges it.
            f.ClientSize = chartsListControl.Size;
            f.Size = new System.Drawing.Size(524, 200);
            f.MinimumSize = new System.Drawing.Size(100, 160);
            f.Controls.Add(chartsListControl);
            f.AutoSize = true;
            chartsListControl.IsSuperUser = daneKOnfiguracyjne.IsSuperUser;
            chartsListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            // The private relays are attached rather than the public events themselves, so
            // handlers added to the public events later are still reached.
            chartsListControl.runChartData += new RunChartEventHandler<ChartDataEventArgs>(OnRunChartEventHandler);
            chartsListControl.runChartForAllData += new RunForAllChartEventHandler<ChartDataEventArgs>(OnRunForAllChartEventHandler);
            chartsListControl.removeChartFiltrData += new RemoveChartEventHandler<ChartDataEventArgs>(OnRemoveChartEventHandler);
            chartsListControl.saveChangeCharData += new SaveChangeChartEventHandler<ChartDataEventArgs>(OnSaveChangeChartEventHandler);
            // Links the control's setup and teardown to the form's load and closing.
            f.Load += new System.EventHandler(chartsListControl.OnFormLoad);
            f.FormClosing += new System.Windows.Forms.FormClosingEventHandler(chartsListControl.OnFormClosing);
            // ShowDialog blocks until the user closes the form, so the form returned is already
            // closed, and WinForms does not dispose it, leaving that to the caller; Show returns
            // at once with the form still open.
            if (daneKOnfiguracyjne.IsDialog)
            {
                f.ShowDialog(wnd);
            }
            else
            {
                f.Show(wnd);
            }
            return f;
        }
    }
}
