// Stand-in for DevExpress.Utils.Menu (commercial DevExpress library): the menus a control builds and lets its owner
// change before they open (a pivot grid's header menu). A menu opens as a WinForms context menu; clicking an item raises
// its Click with the item as the sender.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem()
        {
        }

        public DXMenuItem(string caption) : this(caption, null)
        {
        }

        public DXMenuItem(string caption, EventHandler click)
        {
            Caption = caption;
            if (click != null) Click += click;
        }

        public string Caption { get; set; }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public Image ImageDisabled { get; set; }
        public bool BeginGroup { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;

        public event EventHandler Click;

        internal virtual ToolStripMenuItem CreateView()
        {
            var view = new ToolStripMenuItem(Caption, Enabled ? Image : ImageDisabled ?? Image) { Enabled = Enabled, Available = Visible };
            view.Click += (s, e) => Click?.Invoke(this, EventArgs.Empty);
            return view;
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem(string caption) : base(caption)
        {
        }

        public bool Checked { get; set; }

        internal override ToolStripMenuItem CreateView()
        {
            var view = base.CreateView();
            view.Checked = Checked;
            view.Click += (s, e) => Checked = !Checked;
            return view;
        }
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem(string caption) : base(caption)
        {
        }

        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        internal override ToolStripMenuItem CreateView()
        {
            var view = base.CreateView();
            view.DropDownItems.AddRange(Items.Views());
            return view;
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() : base("")
        {
        }

        /// <summary>Opens the menu at a point of the control.</summary>
        internal void ShowPopup(Control control, Point point)
        {
            var strip = new ContextMenuStrip();
            strip.Items.AddRange(Items.Views());
            strip.Closed += (s, e) => control.BeginInvoke((Action)strip.Dispose);
            strip.Show(control, point);
        }
    }

    public class DXMenuItemCollection : Collection<DXMenuItem>
    {
        /// <summary>The items as menu entries, a separator before each that begins a group.</summary>
        internal ToolStripItem[] Views()
        {
            return this.SelectMany(i => i.BeginGroup ? new ToolStripItem[] { new ToolStripSeparator(), i.CreateView() } : new ToolStripItem[] { i.CreateView() }).ToArray();
        }
    }
}
