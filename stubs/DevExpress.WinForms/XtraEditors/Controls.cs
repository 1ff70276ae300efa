// Stand-in for DevExpress.XtraEditors.Controls (commercial DevExpress library): the editors' item and style types.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        NoBorder,
        Simple,
        Office2003,
        Default
    }

    public partial class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; set; }
        public string Description { get; set; }
    }

    public partial class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        internal event EventHandler Changed;

        public void AddRange(RadioGroupItem[] items)
        {
            foreach (var item in items) Add(item);
        }

        /// <summary>
        /// Only inserts raise Changed; removing items leaves the radio buttons, unlike DevExpress,
        /// which shows any change.
        /// </summary>
        protected override void InsertItem(int index, RadioGroupItem item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
