/*
 * A named integer range whose bounds raise PropertyChanged. When no explicit name is set, Name
 * reads back a label supplied from outside through AutoName, which
 * eldelorIntegerValuesRangeCollection fills from each item's position and bounds.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using DevExpress.Utils.Serializing;

namespace PrilaDex.Charts.UI
{
    [Serializable]
    public class eldelorIntegerValuesRange : INotifyPropertyChanged
    {
        private string name;
        private string autoName;
        private Int32 valueFrom;
        private Int32 valueTo;

        public eldelorIntegerValuesRange()
        {
        }

        /// <summary>
        /// Sets the bounds through their properties, so any handler already attached would see both
        /// changes.
        /// </summary>
        public eldelorIntegerValuesRange(string name, Int32 valueFrom, Int32 valueTo)
        {
            Name = name;
            ValueFrom = valueFrom;
            ValueTo = valueTo;
        }

        [XtraSerializableProperty]
        public string Name
        {
            // An explicit name wins; null or an empty string falls back to the automatic label.
            get { return string.IsNullOrEmpty(name) ? autoName : name; }
            set { name = value; }
        }

        /// <summary>
        /// Write-only; the stored label is observable only through Name.
        /// </summary>
        public string AutoName
        {
            set { autoName = value; }
        }

        [XtraSerializableProperty]
        public Int32 ValueFrom
        {
            get { return valueFrom; }
            set
            {
                valueFrom = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                // The handler is copied to a local first so a concurrent unsubscribe cannot null
                // it between the check and the call.
                if (handler != null) handler(this, new PropertyChangedEventArgs("ValueFrom"));
            }
        }

        [XtraSerializableProperty]
        public Int32 ValueTo
        {
            get { return valueTo; }
            set
            {
                valueTo = value;
                // Both bounds raise PropertyChanged, so the collection's automatic labels stay current.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs("ValueTo"));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
