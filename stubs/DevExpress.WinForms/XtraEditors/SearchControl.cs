// Stand-in for DevExpress.XtraEditors.SearchControl (commercial DevExpress library): a text box that hands what is
// typed in it to its client (a grid control), which keeps the rows that hold the text. Its buttons are kept as set.
using System;
using System.Collections.ObjectModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A control that a search control filters.</summary>
    public interface ISearchControlClient
    {
        void ApplyFindFilter(string text);
    }

    public partial class SearchControl : TextEdit
    {
        public SearchControl()
        {
            Properties = new RepositoryItemSearchControl { OwnerEdit = this };
        }

        public new RepositoryItemSearchControl Properties { get; }

        public ISearchControlClient Client
        {
            get { return Properties.Client; }
            set { Properties.Client = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Properties.Client?.ApplyFindFilter(Text);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemSearchControl : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public ISearchControlClient Client { get; set; }
        public string NullValuePrompt { get; set; }
    }

    public partial class ClearButton : EditorButton
    {
    }

    public partial class SearchButton : EditorButton
    {
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class EditorButton
    {
    }

    public partial class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (var button in buttons) Add(button);
        }
    }
}
