// Stand-in for DevExpress.XtraEditors.SplitContainerControl (commercial DevExpress library): two panels beside each
// other with a splitter, the WinForms SplitContainer; PanelVisibility shows both panels or only one.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        SplitPanelVisibility panelVisibility = SplitPanelVisibility.Both;

        public new SplitFixedPanel FixedPanel
        {
            get { return (SplitFixedPanel)base.FixedPanel; }
            set { base.FixedPanel = (FixedPanel)value; }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return panelVisibility; }
            set
            {
                panelVisibility = value;
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>The panel that keeps its size when the control is resized (same order as WinForms' FixedPanel).</summary>
    public enum SplitFixedPanel
    {
        None,
        Panel1,
        Panel2
    }

    public enum SplitPanelVisibility
    {
        Both,
        Panel1,
        Panel2
    }
}
