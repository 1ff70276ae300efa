// Stand-in for DevExpress.XtraVerticalGrid (commercial DevExpress library): the property grid, the WinForms one, which
// edits the public properties of its SelectedObject.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    public partial class PropertyGridControl : PropertyGrid, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
