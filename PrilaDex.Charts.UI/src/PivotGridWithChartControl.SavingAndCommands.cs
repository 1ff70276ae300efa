/*
 * Holds the command handlers of the pivot-grid-with-chart user control: PDF export, saving and
 * undoing chart definitions, pane visibility, chart options and the pivot grid context menu.
 * Saving writes the pivot layout and the chart into ChartDescription as streams keyed by each
 * control's type name, then hands the description to saveChartDescriptionData. ChartDescription's
 * name, Guid, BuildIn and ReadOnly are snapshotted first and restored if the save fails or is
 * cancelled. appSessionData.IsSuperUser decides which save options, wizard pages and context menu
 * entries are offered. isChartChanged and isPivotGridChanged are cleared after a successful save
 * and by markAsWithoutChanges.
 */
using System;
using System.Data;
using System.Linq ;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;

using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Data.Filtering;
using DevExpress.XtraPrinting;
using DevExpress.XtraCharts.Wizard;

using PrilaDex.Charts.Definitions;

namespace PrilaDex.Charts.UI
{
    public partial class PivotGridWithChartControl : DevExpress.XtraEditors.XtraUserControl, IkgwHelp
    {
        #region Zarządzanie raportem

        /// <summary>
        /// Obsługa zdażenia wyboru opcji eksportu tabeli do pliku PDF.
        /// </summary>
        private void barBtnExport2PdfTable_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only the table link is passed, so the PDF holds the pivot grid printout alone;
            // export2Pdf accepts any number of links for a combined document.
            export2Pdf(printableComponentLinkTable);
        }
        /// <summary>
        /// Eksport danych do pliku PDF.
        /// </summary>
        /// <param name="links">Tablica odwołań.</param>
        private void export2Pdf(params LinkBase[] links)
        {
            try
            {
                // CreateDocument runs before the export so that the exported document is built
                // from the links passed here, in the order given.
                eldelorCompositeLinkAll.CreateDocument(links);
                printTool.ExportToPdf();
            }
            catch (Exception ex)
            {
                // A failure in building or exporting is reported only by its message text; nothing
                // is rethrown.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region Zarządzanie stanem

        /// <summary>
        /// Zapisanie definicji wykresu i tabeli przestawnej w widoku.
        /// </summary>
        private void barBtnSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Plain Save keeps the current Guid unless it is empty, and skips the name dialog when
            // the stored chart properties already carry a name.
            saveChartDescription(SaveOption.Save);
        }

        /// <summary>
        /// Zapamiętanie definicji wykresu w widoku do nowy pliku.
        /// </summary>
        private void barBtnSaveAs_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Save as new always gets a fresh Guid with BuildIn cleared, so the stored copy is
            // separate from the chart it came from.
            saveChartDescription(SaveOption.SaveAsNew);
        }

        /// <summary>
        /// Zapamiętanie definicji wykresu w widoku do predefiniowanego pliku.
        /// </summary>
        private void barBtnSaveAsPredefined_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Predefined save gets a fresh Guid with BuildIn set; its menu item is shown only to
            // super users, see applyBarSaveAsAvailability.
            saveChartDescription(SaveOption.SavePredefinied);
        }

        /// <summary>
        /// Wybierz obsługę zdarzenia w zależności od wybranej opcji zapisu.
        /// </summary>
        /// <param name="saveOption">Opcja zapisu.</param>
        private void saveChartDescription(SaveOption saveOption)
        {
            // The four values are snapshotted before anything changes. A failed save restores all
            // four, and a cancelled dialog restores Guid and BuildIn, the only two changed before
            // the dialog. Example: a predefined save of a chart with Guid X and BuildIn false sets
            // a new Guid and BuildIn true; cancelling the dialog puts back X and false.
            string chartName = ChartDescription.Name;
            Guid guid = ChartDescription.Guid;
            bool buildIn = ChartDescription.BuildIn;
            bool readOnly = ChartDescription.ReadOnly;

            //W przypadku zapisu jako nowy i zapisu jako nowy predefiniowany Guid musi zostać wygenerowany od nowa.
            if (saveOption.Equals(SaveOption.SaveAsNew) ||
                saveOption.Equals(SaveOption.SavePredefinied) ||
                ChartDescription.XmlDataDescription.ChartProperties.Guid.Equals(Guid.Empty))
            {
                // An empty stored Guid is treated as never saved, so even plain Save creates one
                // here. BuildIn is cleared on every path into this block and set again just below
                // only for the predefined option.
                ChartDescription.Guid = Guid.NewGuid();

                ChartDescription.BuildIn = false;

            }

            //W przypadku predefiniowanego ustaw flagę BuildIn
            if (saveOption.Equals(SaveOption.SavePredefinied))
                ChartDescription.BuildIn = true;

            // The dialog is created on every path, because its ChartName is read further down even
            // when it is not shown.
            formSaveChart dialog = new formSaveChart(saveOption, ChartDescription.Name, appSessionData.IsSuperUser);
            // The condition below short-circuits, so the dialog is shown only when the option is
            // not plain Save or the stored chart properties have no name yet.
            dialog.Icon = this.GetApplicationIcon();

            // Jeżeli zapisuje zmiany w istniejącym wykresie lub zatwierdzono okno zapisu
            if ((saveOption.Equals(SaveOption.Save) && (ChartDescription.XmlDataDescription.ChartProperties.Name != null)) || dialog.ShowDialog() == DialogResult.OK)
            {
                #region Przygotowanie strumieni

                // The pivot layout is saved with FullLayout, and the stream is rewound to position
                // 0 before it is handed over so that it is read from the start; the key is the
                // control's full type name.
                using (Stream rightsStream = new MemoryStream())
                {
                    pivotGrid.SaveLayoutToStream(rightsStream, OptionsLayoutBase.FullLayout);

                    rightsStream.Seek(0, SeekOrigin.Begin);

                    ChartDescription.SetLayoutStreamForControl(pivotGrid.GetType().ToString(), rightsStream);
                }

                using (Stream rightsStreamChart = new MemoryStream())
                {
                    // The chart is serialised the same way, rewound and stored under its own type
                    // name. Afterwards the label overlap mode now on the series template is copied
                    // into chartLblResloveOverlappingMode.
                    chart.SaveToStream(rightsStreamChart);

                    rightsStreamChart.Seek(0, SeekOrigin.Begin);

                    ChartDescription.SetLayoutStreamForControl(chart.GetType().ToString(), rightsStreamChart);

                    if (chart.SeriesTemplate.Label.ResolveOverlappingMode != chartLblResloveOverlappingMode)
                        chartLblResloveOverlappingMode = chart.SeriesTemplate.Label.ResolveOverlappingMode;

                }

                #endregion

                // Name and ReadOnly change only here, after the dialog was confirmed or skipped;
                // the copy being saved is never marked read-only.
                ChartDescription.Name = dialog.ChartName;
                ChartDescription.ReadOnly = false;

                // Tworzenie nowego opisu wykresu.
                SaveChartDataResult saveChartDescriptionDataSourceResult = saveChartDescriptionData(this,
                    new SaveChartDescriptionDataEventArgs(ChartDescription, saveOption));

                // The save counts as successful from its status alone. The window name is updated
                // only when UpdateWindowName has a subscriber.
                if (saveChartDescriptionDataSourceResult.Status == BaseOperationStatus.Successfull)
                {
                    // Both change flags are cleared so the control counts as unmodified against
                    // the definition just stored.
                    isChartChanged = false;
                    isPivotGridChanged = false;

                    if (UpdateWindowName != null)
                        UpdateWindowName();

                    // For a regular user whose chart was built-in or read-only before this save,
                    // the drop-down save button has its Save As handler detached and the Save
                    // handler attached, and its caption and icon are switched to plain save. Later
                    // presses then overwrite the copy just created.
                    if ((buildIn || readOnly) && !appSessionData.IsSuperUser) // jak wykres byl ukryty lub readonly a userem jest zwykly uzytkownik
                    {
                        barBtnDropSave.ItemClick -= new ItemClickEventHandler(barBtnSaveAs_ItemClick);
                        barBtnDropSave.ItemClick += new ItemClickEventHandler(barBtnSave_ItemClick);

                        barBtnDropSave.Caption = "Zapisz";
                        barBtnDropSave.LargeGlyph = PrilaDex.Charts.UI.Properties.Resources.save_24;
                    }
                }
                else
                {
                    // ErrorWithNoReload suppresses the message. For any other failure status the
                    // result's own error text is replaced by a fixed resource message before it is
                    // shown.
                    if (saveChartDescriptionDataSourceResult.Status != BaseOperationStatus.ErrorWithNoReload)
                    {
                        saveChartDescriptionDataSourceResult.ErrorDescription = Komunikaty.BladZapisWykresu;
                        MessageBox.Show(saveChartDescriptionDataSourceResult.ErrorDescription, Komunikaty.WynikOperacjiNaglowek + Komunikaty.ZapisWykresuNaglowek,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // All four snapshot values are restored. This undoes the new Guid, the BuildIn
                    // change, the dialog name and the cleared ReadOnly.
                    ChartDescription.Name = chartName;
                    ChartDescription.Guid = guid;
                    ChartDescription.BuildIn = buildIn;
                    ChartDescription.ReadOnly = readOnly;
                }
            }
            else
            {
                //W momencie kiedy rezygnujemy z zapisu Guid i Predefined nie powinny zostać zmienione. Trzeba przywrócić poprzednie wartości.
                ChartDescription.Guid = guid;
                // On this path Name and ReadOnly have not been touched yet, so only these two need
                // restoring.
                ChartDescription.BuildIn = buildIn;
            }
        }

        /// <summary>
        /// Obsługa zdażenia przed wyświetleniem menu zapisu jako.
        /// </summary>
        private void popMenuSaveAs_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The availability is recomputed on each popup so the items match the current
            // ChartDescription flags.
            applyBarSaveAsAvailability();
        }

        /// <summary>
        /// Obsługa zdażenia przed wyświetleniem listy rozwijalnej plik.
        /// </summary>
        private void barSubItemFile_Popup(object sender, EventArgs e)
        {
            // Same recomputation as for the Save As popup, because the File menu shows the same
            // items.
            applyBarSaveAsAvailability();
        }

        /// <summary>
        /// Zastosuj dostępność pozycji menu zapisu jako.
        /// </summary>
        private void applyBarSaveAsAvailability()
        {
            // A super user can save over anything not read-only and sees the predefined option. A
            // regular user can save only a chart that is neither built-in nor read-only, and never
            // sees the predefined option.
            if (appSessionData.IsSuperUser)
            {
                if (!ChartDescription.ReadOnly)
                    barBtnSave.Enabled = true;
                else
                    barBtnSave.Enabled = false;

                barBtnSaveAsPredefined.Visibility = BarItemVisibility.Always;
            }
            else
            {
                if (!ChartDescription.BuildIn && !ChartDescription.ReadOnly)
                    barBtnSave.Enabled = true;
                else
                    barBtnSave.Enabled = false;

                barBtnSaveAsPredefined.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Obsługa zdażenia cofnięcia definicji wykresu i tabeli przestawnej do stanu ostatnio zapisanego.
        /// </summary>
        private void barBtnUndoChanges_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The last saved definition is fetched by the chart's Guid. On success its XML
            // replaces the layouts held in ChartDescription, and the controls are then rebuilt
            // from it.
            UndoChangesChartDataResult undoChangesDescriptionResult = undoChangesChartDescriptionData(this,
                new UndoChangesChartDataEventArgs(ChartDescription.Guid));

            if (undoChangesDescriptionResult.Status == BaseOperationStatus.Successfull)
            {
                ChartDescription.UndoLayoutFromStream(undoChangesDescriptionResult.DescriptionXmlData);

                //Załaduj stary opis wykresu,
                if (ChartDescription != null)
                    loadPivotGridWithChart(false);

            }
            else
            {
                // On failure ChartDescription and the controls are left as they were, and only the
                // error text is shown.
                MessageBox.Show(undoChangesDescriptionResult.ErrorDescription, Komunikaty.WynikOperacjiNaglowek + Komunikaty.CofniecieZmian,
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Prywatyne metody ustawiają kontrolki na panelu poleceń (tylko te, których nie czyta Xml)
        /// <summary>
        /// Ustawia suwak "Ilości wierszy".
        /// </summary>
        private void setComboTopNValue()
        {
            // Picks the first row-area field at area index 0, the outermost row field, whether
            // visible or not. If there is none, the editor keeps its previous value.
            foreach (eldelorPivotGridField field in pivotGrid.Fields)
            {
                if (field.Area != PivotArea.RowArea)
                    continue;

                if (field.AreaIndex != 0)
                    continue;

                // A TopValueCount of 0 means no limit and is shown as a text entry. Any other
                // count is stored as a boxed int, for example 10 shows as 10.
                barTopNValue.EditValue = (field.TopValueCount == 0) ? "Wszystkie" : (object)field.TopValueCount;

                break;
            }
        }
        /// <summary>
        /// Ustawia "Grupowanie, filtrowanie, sortowanie wg sumy pola".
        /// </summary>
        private void setSummaryField()
        {
            // The result stays set only when the first visible row field has area index 0 and no
            // other visible row field follows. Otherwise the editor is cleared.
            eldelorPivotGridField result = null;

            foreach (eldelorPivotGridField field in pivotGrid.Fields)
            {
                if (field.Area != PivotArea.RowArea)
                    continue;

                if (!field.Visible)
                    continue;

                // Example: visible row fields at indexes 0 and 1 give null, because the second one
                // reaches the else branch. A single visible row field at index 0 is returned.
                if (result == null && field.AreaIndex == 0)
                    result = field;
                else
                {
                    result = null;
                    break;
                }
            }

            barSummaryField.EditValue = result;
        }

        /// <summary>
        /// Zaznacza stan paneli narzędziowych jako stan bez zmian
        /// </summary>
        private void markAsWithoutChanges()
        {
            // The current chart and pivot layouts are written into ChartDescription as the new
            // baseline, and the change flags are cleared. The pivot layout here uses the default
            // SaveLayoutToStream options, not FullLayout as in saveChartDescription.
            using (MemoryStream outStream = new MemoryStream())
            {
                chart.SaveToStream(outStream);
                ChartDescription.SetLayoutStreamForControl(chart.GetType().ToString(), outStream);
            }

            using (MemoryStream outStream = new MemoryStream())
            {
                pivotGrid.SaveLayoutToStream(outStream);
                ChartDescription.SetLayoutStreamForControl(pivotGrid.GetType().ToString(), outStream);
            }

            isPivotGridChanged = false;
            isChartChanged = false;

            if (UpdateWindowName != null)
            {
                UpdateWindowName();
            }
        }

        /// <summary>
        /// Pobierane opisy z DataSource 
        /// </summary>
        private void checkFieldsCaption()
        {
            try
            {
                // Only a DataTable source is handled; for any other source type the captions stay
                // as they are.
                if (pivotGrid.DataSource is DataTable)
                {
                    foreach (System.Data.DataColumn column in (pivotGrid.DataSource as DataTable).Columns)
                    {
                        // jezeli jest kolumna w pivot
                        PivotGridField field = (pivotGrid.Fields as eldelorPivotGridFieldCollection).GetFieldByFieldName(column.ColumnName);
                        // Columns with no matching field are skipped. Of the matches, only bound
                        // fields (empty UnboundFieldName) take the column caption, so unbound
                        // fields keep their own.
                        if (field != null)
                        {
                            // jezeli jest pole typu kolumnowego
                            if (String.IsNullOrEmpty(field.UnboundFieldName))
                            {
                                field.Caption = column.Caption;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion
        #region Obsługa zdarzeń kontrolek typu BarItem (Yakalanie przez menu "Paski narzędzi")
        /// <summary>
        /// Informacja czy wyświetlać tabelę przestawną.
        /// </summary>
        private bool isPivotVisible
        {
            get
            {
                // A pane more than 10 pixels tall counts as shown, so a pane squeezed to 10 pixels
                // or less counts as hidden.
                if (layoutPivot.ClientSize.Height > 10)
                    return true;
                else
                    return false;
            }
            set
            {
                // zaznacz, że rozdzielnik ma być w połowie
                if (value)
                {
                    // Showing puts the splitter at the middle, for example a parent 601 high gives
                    // (601+1)/2 = 301. Hiding moves it to parent height minus splitter height
                    // minus 1, the far edge.
                    splitterMain.Y = (splitterMain.Parent.Height + 1) / 2;
                }
                else
                {
                    // Przesuń na skraj
                    splitterMain.Y = (splitterMain.Parent.Height - splitterMain.Size.Height) - 1;
                }


            }
        }
        /// <summary>
        /// Informacja czy wyświetlać wykres.
        /// </summary>
        private bool isChartVisible
        {
            get
            {
                if (layoutChart.ClientSize.Height > 10)
                    return true;
                else
                    return false;
            }
            set
            {
                // zaznacz, że rozdzielnik ma być w połowie
                if (value)
                {
                    // Showing uses the same midpoint as isPivotVisible. Hiding moves the splitter
                    // to its own height minus 1, the edge opposite the one isPivotVisible uses.
                    splitterMain.Y = (splitterMain.Parent.Height + 1) / 2;
                }
                else
                {
                    // Przesuń na skraj
                    splitterMain.Y = splitterMain.Size.Height - 1;
                }
            }
        }
        /// <summary>
        /// Obsługa zdażenia wyboru wyświetlania tabeli przestawnej.
        /// </summary>
        private void barBtnPivotVisible_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The toggle reads the height-based getter, so a pane squeezed by hand below the
            // threshold is reopened to the midpoint.
            isPivotVisible = !isPivotVisible;
        }

        /// <summary>
        /// Obsługa zdażenia wyboru wyświetlania wykresu.
        /// </summary>
        private void barBtnChartVisible_ItemClick(object sender, ItemClickEventArgs e)
        {
            isChartVisible = !isChartVisible;
        }

        /// <summary>
        /// Zdarzenie zmiany rozmiaru kontrolki rozróznia czy tabela przestawna jest wyświetlana czy nie.
        /// </summary>
        private void layoutPivot_ClientSizeChanged(object sender, EventArgs e)
        {
            int height = layoutPivot.ClientSize.Height;

            // The caption follows the same 10 pixel rule as isPivotVisible, so it updates whether
            // the pane was resized by the button or by dragging the splitter.
            if (isPivotVisible)
                barBtnPivotVisible.Caption = "Ukryj tabelę";
            else
                barBtnPivotVisible.Caption = "Pokaż tabelę";
        }

        /// <summary>
        /// Zdarzenie zmiany rozmiaru kontrolki rozróznia czy wykres jest wyświetlany czy nie.
        /// </summary>
        private void layoutChart_ClientSizeChanged(object sender, EventArgs e)
        {
            // This caption compares with less than 10, so a pane exactly 10 pixels tall shows the
            // hide caption.
            if (layoutChart.ClientSize.Height < 10)
                barBtnChartVisible.Caption = "Pokaż wykres";
            else
                barBtnChartVisible.Caption = "Ukryj wykres";
        }

        /// <summary>
        /// Obsługa zdażenia wyboru 
        /// </summary>
        private void barBtnSmallLargeIcons_ItemClick(object sender, ItemClickEventArgs e)
        {


        }
        #endregion
        #region Obsługa zdarzeń kontrolki opcji wykresu
        /// <summary>
        /// Zmiana typu wykresu.
        /// </summary>
        private void rcbChartType_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler expects the combo editor as sender; a null value, for example while
                // the list is being cleared, is ignored.
                ComboBoxEdit cmb = (ComboBoxEdit)sender;

                if (cmb.EditValue == null)
                {
                    return;
                }

                // The entry with value -1 opens the full chart wizard; any other value is unboxed
                // as a ViewType. Any exception, such as a value that cannot be unboxed to int,
                // ends the handler without a message.
                if ((int)cmb.EditValue == -1)
                {
                    this.OnChartWizardRun(VisibleChartPage.All);
                }
                else
                {
                    ViewType newViewType = (ViewType)cmb.EditValue;
                    // The view is changed on the series template, so every series the chart
                    // generates uses it. AfterChartTypeChange and updateBarItems then bring the
                    // related state and toolbar in line.
                    chart.SeriesTemplate.ChangeView(newViewType);
                    this.AfterChartTypeChange();
                    updateBarItems();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Obsługa zdarzenia uruchomienia zarządcy wykresu.
        /// </summary>
        private DialogResult OnChartWizardRun(VisibleChartPage pageToShow)
        {
            // The construction pages are copied to a list so that pages can be picked by position
            // and unregistered while the list is iterated.
            ChartWizard wizard = new ChartWizard(this.chart);

            List<WizardPage> pages = new List<WizardPage>(wizard.ConstructionGroup.Pages);

            WizardPage pageToSkip;
            bool isRemove = true;

            // AppearancePage keeps construction page 1, ChartPage keeps page 0, and any other
            // value keeps every page. In that last case page 0 is chosen only to fill the
            // variable.
            if (pageToShow == VisibleChartPage.AppearancePage)
            {
                pageToSkip = pages[1];
            }
            else if (pageToShow == VisibleChartPage.ChartPage)
            {
                pageToSkip = pages[0];
            }
            else
            {
                pageToSkip = pages[0];
                isRemove = false;
            }

            // Example: with construction pages [A, B, C] and AppearancePage, B is taken out of the
            // list, A and C are unregistered and the presentation group is dropped, so only B is
            // shown.
            if (isRemove)
            {
                pages.Remove(pageToSkip);

                foreach (WizardPage pg in pages)
                {
                    wizard.ConstructionGroup.UnregisterPage(pg);
                }

                wizard.UnregisterGroup(wizard.PresentationGroup);
            }
            else
                if (!appSessionData.IsSuperUser)
                {
                    // For a regular user the full wizard loses the series and pane pages and
                    // several tabs, among them data filtering, sorting and summary function.
                    wizard.ConstructionGroup.UnregisterPage(wizard.SeriesPage);
                    wizard.PresentationGroup.UnregisterPage(wizard.PanePage);
                    wizard.ChartPage.HiddenPageTabs.Add(ChartPageTab.AdditionalPropertiesSetting);
                    wizard.ChartPage.HiddenPageTabs.Add(ChartPageTab.ViewSpecificOptionsSetting);
                    wizard.DiagramPage.HiddenPageTabs.Add(DiagramPageTab.Content);
                    wizard.AxisPage.HiddenPageTabs.Add(AxisPageTab.Constant);
                    wizard.AnnotationPage.HiddenPageTabs.Add(AnnotationPageTab.Constant);
                    wizard.DataPage.HiddenPageTabs.Add(DataPageTab.Filtering);
                    wizard.DataPage.HiddenPageTabs.Add(DataPageTab.Sorting);
                    wizard.DataPage.HiddenPageTabs.Add(DataPageTab.SummaryFunction);
                }

            // The pivot grid is kept in an update batch while the modal wizard edits the chart,
            // and EndUpdate runs after the dialog closes.
            this.pivotGrid.BeginUpdate();
            DialogResult result = wizard.ShowDialog();
            this.pivotGrid.EndUpdate();

            if (result == DialogResult.OK)
            {
                this.AfterChartTypeChange();

                updateBarItems();
            }

            // The combo is synced from the template's actual view type whether the wizard was
            // confirmed or cancelled. It then shows the type in use and not the -1 entry.
            barComboChartType.EditValue = DevExpress.XtraCharts.Native.SeriesViewFactory.GetViewType(chart.SeriesTemplate.View);

            return result;
        }

        /// <summary>
        /// Obsługa zdażenia wyboru zamknięcia aplikacji.
        /// </summary>
        private void barBtnExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A parent XtraForm is closed as a form. Any other parent control is disposed
            // directly.
            if (this.Parent is XtraForm)
                (this.Parent as Form).Close();
            else
                this.Parent.Dispose();
        }

        /// <summary>
        /// Obsługa zdażenia wyboru pomocy.
        /// </summary>
        private void barBtnHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Help is opened with the namespace, navigator and keyword that HelpProvider holds for
            // this control.
            Help.ShowHelp(this, HelpProvider.HelpNamespace, HelpProvider.GetHelpNavigator(this), HelpProvider.GetHelpKeyword(this));
        }

        /// <summary>
        /// Obsługa zdarzenia wyboru opcji edycja wykresu.
        /// </summary>
        private void barBtnChartOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnChartWizardRun(VisibleChartPage.All);
        }
        #endregion
        #region Obsługa zdarzeń kontrolki opcji wykresu
        /// <summary>
        /// Obsługa zdażenia wyboru wyświetlania legendy.
        /// </summary>
        private void barBtnLegend_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The button's pressed state, read after the click, is taken as the new legend
            // visibility.
            BarLargeButtonItem item = (BarLargeButtonItem)e.Item;

            if (item != null)
            {
                chart.Legend.Visible = item.Down;
            }
        }

        /// <summary>
        /// Obsługa zdażenia wyboru wyświetlania wartości.
        /// </summary>
        private void barBtnDataLabels_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarLargeButtonItem item = (BarLargeButtonItem)e.Item;

            if (item != null)
            {
                // LabelsVisibility is a DefaultBoolean, so the pressed state is mapped to True or
                // False explicitly and never left at Default.
                chart.SeriesTemplate.LabelsVisibility = item.Down ? DefaultBoolean.True : DefaultBoolean.False;
            }
        }

        /// <summary>
        /// Obsługa zdażenia wyboru wyświetlania tekstu osi X.
        /// </summary>
        private void barBtnAxisXLabels_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarLargeButtonItem item = (BarLargeButtonItem)e.Item;

            if (item != null)
            {
                // Only 2D and 3D XY diagrams have axes here. For other diagram types the click
                // changes nothing on the chart, though the button keeps its pressed state.
                if (chart.Diagram is XYDiagram)
                {
                    ((chart.Diagram as XYDiagram).AxisX as Axis2D).Label.Visible = item.Down;
                }
                else if (chart.Diagram is XYDiagram3D)
                {
                    ((chart.Diagram as XYDiagram3D).AxisX as Axis3D).Label.Visible = item.Down;
                }
            }
        }

        /// <summary>
        /// Obsługa zdażenia wyboru wyświetlania tekstu osi Y.
        /// </summary>
        private void barBtnAxisYLabels_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarLargeButtonItem item = (BarLargeButtonItem)e.Item;

            if (item != null)
            {
                // Same handling as the X axis button, applied to the Y axis labels.
                if (chart.Diagram is XYDiagram)
                {
                    ((chart.Diagram as XYDiagram).AxisY as Axis2D).Label.Visible = item.Down;
                }
                else if (chart.Diagram is XYDiagram3D)
                {
                    ((chart.Diagram as XYDiagram3D).AxisY as Axis3D).Label.Visible = item.Down;
                }
            }
        }

        /// <summary>
        /// Obsługa zdażenia wyboru opcji wyświatlania panelu z podglądem parametrów.
        /// </summary>
        private void barBtnChartParameters_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The pressed state directly shows or hides the layout item with the application
            // filter description.
            if (((BarLargeButtonItem)e.Item).Down)
            {
                layoutControlItemAppFilterDescription.Visibility = LayoutVisibility.Always;
            }
            else
            {
                layoutControlItemAppFilterDescription.Visibility = LayoutVisibility.Never;
            }
        }

        #endregion
        #region Obsługa zdarzeń kontrolki dodatkowe właściwości

        /// <summary>
        /// Obsługa wybrania opcji ze zbioru wartości dyskretnych.
        /// </summary>
        private void barBtnDiscreteValuesXAxis_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarLargeButtonItem item = (BarLargeButtonItem)e.Item;

            if (item != null)
            {
                if (item.Down)
                {
                    // Discrete mode turns off automatic binding settings, makes the argument axis
                    // qualitative and has the pivot grid pass display text instead of raw values
                    // to the chart.
                    chart.AutoBindingSettingsEnabled = false;
                    chart.SeriesTemplate.ArgumentScaleType = ScaleType.Qualitative;

                    pivotGrid.OptionsChartDataSource.FieldValuesProvideMode = PivotChartFieldValuesProvideMode.DisplayText;
                }
                else
                {
                    // Turning it off restores automatic binding and the default value mode. The
                    // argument scale type is not reset and stays qualitative.
                    chart.AutoBindingSettingsEnabled = true;

                    pivotGrid.OptionsChartDataSource.FieldValuesProvideMode = PivotChartFieldValuesProvideMode.Default;
                }
            }
        }
        #endregion

        /// <summary>
        /// Kasuje wszystkie filtry w polach i grupach tabeli przestawnej
        /// </summary>
        private void barBtnRemovePivotFilters_ItemClick(object sender, ItemClickEventArgs e)
        {
            // wyczysc filtry w grupach
            foreach (object group in this.pivotGrid.Groups)
            {
                // Group filters are reset only where a filter exists. Entries that are null or not
                // PivotGridGroup are skipped by the null check on the converted value.
                if (group != null && (group as PivotGridGroup).FilterValues.HasFilter)
                    (group as PivotGridGroup).FilterValues.Reset();
            }

            // czysc wszystkie pola
            foreach (eldelorPivotGridField field in this.pivotGrid.Fields)
            {
                if (field != null)
                {
                    // Field value filters are cleared only where present, while SummaryFilter is
                    // cleared on every non-null field.
                    if (field.FilterValues.HasFilter)
                        field.FilterValues.Clear();

                    field.SummaryFilter.Clear();
                }
            }
        }

        private void barBtnPivotFieldList_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The field list and its splitter are shown or hidden together so that no splitter is
            // left beside an empty area.
            if (((BarLargeButtonItem)e.Item).Down)
            {
                layoutControlCustomizationForm.Visibility = LayoutVisibility.Always;
                splitterItemPivotGridCustomizationForm.Visibility = LayoutVisibility.Always;
            }
            else
            {
                layoutControlCustomizationForm.Visibility = LayoutVisibility.Never;
                splitterItemPivotGridCustomizationForm.Visibility = LayoutVisibility.Never;
            }
        }

        #region Obsługa popupu tabeli przestawnej
        private void barBtnCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            // isCopy is true only for the duration of the clipboard copy, so other handlers in the
            // control can detect a copy in progress.
            isCopy = true;
            pivotGrid.Cells.CopySelectionToClipboard();
            isCopy = false;
        }

        /// <summary>
        /// Generuje menu dla tabeli przestawnej
        /// </summary>
        private void pivotGrid_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // usuwa opcję Arrange By
            if ((e.MenuType == PivotGridMenuType.Header) || (e.MenuType == PivotGridMenuType.HeaderArea))
            {
                // Only the first item whose tag is the int -1001 is removed. The break is needed
                // because the collection is changed inside the foreach.
                foreach (DXMenuItem item in e.Menu.Items)
                {
                    if (item.Tag is int && (int)item.Tag == -1001)
                    {
                        e.Menu.Items.Remove(item);
                        break;
                    }
                }
            }

            // obsługa super użytkownika
            if (appSessionData.IsSuperUser)
            {
                // Super-user entries carry the clicked field or the grid control in Tag, so the
                // shared handlers know what to act on; the field entries appear only when a field
                // header was clicked.
                if (e.Field != null)
                {
                    DXMenuItem item1 = new DXMenuItem("Właściwości pola", new EventHandler(OnManageObjectClick));
                    item1.Tag = e.Field;
                    e.Menu.Items.Add(item1);

                    DXMenuItem item2 = new DXMenuItem("Dodaj nowe pole", new EventHandler(OnNewFieldClick));
                    item2.Tag = e.Field;
                    e.Menu.Items.Add(item2);

                    DXMenuItem item3 = new DXMenuItem("Usuń pole", new EventHandler(OnRemoveFieldClick));
                    item3.Tag = e.Field;
                    e.Menu.Items.Add(item3);
                }

                eldelorPivotGridControl control = (sender as eldelorPivotGridControl);
                DXMenuItem item4 = new DXMenuItem("Właściwości PivotGrid", new EventHandler(OnManageObjectClick));
                item4.Tag = control;
                e.Menu.Items.Add(item4);

                DXMenuItem item5 = new DXMenuItem("Zarządzanie grupami pól", new EventHandler(OnManageGroupsClick));
                item5.Tag = control;
                e.Menu.Items.Add(item5);
            }

            if (e.Field != null)
            {
                // Interval definition is offered for any clicked field but enabled only when the
                // field's GroupInterval is Custom.
                DXMenuItem item1 = new DXMenuItem("Definiowanie przedziałów...", new EventHandler(OnCustomGroupInterval));
                item1.Tag = e.Field;

                if (e.Field.GroupInterval != PivotGroupInterval.Custom)
                    item1.Enabled = false;

                e.Menu.Items.Add(item1);
            }

            // Every link of popMenuPivot is mirrored into the grid's own menu: sub-item links as
            // submenus, check-style buttons as check items, everything else as plain items.
            foreach (BarItemLink link in popMenuPivot.ItemLinks)
            {
                if (link is BarSubItemLink)
                    e.Menu.Items.Add(createDXSubMenuItem(link));
                else if ((link is BarButtonItemLink) && (link.Item != null) && ((link.Item as BarButtonItem).ButtonStyle == BarButtonStyle.Check))
                    e.Menu.Items.Add(createDXMenuCheckItem(link as BarButtonItemLink));
                else
                    e.Menu.Items.Add(createDXMenuItem(link));
            }
        }

        /// <summary>
        /// Dodaje elementy do okreslonego submenu
        /// </summary>
        private void addDXMenuItems(BarItemLinkReadOnlyCollection linkCollection, DXSubMenuItem subItemToAdd)
        {
            // Unlike the top level, nested sub-item links are not recognised here and become plain
            // items.
            foreach (BarItemLink link in linkCollection)
            {
                if ((link is BarButtonItemLink) && (link.Item != null) && ((link.Item as BarButtonItem).ButtonStyle == BarButtonStyle.Check))
                    subItemToAdd.Items.Add(createDXMenuCheckItem(link as BarButtonItemLink));
                else
                    subItemToAdd.Items.Add(createDXMenuItem(link));
            }
        }

        /// <summary>
        /// Tworzy nowy element menu koniecznego do stworzenia menu tabeli przestawnej
        /// </summary>
        private DXMenuItem createDXMenuItem(BarItemLink link)
        {
            // Tag holds the bar item, so OnClickBarItem receives the item to act on from the menu
            // entry.
            DXMenuItem result = new DXMenuItem(link.Item.Caption, new EventHandler(OnClickBarItem));
            result.Tag = link.Item;
            result.Image = link.Item.Glyph;
            // The disabled glyph is copied as well. The entry made from popMenuPivot's first link
            // gets BeginGroup, which draws a separator between the grid's own entries and the
            // mirrored ones.
            result.ImageDisabled = link.Item.GlyphDisabled;

            // sprawdza czy to pierwsza pozycja z collection w main menu
            if (popMenuPivot.ItemLinks[0] == link)
                result.BeginGroup = true;

            return result;
        }
        #endregion
    }
}
