// Stand-in for DevExpress.XtraTab (commercial DevExpress library): a tab control and its pages, the WinForms ones.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public partial class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public partial class XtraTabPage : TabPage
    {
    }
}
