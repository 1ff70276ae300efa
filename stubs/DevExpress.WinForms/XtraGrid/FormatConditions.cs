// Stand-in for DevExpress.XtraGrid format conditions (commercial DevExpress library): a condition on a cell's value and
// the appearance that it gives the cells it holds for, and the collection base that controls keep them in.
using System;
using System.Collections;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraGrid
{
    public enum FormatConditionEnum
    {
        None,
        Equal,
        NotEqual,
        Between,
        NotBetween,
        Less,
        Greater,
        GreaterOrEqual,
        LessOrEqual,
        Expression
    }

    public class StyleFormatConditionBase
    {
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();

        [XtraSerializableProperty]
        public FormatConditionEnum Condition { get; set; }

        [XtraSerializableProperty]
        public object Value1 { get; set; }

        [XtraSerializableProperty]
        public object Value2 { get; set; }

        [XtraSerializableProperty]
        public string Expression { get; set; } = "";

        public object Tag { get; set; }

        /// <summary>Whether a value meets the condition (numbers compared as numbers; Equal to null holds for an empty value).</summary>
        public bool Holds(object value)
        {
            if (Condition == FormatConditionEnum.Equal && Value1 == null) return value == null || value is DBNull;
            if (value == null || value is DBNull || Value1 == null) return false;
            int order;
            try { order = Convert.ToDecimal(value).CompareTo(Convert.ToDecimal(Value1)); }
            catch (Exception) { order = string.Compare(value.ToString(), Value1.ToString(), StringComparison.CurrentCulture); }
            switch (Condition)
            {
                case FormatConditionEnum.Equal: return order == 0;
                case FormatConditionEnum.NotEqual: return order != 0;
                case FormatConditionEnum.Less: return order < 0;
                case FormatConditionEnum.LessOrEqual: return order <= 0;
                case FormatConditionEnum.Greater: return order > 0;
                case FormatConditionEnum.GreaterOrEqual: return order >= 0;
                // In this stub, Between, NotBetween and Expression never hold, because Value2 and
                // Expression are not read. DevExpress evaluates them, for example a range from
                // Value1 to Value2.
                default: return false;
            }
        }
    }

    /// <summary>The conditions of a control; derived collections decide what they accept (a layout reads them through IList).</summary>
    public abstract class FormatConditionCollectionBase : IList
    {
        readonly ArrayList list = new ArrayList();

        protected IList InnerList { get { return list; } }
        public int Count { get { return list.Count; } }
        public virtual bool IsLoading { get { return false; } }

        public StyleFormatConditionBase this[int index] { get { return (StyleFormatConditionBase)list[index]; } }

        /// <summary>The condition with the given tag, or null.</summary>
        public StyleFormatConditionBase this[object tag]
        {
            get
            {
                foreach (StyleFormatConditionBase condition in list) if (Equals(condition.Tag, tag)) return condition;
                return null;
            }
        }

        public virtual void Add(StyleFormatConditionBase condition)
        {
            list.Add(condition);
        }

        protected virtual void AddRange(StyleFormatConditionBase[] conditions)
        {
            foreach (var condition in conditions) Add(condition);
        }

        public virtual void Remove(StyleFormatConditionBase condition)
        {
            list.Remove(condition);
        }

        public virtual bool Contains(StyleFormatConditionBase condition)
        {
            return list.Contains(condition);
        }

        public virtual int CompareValues(object val1, object val2)
        {
            return Comparer.Default.Compare(val1, val2);
        }

        public void Clear()
        {
            list.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        int IList.Add(object value)
        {
            Add((StyleFormatConditionBase)value);
            return list.IndexOf(value);
        }

        bool IList.Contains(object value) { return Contains(value as StyleFormatConditionBase); }
        int IList.IndexOf(object value) { return list.IndexOf(value); }
        void IList.Insert(int index, object value) { list.Insert(index, value); }
        void IList.Remove(object value) { Remove(value as StyleFormatConditionBase); }
        void IList.RemoveAt(int index) { list.RemoveAt(index); }
        object IList.this[int index] { get { return list[index]; } set { list[index] = value; } }
        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        void ICollection.CopyTo(Array array, int index) { list.CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return list; } }
    }
}
