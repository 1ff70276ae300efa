/*
 * Builds a data set with one table, lista, whose fourteen typed columns are created in code. Rows
 * come back as listaRow through the table's row-factory overrides, and AddlistaRow fills a whole
 * row by position in one call. Iterating the table yields its rows directly, so a foreach over
 * lista needs no .Rows.
 */
using System;
using System.Collections;
using System.Data;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// The typed data set of the list of charts: table "lista", one row a chart, with the fields that the list's
    /// columns bind (FieldName) and that ChartListDescription's ChartProperties carry.
    /// </summary>
    public class eldelorDataSet : DataSet
    {
        public eldelorDataSet()
        {
            DataSetName = "eldelorDataSet";
            // The table is created once here and added to Tables, so the lista property and
            // Tables["lista"] are the same instance.
            lista = new listaDataTable();
            Tables.Add(lista);
        }

        public listaDataTable lista { get; }

        public class listaDataTable : DataTable, IEnumerable
        {
            public listaDataTable() : base("lista")
            {
                // AddlistaRow's ItemArray relies on the order of these Add calls. Inserting or
                // moving a column here shifts every value assigned there.
                Columns.Add("Id", typeof(int));
                Columns.Add("GroupName", typeof(string));
                Columns.Add("Name", typeof(string));
                Columns.Add("Active", typeof(bool));
                Columns.Add("BuildIn", typeof(bool));
                Columns.Add("Type", typeof(int));
                Columns.Add("ShowFilter", typeof(bool));
                Columns.Add("OwnerId", typeof(int));
                Columns.Add("GroupId", typeof(int));
                Columns.Add("OwnerUser", typeof(string));
                Columns.Add("Guid", typeof(Guid));
                Columns.Add("Description", typeof(string));
                Columns.Add("ReadOnly", typeof(bool));
                Columns.Add("Private", typeof(bool));
            }

            public listaRow AddlistaRow(int Id, string GroupName, string Name, bool Active, bool BuildIn, int Type, bool ShowFilter, int OwnerId, int GroupId, string OwnerUser, Guid Guid, string Description, bool ReadOnly, bool Private)
            {
                // NewRow returns a listaRow because NewRowFromBuilder is overridden below, and
                // that override is what keeps this cast valid.
                var row = (listaRow)NewRow();
                row.ItemArray = new object[] { Id, GroupName, Name, Active, BuildIn, Type, ShowFilter, OwnerId, GroupId, OwnerUser, Guid, Description, ReadOnly, Private };
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Enumerates Rows, so the items are listaRow objects in insertion order.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(listaRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new listaRow(builder);
            }
        }

        public class listaRow : DataRow
        {
            internal listaRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string GroupName
            {
                // Casts the cell straight to string, so a row whose GroupName is DBNull throws
                // InvalidCastException here.
                get { return (string)this["GroupName"]; }
                set { this["GroupName"] = value; }
            }
        }
    }
}
