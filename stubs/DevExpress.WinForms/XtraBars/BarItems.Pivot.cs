// Stand-in for DevExpress.XtraBars (commercial DevExpress library), what the pivot window's bars hold: item links
// (the object each bar, menu or sub-menu holds per item, handed to ItemClick), check buttons (Down changed by a click or in
// code raises DownChanged, a click then ItemClick), drop-down buttons (a split button whose list is
// the linked popup menu), sub-menus, check items, edit items (a combo box editor on the bar, EditValue kept in both
// directions), popup menus (opened at a point, as a control's context menu, or as a button's list; BeforePopup first),
// a standalone bar's own dock control, and the ribbon names the designer keeps.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>What holds item links: a bar, a popup menu, a sub-menu.</summary>
    public interface ILinksOwner
    {
        BarItemLinkReadOnlyCollection ItemLinks { get; }
    }

    public partial class BarManager
    {
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary>The popup menu opens as the control's context menu.</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            control.ContextMenuStrip = menu?.CreateContextMenu();
        }
    }

    /// <summary>The items of a bar manager.</summary>
    public class BarManagerItems : BarCollection<BarItem>
    {
        /// <summary>A new button item of the manager.</summary>
        public BarButtonItem CreateButton(string caption)
        {
            var item = new BarButtonItem { Caption = caption };
            Add(item);
            return item;
        }
    }

    public partial class Bar : ILinksOwner
    {
        BarItemLinkReadOnlyCollection itemLinks;

        public Bar()
        {
            LinksPersistInfo = new LinkPersistInfoCollection(this);
        }

        public System.Drawing.Point FloatLocation { get; set; }
        public StandaloneBarDockControl StandaloneBarDockControl { get; set; }

        public BarItemLinkReadOnlyCollection ItemLinks { get { return itemLinks ?? (itemLinks = new BarItemLinkReadOnlyCollection(LinksPersistInfo)); } }

        /// <summary>Puts a link of the item before the given link and returns it.</summary>
        public BarItemLink InsertItem(BarItemLink before, BarItem item)
        {
            var link = item.CreateItemLink(this);
            int index = ItemLinks.IndexOf(before);
            ItemLinks.Insert(index < 0 ? ItemLinks.Count : index, link);
            if (strip != null)
            {
                var at = before?.Views.FirstOrDefault(v => v.Owner == strip);
                int position = at == null ? strip.Items.Count : strip.Items.IndexOf(at);
                foreach (var view in Enumerable.Reverse(link.CreateViews(false))) strip.Items.Insert(position, view);
            }
            return link;
        }
    }

    public partial class BarOptions
    {
        public bool DisableCustomization { get; set; }
    }

    public enum BarLinkUserDefines
    {
        None,
        Caption,
        PaintStyle,
        Width
    }

    public partial class LinkPersistInfo
    {
        BarItemLink link;

        public LinkPersistInfo(BarItem item, bool beginGroup) : this(item)
        {
            BeginGroup = beginGroup;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item)
        {
            PaintStyle = paintStyle;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible,
            bool visibleWhenNoSpace, int width, object userGlyph, BarItemPaintStyle paintStyle) : this(item, beginGroup)
        {
            PaintStyle = paintStyle;
        }

        public bool BeginGroup { get; }
        public BarItemPaintStyle PaintStyle { get; }
        internal ILinksOwner Owner { get; set; }

        /// <summary>The link this entry makes in its bar or menu (made when the entry is added to one, so that the item knows its links).</summary>
        public BarItemLink Link { get { return link ?? MakeLink(); } }

        internal BarItemLink MakeLink()
        {
            link = Item.CreateItemLink(Owner);
            link.BeginGroup = BeginGroup;
            return link;
        }
    }

    /// <summary>The links a bar or menu is given in the designer; each knows its holder.</summary>
    public class LinkPersistInfoCollection : BarCollection<LinkPersistInfo>
    {
        readonly ILinksOwner owner;

        public LinkPersistInfoCollection(ILinksOwner owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, LinkPersistInfo item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
            item.MakeLink();
        }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item, ILinksOwner owner)
        {
            Item = item;
            Owner = owner;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public int ImageIndex { get; set; } = -1;
        internal ILinksOwner Owner { get; }
        internal List<ToolStripItem> Views { get; } = new List<ToolStripItem>();

        /// <summary>The links of the bar or menu that holds this link.</summary>
        public BarItemLinkReadOnlyCollection Links { get { return Owner?.ItemLinks; } }

        /// <summary>The link's view (with a separator before it when it begins a group).</summary>
        internal ToolStripItem[] CreateViews(bool inMenu)
        {
            var view = Item.CreateLink(this, inMenu);
            Views.Add(view);
            return BeginGroup ? new[] { new ToolStripSeparator(), view } : new[] { view };
        }
    }

    public class BarButtonItemLink : BarItemLink
    {
        internal BarButtonItemLink(BarItem item, ILinksOwner owner) : base(item, owner)
        {
        }
    }

    public class BarSubItemLink : BarItemLink
    {
        internal BarSubItemLink(BarItem item, ILinksOwner owner) : base(item, owner)
        {
        }
    }

    public class BarItemLinkReadOnlyCollection : ReadOnlyCollection<BarItemLink>
    {
        internal BarItemLinkReadOnlyCollection(IEnumerable<LinkPersistInfo> infos) : base(new List<BarItemLink>())
        {
            foreach (var info in infos) Items.Add(info.Link);
        }

        internal void Insert(int index, BarItemLink link)
        {
            Items.Insert(index, link);
        }

        /// <summary>The menu entries of the links.</summary>
        internal ToolStripItem[] CreateViews()
        {
            return this.SelectMany(l => l.CreateViews(true)).ToArray();
        }
    }

    public partial class BarItem
    {
        Image largeGlyph;

        public Image GlyphDisabled { get; set; }
        public Image LargeGlyph { get { return largeGlyph; } set { largeGlyph = value; } }

        /// <summary>The links of the item, wherever it is shown.</summary>
        public List<BarItemLink> Links { get; } = new List<BarItemLink>();

        internal BarItemLink CreateItemLink(ILinksOwner owner)
        {
            var link = this is BarSubItem ? new BarSubItemLink(this, owner) : this is BarButtonItem ? new BarButtonItemLink(this, owner) : new BarItemLink(this, owner);
            Links.Add(link);
            return link;
        }

        internal virtual void UpdateView(ToolStripItem view)
        {
        }

        /// <summary>Refills a menu entry or drop-down button with the links of a menu, as it opens.</summary>
        internal static void FillOnOpening(ToolStripDropDownItem view, Func<BarItemLinkReadOnlyCollection> links, Action<CancelEventArgs> opening)
        {
            view.DropDownItems.Add(new ToolStripSeparator()); // an entry with items shows its arrow
            view.DropDownOpening += (s, e) =>
            {
                opening?.Invoke(new CancelEventArgs());
                view.DropDownItems.Clear();
                view.DropDownItems.AddRange(links().CreateViews());
            };
        }
    }

    public partial class BarBaseButtonItem : BarItem
    {
        static bool raising;
        bool down;

        /// <summary>A change raises DownChanged with the item's (first) link.</summary>
        public bool Down
        {
            get { return down; }
            set { SetDown(value, Links.FirstOrDefault()); }
        }

        public event ItemClickEventHandler DownChanged;

        /// <summary>A user's click on a check button: Down toggles, DownChanged, then ItemClick.</summary>
        internal void Toggle(BarItemLink link)
        {
            SetDown(!down, link);
            PerformClick(link);
        }

        /// <summary>Down set by a DownChanged handler (a menu keeping one of its items down) raises no DownChanged again.</summary>
        void SetDown(bool value, BarItemLink link)
        {
            if (down == value) return;
            down = value;
            UpdateLinks();
            if (raising) return;
            raising = true;
            try { DownChanged?.Invoke(this, new ItemClickEventArgs(this, link)); }
            finally { raising = false; }
        }

        internal override void UpdateView(ToolStripItem view)
        {
            if (view is ToolStripButton button) button.Checked = down;
            if (view is ToolStripMenuItem item) item.Checked = down;
        }
    }

    public enum BarButtonStyle
    {
        Default,
        DropDown,
        Check,
        CheckDropDown
    }

    public partial class BarButtonItem
    {
        public BarButtonStyle ButtonStyle { get; set; }
        public PopupMenu DropDownControl { get; set; }

        internal override ToolStripItem NewView(BarItemLink barLink, bool inMenu)
        {
            if (ButtonStyle == BarButtonStyle.DropDown && DropDownControl != null)
            {
                var view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripSplitButton();
                if (view is ToolStripSplitButton split) split.ButtonClick += (s, e) => PerformClick(barLink);
                FillOnOpening(view, () => DropDownControl.ItemLinks, DropDownControl.RaiseBeforePopup);
                return view;
            }
            if (ButtonStyle != BarButtonStyle.Check) return base.NewView(barLink, inMenu);
            var check = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            check.Click += (s, e) => Toggle(barLink);
            return check;
        }
    }

    public partial class BarLargeButtonItem : BarButtonItem
    {
        public bool ShowCaptionOnBar { get; set; } = true;
    }

    public partial class BarCheckItem : BarBaseButtonItem
    {
        public bool Checked
        {
            get { return Down; }
            set { Down = value; }
        }

        internal override ToolStripItem NewView(BarItemLink barLink, bool inMenu)
        {
            var view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            view.Click += (s, e) => Toggle(barLink);
            return view;
        }
    }

    public partial class BarSubItem : BarItem, ILinksOwner
    {
        BarItemLinkReadOnlyCollection itemLinks;

        public BarSubItem()
        {
            LinksPersistInfo = new LinkPersistInfoCollection(this);
        }

        public LinkPersistInfoCollection LinksPersistInfo { get; }
        public BarItemLinkReadOnlyCollection ItemLinks { get { return itemLinks ?? (itemLinks = new BarItemLinkReadOnlyCollection(LinksPersistInfo)); } }

        public event EventHandler Popup;

        internal override ToolStripItem NewView(BarItemLink barLink, bool inMenu)
        {
            var view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton { ShowDropDownArrow = false };
            FillOnOpening(view, () => ItemLinks, e => Popup?.Invoke(this, EventArgs.Empty));
            return view;
        }
    }

    public partial class BarEditItem : BarItem
    {
        object editValue;
        readonly List<ComboBoxEdit> editors = new List<ComboBoxEdit>();

        public RepositoryItem Edit { get; set; }
        public int Width { get; set; } = 100;

        /// <summary>The value shown in the item's editor; a change (in code or by the user) raises EditValueChanged.</summary>
        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                foreach (var editor in editors)
                {
                    editor.Silent = true;
                    editor.EditValue = value;
                    editor.Silent = false;
                }
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        /// <summary>On a bar: the caption and a combo box of the item's repository settings.</summary>
        internal override ToolStripItem NewView(BarItemLink barLink, bool inMenu)
        {
            var settings = Edit as RepositoryItemComboBox;
            if (settings == null) return base.NewView(barLink, inMenu);
            var editor = settings.CreateEditor();
            editor.Width = Width;
            editor.EditValue = editValue;
            editors.Add(editor);
            editor.SelectedValueChanged += (s, e) => { if (!editor.Silent) EditValue = editor.EditValue; };
            editor.Validated += (s, e) => EditValue = editor.EditValue;
            editor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) EditValue = editor.EditValue; };
            var label = new Label { Text = Caption, AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft };
            var panel = new Panel { Height = editor.Height + 2, Width = Width + TextRenderer.MeasureText(Caption ?? "", label.Font).Width + 8 };
            editor.Dock = DockStyle.Right;
            panel.Controls.Add(editor);
            panel.Controls.Add(label);
            return new ToolStripControlHost(panel) { AutoSize = false, Size = panel.Size };
        }
    }

    public partial class PopupMenu : Component, ISupportInitialize, ILinksOwner
    {
        BarItemLinkReadOnlyCollection itemLinks;

        public PopupMenu()
        {
            LinksPersistInfo = new LinkPersistInfoCollection(this);
        }

        public PopupMenu(IContainer container) : this()
        {
            container?.Add(this);
        }

        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public LinkPersistInfoCollection LinksPersistInfo { get; }
        public BarItemLinkReadOnlyCollection ItemLinks { get { return itemLinks ?? (itemLinks = new BarItemLinkReadOnlyCollection(LinksPersistInfo)); } }

        public event CancelEventHandler BeforePopup;

        internal void RaiseBeforePopup(CancelEventArgs e)
        {
            BeforePopup?.Invoke(this, e);
        }

        /// <summary>Opens the menu at a point of the screen.</summary>
        public void ShowPopup(Point point)
        {
            var strip = CreateContextMenu();
            strip.Closed += (s, e) => Application.Idle += DisposeLater(strip);
            strip.Show(point);
        }

        static EventHandler DisposeLater(ContextMenuStrip strip)
        {
            EventHandler handler = null;
            handler = (s, e) => { Application.Idle -= handler; strip.Dispose(); };
            return handler;
        }

        /// <summary>A context menu that shows the links, asking BeforePopup each time it opens.</summary>
        internal ContextMenuStrip CreateContextMenu()
        {
            var strip = new ContextMenuStrip();
            strip.Items.Add(new ToolStripSeparator());
            strip.Opening += (s, e) =>
            {
                RaiseBeforePopup(e);
                strip.Items.Clear();
                strip.Items.AddRange(ItemLinks.CreateViews());
            };
            return strip;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A dock control of its own, placed where the designer puts it, for a standalone bar.</summary>
    public partial class StandaloneBarDockControl : BarDockControl
    {
        public bool AutoSizeInLayoutControl { get; set; }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage
    {
        public string Name { get; set; }
    }

    public class RibbonPageGroup
    {
        public string Name { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit
    {
        /// <summary>Set while a bar puts its value into the editor: the settings' SelectedValueChanged stays quiet.</summary>
        internal bool Silent { get; set; }
    }
}
