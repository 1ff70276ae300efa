/*
 * Restores saved pivot grid and chart layouts, binds the chart to the pivot grid as its data
 * source, and keeps toolbar toggle buttons in step with the pivot grid and chart options in both
 * directions. loadPivotGridWithChart restores the layouts, fills the combos on first load, and
 * then calls updateBarItems, which in turn calls updateProvideTotalsBarItems. The DownChanged
 * handlers write button states back into the pivot grid's chart data source options. Print,
 * preview, Excel export and PDF export all go through one shared composite link: each action calls
 * CreateDocument with the chosen links and then uses printTool. initializePageHeaderFooter
 * dereferences eldelorCompositeLinkAll, which initializeCompositeLinkAll assigns. Each popup menu
 * has a pair of handlers: one keeps the last chosen variant as the only Down button, and the other
 * replays that variant when the main button is clicked.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Charts.Native;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Customization;
using DevExpress.XtraPivotGrid.Data;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Localization;
using PrilaDex.Charts.Definitions;
using PrilaDex.Common.UI;

#endregion Using Directives

namespace PrilaDex.Charts.UI
{
    public partial class PivotGridWithChartControl : DevExpress.XtraEditors.XtraUserControl, IkgwHelp
    {
        #region Chart methods

        /// <summary>
        /// When isLoad is true, it also fills the filter label and the summary and top-N combos.
        /// Both paths then restore the layouts, rebind the chart, sync the buttons, set the cell
        /// selection and finally mark the control as unchanged.
        /// </summary>
        private void loadPivotGridWithChart(bool isLoad)
        {
            // An empty stream (Length 0) means no layout was saved, so the pivot grid keeps its
            // current settings and this block is skipped entirely.
            Stream layoutStream = ChartDescription.GetLayoutStreamForControl(pivotGrid.GetType().ToString());
            if (layoutStream.Length > 0)
            {
                pivotGrid.RestoreLayoutFromStream(layoutStream, OptionsLayoutBase.FullLayout);
                // Format conditions are refreshed right after the restore so that they apply to
                // the restored fields.
                pivotGrid.FormatStyleConditions.Refresh();

                // Both of these options are forced on after every restore, whatever the saved
                // layout holds.
                if (!pivotGrid.Appearance.SelectedCell.Options.UseForeColor)
                {
                    pivotGrid.Appearance.SelectedCell.Options.UseForeColor = true;
                }
                if (!pivotGrid.OptionsView.ShowTotalsForSingleValues)
                {
                    pivotGrid.OptionsView.ShowTotalsForSingleValues = true;
                }

                // Copies the restored ShowColumn/RowTotals and GrandTotals flags into their
                // toolbar buttons; nothing is written back here.
                updateBarItemsTotals();
                checkFieldsCaption();

                barBtnEmphasizeNegativeValues.Down = emphasizeNegativeValues;
            }

            // The chart layout is stored separately from the pivot grid layout, keyed by the
            // chart's own type name.
            Stream layoutStream2Chart = ChartDescription.GetLayoutStreamForControl(chart.GetType().ToString());
            if (layoutStream2Chart.Length > 0)
            {
                chart.LoadFromStream(layoutStream2Chart);

                // Keeps the label overlapping mode that came from the saved layout in a field;
                // this is skipped when no chart layout exists.
                chartLblResloveOverlappingMode = chart.SeriesTemplate.Label.ResolveOverlappingMode;
            }
            // The chart is bound to the pivot grid on every call, whether or not a chart layout
            // was stored.
            chart.DataSource = pivotGrid;

            pivotGrid.OptionsCustomization.CustomizationFormStyle = CustomizationFormStyle.Simple;
            // Shows the field customization form in the simple style;
            // pivotGrid_ShowingCustomizationForm docks it inside a panel instead of a floating
            // window.
            pivotGrid.FieldsCustomization();

            if (isLoad)
            {
                labelAppFilterDescription.Text = ChartDescription.FilterDescription;

                // The combos are filled only on first load, before setComboTopNValue and
                // setSummaryField pick values from them further down.
                initializeComboSummaryFieldControl();

                initializeComboTopNValue();
            }

            updateBarItems();

            // Shows the view type of the series template in the chart type combo, so the combo
            // matches the restored layout.
            barComboChartType.EditValue = SeriesViewFactory.GetViewType(chart.SeriesTemplate.View);

            // A layout that provides last-level data is switched to custom settings with automatic
            // chart options turned on. Any other mode is left as it was.
            if (pivotGrid.OptionsChartDataSource.DataProvideMode == PivotChartDataProvideMode.ProvideLastLevelData)
            {
                pivotGrid.OptionsChartDataSource.DataProvideMode = PivotChartDataProvideMode.UseCustomSettings;
                pivotGrid.CustomAutoOptionsChartDataSource = true;
            }

            barBtnCustomAutoOptionsChartDataSource.Down = pivotGrid.CustomAutoOptionsChartDataSource;

            setComboTopNValue();

            setSummaryField();

            // With column fields, each available value of the first column field is added to the
            // selection; for example, values A and B give two SetSelectionByFieldValues calls, so
            // the chart receives data for every column.
            if (pivotGrid.GetFieldsByArea(PivotArea.ColumnArea).Count > 0)
            {
                foreach (object fieldValue in pivotGrid.GetFieldsByArea(PivotArea.ColumnArea)[0].GetAvailableValues())
                {
                    pivotGrid.Cells.SetSelectionByFieldValues(true, new object[] { fieldValue });
                }
            }
            else
            {
                // Without column fields, the selection is set to the single default point (0,0),
                // and one null field value is selected.
                pivotGrid.Cells.MultiSelection.SetSelection(new Point[1]);
                pivotGrid.Cells.SetSelectionByFieldValues(true, new object[1]);
            }

            // Called last so that the loading steps above are not counted as user changes.
            markAsWithoutChanges();

        }

        /// <summary>
        /// Pushes the chart state into the toolbar buttons. For XY diagrams it also pushes the
        /// axis-label button states into the diagram, so the direction of the sync differs per
        /// setting.
        /// </summary>
        private void updateBarItems()
        {
            barBtnLegend.Down = chart.Legend.Visible;

            // A Default labels visibility is normalized to False, so the button reflects an
            // explicit state. After that the button is Down only when visibility is True.
            if (chart.SeriesTemplate.LabelsVisibility == DefaultBoolean.Default)
            {
                chart.SeriesTemplate.LabelsVisibility = DefaultBoolean.False;
            }
            barBtnDataLabels.Down = !chart.SeriesTemplate.LabelsVisibility.Equals(DefaultBoolean.False);

            // With auto binding disabled, arguments are treated as qualitative and the pivot grid
            // provides field values as plain values; the discrete X-axis button then shows Down.
            if (!chart.AutoBindingSettingsEnabled)
            {
                chart.SeriesTemplate.ArgumentScaleType = ScaleType.Qualitative;
                pivotGrid.OptionsChartDataSource.FieldValuesProvideMode = PivotChartFieldValuesProvideMode.Value;
                barBtnDiscreteValuesXAxis.Down = true;
            }
            else
            {
                pivotGrid.OptionsChartDataSource.FieldValuesProvideMode = PivotChartFieldValuesProvideMode.Default;
                barBtnDiscreteValuesXAxis.Down = false;
            }

            // XY diagrams show the axis and discrete-value buttons. Only XYDiagram and XYDiagram3D
            // receive the axis-label button states. Any other IXYDiagram hides the two axis-label
            // buttons again but keeps the discrete button visible.
            if (chart.Diagram is IXYDiagram)
            {
                if (!barBtnAxisXLabels.Visibility.Equals(BarItemVisibility.Always))
                {
                    barBtnAxisXLabels.Visibility = BarItemVisibility.Always;
                }
                if (!barBtnAxisYLabels.Visibility.Equals(BarItemVisibility.Always))
                {
                    barBtnAxisYLabels.Visibility = BarItemVisibility.Always;
                }
                if (!barBtnDiscreteValuesXAxis.Visibility.Equals(BarItemVisibility.Always))
                {
                    barBtnDiscreteValuesXAxis.Visibility = BarItemVisibility.Always;
                }

                if (chart.Diagram is XYDiagram)
                {
                    XYDiagram diagram = chart.Diagram as XYDiagram;

                    diagram.AxisX.Label.Visible = barBtnAxisXLabels.Down;
                    diagram.AxisY.Label.Visible = barBtnAxisYLabels.Down;
                }
                else if (chart.Diagram is XYDiagram3D)
                {
                    XYDiagram3D diagram = chart.Diagram as XYDiagram3D;
                    diagram.AxisX.Label.Visible = barBtnAxisXLabels.Down;
                    diagram.AxisY.Label.Visible = barBtnAxisYLabels.Down;
                }
                else
                {
                    barBtnAxisXLabels.Visibility = BarItemVisibility.Never;
                    barBtnAxisYLabels.Visibility = BarItemVisibility.Never;
                }
            }
            else
            {
                // Non-XY diagrams hide only the axis-label buttons, and the discrete-values
                // button's visibility is left untouched.
                if (!barBtnAxisXLabels.Visibility.Equals(BarItemVisibility.Never))
                {
                    barBtnAxisXLabels.Visibility = BarItemVisibility.Never;
                }
                if (!barBtnAxisYLabels.Visibility.Equals(BarItemVisibility.Never))
                {
                    barBtnAxisYLabels.Visibility = BarItemVisibility.Never;
                }
            }

            updateProvideTotalsBarItems();
        }

        /// <summary>
        /// Reads the four pivot grid total flags into their buttons, one to one.
        /// </summary>
        private void updateBarItemsTotals()
        {
            barBtnColumnsTotal.Down = pivotGrid.OptionsView.ShowColumnTotals;
            barBtnColumnsGrandTotal.Down = pivotGrid.OptionsView.ShowColumnGrandTotals;
            barBtnRowsTotal.Down = pivotGrid.OptionsView.ShowRowTotals;
            barBtnRowsGrandTotal.Down = pivotGrid.OptionsView.ShowRowGrandTotals;
        }

        /// <summary>
        /// Mirrors the six Provide* chart data source options into their buttons. It runs from
        /// updateBarItems, and also when automatic options are switched off so that the sub menu
        /// shows current values.
        /// </summary>
        private void updateProvideTotalsBarItems()
        {
            barBtnProvideColumnCustomTotals.Down = pivotGrid.OptionsChartDataSource.ProvideColumnCustomTotals;
            barBtnProvideColumnGrandTotals.Down = pivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals;
            barBtnProvideColumnTotals.Down = pivotGrid.OptionsChartDataSource.ProvideColumnTotals;

            barBtnProvideRowCustomTotals.Down = pivotGrid.OptionsChartDataSource.ProvideRowCustomTotals;
            barBtnProvideRowGrandTotals.Down = pivotGrid.OptionsChartDataSource.ProvideRowGrandTotals;
            barBtnProvideRowTotals.Down = pivotGrid.OptionsChartDataSource.ProvideRowTotals;
        }

        /// <summary>
        /// When Down, the pivot grid chooses its chart data options itself, so the manual totals
        /// sub menu is hidden. When switched off, the buttons are refreshed before the sub menu
        /// becomes visible again.
        /// </summary>
        private void barBtnCustomAutoOptionsChartDataSource_DownChanged(object sender, ItemClickEventArgs e)
        {
            bool down = barBtnCustomAutoOptionsChartDataSource.Down;

            pivotGrid.CustomAutoOptionsChartDataSource = down;

            if (down)
            {
                barSubSumsProperties.Visibility = BarItemVisibility.Never;
            }
            else
            {
                updateProvideTotalsBarItems();
                barSubSumsProperties.Visibility = BarItemVisibility.Always;
            }
        }

        /// <summary>
        /// Each of these six handlers copies one button's Down state into the matching ProvideXXX
        /// option of the pivot grid's chart data source.
        /// </summary>
        private void barBtnProvideColumnTotals_DownChanged(object sender, ItemClickEventArgs e)
        {
            pivotGrid.OptionsChartDataSource.ProvideColumnTotals = barBtnProvideColumnTotals.Down;
        }

        private void barBtnProvideColumnGrandTotals_DownChanged(object sender, ItemClickEventArgs e)
        {
            pivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals = barBtnProvideColumnGrandTotals.Down;
        }

        private void barBtnProvideColumnCustomTotals_DownChanged(object sender, ItemClickEventArgs e)
        {
            pivotGrid.OptionsChartDataSource.ProvideColumnCustomTotals = barBtnProvideColumnCustomTotals.Down;
        }

        private void barBtnProvideRowTotals_DownChanged(object sender, ItemClickEventArgs e)
        {
            pivotGrid.OptionsChartDataSource.ProvideRowTotals = barBtnProvideRowTotals.Down;
        }

        private void barBtnProvideRowGrandTotals_DownChanged(object sender, ItemClickEventArgs e)
        {
            pivotGrid.OptionsChartDataSource.ProvideRowGrandTotals = barBtnProvideRowGrandTotals.Down;
        }

        private void barBtnProvideRowCustomTotals_DownChanged(object sender, ItemClickEventArgs e)
        {
            pivotGrid.OptionsChartDataSource.ProvideRowCustomTotals = barBtnProvideRowCustomTotals.Down;
        }

        #endregion Chart methods

        #region Initialization methods

        /// <summary>
        /// Each requested ViewType is looked up by its index in SeriesViewFactory.ViewTypes. That
        /// one index serves as the image index, the StringIDs index and the item value. For
        /// example, a type found at index 3 gets caption StringIDs[3], value ViewTypes[3] and image
        /// 3.
        /// </summary>
        private void initializeChartTypeControl(ViewType[] viewTypesToAdd, bool addLanchWizardItem = false)
        {
            rcbChartType.Items.Clear();
            Bitmap[] seriesViewImages = SeriesViewFactory.SeriesViewImages;
            ViewType[] viewTypes = SeriesViewFactory.ViewTypes;

            // A new ImageList is built on each call and shared by the large and small image sets,
            // so image indexes match the factory's image order.
            ImageList images = new ImageList();
            images.Images.AddRange(seriesViewImages);
            rcbChartType.LargeImages = images;
            rcbChartType.SmallImages = images;

            // Array slots start at 0, so a requested type that is not in ViewTypes ends up mapped
            // to the first factory view type.
            int[] viewTypeImages = new int[viewTypesToAdd.Length];
            for (int i = 0; i < viewTypesToAdd.Length; i++)
            {
                for (int j = 0; j < viewTypes.Length; j++)
                {
                    if (viewTypes[j] == viewTypesToAdd[i])
                    {
                        viewTypeImages[i] = j;
                        break;
                    }
                }
            }
            for (int i = 0; i < viewTypeImages.Length; i++)
            {
                rcbChartType.Items.Add(new ImageComboBoxItem(
                    SeriesViewFactory.StringIDs[viewTypeImages[i]],
                    viewTypes.GetValue(viewTypeImages[i]),
                    viewTypeImages[i]));
            }
            if (addLanchWizardItem)
            {
                // The optional wizard entry goes last, with value -1 and image -1, which sets it
                // apart from the ViewType values.
                rcbChartType.Items.Add(new ImageComboBoxItem("Wszystkie rodzaje wykresów...", -1, -1));
            }
        }

        /// <summary>
        /// Lists only fields with ShowInSummaryDrop set; the field objects themselves are the
        /// items. The foreach casts every field in pivotGrid.Fields to eldelorPivotGridField.
        /// </summary>
        private void initializeComboSummaryFieldControl()
        {
            rcbSummaryField.Items.Clear();
            foreach (eldelorPivotGridField pivotGridField in pivotGrid.Fields)
            {
                if (pivotGridField.ShowInSummaryDrop)
                {
                    rcbSummaryField.Items.Add(pivotGridField);
                }
            }
        }

        private void initializeComboTopNValue()
        {
            // The numeric mask with format "d" limits typed entries to whole numbers. The first
            // preset is a text entry, followed by integer presets from 5 to 100.
            rcbTopNValue.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            rcbTopNValue.Mask.EditMask = "d";

            rcbTopNValue.Items.Clear();
            rcbTopNValue.Items.Add("Wszystkie");
            rcbTopNValue.Items.Add(5);
            rcbTopNValue.Items.Add(10);
            rcbTopNValue.Items.Add(15);
            rcbTopNValue.Items.Add(25);
            rcbTopNValue.Items.Add(50);
            rcbTopNValue.Items.Add(100);
        }

        #endregion Initialization methods

        #region Preview and print methods

        /// <summary>
        /// Creates printTool over the composite link's printing system. The default footer has two
        /// empty cells and a right cell holding the localized current date-time placeholder; the
        /// header starts as null.
        /// </summary>
        private void initializePageHeaderFooter()
        {
            printTool = new eldelorPrintTool(eldelorCompositeLinkAll.PrintingSystemBase);
            eldelorCompositeLinkAll.PageHeaderFooter = new PageHeaderFooter(null,
                new PageFooterArea(
                    new string[] {
                        string.Empty,
                        string.Empty,
                        PreviewLocalizer.Active.GetLocalizedString(PreviewStringId.PageHeader_CurrentDateTime) },
                    this.Font, BrickAlignment.Near));

            // Sets the non-public static userName field of PrintingSystemBase through reflection.
            // Because the field is static, the instance argument is ignored and the user's full
            // name applies to the type as a whole.
            typeof(PrintingSystemBase).GetField("userName",
                BindingFlags.Static | BindingFlags.NonPublic).SetValue(eldelorCompositeLinkAll.PrintingSystemBase, appSessionData.UserFullName);
            // BeforeCreateAreas rebuilds the header and footer each time a document is created
            // from this link.
            eldelorCompositeLinkAll.BeforeCreateAreas += new EventHandler(print_BeforeCreateAreas);

            printingSystem.BeforeMarginsChange += new MarginsChangeEventHandler(printingSystem_BeforeMarginsChange);
            // Routes the print tool's customize command to the composite link's own handler.
            printTool.CustomizeItemClickEventHandler += new DevExpress.XtraBars.ItemClickEventHandler(eldelorCompositeLinkAll.OnCustomizeItemClick);
        }

        /// <summary>
        /// Registers one composite link with printingSystem, holding the graph link and then the
        /// table link. The print, preview and export actions later pass a subset of these two links
        /// to CreateDocument.
        /// </summary>
        private void initializeCompositeLinkAll()
        {
            eldelorCompositeLinkAll = new eldelorCompositeLink();
            printingSystem.Links.Add(eldelorCompositeLinkAll);

            eldelorCompositeLinkAll.Links.AddRange(new object[] {
            this.printableComponentLinkGraph,
            this.printableComponentLinkTable
            });
        }

        private void pivotGrid_ShowingCustomizationForm(object sender, CustomizationFormShowingEventArgs e)
        {
            // Hosts the customization form inside the panel, filling it, instead of in a separate
            // window.
            e.ParentControl = panelPivotGridCustomizationForm;
            e.CustomizationForm.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Makes the popup menu behave like a radio group: only the clicked link's button stays
        /// Down. Any exception, for example from a non-button item in the menu, is shown in a
        /// message box.
        /// </summary>
        private void barButtonPrintPreview_DownChanged(object sender, ItemClickEventArgs e)
        {
            try
            {
                foreach (BarItemLink link in popMenuPrintView.ItemLinks)
                {
                    (link.Item as BarBaseButtonItem).Down = link.Equals(e.Link);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Replays the variant last chosen in the popup. If no button is Down, the click does
        /// nothing.
        /// </summary>
        private void barBtnPrintPreview_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (BarItemLink link in popMenuPrintView.ItemLinks)
            {
                if ((link.Item as BarBaseButtonItem).Down)
                {
                    link.Item.PerformClick(link);
                    break;
                }
            }
        }

        private void barButtonPrintPreviewAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            showPreviewDialog(printableComponentLinkGraph, printableComponentLinkTable);
        }

        private void barButtonPrintPreviewGraph_ItemClick(object sender, ItemClickEventArgs e)
        {
            showPreviewDialog(printableComponentLinkGraph);
        }

        private void barButtonPrintPreviewTable_ItemClick(object sender, ItemClickEventArgs e)
        {
            showPreviewDialog(printableComponentLinkTable);
        }

        /// <summary>
        /// Builds the document from only the given links and opens the preview; failures are shown
        /// as a message instead of being thrown.
        /// </summary>
        private void showPreviewDialog(params LinkBase[] links)
        {
            try
            {
                eldelorCompositeLinkAll.CreateDocument(links);

                printTool.ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the header with exactly three cells, keeping the left and right cells. The
        /// middle cell gets the filter text, and a missing cell becomes an empty string.
        /// </summary>
        private void print_BeforeCreateAreas(object sender, EventArgs e)
        {
            // HEADER
            PageArea header = (eldelorCompositeLinkAll.PageHeaderFooter as PageHeaderFooter).Header;
            PageHeaderArea pageHeaderNew = new PageHeaderArea();
            if (header.Content.Count > 0)
            {
                pageHeaderNew.Content.Add(header.Content[0]);
            }
            else
            {
                pageHeaderNew.Content.Add(string.Empty);
            }
            if (header.Content.Count > 1)
            {
                // checkFilterText skips text that is already present, so this handler can run on
                // every document creation without adding the filter twice.
                pageHeaderNew.Content.Add(checkFilterText(header.Content[1]));
            }
            else
            {
                pageHeaderNew.Content.Add(checkFilterText(string.Empty));
            }
            if (header.Content.Count > 2)
            {
                pageHeaderNew.Content.Add(header.Content[2]);
            }
            else
            {
                pageHeaderNew.Content.Add(string.Empty);
            }
            pageHeaderNew.LineAlignment = header.LineAlignment;

            // FOOTER
            PageArea footer = (eldelorCompositeLinkAll.PageHeaderFooter as PageHeaderFooter).Footer;
            // The footer's left cell gets the application title placed in front of it unless
            // checkApplicationName finds the title already there. The title is the resource text
            // formatted with AppFullName, followed by a newline and the old content.
            PageFooterArea pageFooterNew = new PageFooterArea();
            if (footer.Content.Count > 0)
            {
                string footerContent = footer.Content[0];
                if (!checkApplicationName(ref footerContent))
                {
                    pageFooterNew.Content.Add(string.Format(PrilaDex.Charts.UI.Properties.Resources.ApplicationName + @"{1}{2}",
                        appSessionData.AppFullName, Environment.NewLine, footerContent));
                }
                else
                {
                    pageFooterNew.Content.Add(footerContent);
                }
            }
            else
            {
                pageFooterNew.Content.Add(string.Format(PrilaDex.Charts.UI.Properties.Resources.ApplicationName + @"{1}{2}",
                    appSessionData.AppFullName, Environment.NewLine, string.Empty));
            }
            // The middle and right footer cells are copied as they are, or become empty strings
            // when missing.
            if (footer.Content.Count > 1)
            {
                pageFooterNew.Content.Add(footer.Content[1]);
            }
            else
            {
                pageFooterNew.Content.Add(string.Empty);
            }
            if (footer.Content.Count > 2)
            {
                pageFooterNew.Content.Add(footer.Content[2]);
            }
            else
            {
                pageFooterNew.Content.Add(string.Empty);
            }
            pageFooterNew.LineAlignment = footer.LineAlignment;

            // Replacing PageHeaderFooter makes the rebuilt cells the starting point the next time
            // this handler runs.
            eldelorCompositeLinkAll.PageHeaderFooter = new PageHeaderFooter(pageHeaderNew, pageFooterNew);
        }

        /// <summary>
        /// Returns true when content equals the formatted title, or starts with it followed by
        /// whitespace or by nothing more. Later whole-word copies of the title are removed from
        /// content through the ref parameter.
        /// </summary>
        private bool checkApplicationName(ref string content)
        {
            bool ret = false;

            string appTitle = string.Format(
                PrilaDex.Charts.UI.Properties.Resources.ApplicationName,
                appSessionData.AppFullName);
            if (content.Equals(appTitle))
            {
                ret = true;
            }
            else if (content.Contains(appTitle))
            {
                try
                {
                    // Only a match at position 0 can set the result; a title found further in
                    // leaves ret false.
                    int zz = content.IndexOf(appTitle, 0);
                    if (zz == 0)
                    {
                        zz += appTitle.Length;
                        if (zz < (content.Length - 1))
                        {
                            ret = char.IsWhiteSpace(content, zz);
                        }
                        else
                        {
                            ret = true;
                        }
                    }

                    // Later copies with whitespace on both sides, or one ending the text, are
                    // removed. For example, with title T, "T x T" becomes "T x " and the method
                    // returns true.
                    int start = appTitle.Length;
                    zz = content.IndexOf(appTitle, start);
                    while (zz > 0)
                    {
                        if (char.IsWhiteSpace(content, (zz - 1)) &&
                            ((zz + appTitle.Length + 1) >= content.Length || char.IsWhiteSpace(content, (zz + appTitle.Length))))
                        {
                            content = content.Remove(zz, appTitle.Length);
                        }
                        else
                        {
                            // A copy that is not a whole word is skipped by moving the search
                            // start past it. The start is clamped to the last index so that
                            // IndexOf stays in range.
                            start = zz + appTitle.Length;
                            if (start > (content.Length - 1))
                            {
                                start = content.Length - 1;
                            }
                        }
                        zz = content.IndexOf(appTitle, start);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is shown in a message box, and the result computed so far is
                    // returned.
                    MessageBox.Show(ex.Message);
                }
            }

            return ret;
        }

        private string checkFilterText(string content)
        {
            // Filter text is added only while the filter label's layout item is visible, the
            // filter is not blank, and the content does not already contain it.
            if (layoutControlItemAppFilterDescription.Visibility.Equals(LayoutVisibility.Always) &&
                !string.IsNullOrWhiteSpace(ChartDescription.FilterDescription) &&
                !content.Contains(ChartDescription.FilterDescription))
            {
                // Tabs are removed before the filter text is inserted. For example, content
                // "Report" with the filter "Region:\tNorth" becomes "Report", a newline, then
                // "Region:North".
                string text = ChartDescription.FilterDescription.Replace("\t", string.Empty);
                if (string.IsNullOrEmpty(content))
                {
                    content = string.Format("{0}", text);
                }
                else if (!content.Contains(text))
                {
                    content = string.Format("{0}{1}{2}", content, Environment.NewLine, text);
                }
            }

            return content;
        }

        /// <summary>
        /// Raises any left or right margin below 40 to 40; the top and bottom margins are not
        /// limited.
        /// </summary>
        private void printingSystem_BeforeMarginsChange(object sender, MarginsChangeEventArgs e)
        {
            MarginSide side = e.Side;
            if (side == MarginSide.Left || side == MarginSide.Right)
            {
                if (e.Value < ((float)40))
                {
                    e.Value = ((float)40);
                }
            }
        }

        /// <summary>
        /// Same radio-style behaviour as the preview menu, here for the print menu.
        /// </summary>
        private void barButtonPrint_DownChanged(object sender, ItemClickEventArgs e)
        {
            try
            {
                foreach (BarItemLink link in popMenuPrint.ItemLinks)
                {
                    (link.Item as BarBaseButtonItem).Down = link.Equals(e.Link);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Replays the last chosen print variant; with no button Down, nothing is printed.
        /// </summary>
        private void barBtnPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (BarItemLink link in popMenuPrint.ItemLinks)
            {
                if ((link.Item as BarBaseButtonItem).Down)
                {
                    link.Item.PerformClick(link);
                    break;
                }
            }
        }

        private void barButtonPrintAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            print(printableComponentLinkGraph, printableComponentLinkTable);
        }

        private void barButtonPrintGraph_ItemClick(object sender, ItemClickEventArgs e)
        {
            print(printableComponentLinkGraph);
        }

        private void barButtonPrintTable_ItemClick(object sender, ItemClickEventArgs e)
        {
            print(printableComponentLinkTable);
        }

        /// <summary>
        /// If the print dialog is not confirmed, the document is not built at all. On OK, it prints
        /// to the printer chosen in the dialog.
        /// </summary>
        private void print(params LinkBase[] links)
        {
            if (printDialog1.ShowDialog().Equals(DialogResult.OK))
            {
                try
                {
                    eldelorCompositeLinkAll.CreateDocument(links);
                    printTool.Print(printDialog1.PrinterSettings.PrinterName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// The Excel export uses only the table link, never the graph.
        /// </summary>
        private void barBtnExport2Excel_ItemClick(object sender, ItemClickEventArgs e)
        {
            export2Xls(printableComponentLinkTable);
        }

        /// <summary>
        /// Like preview and print, this rebuilds the shared composite document from the given links
        /// before exporting.
        /// </summary>
        private void export2Xls(params LinkBase[] links)
        {
            try
            {
                eldelorCompositeLinkAll.CreateDocument(links);

                printTool.ExportToExcel();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same radio-style behaviour for the PDF export menu.
        /// </summary>
        private void barBtnExport2Pdf_DownChanged(object sender, ItemClickEventArgs e)
        {
            try
            {
                foreach (BarItemLink link in popMenuExportToPdf.ItemLinks)
                {
                    (link.Item as BarBaseButtonItem).Down = link.Equals(e.Link);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Replays the last chosen PDF export variant, if any button is Down.
        /// </summary>
        private void barBtnExport2Pdf_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (BarItemLink link in popMenuExportToPdf.ItemLinks)
            {
                if ((link.Item as BarBaseButtonItem).Down)
                {
                    link.Item.PerformClick(link);
                    break;
                }
            }
        }

        /// <summary>
        /// Exports both the graph and the table, in the same order as the composite link holds
        /// them.
        /// </summary>
        private void barBtnExport2PdfAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            export2Pdf(printableComponentLinkGraph, printableComponentLinkTable);
        }

        private void barBtnExport2PdfGraph_ItemClick(object sender, ItemClickEventArgs e)
        {
            export2Pdf(printableComponentLinkGraph);
        }

        #endregion
    }
}
