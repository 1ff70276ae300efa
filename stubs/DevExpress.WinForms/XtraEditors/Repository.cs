// Stand-in for DevExpress.XtraEditors.Repository (commercial DevExpress library): the settings of an editor
// (its Properties). Set on an editor, they go to the control at once.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem : Component, ISupportInitialize
    {
        /// <summary>The editor these settings belong to; null for a shared item.</summary>
        internal Control OwnerEdit { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public partial class RepositoryItemTextEdit : RepositoryItem
    {
        bool useSystemPasswordChar;

        public bool UseSystemPasswordChar
        {
            get { return useSystemPasswordChar; }
            set
            {
                useSystemPasswordChar = value;
                if (OwnerEdit is TextBox box) box.UseSystemPasswordChar = value;
            }
        }
    }

    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                if (OwnerEdit != null) OwnerEdit.Text = value;
            }
        }
    }

    public partial class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public BorderStyles BorderStyle { get; set; }
    }
}
