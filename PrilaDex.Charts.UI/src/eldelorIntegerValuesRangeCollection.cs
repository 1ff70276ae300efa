/*
 * A List of ranges that keeps each item's automatic label in step with its position and bounds.
 * The hiding Add, Insert and Remove methods subscribe or unsubscribe the item's PropertyChanged,
 * then relabel every item; a bound change on a subscribed item relabels again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrilaDex.Charts.UI
{
    [Serializable]
    public class eldelorIntegerValuesRangeCollection : List<eldelorIntegerValuesRange>
    {
        public eldelorIntegerValuesRangeCollection()
        {
            return;
        }

        public eldelorIntegerValuesRangeCollection(int capacity)
            : base(capacity)
        {
            return;
        }

        public eldelorIntegerValuesRangeCollection(IEnumerable<eldelorIntegerValuesRange> collection)
            : base(collection)
        {
            return;
        }

        /// <summary>
        /// Subscribe after adding, then relabel, since the labels depend on the new item's place.
        /// </summary>
        public new void Add(eldelorIntegerValuesRange item)
        {
            base.Add(item);
            item.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);
            updateItemsAutoName();
        }

        public new void Insert(int index, eldelorIntegerValuesRange item)
        {
            base.Insert(index, item);
            item.PropertyChanged += new PropertyChangedEventHandler(OnItemPropertyChanged);
            updateItemsAutoName();
        }

        public new bool Remove(eldelorIntegerValuesRange item)
        {
            bool removed = base.Remove(item);
            if (removed)
            {
                // Unsubscribes only when the item was actually found and removed.
                item.PropertyChanged -= new PropertyChangedEventHandler(OnItemPropertyChanged);
                updateItemsAutoName();
            }
            return removed;
        }

        public new void RemoveAt(int index)
        {
            // The indexer throws for an index out of range before anything is removed.
            eldelorIntegerValuesRange itemToRemove = this[index];
            if (itemToRemove != null)
            {
                base.RemoveAt(index);
                itemToRemove.PropertyChanged -= new PropertyChangedEventHandler(OnItemPropertyChanged);
                updateItemsAutoName();
            }
        }

        public new void RemoveRange(int index, int count)
        {
            // GetRange validates index and count first, so a bad range throws before any handler
            // is detached.
            List<eldelorIntegerValuesRange> itemsToRemove = GetRange(index, count);
            if (itemsToRemove != null)
                foreach (eldelorIntegerValuesRange item in itemsToRemove)
                {
                    item.PropertyChanged -= new PropertyChangedEventHandler(OnItemPropertyChanged);
                }
            base.RemoveRange(index, count);
            updateItemsAutoName();
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            updateItemsAutoName();
        }

        /// <summary>
        /// Rewrites all labels, so inserting or removing one item can change its neighbours'
        /// labels.
        /// </summary>
        private void updateItemsAutoName()
        {
            for (int i = 0; i < Count; i++)
            {
                eldelorIntegerValuesRange item = this[i];
                // Example with ranges 0–10, 10–20 and 20–30: "Do 10", "Od 10 do 20", "Od 20". A
                // single item gets only "Do" and its upper bound, since index 0 is tested first;
                // with two items the first is "Do …" and the second "Od …".
                if (i == 0) //min
                    item.AutoName = "Do " + item.ValueTo.ToString();
                else if (i == Count - 1) //max
                    item.AutoName = "Od " + item.ValueFrom.ToString();
                else
                    item.AutoName = "Od " + item.ValueFrom.ToString() + " do " + item.ValueTo.ToString();
            }
        }
    }
}
