/*
 * Checks that the chart data holds a DataSet with at least one table, then opens a pivot grid with
 * chart through PivotGridWithChartControl.ShowControlInFrame. Two private callbacks are passed in,
 * and they relay save and undo requests to static events the client subscribes to. A save request
 * is rebuilt as XML event arguments carrying the description's XmlStream and save option. When no
 * handler is subscribed, each callback returns a result with Status 1 and an error text.
 */
using System.Windows.Forms;

using PrilaDex.Charts.UI;

namespace PrilaDex.Charts.ClientFacade
{
    /// <summary>
    /// Class provides access to PivotGridChart control definition by client aplication
    /// </summary>
    public class ChartsClientFacade
    {
        /// <summary>
        /// Event handler for SaveChartDefinition event
        /// </summary>
        public static event SaveChartDefinitionEventHandler<SaveChartDescriptionXmlDataEventArgs> SaveChartDescriptionData;
        static SaveChartDataResult OnSavingChartDescriptionData(object sender, SaveChartDescriptionDataEventArgs e)
        {
            // A null DescriptionData is treated like a missing subscriber, so it yields the Status
            // 1 failure result instead of a null dereference.
            if (SaveChartDescriptionData != null && e.DescriptionData != null)
                return SaveChartDescriptionData(sender, new SaveChartDescriptionXmlDataEventArgs(e.DescriptionData.XmlStream, e.SaveOption));
            else
            {
                SaveChartDataResult result = new SaveChartDataResult();
                result.ErrorDescription = Komunikaty.BrakZarejZdarzObslugZapisLubBrakDanychZapisu;
                result.Status = 1;
                return result;
            }
        }

        /// <summary>
        /// Event handler for UndoChangesChartDefinition event
        /// </summary>
        public static event UndoChangesChartDefinitionEventHandler<UndoChangesChartDataEventArgs> UndoChangesChartDescriptionData;
        static UndoChangesChartDataResult OnUndoChangingChartDescriptionData(object sender, UndoChangesChartDataEventArgs e)
        {
            if (UndoChangesChartDescriptionData != null)
                return UndoChangesChartDescriptionData(sender, e);
            else
            {
                UndoChangesChartDataResult result = new UndoChangesChartDataResult();
                result.ErrorDescription = Komunikaty.BrakZarejZdarzObslugZapisLubNieprawidGUIDOkreslZesta;
                result.Status = 1;
                return result;
            }
        }

        /// <summary>
        /// Function shows PivotGridWIthChart in a form
        /// </summary>
        public static Form ShowPivotGridWithChart(IWin32Window wnd, ChartData cd, AppSessionData asd, System.Drawing.Icon appIcon)
        {
            // A null DataSet or one with zero tables shows a message and returns null, so callers
            // must handle a null form.
            if (cd.Data == null)
            {
                MessageBox.Show(Komunikaty.NieMaNicWPivocieDataSetPusty);
                return null;
            }
            if (cd.Data.Tables.Count == 0)
            {
                MessageBox.Show(Komunikaty.NieMaNicWPivocieBrakDataSet);
                return null;
            }
            return PivotGridWithChartControl.ShowControlInFrame(wnd, cd,
                                                         new SaveChartDefinitionEventHandler<SaveChartDescriptionDataEventArgs>(OnSavingChartDescriptionData),
                                                         new UndoChangesChartDefinitionEventHandler<UndoChangesChartDataEventArgs>(OnUndoChangingChartDescriptionData), asd, appIcon);
        }
    }
}
