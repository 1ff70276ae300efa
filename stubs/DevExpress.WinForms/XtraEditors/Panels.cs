// Stand-in for the DevExpress.XtraEditors panels (commercial DevExpress library): PanelControl is a plain panel;
// SplitContainerControl lays out Panel1 on the left, a splitter, and Panel2 filling the rest; SplitterPosition is
// the width of Panel1, which the splitter keeps at Panel1.MinSize or more.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public partial class SplitGroupPanel : Panel
    {
        public int MinSize { get; set; }
    }

    public partial class SplitContainerControl : Panel, ISupportInitialize
    {
        readonly Splitter splitter = new Splitter { Dock = DockStyle.Left };

        public SplitContainerControl()
        {
            Controls.Add(Panel2);
            Controls.Add(splitter);
            Controls.Add(Panel1);
        }

        public SplitGroupPanel Panel1 { get; } = new SplitGroupPanel { Dock = DockStyle.Left };
        public SplitGroupPanel Panel2 { get; } = new SplitGroupPanel { Dock = DockStyle.Fill };

        public int SplitterPosition
        {
            get { return Panel1.Width; }
            set { Panel1.Width = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            splitter.MinSize = Panel1.MinSize;
            splitter.MinExtra = Panel2.MinSize;
        }
    }
}
