/*
 * Extends the DevExpress pivot grid with its own behaviour: alternating row colours, a collection
 * of style format conditions that is copied into the base FormatConditions, and automatic chart
 * data source options based on the selected cells. It also saves the field values' collapsed state
 * together with the layout, sorts fields by a separate sort-order column, and computes the Marza
 * and Narzut summaries. The constructors hook the grid events that drive these features. The
 * layout save methods capture the collapsed state into a stream property before saving, and the
 * restore methods replay that stream after loading. Sorting and summaries read DataSource as a
 * DataTable.
 */
using System.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraPivotGrid;
using DevExpress.Utils.Serializing;
using DevExpress.Utils;
using DevExpress.Utils.Serializing.Helpers;
namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Klasa stworzona na podstawie PivotGridControl firmy DevExpress w celu nadania własnych właściwości kontrolce
    /// </summary>
    public class eldelorPivotGridControl : PivotGridControl, IXtraSupportDeserializeCollectionItem
    {
        /// <summary>
        /// Konstruktor klasy eldelorPivotGridControl
        /// </summary>
        public eldelorPivotGridControl()
            : base()
        {
            // Default colours for the two alternating row styles; both properties can be changed
            // freely afterwards.
            RowFirstColor = Color.White;
            RowSecondColor = Color.WhiteSmoke;
            // Both selection changes and field area moves lead to
            // applyCustomAutoOptionsChartDataSource, which recomputes the chart totals options.
            base.CellSelectionChanged += new EventHandler(OnPivotCellSelectionChanged);
            base.FieldAreaChanged += new PivotFieldEventHandler(OnFieldAreaChanged);
            // The collection must exist before its refresh event is hooked and before
            // FormatStyleConditionsEnabled is set, because that setter writes through to it.
            FormatStyleConditions = new eldelorPivotGridFormatConditionCollection();
            FormatStyleConditions.RefreshFormatConditions += new eldelorPivotGridFormatConditionCollection.RefreshFormatConditionsEventHandler(onRefreshFormatConditions);
            // CustomFieldSort supports the sort-order column of eldelorPivotGridField, and
            // CustomSummary computes the Marza/Narzut formula fields.
            base.CustomFieldSort += new PivotGridCustomFieldSortEventHandler(onCustomFieldSort);
            base.CustomSummary += new PivotGridCustomSummaryEventHandler(onCustomSummary);
        }

        /// <summary>
        /// Konstruktor klasy eldelorPivotGridControl
        /// </summary>
        /// <param name="viewInfoData">Dane którymi ma zostać zasilona kontrolka</param>
        public eldelorPivotGridControl(eldelorPivotGridViewInfoData viewInfoData)
            : base(viewInfoData)
        {
            // Sets the same defaults as the parameterless constructor, but only
            // CellSelectionChanged is hooked here, so in this path moving a field between areas
            // does not rerun the chart options logic.
            RowFirstColor = Color.White;
            RowSecondColor = Color.WhiteSmoke;
            base.CellSelectionChanged += new EventHandler(OnPivotCellSelectionChanged);
            FormatStyleConditions = new eldelorPivotGridFormatConditionCollection();
            FormatStyleConditions.RefreshFormatConditions += new eldelorPivotGridFormatConditionCollection.RefreshFormatConditionsEventHandler(onRefreshFormatConditions);
            base.CustomFieldSort += new PivotGridCustomFieldSortEventHandler(onCustomFieldSort);
            base.CustomSummary += new PivotGridCustomSummaryEventHandler(onCustomSummary);
        }

        /// <summary>
        /// Overridable method. Creates a new instance of the PivotGridDataEngine descendant class and returns it.
        /// </summary>
        /// <returns>Zwraca referencję typu eldelorPivotGridViewInfoData</returns>
        protected override DevExpress.XtraPivotGrid.Data.PivotGridViewInfoData CreateData()
        {
            // The control is given eldelorPivotGridViewInfoData in place of the standard data object.
            return new eldelorPivotGridViewInfoData(this);
        }

        /// <summary>
        /// Backing field, assigned a new collection in both constructors.
        /// </summary>
        private eldelorPivotGridFormatConditionCollection formatStyleConditions;
        /// <summary>
        /// Styl formatowania warunkowego
        /// </summary>
        [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Collection, true, false, true, 1000, XtraSerializationFlags.DefaultValue),
        Description("Styl formatowania warunkowego"), XtraSerializablePropertyId(1)]
        public eldelorPivotGridFormatConditionCollection FormatStyleConditions
        {
            get { return formatStyleConditions; }
            set { formatStyleConditions = value; }
        }

        /// <summary>
        /// Starts as true, matching the DefaultValue(true) on the property.
        /// </summary>
        private bool formatStyleConditionsEnabled = true;
        /// <summary>
        /// Parmater określający czy styl formatowania warunkowego jest włączony
        /// </summary>
        [XtraSerializableProperty()]
        [Browsable(true), DefaultValue(true)]
        [Description("Parmater określający czy styl formatowania warunkowego jest włączony")]
        public bool FormatStyleConditionsEnabled
        {
            get { return formatStyleConditionsEnabled; }
            // The chained assignment stores the value both in the flag and in the collection's
            // Enabled, so the two stay equal; FormatStyleConditions must be non-null when this
            // runs.
            set{ formatStyleConditionsEnabled = FormatStyleConditions.Enabled = value;}
        }

        /// <summary>
        /// FormatConditions
        /// </summary>
        [
        Browsable(false), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Collection, true, false, true, 1000, XtraSerializationFlags.DefaultValue),
        XtraSerializablePropertyId(1)
        ] 
        public new PivotGridFormatConditionCollection FormatConditions
        {
            // Hides the base property only to attach serialization attributes and keep it out of
            // the property grid; its contents are filled from FormatStyleConditions by
            // onRefreshFormatConditions.
            get { return base.FormatConditions; }
        }

        /// <summary>
        /// Override onLoaded funkcji w celu załadowania formatów po załadowaniu kontrolki
        /// </summary>
        protected override void OnLoaded()
        {
            // Base loading runs first so the control is fully loaded before the style conditions
            // are refreshed; any exception from the refresh is swallowed so that a faulty
            // condition cannot stop the control from loading.
            base.OnLoaded();
            try { FormatStyleConditions.Refresh(); }
            catch (Exception) {;}
        }

        /// <summary>
        /// Współrzędne klikniętej komórki
        /// </summary>
        new public Point ClickedCellCoord
        {
            get
            {
                return base.ClickedCellCoord;
            }
        }

        /// <summary>
        /// Delegat obsługujący zmianę wartości właściwości pola
        /// </summary>
        public event PivotFieldEventHandler FieldShowInSummaryDropChanged;

        /// <summary>
        /// Metoda wywoływana przy zmianie wartości właściwości pola
        /// </summary>
        /// <param name="e">PivotFieldEventArgs</param>
        public virtual void OnFieldShowInSymmaryDropChange(PivotFieldEventArgs e)
        {
            // The null check skips raising the event when no handler is attached.
            if (FieldShowInSummaryDropChanged != null)
                FieldShowInSummaryDropChanged(this, e);
        }
        
        /// <summary>
        /// Kolor wierszy nr 1
        /// </summary>
        public Color RowFirstColor { get; set; }
        /// <summary>
        /// Kolor wierszy nr 2
        /// </summary>
        public Color RowSecondColor { get; set; }

        /// <summary>
        /// Metoda zwracająca zadany przez użytkownika Caption dla zadanej nazwy kolumny na podstawie źródła danych
        /// </summary>
        /// <param name="fieldName">Nazwa kolumny w źródle danych</param>
        /// <returns>Caption kolumny</returns>
        public string GetDataSetFieldCaptionByFieldName(string fieldName)
        {
            // Returns the Caption of the first DataTable column whose name equals fieldName
            // exactly (ordinal, case-sensitive). Null is returned when the source is not a
            // DataTable, when no column matches, or after an exception, whose message is shown in
            // a MessageBox.
            try
            {
                if (this.DataSource is DataTable)
                {
                    foreach (DataColumn dataColumn in (this.DataSource as DataTable).Columns)
                    {
                        if (fieldName.Equals(dataColumn.ColumnName))
                        {
                            return dataColumn.Caption;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return null;
        }

        #region Metody zmodyfikowane w celu zapisania właściwości kontrolki


        /// <summary>
        /// Czy ma automatycznie uzupełniać opcje źródła danych na wykres na podstawie wybranej komórki
        /// </summary>
        [DefaultValue(true)]
        [XtraSerializableProperty()]
        [Category("OptionsChartDataSource")]
        public bool CustomAutoOptionsChartDataSource
        {
            // DefaultValue only informs designers and the serializer; the auto-property itself
            // starts as false until it is set or restored.
            get;
            set;
        }

        /// <summary>
        /// Holds the expanded/collapsed state of field values as written by
        /// SaveCollapsedStateToStream; it is marked for Xtra serialization so that it is stored
        /// with saved layouts.
        /// </summary>
        [XtraSerializableProperty()]
        public MemoryStream FieldValuesCollapsedState { get; set; }

        private void saveFieldValuesCollapsedState()
        {
            // A fresh stream on each save means that only the current state is kept; after
            // writing, the stream's position is at its end.
            FieldValuesCollapsedState = new MemoryStream();
            SaveCollapsedStateToStream(FieldValuesCollapsedState);
        }

        private void restoreFieldValuesCollapsedState()
        {
            if (FieldValuesCollapsedState != null)
            {
                // Rewinds first, because a stream that has just been written, or one restored from
                // a layout, may not be positioned at its start.
                FieldValuesCollapsedState.Seek(0, SeekOrigin.Begin);
                LoadCollapsedStateFromStream(FieldValuesCollapsedState);
            }
        }

        /// <summary>
        /// The layout methods hide, not override, the base ones, so collapsed-state handling only
        /// happens when they are called through an eldelorPivotGridControl reference. Each restore
        /// loads the base layout first, which can bring back FieldValuesCollapsedState, and then
        /// applies that state.
        /// </summary>
        public new void RestoreLayoutFromRegistry(string path) 
        {
            base.RestoreLayoutFromRegistry(path); 
            restoreFieldValuesCollapsedState();
        }

        public new void RestoreLayoutFromRegistry(string path, OptionsLayoutBase options)
        {
            base.RestoreLayoutFromRegistry(path, options);
            restoreFieldValuesCollapsedState();
        }

        public new void RestoreLayoutFromStream(Stream stream)
        {
            base.RestoreLayoutFromStream(stream);
            restoreFieldValuesCollapsedState();
        }

        public new void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options)
        {
            base.RestoreLayoutFromStream(stream, options);
            restoreFieldValuesCollapsedState();
        }

        public new void RestoreLayoutFromXml(string xmlFile)
        {
            base.RestoreLayoutFromXml(xmlFile);
            restoreFieldValuesCollapsedState();
        }

        public new void RestoreLayoutFromXml(string xmlFile, OptionsLayoutBase options)
        {
            base.RestoreLayoutFromXml(xmlFile, options);
            restoreFieldValuesCollapsedState();
        }

        public new void SaveLayoutToRegistry(string path)
        {
            // The state is captured before the base save so that the serialized layout contains
            // the current stream rather than an older one.
            saveFieldValuesCollapsedState();
            base.SaveLayoutToRegistry(path);
        }

        public new void SaveLayoutToRegistry(string path, OptionsLayoutBase options)
        {
            saveFieldValuesCollapsedState();
            base.SaveLayoutToRegistry(path, options);
        }

        public new void SaveLayoutToStream(Stream stream)
        {
            saveFieldValuesCollapsedState();
            base.SaveLayoutToStream(stream);
        }

        public new void SaveLayoutToStream(Stream stream, OptionsLayoutBase options)
        {
            saveFieldValuesCollapsedState();
            base.SaveLayoutToStream(stream, options);
        }

        public new void SaveLayoutToXml(string xmlFile)
        {
            saveFieldValuesCollapsedState();
            base.SaveLayoutToXml(xmlFile);
        }

        public new void SaveLayoutToXml(string xmlFile, OptionsLayoutBase options)
        {
            saveFieldValuesCollapsedState();
            base.SaveLayoutToXml(xmlFile, options);
        }

        #endregion

        #region Metody wywoływane przy kształtowaniu OptionsChartDataSource na wykres, gdy włączone jest CustomAutoOptionsChartDataSource
        /// <summary>
        /// Metoda wywoływana przy zmianie zaznaczenia komórek w kontrolce
        /// </summary>
        /// <param name="sender">Obiekt</param>
        /// <param name="e">Zdarzenie</param>
        void OnPivotCellSelectionChanged(object sender, System.EventArgs e)
        {
            applyCustomAutoOptionsChartDataSource();
        }

        /// <summary>
        /// Reakcja na zmianę obszaru pola
        /// </summary>
        /// <param name="sender">Obiekt</param>
        /// <param name="e">PivotFieldEventArgs</param>
        private void OnFieldAreaChanged(object sender, PivotFieldEventArgs e)
        {
            applyCustomAutoOptionsChartDataSource();
        }

        /// <summary>
        /// Metoda kształtująca OptionsChartDataSource na wykres, gdy włączone jest CustomAutoOptionsChartDataSource
        /// </summary>
        private void applyCustomAutoOptionsChartDataSource()
        {
            // Nothing changes unless CustomAutoOptionsChartDataSource is true.
            if (!this.CustomAutoOptionsChartDataSource)
                return;
            // Each array flags which PivotGridValueType kinds occur among the selected cells on
            // the column or row axis, with the enum value cast to int used as the index.
            bool[] showCol = new bool[4];
            bool[] showRow = new bool[4];
            // When there is no multi-selection, the single focused cell from Cells.Selection is
            // examined instead; if its display text is empty, the options are left unchanged.
            int totalCells = Cells.MultiSelection.SelectedCells.Count;
            
            if (totalCells == 0)
            {
                PivotCellEventArgs cellInfo = Cells.GetCellInfo(Cells.Selection.X, Cells.Selection.Y);
                if (string.IsNullOrEmpty(cellInfo.DisplayText))
                    return;
                showCol[(int)cellInfo.ColumnValueType] = true;
                showRow[(int)cellInfo.RowValueType] = true;
            }
            else
            {
                for (int i = 0; i < totalCells; i++)
                {
                    PivotCellEventArgs cellInfo = Cells.GetCellInfo(Cells.MultiSelection.SelectedCells[i].X, Cells.MultiSelection.SelectedCells[i].Y);
                    showCol[(int)cellInfo.ColumnValueType] = true;
                    showRow[(int)cellInfo.RowValueType] = true;
                }
            }
 		
            // BeginUpdate/EndUpdate batches the option changes, and the finally block guarantees
            // EndUpdate also on the early returns below.
            this.OptionsChartDataSource.BeginUpdate();
            try
            {
                // The area counts set a baseline. With only row fields, column totals are provided
                // and row totals are not; with only column fields, the reverse applies; with both,
                // none are provided. With neither, the previous settings are kept.
                int colAreaFields = GetFieldsByArea(PivotArea.ColumnArea).Count;
                int rowAreaFields = GetFieldsByArea(PivotArea.RowArea).Count;

	            if (rowAreaFields > 0 && colAreaFields == 0)
	            {
                    OptionsChartDataSource.ProvideColumnCustomTotals = true;
                    OptionsChartDataSource.ProvideColumnGrandTotals = true;
                    OptionsChartDataSource.ProvideColumnTotals = true;
                    OptionsChartDataSource.ProvideRowCustomTotals = false;
                    OptionsChartDataSource.ProvideRowGrandTotals = false;
                    OptionsChartDataSource.ProvideRowTotals = false;
	            }

                if (rowAreaFields == 0 && colAreaFields > 0)
	            {
                    OptionsChartDataSource.ProvideColumnCustomTotals = false;
                    OptionsChartDataSource.ProvideColumnGrandTotals = false;
                    OptionsChartDataSource.ProvideColumnTotals = false;
                    OptionsChartDataSource.ProvideRowCustomTotals = true;
                    OptionsChartDataSource.ProvideRowGrandTotals = true;
                    OptionsChartDataSource.ProvideRowTotals = true;
                }


                if (rowAreaFields > 0 && colAreaFields > 0)
	            {
                    OptionsChartDataSource.ProvideColumnCustomTotals = false;
                    OptionsChartDataSource.ProvideColumnGrandTotals = false;
                    OptionsChartDataSource.ProvideColumnTotals = false;
                    OptionsChartDataSource.ProvideRowCustomTotals = false;
                    OptionsChartDataSource.ProvideRowGrandTotals = false;
                    OptionsChartDataSource.ProvideRowTotals = false;
                }

                // For a single focused cell (no multi-selection), every kind of total is provided,
                // overriding the baseline above.
                if (totalCells == 0)
                {
                    OptionsChartDataSource.ProvideColumnCustomTotals = true;
                    OptionsChartDataSource.ProvideRowCustomTotals = true;
                    OptionsChartDataSource.ProvideColumnTotals = true;
                    OptionsChartDataSource.ProvideRowTotals = true;
                    OptionsChartDataSource.ProvideColumnGrandTotals = true;
                    OptionsChartDataSource.ProvideRowGrandTotals = true;
                    return;
                }

                // When no selected cell is a plain value on either axis, the selection consists
                // only of totals. Each option then follows the kinds seen, with precedence custom
                // total over total over grand total. For example, selecting a column total and a
                // column grand total gives ProvideColumnTotals true and ProvideColumnGrandTotals
                // false.
                if (showCol[(int)PivotGridValueType.Value] == false && showRow[(int)PivotGridValueType.Value] == false)
                {
                    this.OptionsChartDataSource.ProvideColumnCustomTotals = showCol[(int)PivotGridValueType.CustomTotal];
                    this.OptionsChartDataSource.ProvideRowCustomTotals = showRow[(int)PivotGridValueType.CustomTotal];
                    this.OptionsChartDataSource.ProvideColumnTotals = showCol[(int)PivotGridValueType.Total] && !showCol[(int)PivotGridValueType.CustomTotal];
                    this.OptionsChartDataSource.ProvideRowTotals = showRow[(int)PivotGridValueType.Total] && !showRow[(int)PivotGridValueType.CustomTotal];
                    this.OptionsChartDataSource.ProvideColumnGrandTotals = showCol[(int)PivotGridValueType.GrandTotal] && !showCol[(int)PivotGridValueType.Total] && !showCol[(int)PivotGridValueType.CustomTotal];
                    this.OptionsChartDataSource.ProvideRowGrandTotals = showRow[(int)PivotGridValueType.GrandTotal] && !showRow[(int)PivotGridValueType.Total] && !showRow[(int)PivotGridValueType.CustomTotal];
                    return;
                }

                // Otherwise each axis that has no plain value cells is adjusted on its own with
                // the same precedence; an axis with value cells keeps the baseline from the area
                // checks.
                if (showRow[(int)PivotGridValueType.Value] == false)
                {
                    this.OptionsChartDataSource.ProvideRowCustomTotals = showRow[(int)PivotGridValueType.CustomTotal];
                    this.OptionsChartDataSource.ProvideRowTotals = showRow[(int)PivotGridValueType.Total] && !showRow[(int)PivotGridValueType.CustomTotal];
                    this.OptionsChartDataSource.ProvideRowGrandTotals = showRow[(int)PivotGridValueType.GrandTotal] && !showRow[(int)PivotGridValueType.Total] && !showRow[(int)PivotGridValueType.CustomTotal];
                }

                if (showCol[(int)PivotGridValueType.Value] == false)
                {
                    this.OptionsChartDataSource.ProvideColumnCustomTotals = showCol[(int)PivotGridValueType.CustomTotal];
                    this.OptionsChartDataSource.ProvideColumnTotals = showCol[(int)PivotGridValueType.Total] && !showCol[(int)PivotGridValueType.CustomTotal];
                    this.OptionsChartDataSource.ProvideColumnGrandTotals = showCol[(int)PivotGridValueType.GrandTotal] && !showCol[(int)PivotGridValueType.Total] && !showCol[(int)PivotGridValueType.CustomTotal];
                }
            }
            finally
            {
                this.OptionsChartDataSource.EndUpdate();
            }

        }
        #endregion

        /// <summary>
        /// Metoda wywoływana w celu odświeżenia FormatConditions kładąc nacisk na styl formatowania warunkowego
        /// </summary>
        void onRefreshFormatConditions()
        {
            // Copies the style conditions into the base FormatConditions collection, which is the
            // one the grid applies.
            FormatStyleConditions.SynchronizeFormatConditions(this.FormatConditions);
        }

        /// <summary>
        /// Obsługa customowego sortowania daty
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void onCustomFieldSort(object sender, DevExpress.XtraPivotGrid.PivotGridCustomFieldSortEventArgs e)
        {
            // Only eldelorPivotGridField fields can carry a sort-order column.
            if (e.Field is eldelorPivotGridField)
            {
                // Custom sorting applies only to eldelorPivotGridField fields that name a sort-order
                // column. Other fields keep the grid's default order.
                if (!string.IsNullOrEmpty((e.Field as eldelorPivotGridField).SortOrderFieldName))
                {
                    try
                    {
                        eldelorPivotGridField pf = (e.Field as eldelorPivotGridField);
                        DataTable dt = (this.DataSource as DataTable);
                        // If either row index is negative, e.Handled stays false and the grid
                        // compares that pair itself. The indexes are used directly as DataTable
                        // row positions.
                        if (e.ListSourceRowIndex1 >= 0 && e.ListSourceRowIndex2 >= 0)
                        {
                            DataRow dr1 = dt.Rows[e.ListSourceRowIndex1];
                            DataRow dr2 = dt.Rows[e.ListSourceRowIndex2];
                            int d1 = Convert.ToInt32(dr1[pf.SortOrderFieldName]);
                            int d2 = Convert.ToInt32(dr2[pf.SortOrderFieldName]);
                            // Gives 1 when d1 > d2, 0 when they are equal (Comparer returns 0),
                            // and -1 otherwise; for example, sort values 3 and 7 give -1, so the
                            // first row sorts earlier.
                            e.Result = d1 > d2 ? 1 : d1 == d2 ? Comparer<int>.Default.Compare(d1, d2) : -1;
                            e.Handled = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // After showing the error, SortOrderFieldName is cleared, so later
                        // comparisons for this field skip custom sorting instead of failing again
                        // for every pair.
                        MessageBox.Show(ex.Message);
                        (e.Field as eldelorPivotGridField).SortOrderFieldName = null;
                    }
                }
            }
        }

        #region Metody interfesju IXtraSupportDeserializeCollectionItem

        /// <summary>
        /// The DevExpress deserializer calls this to create items for collection properties by
        /// name. Each new item is added to its collection before being returned so that the
        /// serializer can fill its properties. Restored fields become eldelorPivotGridField,
        /// keeping SortOrderFieldName and the formula settings. Unknown names yield null.
        /// </summary>
        object IXtraSupportDeserializeCollectionItem.CreateCollectionItem(string propertyName, XtraItemEventArgs e)
        {
            if (propertyName == "Fields")
            {
                eldelorPivotGridField item = new eldelorPivotGridField();
                this.Fields.Add(item);
                return item;
            }
            if (propertyName == "FormatStyleConditions")
            {
                eldelorPivotGridStyleFormatCondition item = new eldelorPivotGridStyleFormatCondition();
                this.FormatStyleConditions.Add(item);
                return item;
            }
            if (propertyName == "Groups")
            {
                PivotGridGroup item = new PivotGridGroup();
                this.Groups.Add(item);
                return item;
            }
            return null;
        }

        /// <summary>
        /// Left empty, so index information passed during deserialization is not applied to the
        /// items.
        /// </summary>
        void IXtraSupportDeserializeCollectionItem.SetIndexCollectionItem(string propertyName, XtraSetItemIndexEventArgs e)
        {


        }
        #endregion

        /// <summary>
        /// Obsługa pól niestandardowych
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void onCustomSummary(object sender, PivotGridCustomSummaryEventArgs e)
        {
            // Only eldelorPivotGridField data fields with UnboundExpressionSage set receive a
            // custom value; all others keep the grid's normal summary.
            if (e.DataField is eldelorPivotGridField){
                eldelorPivotGridField cf = (e.DataField as eldelorPivotGridField);
                if (cf.UnboundExpressionSage)
                {
                    string unboundFieldName = cf.UnboundFieldName;
                    // The bare names, with or without empty parentheses, use the default column
                    // names Przychód, Koszt and Zysk.
                    switch (unboundFieldName)
                    {
                        case "Marza":
                        case "Marza()":
                            e.CustomValue = fMarza(e.CreateDrillDownDataSource());
                            break;
                        case "Narzut":
                        case "Narzut()":
                            e.CustomValue = fNarzut(e.CreateDrillDownDataSource());
                            break;
                        default:
                            // Spaces are removed, and exactly three comma-separated parameters are
                            // then passed as the revenue, cost and profit column names; for
                            // example, "Marza(A, B, C)" becomes "Marza(A,B,C)" with parameters A,
                            // B, C. Any other form, such as two parameters, yields the Error
                            // resource text.
                            string subStr = unboundFieldName.Replace(" ", "");
                            if (subStr.StartsWith("Marza(") && fGetParams(subStr).Count == 3)
                                e.CustomValue = fMarza(e.CreateDrillDownDataSource(), fGetParams(subStr)[0], fGetParams(subStr)[1], fGetParams(subStr)[2]);
                            else if (subStr.StartsWith("Narzut(") && fGetParams(subStr).Count == 3) 
                                e.CustomValue = fNarzut(e.CreateDrillDownDataSource(), fGetParams(subStr)[0], fGetParams(subStr)[1], fGetParams(subStr)[2]);
                            else
                                e.CustomValue = Properties.Resources.Error;
                            // The summary value is either a number or the Error text, so the cell
                            // may show a string.
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Pobierz parametry wprowadzone przez użytkownika w formule
        /// </summary>
        /// <param name="unboundFieldName">Unboundenexpresion</param>
        /// <returns>Parametry</returns>
        private List<string> fGetParams(string unboundFieldName)
        {    
            // If the first ")" comes before the first "(", an empty list is returned, which fails
            // the count check in onCustomSummary.
            if (unboundFieldName.IndexOf(")") < unboundFieldName.IndexOf("("))
                return new List<string>();
            // Takes the text between the first "(" and the first ")" and splits it on commas; for
            // example, "Narzut(P,K,Z)" has "(" at 6 and ")" at 12, giving Substring(7, 5) =
            // "P,K,Z" and three items.
            return unboundFieldName.Substring(unboundFieldName.IndexOf("(") + 1, unboundFieldName.IndexOf(")") - unboundFieldName.IndexOf("(") - 1).Split(',').ToList<string>();
        }

        /// <summary>
        /// Metoda liczy wg. patentu Marga = Zysk / Przychód * 100
        /// </summary>
        /// <param name="dataSource">Źródło danych w CreateDrillDownDataSource()</param>
        /// <returns>Zwraca obliczoną Marga w nawiązaniu do źródła danych komórki</returns>
        private object fMarza(PivotDrillDownDataSource dataSource)
        {
            // Uses the default revenue, cost and profit column names.
            return fMarza(dataSource, "Przychód", "Koszt", "Zysk");
        }

        private object fMarza(PivotDrillDownDataSource dataSource, string przychodFieldName, string kosztFieldName, string zyskFieldName)
        {
            // Column existence is checked on the whole DataTable; if any of the three columns is
            // missing, the Error resource text is returned instead of a number.
            DataTable dt = (this.DataSource as DataTable);
            if (dt.Columns.Contains(przychodFieldName) && dt.Columns.Contains(kosztFieldName) && dt.Columns.Contains(zyskFieldName))
            {
                double przychod = 0d, koszt = 0d, zysk = 0d;
                // Sums the three columns over the drill-down rows, that is, the source rows behind
                // the summarized cell.
                foreach (PivotDrillDownDataRow Row in dataSource)
                {
                    przychod += Convert.ToDouble(Row[przychodFieldName]);
                    koszt += Convert.ToDouble(Row[kosztFieldName]);
                    zysk += Convert.ToDouble(Row[zyskFieldName]);
                }
                // Gives 0 when revenue or cost sums to zero; otherwise profit divided by revenue
                // times 100. For example, revenue 200, cost 150 and profit 50 give 25.
                return przychod != 0 && koszt != 0 ? zysk / przychod * 100 : 0d;
            }
            return Properties.Resources.Error;
        }

        /// <summary>
        /// Metoda liczy wg. patentu Narzut = Zysk / Koszt * 100
        /// </summary>
        /// <param name="dataSource">Źródło danych w CreateDrillDownDataSource()</param>
        /// <returns>Zwraca obliczoną Narzut w nawiązaniu do źródła danych komórki</returns>
        private object fNarzut(PivotDrillDownDataSource dataSource)
        {
            // Uses the same default column names as fMarza.
            return fNarzut(dataSource, "Przychód", "Koszt", "Zysk");
        }

        private object fNarzut(PivotDrillDownDataSource dataSource, string przychodFieldName, string kosztFieldName, string zyskFieldName)
        {
            DataTable dt = (this.DataSource as DataTable);
            if (dt.Columns.Contains(przychodFieldName) && dt.Columns.Contains(kosztFieldName) && dt.Columns.Contains(zyskFieldName))
            {
                double przychod = 0d, koszt = 0d, zysk = 0d;
                foreach (PivotDrillDownDataRow Row in dataSource)
                {
                    przychod += Convert.ToDouble(Row[przychodFieldName]);
                    koszt += Convert.ToDouble(Row[kosztFieldName]);
                    zysk += Convert.ToDouble(Row[zyskFieldName]);
                }
                // Same zero guard as fMarza, but profit is divided by cost; with revenue 200, cost
                // 150 and profit 50, the result is 50 / 150 * 100 ≈ 33.33.
                return przychod != 0 && koszt != 0 ? zysk / koszt * 100 : 0d;
            }
            return Properties.Resources.Error;
        }

        public void Dispose()
        {
            // New delegate instances still unsubscribe the earlier handlers, because delegate
            // equality compares target and method; the base disposal runs afterwards.
            base.CellSelectionChanged -= new EventHandler(OnPivotCellSelectionChanged);
            base.FieldAreaChanged -= new PivotFieldEventHandler(OnFieldAreaChanged);
            base.Dispose();
        }
    }
}
