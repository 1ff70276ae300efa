// Stand-in for DevExpress.XtraEditors.SplitContainerControl (commercial DevExpress library): which panels are shown
// (both, with the splitter, or only Panel2, filling the control) and which keeps its size (kept as set).
namespace DevExpress.XtraEditors
{
    public partial class SplitContainerControl
    {
        SplitPanelVisibility panelVisibility;

        public SplitFixedPanel FixedPanel { get; set; }

        public SplitPanelVisibility PanelVisibility
        {
            get { return panelVisibility; }
            set
            {
                panelVisibility = value;
                Panel1.Visible = splitter.Visible = value == SplitPanelVisibility.Both;
            }
        }
    }

    public enum SplitFixedPanel
    {
        None,
        Panel1,
        Panel2
    }

    public enum SplitPanelVisibility
    {
        Both,
        Panel2
    }
}
