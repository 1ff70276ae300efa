// Stand-in for DevExpress.XtraEditors.RadioGroup (commercial DevExpress library): a panel of radio buttons, one per
// item of Properties.Items, laid out one under the other. EditValue is the value of the checked item (null when
// none is); it may be set before the items are added.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class RadioGroup : Panel
    {
        object editValue;

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup { OwnerEdit = this };
            Properties.Items.Changed += (s, e) => CreateButtons();
        }

        public RepositoryItemRadioGroup Properties { get; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value;
                foreach (RadioButton button in Controls) button.Checked = Equals(button.Tag, value);
            }
        }

        /// <summary>The index of the checked item, -1 when none is.</summary>
        public int SelectedIndex
        {
            get
            {
                for (int i = 0; i < Properties.Items.Count; i++)
                    if (Equals(Properties.Items[i].Value, editValue)) return i;
                return -1;
            }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        void CreateButtons()
        {
            Controls.Clear();
            foreach (var item in Properties.Items)
            {
                var button = new RadioButton { Text = item.Description, Tag = item.Value, Checked = Equals(item.Value, editValue) };
                button.CheckedChanged += (s, e) => { if (button.Checked) editValue = button.Tag; };
                Controls.Add(button);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (Controls.Count == 0) return;
            int height = ClientSize.Height / Controls.Count;
            for (int i = 0; i < Controls.Count; i++)
                Controls[i].SetBounds(4, i * height, Math.Max(0, ClientSize.Width - 8), height);
        }
    }
}
