// Stand-in for DevExpress.XtraBars bars and items (commercial DevExpress library): a bar manager puts each of its
// bars, as a WinForms ToolStrip, into the dock control of its side of the form; each bar item link is a ToolStrip
// button that follows the item's caption, glyph, state and visibility and raises the item's ItemClick.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    public partial class BarManager : ISupportInitialize
    {
        public BarManager()
        {
        }

        public BarManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public bool AllowCustomization { get; set; } = true;
        public BarCollection<BarManagerCategory> Categories { get; } = new BarCollection<BarManagerCategory>();
        public Collection<BarDockControl> DockControls { get; } = new Collection<BarDockControl>();
        public BarManagerItems Items { get; } = new BarManagerItems();
        public Control Form { get; set; }
        public Bar MainMenu { get; set; }
        public int MaxItemId { get; set; }
        public ToolTipController ToolTipController { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>Shows each bar in the dock control of its side.</summary>
        public void EndInit()
        {
            foreach (var bar in Bars) bar.Show(this);
        }
    }

    public partial class Bars
    {
        public void AddRange(Bar[] bars)
        {
            foreach (var bar in bars) Add(bar);
        }
    }

    /// <summary>A collection that takes arrays, as the Designers add items.</summary>
    public class BarCollection<T> : Collection<T>
    {
        public void AddRange(T[] items)
        {
            foreach (var item in items) Add(item);
        }
    }

    public partial class BarManagerCategory
    {
        public BarManagerCategory(string name, Guid guid)
        {
            Name = name;
            Guid = guid;
        }

        public string Name { get; }
        public Guid Guid { get; }
    }

    public partial class Bar
    {
        ToolStrip strip;

        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public DefaultBoolean HideWhenMerging { get; set; } = DefaultBoolean.Default;
        public LinkPersistInfoCollection LinksPersistInfo { get; }

        /// <summary>Shows the bar in its dock control (a standalone bar in its own), below or beside the bars there.</summary>
        internal void Show(BarManager manager)
        {
            var dock = DockStyle == BarDockStyle.Standalone ? StandaloneBarDockControl
                : manager.DockControls.FirstOrDefault(d => d.Dock.ToString() == DockStyle.ToString());
            if (dock == null || strip != null) return;
            bool horizontal = dock.Dock != System.Windows.Forms.DockStyle.Left && dock.Dock != System.Windows.Forms.DockStyle.Right;
            strip = new ToolStrip { Dock = horizontal ? System.Windows.Forms.DockStyle.Top : System.Windows.Forms.DockStyle.Left, GripStyle = ToolStripGripStyle.Hidden, Text = Text, CanOverflow = !OptionsBar.MultiLine };
            if (OptionsBar.MultiLine) strip.LayoutStyle = ToolStripLayoutStyle.Flow;
            foreach (var link in ItemLinks) strip.Items.AddRange(link.CreateViews(false));
            // Each new bar's strip is added after the ones already there, and DockRow and DockCol
            // are never read. DevExpress instead places a docked bar by its row and column.
            dock.Controls.Add(strip);
            strip.BringToFront();
            if (dock.Dock == System.Windows.Forms.DockStyle.Top || dock.Dock == System.Windows.Forms.DockStyle.Bottom)
                dock.Height = dock.Controls.Cast<Control>().Sum(c => c.PreferredSize.Height);
            else if (!horizontal)
                dock.Width = dock.Controls.Cast<Control>().Sum(c => c.PreferredSize.Width);
        }
    }

    public partial class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public partial class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    /// <summary>The strip of one side of the form where the bars docked there are shown.</summary>
    public partial class BarDockControl : Panel
    {
    }

    public partial class BarItem : Component
    {
        readonly List<ToolStripItem> links = new List<ToolStripItem>();
        string caption;
        Image glyph;
        bool enabled = true;
        BarItemVisibility visibility = BarItemVisibility.Always;
        BarItemLinkAlignment alignment;
        SuperToolTip superTip;

        public string Name { get; set; }
        public int Id { get; set; }
        public Guid CategoryGuid { get; set; }
        public BorderStyles Border { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }

        public string Caption { get { return caption; } set { caption = value; UpdateLinks(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; UpdateLinks(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; UpdateLinks(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; UpdateLinks(); } }
        public BarItemLinkAlignment Alignment { get { return alignment; } set { alignment = value; UpdateLinks(); } }
        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; UpdateLinks(); } }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            PerformClick(null);
        }

        public void PerformClick(BarItemLink link)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }

        /// <summary>A new view of a link of the item, on a bar or in a menu.</summary>
        internal ToolStripItem CreateLink(BarItemLink barLink, bool inMenu)
        {
            var link = NewView(barLink, inMenu);
            links.Add(link);
            UpdateLinks();
            return link;
        }

        internal virtual ToolStripItem NewView(BarItemLink barLink, bool inMenu)
        {
            var link = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            link.Click += (s, e) => PerformClick(barLink);
            return link;
        }

        internal void UpdateLinks()
        {
            foreach (var link in links)
            {
                // Every view gets both the caption and the glyph, whatever PaintStyle holds.
                // DevExpress shows the caption, the glyph or both, as the item's paint style says.
                link.Text = caption;
                link.Image = glyph;
                link.Enabled = enabled;
                // OnlyInCustomizing hides the view here just as Never does, because this stub has
                // no customization mode. DevExpress shows such an item while the bars are being
                // customized.
                link.Available = visibility == BarItemVisibility.Always;
                link.Alignment = alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
                // The tooltip is only the plain string form of the super tip, not the formatted
                // super tip that DevExpress shows.
                link.ToolTipText = superTip?.ToString();
                UpdateView(link);
                link.Owner?.PerformLayout(); // Mono places an item shown again only on a new layout
            }
        }
    }

    public partial class BarButtonItem : BarBaseButtonItem
    {
    }

    public partial class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) : this(item, null)
        {
        }

        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>The look settings that the bars of a container share.</summary>
    public partial class DefaultBarAndDockingController : Component
    {
        public DefaultBarAndDockingController()
        {
        }

        public DefaultBarAndDockingController(IContainer container) : this()
        {
            container?.Add(this);
        }

        public BarAndDockingController Controller { get; } = new BarAndDockingController();
    }

    public partial class BarAndDockingController : Component, ISupportInitialize
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public enum BarDockStyle
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
        Standalone
    }

    public enum BarItemVisibility
    {
        Always,
        Never,
        OnlyInCustomizing
    }

    public enum BarItemLinkAlignment
    {
        Default,
        Right
    }

    public enum BarItemPaintStyle
    {
        Standard,
        Caption,
        CaptionInMenu,
        CaptionGlyph
    }
}
