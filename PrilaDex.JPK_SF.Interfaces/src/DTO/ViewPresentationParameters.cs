/*
 * Describes how data is laid out on worksheets: a list of tables with offsets, column widths,
 * styles, cell operations and totals, plus a field list and freeze settings. Initialize fills in
 * defaults for a fresh instance. MergeWith lays a second set of parameters over the current one
 * and takes only the parts that are set there. Table and operation settings carry XmlSerializer
 * attributes, so they are read and written as XML attributes, with cell values as element text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    [Serializable]
    public class ViewPresentationParameters
    {
        private List<WorksheetTable> worksheetTables = new List<WorksheetTable>();
        private List<Field> fields = new List<Field>();

        public List<WorksheetTable> WorksheetTables { get { return this.worksheetTables; } }

        public WorksheetTable MainTable
        {
            get
            {
                // Returns the first table of type Main, or null when there is none; later tables
                // of the same type are ignored.
                return this.WorksheetTables.Where(x => x.Type == WorksheetTableType.Main).FirstOrDefault();
            }
        }

        public WorksheetTable AttachmetsTable
        {
            get
            {
                return this.WorksheetTables.Where(x => x.Type == WorksheetTableType.Attachment).FirstOrDefault();
            }
        }

        /// <summary>
        /// Nullable so that MergeWith can tell an unset value apart from false or 0.
        /// </summary>
        public bool? FieldsOnBottom { get; set; }

        public int? FreezeRows { get; set; }

        public int? FreezeColumns { get; set; }

        public List<Field> Fields { get { return this.fields; } }

        public void Initialize()
        {
            // Adds one table with WorksheetTable's defaults. Calling Initialize twice adds a
            // second Main table, and MainTable still returns the first.
            this.worksheetTables.Add(new WorksheetTable());
            this.FieldsOnBottom = false;
            this.FreezeRows = 0;
            this.FreezeColumns = 0;
        }

        public void MergeWith(ViewPresentationParameters vgp)
        {
            // A null or empty list in vgp keeps the current one. A non-empty list replaces it by
            // reference, so both objects then share the same list.
            if (vgp.WorksheetTables != null && vgp.WorksheetTables.Count > 0)
                this.worksheetTables = vgp.WorksheetTables;
            if (vgp.Fields != null && vgp.Fields.Count > 0)
                this.fields = vgp.Fields;
            if (vgp.FieldsOnBottom.HasValue)
                this.FieldsOnBottom = vgp.FieldsOnBottom;
            // Example: vgp with FreezeRows 2 and FreezeColumns null sets FreezeRows to 2 and keeps
            // the current FreezeColumns.
            if (vgp.FreezeRows.HasValue)
                this.FreezeRows = vgp.FreezeRows;
            if (vgp.FreezeColumns.HasValue)
                this.FreezeColumns = vgp.FreezeColumns;
        }
    }

    [Serializable]
    public class WorksheetTable
    {
        private List<WorksheetOperation> worksheetOperations = new List<WorksheetOperation>();
        private List<Style> additionalStyles = new List<Style>();
        private List<Total> totals = new List<Total>();

        [XmlAttribute]
        public WorksheetTableType Type { get; set; }

        [XmlAttribute]
        public int RowOffset { get; set; }

        [XmlAttribute]
        public int ColumnOffset { get; set; }

        [XmlAttribute]
        public string Style { get; set; }

        [XmlAttribute]
        public int DefaultTextColumnWidth { get; set; }

        [XmlAttribute]
        public int DefaultNumericColumnWidth { get; set; }

        [XmlAttribute]
        public int DefaultBooleanColumnWidth { get; set; }

        [XmlAttribute]
        public int DefaultDateColumnWidth { get; set; }

        [XmlAttribute]
        public int DefaultDoubleColumnWidth { get; set; }

        [XmlAttribute]
        public bool HasAdditionalElements { get; set; }

        [XmlAttribute]
        public bool ShowColumnDescription { get; set; }

        [XmlAttribute]
        public bool HideEmptyTable { get; set; }

        public List<WorksheetOperation> WorksheetOperations { get { return this.worksheetOperations; } }

        public List<Style> AdditionalStyles { get { return this.additionalStyles; } }

        public List<Total> Totals { get { return this.totals; } }

        public int GetColumnWidth(Type type)
        {
            // Maps a CLR type to its default width. Types not listed here, including nullable
            // forms such as int?, return -1.
            if (type == typeof(bool))
                return this.DefaultBooleanColumnWidth;
            else if (type == typeof(DateTime))
                return this.DefaultDateColumnWidth;
            else if (type == typeof(string))
                return this.DefaultTextColumnWidth;
            else if (type == typeof(float) || type == typeof(float) || type == typeof(double) || type == typeof(decimal))
                return this.DefaultDoubleColumnWidth;
            else if (type == typeof(sbyte) || type == typeof(ushort) || type == typeof(uint) || type == typeof(ulong) || type == typeof(short) || type == typeof(int) || type == typeof(long))
                return this.DefaultNumericColumnWidth;
            else
                return -1;
        }

        public WorksheetTable()
        {
            this.Type = WorksheetTableType.Main;
            this.RowOffset = 1;
            this.ColumnOffset = 1;
            this.Style = WorksheetTable.DefaultStyle;
            // Widths start at -1, the same value GetColumnWidth returns for unmapped types.
            this.DefaultTextColumnWidth = -1;
            this.DefaultNumericColumnWidth = -1;
            this.DefaultBooleanColumnWidth = -1;
            this.DefaultDateColumnWidth = -1;
            this.DefaultDoubleColumnWidth = -1;
            this.HasAdditionalElements = false;
            this.ShowColumnDescription = false;
            this.HideEmptyTable = false;
        }

        [XmlIgnore]
        public static string DefaultStyle
        {
            get
            {
                return "Table Style Light 15";
            }
        }

    }

    [Serializable]
    public class WorksheetOperation
    {
        [XmlAttribute]
        public int Row { get; set; }

        [XmlAttribute]
        public int Column { get; set; }

        [XmlAttribute]
        public int Merge { get; set; }

        [XmlAttribute]
        public string Style { get; set; }

        [XmlText]
        public string Value { get; set; }

        /// <summary>
        /// Positions start at 0 and both strings start empty, so Style and Value are never null on
        /// a fresh instance.
        /// </summary>
        public WorksheetOperation()
        {
            this.Row = 0;
            this.Column = 0;
            this.Merge = 0;
            this.Style = string.Empty;
            this.Value = string.Empty;
        }
    }
}
