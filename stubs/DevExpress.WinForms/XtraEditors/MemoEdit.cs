// Stand-in for DevExpress.XtraEditors (commercial DevExpress library): the appearances of a label and of a memo
// editor's settings, and the repository of editor settings that a grid control holds. The appearances are kept as
// they are set.
using System.Collections.ObjectModel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public partial class LabelControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public partial class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (var item in items) Add(item);
        }
    }
}
