using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Data;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Dane kontrolki eldelorPivotGridControl: jej pola są w kolekcji eldelorPivotGridFieldCollection
    /// </summary>
    public class eldelorPivotGridViewInfoData : PivotGridViewInfoData
    {
        public eldelorPivotGridViewInfoData(eldelorPivotGridControl control)
            : base(control)
        {
            Grid = control;
        }

        /// <summary>
        /// Tabela, której są to dane
        /// </summary>
        internal eldelorPivotGridControl Grid { get; private set; }

        protected override PivotGridFieldCollection CreateFieldCollection()
        {
            return new eldelorPivotGridFieldCollection(this);
        }
    }
}
