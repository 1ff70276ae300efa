// Stand-in for DevExpress.XtraEditors (commercial DevExpress library), the editors of the pivot window and its print
// settings: a combo box (its items, image items, the edited value, the settings' SelectedValueChanged raised with the
// editor as sender), a picture editor, a captioned group, the message box, the error provider, a label's appearance
// and vertical sizing, the check editor's settings, and the style controller that a layout control lends its editors.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>What gives editors a shared look (a layout control); the stand-in keeps the link only.</summary>
    public interface IStyleController
    {
    }

    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    public partial class LabelControl
    {
        LabelAutoSizeMode autoSizeMode;

        public IStyleController StyleController { get; set; }

        /// <summary>Vertical: the width stays and the height follows the wrapped text.</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.Vertical && value != LabelAutoSizeMode.None; FitHeight(); }
        }

        protected override void OnCreateControl()
        {
            if (Appearance.Font != Control.DefaultFont) Font = Appearance.Font;
            if (Appearance.TextOptions.HAlignment == HorzAlignment.Center) TextAlign = ContentAlignment.TopCenter;
            base.OnCreateControl();
            FitHeight();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0) return;
            int height = TextRenderer.MeasureText(Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height + Padding.Vertical;
            if (Height != height) Height = height;
        }
    }

    public partial class SimpleButton
    {
        public IStyleController StyleController { get; set; }
    }

    public partial class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() : this(new RepositoryItemComboBox())
        {
        }

        /// <summary>An editor of the given settings (a bar's editor shares its repository item).</summary>
        internal ComboBoxEdit(RepositoryItemComboBox properties)
        {
            Properties = properties;
            properties.OwnerEdit = this;
            properties.Items.Changed += (s, e) => FillItems();
            FillItems();
        }

        public RepositoryItemComboBox Properties { get; }

        /// <summary>The value of the chosen item (an image item's Value), else the text typed; null when empty.</summary>
        public object EditValue
        {
            get
            {
                if (SelectedItem is ImageComboBoxItem image) return image.Value;
                return SelectedItem ?? (Text == "" ? null : Text);
            }
            set
            {
                // Only a value equal to an item, or to an image item's Value, is selected here.
                // Any other value becomes the typed text, or is dropped when the text editor is
                // disabled, so that EditValue then reads null. DevExpress instead keeps an edit
                // value that need not match any item.
                int index = Items.Cast<object>().ToList().FindIndex(i => Equals(i is ImageComboBoxItem image ? image.Value : i, value));
                SelectedIndex = index;
                if (index < 0 && DropDownStyle != ComboBoxStyle.DropDownList) Text = value?.ToString() ?? "";
            }
        }

        internal void FillItems()
        {
            object value = EditValue;
            BeginUpdate();
            Items.Clear();
            Items.AddRange(Properties.Items.Cast<object>().ToArray());
            EndUpdate();
            Sorted = Properties.Sorted;
            DropDownStyle = Properties.TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            if (value != null) EditValue = value;
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            base.OnSelectedValueChanged(e);
            if (!Silent) Properties.RaiseSelectedValueChanged(this);
        }
    }

    public partial class PictureEdit : PictureBox
    {
        public PictureEdit()
        {
            Properties = new RepositoryItemPictureEdit { OwnerEdit = this };
        }

        public RepositoryItemPictureEdit Properties { get; }
        public IStyleController StyleController { get; set; }
        public bool ShowToolTips { get; set; } = true;

        public object EditValue
        {
            get { return Image; }
            set { Image = value as Image; }
        }
    }

    public partial class GroupControl : GroupBox, ISupportInitialize
    {
        /// <summary>
        /// These three are only kept here, and nothing applies them to the group box. DevExpress
        /// draws the group and its caption with them.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // This shows the standard Windows Forms message box. DevExpress shows its own dialog
            // drawn in the application's skin.
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : Component, ISupportInitialize
    {
        public DXErrorProvider()
        {
        }

        public DXErrorProvider(IContainer container) : this()
        {
            container?.Add(this);
        }

        public ContainerControl ContainerControl { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType
    {
        None,
        Numeric
    }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Combo,
        Ellipsis
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }

    public enum CheckStyles
    {
        Standard,
        Radio
    }

    public enum PictureSizeMode
    {
        Clip,
        Stretch,
        Zoom
    }

    public partial class EditorButton
    {
        public EditorButton()
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>A combo box's items; Changed tells the editors showing them.</summary>
    public class ComboBoxItemCollection : Collection<object>
    {
        internal event EventHandler Changed;

        public void AddRange(object[] items)
        {
            foreach (var item in items) Items.Add(item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public void AddRange(ImageComboBoxItem[] items)
        {
            base.AddRange(items);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        public bool AutoWidth { get; set; }
        public CheckStyles CheckStyle { get; set; }
    }

    public partial class RepositoryItemPictureEdit : RepositoryItem
    {
        PictureSizeMode sizeMode;

        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public bool ShowMenu { get; set; } = true;

        public PictureSizeMode SizeMode
        {
            get { return sizeMode; }
            set
            {
                sizeMode = value;
                if (OwnerEdit is PictureBox box)
                    box.SizeMode = value == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : value == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
            }
        }
    }

    public partial class RepositoryItemComboBox : RepositoryItem
    {
        ComboBoxItemCollection items;
        TextEditStyles textEditStyle;
        bool sorted;

        public RepositoryItemComboBox()
        {
            items = new ComboBoxItemCollection();
        }

        internal RepositoryItemComboBox(ComboBoxItemCollection items)
        {
            this.items = items;
        }

        public ComboBoxItemCollection Items { get { return items; } }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        /// <summary>
        /// NullText, DisplayFormat, EditFormat and Mask are only stored here, and no editor reads
        /// them. DevExpress uses them to show an empty value, to format the value, and to restrict
        /// what is typed.
        /// </summary>
        public string NullText { get; set; } = "";
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public Mask.MaskProperties Mask { get; } = new Mask.MaskProperties();

        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set { textEditStyle = value; (OwnerEdit as ComboBoxEdit)?.FillItems(); }
        }

        public bool Sorted
        {
            get { return sorted; }
            set { sorted = value; (OwnerEdit as ComboBoxEdit)?.FillItems(); }
        }

        /// <summary>Raised by an editor of these settings when the user picks another item; the sender is the editor.</summary>
        public event EventHandler SelectedValueChanged;

        internal void RaiseSelectedValueChanged(ComboBoxEdit editor)
        {
            SelectedValueChanged?.Invoke(editor, EventArgs.Empty);
        }

        /// <summary>A new editor of these settings, as a bar shows it.</summary>
        internal virtual ComboBoxEdit CreateEditor()
        {
            return new ComboBoxEdit(this);
        }
    }

    public partial class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox() : base(new ImageComboBoxItemCollection())
        {
            TextEditStyle = TextEditStyles.DisableTextEditor;
        }

        public new ImageComboBoxItemCollection Items { get { return (ImageComboBoxItemCollection)base.Items; } }
        public object LargeImages { get; set; }
        public object SmallImages { get; set; }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        UltraFlat,
        Style3D,
        Office2003,
        Skin
    }

    public partial class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
    }
}
