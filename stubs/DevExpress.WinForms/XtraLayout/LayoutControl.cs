// Stand-in for DevExpress.XtraLayout (commercial DevExpress library): a layout control places its items' controls
// where the designer put them, cut into rows and columns along the lines that no item crosses. When the control is
// resized, a row or column whose item has a maximum size (or is a splitter) keeps its size and the others share the
// rest in proportion; a hidden item (Visibility Never) gives its room to the others. A splitter item is a bar that can
// be dragged (or moved through Y) between its neighbours; double-clicking it raises DoubleClick.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public partial class LayoutControl : Panel, ISupportInitialize, IStyleController
    {
        LayoutControlGroup root;
        LayoutNode tree;
        bool initializing;

        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        public LayoutControlGroup Root
        {
            get { return root; }
            set { root = value; tree = null; if (value != null) value.Owner = this; }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (initializing || root == null || root.Items.Count == 0) return;
            if (tree == null) tree = LayoutNode.Build(root.Items.ToList());
            root.Size = ClientSize;
            var padding = root.Padding;
            tree.Arrange(new Rectangle(padding.Left, padding.Top, ClientSize.Width - padding.Left - padding.Right, ClientSize.Height - padding.Top - padding.Bottom));
        }

        /// <summary>Moves a splitter to a position (x of a vertical splitter, y of a horizontal one) and lays out again.</summary>
        internal void MoveSplitter(SplitterItem splitter, int position)
        {
            if (tree == null) return;
            tree.MoveSplitter(splitter, position);
            PerformLayout();
        }
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public enum SizeConstraintsType
    {
        Default,
        SupportHorzAlignment,
        Custom
    }

    public enum SplitterItemFixedStyles
    {
        None,
        LeftTop,
        RightBottom
    }

    public enum SplitterItemResizeMode
    {
        OnlyAdjacentControls,
        AllSiblings
    }

    public abstract partial class BaseLayoutItem : Component, ISupportInitialize
    {
        LayoutVisibility visibility = LayoutVisibility.Always;

        public string Name { get; set; }
        public string Text { get; set; }
        public string CustomizationFormText { get; set; }
        public bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        public int TextToControlDistance { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public bool AllowHotTrack { get; set; }
        public Utils.Padding Padding { get; set; } = new Utils.Padding(2, 2, 2, 2);
        public LayoutControlGroup Parent { get; internal set; }
        public int Height { get { return Size.Height; } }
        public int Width { get { return Size.Width; } }

        public LayoutVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; Owner?.PerformLayout(); }
        }

        /// <summary>Whether the item is shown at run time.</summary>
        public bool Visible
        {
            get { return visibility == LayoutVisibility.Always || visibility == LayoutVisibility.OnlyInRuntime; }
        }

        internal LayoutControl Owner { get { return Parent?.Owner; } }
        internal Rectangle Bounds { get { return new Rectangle(Location, Size); } }

        /// <summary>Places the item (and its control) in the given bounds; an item not shown hides its control.</summary>
        internal virtual void Place(Rectangle bounds, bool shown)
        {
            if (shown)
            {
                Location = bounds.Location;
                Size = bounds.Size;
            }
        }

        /// <summary>Whether the item keeps its size along an axis when the layout is resized.</summary>
        internal virtual bool Fixed(bool vertical)
        {
            // In this stub, any positive MaxSize keeps the item's size whatever
            // SizeConstraintsType is, and MinSize is never read. In DevExpress, MinSize and
            // MaxSize take effect only when SizeConstraintsType is Custom.
            return (vertical ? MaxSize.Height : MaxSize.Width) > 0;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public partial class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }

        internal override void Place(Rectangle bounds, bool shown)
        {
            base.Place(bounds, shown);
            if (Control == null) return;
            Control.Visible = shown;
            // The control fills the whole of the bounds inside Padding, and Text, TextVisible and
            // TextSize are not read here. A DevExpress layout item shows its text label beside the
            // control by default.
            if (shown)
                Control.Bounds = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top,
                    Math.Max(0, bounds.Width - Padding.Left - Padding.Right), Math.Max(0, bounds.Height - Padding.Top - Padding.Bottom));
        }
    }

    public partial class EmptySpaceItem : BaseLayoutItem
    {
    }

    public partial class SplitterItem : BaseLayoutItem
    {
        Panel bar;
        int dragFrom = -1;

        public SplitterItem()
        {
            Padding = new Utils.Padding(0, 0, 0, 0);
        }

        /// <summary>
        /// FixedStyle and ResizeMode are stored but never read by the layout here, so a resize
        /// always shares the room in proportion. In DevExpress, FixedStyle keeps the size of the
        /// neighbour it names.
        /// </summary>
        public SplitterItemFixedStyles FixedStyle { get; set; }
        public SplitterItemResizeMode ResizeMode { get; set; }

        public event EventHandler DoubleClick;

        bool Horizontal { get { return Size.Width > Size.Height; } }

        /// <summary>The top of the splitter; setting it moves the splitter and resizes its neighbours.</summary>
        public int Y
        {
            get { return Location.Y; }
            set { Owner?.MoveSplitter(this, value); }
        }

        internal override bool Fixed(bool vertical)
        {
            return vertical == Horizontal;
        }

        internal override void Place(Rectangle bounds, bool shown)
        {
            base.Place(bounds, shown);
            if (bar == null && Owner != null)
            {
                bar = new Panel { Cursor = Horizontal ? Cursors.HSplit : Cursors.VSplit, BackColor = SystemColors.ControlDark };
                bar.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
                bar.MouseDown += (s, e) => dragFrom = Horizontal ? e.Y : e.X;
                bar.MouseUp += (s, e) => dragFrom = -1;
                bar.MouseMove += (s, e) =>
                {
                    if (dragFrom < 0 || e.Button != MouseButtons.Left) return;
                    Owner.MoveSplitter(this, (Horizontal ? Location.Y + e.Y : Location.X + e.X) - dragFrom);
                };
                Owner.Controls.Add(bar);
            }
            if (bar == null) return;
            bar.Visible = shown;
            if (shown) bar.Bounds = bounds;
        }
    }

    public partial class LayoutControlGroup : BaseLayoutItem
    {
        LayoutControl owner;

        internal new LayoutControl Owner
        {
            get { return owner ?? Parent?.Owner; }
            set { owner = value; }
        }

        public LayoutControlGroup()
        {
            Padding = new Utils.Padding(10, 10, 10, 10);
            Items = new LayoutGroupItemCollection(this);
        }

        public LayoutGroupItemCollection Items { get; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; } = DefaultBoolean.Default;
        /// <summary>
        /// This stub draws no group border and no caption, whatever GroupBordersVisible is. In
        /// DevExpress, a group shows both by default.
        /// </summary>
        public bool GroupBordersVisible { get; set; } = true;
    }

    public class LayoutGroupItemCollection : Collection<BaseLayoutItem>
    {
        readonly LayoutControlGroup group;

        internal LayoutGroupItemCollection(LayoutControlGroup group)
        {
            this.group = group;
        }

        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (var item in items) Add(item);
        }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            item.Parent = group;
            base.InsertItem(index, item);
        }
    }

    /// <summary>A part of a layout: one item, or parts side by side (or one under another) along lines no item crosses.</summary>
    sealed class LayoutNode
    {
        BaseLayoutItem item;
        List<LayoutNode> parts;
        bool stacked; // parts one under another
        double weightX, weightY; // size in the layout, shared in proportion on resize
        Rectangle bounds;

        public static LayoutNode Build(List<BaseLayoutItem> items)
        {
            var node = new LayoutNode();
            var box = items.Select(i => i.Bounds).Aggregate(Rectangle.Union);
            node.weightX = box.Width;
            node.weightY = box.Height;
            if (items.Count == 1)
            {
                node.item = items[0];
                return node;
            }
            node.parts = Cut(items, true) ?? Cut(items, false);
            node.stacked = node.parts != null && Cut(items, true) != null;
            if (node.parts == null) node.parts = items.Select(i => Build(new List<BaseLayoutItem> { i })).ToList(); // overlapping: each on its own
            return node;
        }

        static List<LayoutNode> Cut(List<BaseLayoutItem> items, bool horizontally)
        {
            Func<Rectangle, int> start = r => horizontally ? r.Top : r.Left, end = r => horizontally ? r.Bottom : r.Right;
            var lines = items.Select(i => end(i.Bounds)).Distinct().OrderBy(v => v)
                .Where(v => v < items.Max(i => end(i.Bounds)) && items.All(i => start(i.Bounds) >= v || end(i.Bounds) <= v)).ToList();
            if (lines.Count == 0) return null;
            var bands = new List<LayoutNode>();
            int from = int.MinValue;
            foreach (var line in lines.Concat(new[] { int.MaxValue }))
            {
                var band = items.Where(i => start(i.Bounds) >= from && end(i.Bounds) <= line).ToList();
                if (band.Count > 0) bands.Add(Build(band));
                from = line;
            }
            return bands;
        }

        bool Shown { get { return item != null ? item.Visible : parts.Any(p => p.Shown); } }

        bool Fixed(bool vertical)
        {
            if (item != null) return item.Fixed(vertical);
            var shown = parts.Where(p => p.Shown).ToList();
            return stacked == vertical ? shown.All(p => p.Fixed(vertical)) : shown.Any(p => p.Fixed(vertical));
        }

        public void Arrange(Rectangle area)
        {
            bounds = area;
            if (item != null)
            {
                item.Place(area, item.Visible);
                return;
            }
            var shown = parts.Where(p => p.Shown).ToList();
            foreach (var hidden in parts.Except(shown)) hidden.Hide();
            int total = stacked ? area.Height : area.Width;
            double fixedSize = shown.Where(p => p.Fixed(stacked)).Sum(p => p.Weight(stacked));
            double flexible = shown.Where(p => !p.Fixed(stacked)).Sum(p => p.Weight(stacked));
            int position = stacked ? area.Top : area.Left;
            foreach (var part in shown)
            {
                double size = part.Fixed(stacked) || flexible <= 0 ? part.Weight(stacked) : part.Weight(stacked) * (total - fixedSize) / flexible;
                int length = part == shown.Last() && flexible > 0 ? (stacked ? area.Bottom : area.Right) - position : (int)Math.Round(Math.Max(0, size));
                part.Arrange(stacked ? new Rectangle(area.Left, position, area.Width, length) : new Rectangle(position, area.Top, length, area.Height));
                position += length;
            }
        }

        double Weight(bool vertical)
        {
            return vertical ? weightY : weightX;
        }

        void Hide()
        {
            if (item != null) item.Place(Rectangle.Empty, false);
            else foreach (var part in parts) part.Hide();
        }

        /// <summary>Gives the parts before and after the splitter the room on either side of its new place.</summary>
        public bool MoveSplitter(SplitterItem splitter, int position)
        {
            if (item != null) return false;
            int index = parts.FindIndex(p => p.item == splitter);
            if (index <= 0 || index >= parts.Count - 1) return parts.Any(p => p.MoveSplitter(splitter, position));
            LayoutNode before = parts[index - 1], after = parts[index + 1];
            int low = stacked ? before.bounds.Top : before.bounds.Left, high = stacked ? after.bounds.Bottom : after.bounds.Right;
            int thickness = stacked ? splitter.Size.Height : splitter.Size.Width;
            position = Math.Max(low, Math.Min(position, high - thickness));
            if (stacked)
            {
                before.weightY = position - low;
                after.weightY = high - position - thickness;
            }
            else
            {
                before.weightX = position - low;
                after.weightX = high - position - thickness;
            }
            return true;
        }
    }
}

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility
    {
        Always,
        Never,
        OnlyInCustomization,
        OnlyInRuntime
    }

    /// <summary>Room around an item: left, right, top, bottom.</summary>
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}
