using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraEditors;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Data;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Class implement pivot grid with chart
    /// </summary>
    public partial class PivotGridWithChartControl : DevExpress.XtraEditors.XtraUserControl, IkgwHelp
    {
        #region Fields
        #region Private
        #endregion
        #region Published
        #endregion
        #region Protected
        #endregion
        #endregion



        #region Properties
        #region Private
        #endregion
        #region Published
        #endregion
        #region Protected
        #endregion
        #endregion



        #region Methods
        #region Private
        #region createDXMenuCheckItem
        /// <summary>
        /// Funkcja odpowiedzialna za utworzenie DXMenuCheckItem
        /// </summary>
        /// <param name="link">BarButtonItemLink</param>
        /// <returns>DXMenuCheckItem</returns>
        private DXMenuCheckItem createDXMenuCheckItem(BarButtonItemLink link)
        {
            DXMenuCheckItem menuItem = new DXMenuCheckItem(link.Item.Caption);
            menuItem.Click += OnClickBarItem;
            menuItem.Tag = link.Item;
            menuItem.Image = link.Item.Glyph;
            menuItem.ImageDisabled = link.Item.GlyphDisabled;
            menuItem.Checked = (link.Item as BarButtonItem).Down;
            // A menu item built from the first link of the pivot popup starts a new group, which
            // puts a separator before it.
            if (popMenuPivot.ItemLinks[0] == link)
            {
                menuItem.BeginGroup = true;
            }
            return menuItem;
        }
        #endregion
        #region createDXSubMenuItem
        /// <summary>
        /// Funkcja odpowiedzialna za utworzenie DXSubMenuItem
        /// </summary>
        /// <param name="link">BarItemLink</param>
        /// <returns>DXSubMenuItem</returns>
        private DXSubMenuItem createDXSubMenuItem(BarItemLink link)
        {
            DXSubMenuItem menuItem = new DXSubMenuItem(link.Item.Caption);
            menuItem.Tag = link.Item;
            menuItem.Image = link.Item.Glyph;
            menuItem.ImageDisabled = link.Item.GlyphDisabled;
            // The submenu is filled from the first persisted link's Links. A BarSubItem without
            // persisted links would throw here.
            addDXMenuItems((link.Item as BarSubItem).LinksPersistInfo[0].Link.Links, menuItem);
            if (popMenuPivot.ItemLinks[0] == link)
            {
                menuItem.BeginGroup = true;
            }
            return menuItem;
        }
        #endregion
        #region OnClickBarItem
        /// <summary>
        /// Funkcja odpowiedzialna za wzwanie akcji dla bar item
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void OnClickBarItem(object sender, EventArgs e)
        {
            DXMenuItem menuItem = sender as DXMenuItem;
            if (menuItem != null)
            {
                DevExpress.XtraBars.BarItem item = menuItem.Tag as DevExpress.XtraBars.BarItem;
                if (item != null)
                {
                    item.PerformClick();
                }
            }
        }
        #endregion
        #region OnCustomGroupInterval
        /// <summary>
        /// Funkcja odpowiedzialna za wzwanie formularza zarządzania pivot grid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void OnCustomGroupInterval(object sender, EventArgs e)
        {
            eldelorPivotGridField field = (sender as DXMenuItem).Tag as eldelorPivotGridField;
            if (field != null)
            {
                formCustomGroupIntervals frmCustGrInt = new formCustomGroupIntervals(field);
                frmCustGrInt.ShowDialog();
            }
        }
        #endregion
        #region OnManageObjectClick
        /// <summary>
        /// Funkcja odpowiedzialna za wzwanie formularza właściwości
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void OnManageObjectClick(object sender, EventArgs e)
        {
            formPropertyGrid frmProp = new formPropertyGrid((sender as DXMenuItem).Tag);
            frmProp.ShowDialog();
        }
        #endregion
        #region OnNewFieldClick
        /// <summary>
        /// Funkcja odpowiedzialna za wzwanie formularza właściwości
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void OnNewFieldClick(object sender, EventArgs e)
        {
            eldelorPivotGridField oldField = (sender as DXMenuItem).Tag as eldelorPivotGridField;
            eldelorPivotGridField field = new eldelorPivotGridField(oldField.FieldName, oldField.Area);
            field.Visible = oldField.Visible;
            field.Caption = oldField.Caption;
            pivotGrid.Fields.Add(field);
            formPropertyGrid frmProp = new formPropertyGrid(field);
            frmProp.ShowDialog();
            // After the property dialog closes, the new field gets the caption defined in the data
            // set, if there is one, and the customization form is reopened.
            string oldCaption = pivotGrid.GetDataSetFieldCaptionByFieldName(field.FieldName);
            if (oldCaption != null)
            {
                field.Caption = oldCaption;
                pivotGrid.FieldsCustomization();
            }
        }
        #endregion
        #region OnRemoveFieldClick
        /// <summary>
        /// Funkcja odpowiedzialna za usunięcie pola z pivot grid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void OnRemoveFieldClick(object sender, EventArgs e)
        {
            eldelorPivotGridField field = (sender as DXMenuItem).Tag as eldelorPivotGridField;
            pivotGrid.Fields.Remove(field);
        }
        #endregion
        #region OnManageGroupsClick
        /// <summary>
        /// Funkcja odpowiedzialna za wzwanie formularza zarządzania pivot grid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void OnManageGroupsClick(object sender, EventArgs e)
        {
            eldelorPivotGridControl gridControl = (sender as DXMenuItem).Tag as eldelorPivotGridControl;
            formManagePivotGridGroups frmMang = new formManagePivotGridGroups(gridControl.Groups, gridControl.Fields);
            frmMang.ShowDialog();
        }
        #endregion
        #region OnRowsTotalClick
        /// <summary>
        /// Funkcja odpowiedzialna za wzwanie akcji dla pivot grid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void OnRowsTotalClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (e.Item is BarButtonItem) (pivotGrid.OptionsView as PivotGridOptionsView).ShowRowTotals = (e.Item as BarButtonItem).Down;
        }
        #endregion
        #region OnRowsGrandTotalClick
        /// <summary>
        /// Funkcja odpowiedzialna za wzwanie akcji dla pivot grid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void OnRowsGrandTotalClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (e.Item is BarButtonItem) (pivotGrid.OptionsView as PivotGridOptionsView).ShowRowGrandTotals = (e.Item as BarButtonItem).Down;

        }
        #endregion
        #region OnColumnsTotalClick
        /// <summary>
        /// Funkcja odpowiedzialna za wzwanie akcji dla pivot grid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void OnColumnsTotalClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (e.Item is BarButtonItem) (pivotGrid.OptionsView as PivotGridOptionsView).ShowColumnTotals = (e.Item as BarButtonItem).Down;

        }
        #endregion
        #region OnColumnsGrandTotalClick
        /// <summary>
        /// Funkcja odpowiedzialna za wzwanie akcji dla pivot grid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void OnColumnsGrandTotalClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (e.Item is BarButtonItem) (pivotGrid.OptionsView as PivotGridOptionsView).ShowColumnGrandTotals = (e.Item as BarButtonItem).Down;
        }
        #endregion

        #region pivotGrid_CustomGroupInterval
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę PivotGrid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void pivotGrid_CustomGroupInterval(object sender, DevExpress.XtraPivotGrid.PivotCustomGroupIntervalEventArgs e)
        {
            eldelorPivotGridField field = e.Field as eldelorPivotGridField;
            // The custom grouping applies only to Custom interval fields whose custom kind is
            // defined. All other fields keep the grid's default grouping.
            if (field != null && field.GroupInterval == PivotGroupInterval.Custom && field.GroupIntervalCustom != eldelorPivotCustomGroupInterval.None)
            {
                e.GroupValue = field.OnCustomGroupInterval(e.Value);
            }
        }
        #endregion
        #region AfterChartTypeChange
        /// <summary>
        /// Wyłącza blokadę zoomowania i przesuwania wykresu po zmianie typu wykresu
        /// </summary>
        private void AfterChartTypeChange()
        {
            // Chart type changes create a new diagram, so rotation, zooming and scrolling are
            // switched back on for the 3D and XY diagram types.
            Diagram3D diagram3d = chart.Diagram as Diagram3D;
            if (diagram3d != null)
            {
                diagram3d.RuntimeRotation = true;
                diagram3d.RuntimeZooming = true;
                diagram3d.RuntimeScrolling = true;
            }
            XYDiagram2D diagram2D = chart.Diagram as XYDiagram2D;
            if (diagram2D != null)
            {
                diagram2D.EnableAxisXScrolling = true;
                diagram2D.EnableAxisYScrolling = true;
                diagram2D.EnableAxisXZooming = true;
                diagram2D.EnableAxisYZooming = true;
            }
        }
        #endregion
        #region splitterMain_DoubleClick
        /// <summary>
        /// Ukryj lub pokaż kontrolkę grid.
        /// </summary>
        /// <param name="sender">splitterMain</param>
        /// <param name="e">parametry</param>
        private void splitterMain_DoubleClick(object sender, EventArgs e)
        {
            isPivotVisible = !isPivotVisible;
        }
        #endregion
        #region pivotGrid_FieldAreaChanged
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę PivotGrid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void pivotGrid_FieldAreaChanged(object sender, PivotFieldEventArgs e)
        {
            try
            {
                eldelorPivotGridField summaryField = (eldelorPivotGridField)barSummaryField.EditValue;
                if (summaryField != null) //Jeżeli barSummaryField nie jest puste
                {
                    //Jeżeli pole opuszcza obszar wierszy lub inne pole trafia do wierszy, przypisz puste pole do barSummaryField
                    if (summaryField != e.Field || e.Field.Area != PivotArea.RowArea || e.Field.Visible == false)
                    {
                        // The selection is cleared when the selected summary field leaves the row
                        // area or is hidden, or when another visible field enters the row area.
                        // Exceptions are swallowed, so Top N is still recalculated afterwards.
                        if (summaryField == e.Field || e.Field.Area == PivotArea.RowArea && e.Field.Visible == true)
                        {
                            barSummaryField.EditValue = null;
                        }
                    }
                }
            }
            catch { }
            manageTopNValues();
        }
        #endregion
        #region pivotGrid_FieldAreaIndexChanged
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę PivotGrid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void pivotGrid_FieldAreaIndexChanged(object sender, PivotFieldEventArgs e)
        {
            manageTopNValues();
        }
        #endregion
        #region barTopNValue_EditValueChanged
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę barTopNValue
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void barTopNValue_EditValueChanged(object sender, EventArgs e)
        {
            manageTopNValues();
        }
        #endregion
        #region manageTopNValues
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę TopN dla PivotGrid
        /// </summary>
        private void manageTopNValues()
        {
            try
            {
                //Przypisanie do zmiennej wartości wprowadzonych przez użytkownika
                Int32 topNValue = 0;
                // A null value, "Wszystkie", or text that does not parse all mean no limit (0).
                if (barTopNValue.EditValue == null)
                {
                    topNValue = 0;
                }
                else
                    if (barTopNValue.EditValue.ToString().Equals("Wszystkie"))
                    {
                        topNValue = 0;
                    }
                    else
                    {
                        Int32.TryParse(barTopNValue.EditValue.ToString(), out topNValue);
                        // A value that parses to 0 is replaced with "Wszystkie" and the method
                        // returns. The edit-value change raises this handler again, so the field
                        // limits are reset on that second pass.
                        if (topNValue == 0 && barTopNValue.EditValue != null)
                        {
                            barTopNValue.EditValue = "Wszystkie";
                            return;
                        }
                    }
                //Nadanie topNValue każdej kolumnie będącej w wierszu 0
                foreach (eldelorPivotGridField field in pivotGrid.Fields)
                {
                    // Only the row field at AreaIndex 0 gets the Top N count, and every other
                    // field is reset to 0. For example, with N=10 and rows Region, City, only
                    // Region shows its top 10 values.
                    if (field.Area == PivotArea.RowArea && topNValue > 0)
                    {                         
                        //AreaIndex musi być równy 0 dla pola Body i Columns
                        //w przeciwnym razie brane jest pod uwagę pierwsze pole
                        //znajdujące się w wierszu co znaczy id=0
                        if (field.AreaIndex == 0)
                        {
                            field.TopValueCount = topNValue;
                        }
                        else
                        {
                            field.TopValueCount = 0;
                        }
                    }
                    else
                    {
                        field.TopValueCount = 0;
                    }
                }
            }
            catch { }
        }
        #endregion
        #region pivotGrid_FieldShowInSummaryDropChanged
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę PivotGrid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void pivotGrid_FieldShowInSummaryDropChanged(object sender, PivotFieldEventArgs e)
        {
            initializeComboSummaryFieldControl();
        }
        #endregion
        #region barSummaryField_EditValueChanged
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę barSummaryField
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void barSummaryField_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                eldelorPivotGridField summaryField = (eldelorPivotGridField)barSummaryField.EditValue;
                if (summaryField == null) return; //Jeżeli wybranym polem jest "Brak" to wyjdź
                // The sort-by-summary settings of the current first row field are copied onto the
                // chosen field. The first row position keeps its sorting. If no row field has
                // AreaIndex 0, Find returns null, the exception is swallowed, and nothing changes.
                List<PivotGridField> bodyFields = pivotGrid.GetFieldsByArea(PivotArea.RowArea);
                PivotGridFieldSortBySummaryInfo bodyInfo = null;
                if (bodyFields.Count > 0)
                {
                    bodyInfo = bodyFields.Find(f => f.AreaIndex.Equals(0)).SortBySummaryInfo;
                }
                foreach (eldelorPivotGridField field in pivotGrid.Fields)
                {
                    //Ustawianie wszystkich pól w strefie body na Visible=false
                    if (field.Area == PivotArea.RowArea && field != summaryField)
                    {
                        field.Visible = false;
                    }
                    //Ustawianie summaryField na Visbile=true i dodanie do obszaru body
                    if (field == summaryField)
                    {
                        field.SetAreaPosition(PivotArea.RowArea, 0);
                        field.Visible = true;
                        field.SortBySummaryInfo.Assign(bodyInfo);
                    }
                }
            }
            catch { }
        } 
        #endregion
        #region pivotGrid_Click
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę PivotGrid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void pivotGrid_Click(object sender, MouseEventArgs e)
        {
            eldelorPivotGridControl pivotGridControl = sender as eldelorPivotGridControl;
            //Gdy został kliknięty prawy przycisk myszy
            if (e.Button == MouseButtons.Right)
            {
                //Odczyt koordynatów kliknięcia na PivotGrid (-1000 - empty cell, -2000 - poza głównymi komórkami)
                if (pivotGridControl.ClickedCellCoord.X != -1000)
                {
                    if (pivotGridControl.ClickedCellCoord.Y != -1000)
                    {
                        //Pokazanie poppup menu
                        popMenuPivot.ShowPopup(Control.MousePosition);
                    }
                }
            }
        }
        #endregion
        #region barBtnColorPalette_ItemClick
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę barBtnColorPalette
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void barBtnColorPalette_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OnChartWizardRun(VisibleChartPage.AppearancePage);
        }
        #endregion
        #region barBtnChartType_ItemClick
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę barBtnChartType
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void barBtnChartType_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OnChartWizardRun(VisibleChartPage.ChartPage);
        }
        #endregion
        #region pivotGrid_FieldValueDisplayText
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę pivotGrid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void pivotGrid_FieldValueDisplayText(object sender, PivotFieldDisplayTextEventArgs e)
        {
            eldelorPivotGridField field = e.Field as eldelorPivotGridField;
            // Only plain value headers with non-null values are rewritten, and only for fields
            // that provide custom display text. Total headers keep their text.
            if (field != null && e.Value != null && e.ValueType == PivotGridValueType.Value && field.HasValueDisplayText())
            {
                e.DisplayText = field.OnFieldValueDisplayText(e.Value);
            }
        }
        #endregion
        #region chart_BoundDataChanged
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę chart
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void chart_BoundDataChanged(object sender, EventArgs e)
        {
            checkChartLayoutChanging();
            checkPivotGridLayoutChanging();
        }
        #endregion
        #region pivotGrid_GridLayout
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę pivotGrid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void pivotGrid_GridLayout(object sender, EventArgs e)
        {
            checkPivotGridLayoutChanging();
        }
        #endregion
        #region checkChartLayoutChanging
        /// <summary>
        /// Funkcja odpowiedzialna za sprawdzenie czy Chart uległ zmianie względem wcześniejszej konfiguracji
        /// </summary>
        private void checkChartLayoutChanging()
        {
            // The check runs only while neither layout is flagged as changed. Once one flag is
            // set, neither check runs again, and nothing shown here clears the flags.
            if (!isPivotGridChanged && !isChartChanged)
            {
                if (ChartDescription != null && ChartDescription.XmlStream != null && ChartDescription.XmlDataDescription.ChartProperties.Name != null)
                {
                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                    {
                        try
                        {
                            // przywracanie utraconego ustawienia
                            ResolveOverlappingMode currRorResMode = chart.SeriesTemplate.Label.ResolveOverlappingMode;
                            if (chartLblResloveOverlappingMode != currRorResMode)
                            {
                                chart.SeriesTemplate.Label.ResolveOverlappingMode = chartLblResloveOverlappingMode;
                            }

                            chart.SaveToStream(stream);
                            stream.Seek(0, System.IO.SeekOrigin.Begin);

                            // przywracanie utraconego ustawienia
                            if (currRorResMode != chartLblResloveOverlappingMode)
                            {
                                chart.SeriesTemplate.Label.ResolveOverlappingMode = currRorResMode;
                            }

                            using (System.IO.StreamReader streamReader = new System.IO.StreamReader(stream))
                            {
                                string currentXml = streamReader.ReadToEnd();
                                string definedXml = ChartDescription.GetLayoutXmlForControl(chart.GetType().ToString());
                                // The chart counts as changed when its saved XML does not contain
                                // the defined layout as a substring. An empty defined layout is
                                // always contained, so it never marks a change.
                                isChartChanged = !currentXml.Contains(definedXml);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
                else
                {
                    isChartChanged = false;
                }
            }
        }
        #endregion
        #region checkPivotGridLayoutChanging
        /// <summary>
        /// Funkcja odpowiedzialna za sprawdzenie czy PivotGrid uległ zmianie względem wcześniejszej konfiguracji
        /// </summary>
        private void checkPivotGridLayoutChanging()
        {
            if (!isChartChanged && !isPivotGridChanged)
            {
                if (ChartDescription != null && ChartDescription.XmlStream != null && ChartDescription.XmlDataDescription.ChartProperties.Name != null)
                {
                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                    {
                        try
                        {
                            pivotGrid.SaveLayoutToStream(stream, OptionsLayoutBase.FullLayout);
                            stream.Seek(0, System.IO.SeekOrigin.Begin);
                            using (System.IO.StreamReader streamReader = new System.IO.StreamReader(stream))
                            {
                                string currentXml = streamReader.ReadToEnd();
                                string definedXml = ChartDescription.GetLayoutXmlForControl(pivotGrid.GetType().ToString());
                                // The pivot grid, unlike the chart, must match the defined layout
                                // exactly. Any difference in the full layout XML marks it as
                                // changed; the saved text is compared in the defined layout's
                                // format (no declaration, indented as XElement writes it).
                                isPivotGridChanged = !definedXml.Equals(System.Xml.Linq.XElement.Parse(currentXml).ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
                else
                {
                    isPivotGridChanged = false;
                }
            }
        }
        #endregion
        #region pivotGrid_CustomDrawCell
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę pivotGrid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void pivotGrid_CustomDrawCell(object sender, PivotCustomDrawCellEventArgs e)
        {
            // Only data cells on value rows and value columns get alternating row colours, and
            // focused or selected cells keep the grid's own colour. Total cells that are focused
            // or selected use the grand total font.
            if (e.RowValueType == PivotGridValueType.Value && e.ColumnValueType == PivotGridValueType.Value)
            {
                if (!e.Focused && !e.Selected)
                {
                    if (e.RowIndex % 2 == 0)
                    {
                        e.Appearance.BackColor = pivotGrid.RowFirstColor;
                    }
                    else
                    {
                        e.Appearance.BackColor = pivotGrid.RowSecondColor;
                    }
                }
            }
            else
            {
                if (e.Focused || e.Selected)
                {
                    e.Appearance.Font = (pivotGrid.Appearance.GrandTotalCell.Font);
                }
            }
        }
        #endregion
        #region barBtnEmphasizeNegativeValues_ItemClick
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę barBtnEmphasizeNegativeValues
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void barBtnEmphasizeNegativeValues_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            emphasizeNegativeValues = (e.Item as DevExpress.XtraBars.BarLargeButtonItem).Down;
            pivotGrid.Refresh();
        }
        #endregion
        #region pivotGrid_CustomCellDisplayText
        /// <summary>
        /// Funkcja odpowiedzialna za obsługę pivotGrid
        /// </summary>
        /// <param name="sender">nazwa obiektu</param>
        /// <param name="e">parametry</param>
        private void pivotGrid_CustomCellDisplayText(object sender, PivotCellDisplayTextEventArgs e)
        {
            try
            {
            if (e.DataField == null)
                return;
            string roundColumnName = (e.DataField as eldelorPivotGridField).RoundColumnName;
            // For cells whose data field has a RoundColumnName, the drill-down rows are looked up
            // in the first table of the bound DataSet. A positive running sum of that column marks
            // the cell with "≈". The loop stops at the first positive sum. The column value must
            // unbox as int, or the exception is swallowed and the text is left unmarked.
            if (!string.IsNullOrEmpty(roundColumnName) && !isCopy && bindingSourceDefault.List.Count > 0)
            {
                //Utworzenie zmiennej przechowujacej dane o charcie
                DataSet dataSetFromBindingSource = bindingSourceDefault.List[0] as DataSet;
                //Odczyt dor. Wiersza dla Chart'a lub Pivot Grid'a
                PivotDrillDownDataSource pivotData = e.CreateDrillDownDataSource();
                int sum = 0;
                foreach (PivotDrillDownDataRow row in pivotData)
                {
                    // The drill-down ListSourceRowIndex is used as a row index into Tables[0].
                    // This assumes the pivot rows follow that table's row order.
                    int columnPosition = dataSetFromBindingSource.Tables[0].Columns.IndexOf(roundColumnName);
                    sum += (int)dataSetFromBindingSource.Tables[0].Rows[row.ListSourceRowIndex].ItemArray[columnPosition];

                    if (sum > 0)
                        break;
                }
                if (sum > 0)
                    e.DisplayText = "≈ " + e.DisplayText;
            }
            }
            catch
            { }
        }
        #endregion
        #endregion
        #region Published
        #region HelpProvider
        /// <summary>
        /// Gets the eldelor help provider. Required for Interface IHelpSettings.
        /// </summary>
        /// <value>
        /// The eldelor help provider.
        /// </value>
        public HelpProvider HelpProvider { get { return this.eldelorHelpProvider; } }
        #endregion

        #region HelpSettingsAttribute
        /// <summary>
        /// Gets the help settings attribute. Required for Interface IHelpSettings for specified usercontrol.
        /// </summary>
        /// <value>
        /// The help settings attribute.
        /// </value>
        public eldelorHelpSettingsAttribute[] HelpSettingsAttribute
        {
            get { return (eldelorHelpSettingsAttribute[])this.GetType().GetCustomAttributes(typeof(eldelorHelpSettingsAttribute), true); }
        }
        #endregion

        #region barButtonItemOprogramie_ItemClick
        /// <summary>
        /// Handles the ItemClick event of the barButtonItemOprogramie control. Method required for Interface IHelpSettings for specified usercontrol.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonItemOprogramie_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        // запись для сбора информации по памяти
        int rows_count = 0;
        long datamem = 0;
        if (pivotGrid.DataSource is System.Data.DataTable)
        {
            rows_count = (pivotGrid.DataSource as System.Data.DataTable).Rows.Count;

            using (System.IO.MemoryStream mem = new System.IO.MemoryStream())
            {
                try
                {
                    // Above 10000 rows, only the first 10000 rows are written to XML, and the size
                    // is scaled linearly. For example, 5000000 bytes for 10000 rows at 40000 rows
                    // gives 20000000. GetBuffer returns the buffer's capacity, which can be larger
                    // than the bytes written.
                    int rows_limit = 10000;
                    if (rows_count > rows_limit)
                    {
                        using (System.Data.DataTable tmp = (pivotGrid.DataSource as System.Data.DataTable).Clone())
                        {
                            foreach (System.Data.DataRow dr in (pivotGrid.DataSource as System.Data.DataTable).AsEnumerable().Take(rows_limit))
                            {
                                tmp.ImportRow(dr);
                            }

                            tmp.WriteXml(mem, XmlWriteMode.WriteSchema);
                            datamem = mem.GetBuffer().Length;
                            // The multiplication is done in long, so large row counts do not
                            // overflow int before the division.
                            datamem = datamem * rows_count / rows_limit;

                        }
                    }
                    else
                    {
                        (pivotGrid.DataSource as System.Data.DataTable).WriteXml(mem, XmlWriteMode.WriteSchema);
                        datamem = mem.GetBuffer().Length;
                    }
                }
                catch (OutOfMemoryException)
                {
                    // If the XML does not fit in memory, the whole managed heap size is reported
                    // instead. This is collected only after a forced garbage collection.
                    datamem = System.GC.GetTotalMemory(true);
                }
                finally
                {
                    if (mem != null)
                    {
                        mem.Close();
                    }
                }
            }
        }
        // конец записи

        Form form = new formOprogramie(rows_count, datamem);

        form.StartPosition = FormStartPosition.CenterScreen;

        form.Icon = GetApplicationIcon.Invoke();

        form.ShowDialog(this); //otwarcie okna formOprogramie
        }
        #endregion
        #region chart_CustomDrawCrosshair
        /// <summary>
        /// Event implementation draw Crosshair on chart
        /// </summary>
        /// <param name="sender">Sender obiect</param>
        /// <param name="e">Event</param>
        private void chart_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            foreach (CrosshairElement element in e.CrosshairElements)
            {
                if (element.SeriesPoint != null)
                {
                    //Odczyt Tag dla lini
                    PivotChartDataSourceRowItem seriePointInformation = element.SeriesPoint.Tag as PivotChartDataSourceRowItem;
                    if (seriePointInformation != null)
                    {
                        //Odczyt Sendera
                        ChartControl chartPivotGrid = (ChartControl)sender;
                        if (chartPivotGrid != null)
                        {
                            //Odczyt koordynatów klikniecia z Sender'a
                            PivotGridControl pivotG = (PivotGridControl)chartPivotGrid.DataSource;
                            if (pivotG != null)
                            {
                                PivotCellEventArgs pivotGridArguments = pivotG.Cells.GetCellInfo(seriePointInformation.CellX, seriePointInformation.CellY);
                                if (pivotGridArguments != null)
                                {
                                    if (!string.IsNullOrEmpty(pivotGridArguments.DisplayText))
                                    {
                                        // Date arguments use the short date format, so the
                                        // crosshair and the legend show the same date text. A null
                                        // argument leaves only ": " before the value.
                                        if (seriePointInformation.Argument != null && seriePointInformation.Argument is DateTime)
                                        {
                                            element.LabelElement.Text = ((DateTime)seriePointInformation.Argument).ToShortDateString() + ": " + pivotGridArguments.DisplayText;
                                        }
                                        else
                                        {
                                            element.LabelElement.Text = seriePointInformation.Argument?.ToString() + ": " + pivotGridArguments.DisplayText;
                                        }
                                    }
                                    else
                                    {
                                        element.LabelElement.Visible = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region chart_CustomDrawSeriesPoint
        /// <summary>
        /// Event implementation custom series point for chart
        /// </summary>
        /// <param name="sender">Sender obiect</param>
        /// <param name="e">Event</param>
        private void chart_CustomDrawSeriesPoint(object sender, DevExpress.XtraCharts.CustomDrawSeriesPointEventArgs e)
        {
            // Only labels with the General numeric format are rebuilt here. Labels with any other
            // format are left as the chart drew them.
            if (e.Series.Label.PointOptions.ValueNumericOptions.Format == DevExpress.XtraCharts.NumericFormat.General)
            {
                // The pattern is expanded by hand: {S}/{s} become the series name, {A}/{a} the
                // argument, and {V}/{v} the display text of the matching pivot cell. Any other
                // placeholder stays as literal text.
                e.LabelText = e.Series.Label.PointOptions.Pattern;
                e.LabelText = e.LabelText.Replace("{S}", e.Series.Name);
                e.LabelText = e.LabelText.Replace("{s}", e.Series.Name);
                e.LabelText = e.LabelText.Replace("{A}", e.SeriesPoint.Argument);
                e.LabelText = e.LabelText.Replace("{a}", e.SeriesPoint.Argument);
                // The cell lookup is done only when the pattern asks for a value, so labels
                // without {V} never touch the pivot grid.
                if (e.LabelText.Contains("{V}") || e.LabelText.Contains("{v}"))
                {
                    PivotChartDataSourceRowItem pivotCharDataSourceRowItem = e.SeriesPoint.Tag as PivotChartDataSourceRowItem;
                    if (pivotCharDataSourceRowItem != null)
                    {
                        ChartControl chartPivotG = (ChartControl)sender;
                        if (chartPivotG != null)
                        {
                            PivotGridControl pivotG = (PivotGridControl)chartPivotG.DataSource;
                            if (pivotG != null)
                            {
                                PivotCellEventArgs pivotGridArguments = null;
                                try
                                {
                                    pivotGridArguments = pivotG.Cells.GetCellInfo(pivotCharDataSourceRowItem.CellX, pivotCharDataSourceRowItem.CellY);
                                }
                                catch (NullReferenceException)
                                {
                                    // Может произойти, когда внешние фильтры удаляют строку
                                    pivotGrid.RefreshData();
                                    pivotGridArguments = pivotG.Cells.GetCellInfo(pivotCharDataSourceRowItem.CellX, pivotCharDataSourceRowItem.CellY);
                                }
                                catch (System.ArgumentOutOfRangeException)
                                {
                                    // Может произойти, когда внешние фильтры удаляют строку
                                }
                                catch (Exception)
                                { }
                                finally
                                {
                                    if (pivotGridArguments != null)
                                    {
                                        e.LabelText = e.LabelText.Replace("{V}", pivotGridArguments.DisplayText);
                                        e.LabelText = e.LabelText.Replace("{v}", pivotGridArguments.DisplayText);
                                    }
                                    else
                                    {
                                        e.LabelText = string.Empty;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region chart_CustomDrawSeries
        /// <summary>
        /// Event implementation custom series for chart
        /// </summary>
        /// <param name="sender">Sender obiect</param>
        /// <param name="e">Event</param>
        private void chart_CustomDrawSeries(object sender, DevExpress.XtraCharts.CustomDrawSeriesEventArgs e)
        {
            if (e.Series != null)
            {
                if (e.Series.Tag is DateTime)
                {
                    e.LegendText = ((DateTime)e.Series.Tag).ToShortDateString();
                }
            }
        }

        #endregion

        #region pivotGrid_GroupFilterChanged
        private void pivotGrid_GroupFilterChanged(object sender, PivotGroupEventArgs e)
        {
            if (isFilterTypeInverting)
                return;

            // An Included filter with at least one entry, but with fewer fully selected values
            // (values without child values) than the group's unique values, is switched to the
            // Excluded form. The invert flag makes the GroupFilterChanged raised by that switch
            // return at once.
            if (e.Group.FilterValues.Count > 0 && countFullSelectedFilterValues(e.Group.FilterValues) < e.Group.GetUniqueValues(null).Count && e.Group.FilterValues.FilterType == PivotFilterType.Included)
            {
                invertGroupFilterType(e.Group);
                e.Group.FilterValues.FilterType = PivotFilterType.Excluded;
                return;
            }

            // With an empty filter, or with every top-level value fully selected, an Excluded
            // filter is reset to Included. The reset clears both Values and ChildValues.
            if (e.Group.FilterValues.Count == 0 || countFullSelectedFilterValues(e.Group.FilterValues) == e.Group.GetUniqueValues(null).Count)  // изменения проводились только на первом уровне вложенности
            {
                if (e.Group.FilterValues.FilterType == PivotFilterType.Excluded)
                {
                    e.Group.FilterValues.Reset();    // сбрасывает и Values и ChildValues
                    e.Group.FilterValues.FilterType = PivotFilterType.Included;
                }
            }
        }

        /// <summary>
        /// Counts only the top-level values that have no child values, i.e. values selected as a
        /// whole. Partly selected values are not counted.
        /// </summary>
        private int countFullSelectedFilterValues(PivotGroupFilterValues values)
        {
            int _count = 0;
            foreach (PivotGroupFilterValue value in values.Values)
            {
                if (value.ChildValues.Count == 0)
                    _count++;
            }
            return _count;
        }
        #endregion
        #endregion
        #endregion
    }
}
