// Stand-in for DevExpress.XtraEditors (commercial DevExpress library): the skinned form and user control. Here they
// are the plain WinForms ones, so screens built on them open under Mono.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class XtraForm : Form
    {
    }

    public partial class XtraUserControl : UserControl
    {
    }
}
