/*
 * Holds the editing order for one navigation host. Elements are grouped under integer indexes;
 * several can share an index and keep their insertion order. GetNextElement finds the element
 * after a given one, first within its own index and then at the next higher index that has
 * elements.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.ControlsNavigation
{
    public class EditingIndexesCollection
    {
        private Dictionary<int, List<FrameworkElement>> editingOrder = new Dictionary<int, List<FrameworkElement>>();

        /// <summary>
        /// Highest index added so far, or -1 when empty, so NextFreeIndex is 0 for an empty
        /// collection.
        /// </summary>
        internal int MaxElement { get; private set; } = -1;

        /// <summary>
        /// Counts distinct indexes, not elements.
        /// </summary>
        internal int Count => editingOrder.Count;

        internal int NextFreeIndex => MaxElement + 1;

        internal void AddEditingElement(FrameworkElement element, int index)
        {
            if (!editingOrder.ContainsKey(index))
                editingOrder.Add(index, new List<FrameworkElement>());

            var editingList = editingOrder[index];
            // Adding the same element twice under one index has no effect, but the element can
            // still be listed under different indexes.
            if (!editingList.Contains(element))
            {
                editingList.Add(element);

                if (MaxElement < index)
                    MaxElement = index;
            }
        }

        /// <summary>
        /// Returns every element, grouped by index in dictionary order, and leaves the collection
        /// empty with MaxElement reset to -1.
        /// </summary>
        internal List<FrameworkElement> RemoveAll()
        {
            List<FrameworkElement> edittedItems = new List<FrameworkElement>();
            foreach (var item in editingOrder)
            {
                edittedItems.AddRange(item.Value);
                item.Value.Clear();
            }
            editingOrder.Clear();
            MaxElement = -1;
            return edittedItems;
        }

        internal FrameworkElement GetNextElement(FrameworkElement frameworkElement)
        {
            FrameworkElement nextElement = null;

            int customFocusIndex = (int)frameworkElement.GetValue(Behaviors.EditingNavigator.FocusIndexProperty);

            // An auto-indexed element with no explicit index is located by searching every list,
            // and the first index that contains it is used.
            if (customFocusIndex == -1 && (bool)frameworkElement.GetValue(Behaviors.EditingNavigator.AutoFocusIndexProperty))
                foreach (var item in editingOrder)
                    if (item.Value.Contains(frameworkElement))
                    {
                        customFocusIndex = item.Key;
                        break;
                    }

            if (editingOrder.ContainsKey(customFocusIndex))
            {
                List<FrameworkElement> editingList = editingOrder[customFocusIndex];
                int element_index = editingList.IndexOf(frameworkElement);
                // An element missing from the list has IndexOf -1, so the list's first element is
                // returned. Example: {0:[A,B], 2:[C]} gives A→B, then B→C (index 1 is skipped),
                // and C→null because nothing lies above MaxElement 2.
                if (element_index < editingList.Count - 1)
                    nextElement = editingList[element_index + 1];
                else
                {
                    customFocusIndex++;
                    while (customFocusIndex <= MaxElement)
                    {
                        if (editingOrder.ContainsKey(customFocusIndex))
                        {
                            nextElement = editingOrder[customFocusIndex].FirstOrDefault();
                            break;
                        }
                        customFocusIndex++;
                    }
                }
            }

            return nextElement;
        }
    }
}
