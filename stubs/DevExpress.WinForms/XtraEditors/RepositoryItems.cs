// Stand-in for DevExpress.XtraEditors.Repository (commercial DevExpress library): the editor settings that a grid or
// tree gives its cells (ColumnEdit): the name, the text editor's length and the check box's border.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
    }

    public partial class RepositoryItemTextEdit
    {
        /// <summary>The longest text the editor takes; 0 for no limit.</summary>
        public int MaxLength { get; set; }
        public bool HideSelection { get; set; } = true;
        public bool UseParentBackground { get; set; }
    }

    public partial class RepositoryItemCheckEdit
    {
        public BorderStyles BorderStyle { get; set; }
    }
}
