// Stand-in for DevExpress.XtraEditors (commercial DevExpress library): the label, button and editors, each a plain
// WinForms control; an editor's Properties (its repository item) hands what is set on it to the control.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A label that sizes itself to its text; lines break where the text breaks them.</summary>
    public partial class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    public partial class SimpleButton : Button
    {
    }

    public partial class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit { OwnerEdit = this };
        }

        public RepositoryItemTextEdit Properties { get; }

        /// <summary>The edited value: the text.</summary>
        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }
    }

    public partial class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit { OwnerEdit = this };
        }

        public RepositoryItemCheckEdit Properties { get; }
    }
}
