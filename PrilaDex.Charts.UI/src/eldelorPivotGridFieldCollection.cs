using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Data;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Kolekcja pól tabeli eldelorPivotGridControl; pole programu dodane do niej zna swoją tabelę
    /// </summary>
    public class eldelorPivotGridFieldCollection : PivotGridFieldCollection
    {
        private readonly PivotGridViewInfoData data;

        public eldelorPivotGridFieldCollection(PivotGridViewInfoData data)
            : base(data)
        {
            this.data = data;
        }

        /// <summary>
        /// Zwraca pierwsze pole o danej nazwie kolumny źródła danych albo null
        /// </summary>
        public PivotGridField GetFieldByFieldName(string fieldName)
        {
            foreach (PivotGridField field in this)
            {
                if (field.FieldName == fieldName)
                    return field;
            }
            return null;
        }

        protected override void InsertItem(int index, PivotGridField item)
        {
            eldelorPivotGridField field = item as eldelorPivotGridField;
            eldelorPivotGridViewInfoData viewInfoData = data as eldelorPivotGridViewInfoData;
            if (field != null && viewInfoData != null)
                field.Grid = viewInfoData.Grid;
            base.InsertItem(index, item);
        }
    }
}
