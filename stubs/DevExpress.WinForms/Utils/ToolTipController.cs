// Stand-in for DevExpress.Utils tool tips (commercial DevExpress library): a controller that shows the hints of the
// controls it is given to, and the rich tool tip of a bar item (its items' texts, one a line).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public partial class ToolTipController : Component
    {
        readonly ToolTip toolTip = new ToolTip();

        public ToolTipController()
        {
        }

        public ToolTipController(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>Shows the text as the control's hint while the mouse rests on it; null or empty shows none.</summary>
        internal void SetHint(Control control, string text)
        {
            if (toolTip.GetToolTip(control) != (text ?? "")) toolTip.SetToolTip(control, text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    public partial class SuperToolTip
    {
        public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();

        public override string ToString()
        {
            return string.Join("\n", Items.Select(i => i.Text));
        }
    }

    public abstract partial class BaseToolTipItem
    {
        public string Text { get; set; }
    }

    public partial class ToolTipItem : BaseToolTipItem
    {
    }

    public partial class ToolTipTitleItem : BaseToolTipItem
    {
    }
}
