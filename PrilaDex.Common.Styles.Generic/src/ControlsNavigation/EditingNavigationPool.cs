/*
 * Static registry that keeps one EditingIndexesCollection per navigation host, found as the owner
 * of IsNavigationFocusHostProperty set to true. AddEditingIndex registers elements, and RemoveAll
 * drops them for one host. TryFocusingOnNextElement looks up the element after a given one and
 * hands it to TryFocusingOnElement. That method tries the host's rules, then the default rule, and
 * on failure moves on to the element after that one.
 */
using PrilaDex.Common.Styles.Generic.Behaviors;
using PrilaDex.Common.Styles.Generic.Commons;
using System.Collections.Generic;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.ControlsNavigation
{
    internal static class EditingNavigationPool
    {
        static EditingNavigationPool()
        {
            editingIndexesPerParentControl = new Dictionary<DependencyObject, EditingIndexesCollection>();
        }


        /// <summary>
        /// Entries, with their hosts and elements, stay here until RemoveAll is called for the
        /// host.
        /// </summary>
        private static Dictionary<DependencyObject, EditingIndexesCollection> editingIndexesPerParentControl;

        internal static void AddEditingIndex(FrameworkElement element)
        {
            var navigationHostObject = GetNavigationHost(element);

            if (navigationHostObject != null)
            {
                int customFocusIndex = (int)element.GetValue(EditingNavigator.FocusIndexProperty);
                bool autoFocus = (bool)element.GetValue(EditingNavigator.AutoFocusIndexProperty);

                // An element without a host, or with neither an index of 0 or more nor auto
                // indexing, is not registered.
                if (customFocusIndex >= 0 || autoFocus)
                {
                    if (!editingIndexesPerParentControl.ContainsKey(navigationHostObject))
                        editingIndexesPerParentControl.Add(navigationHostObject, new EditingIndexesCollection());

                    EditingIndexesCollection collection = editingIndexesPerParentControl[navigationHostObject];
                    // Auto indexing overrides any explicit index and appends after the highest
                    // index so far. With index 5 taken, an auto element gets 6; on an empty
                    // collection it gets 0. The order therefore depends on registration order.
                    if (autoFocus)
                        customFocusIndex = collection.NextFreeIndex;

                    if (customFocusIndex >= 0)
                        collection.AddEditingElement(element, customFocusIndex);
                }
            }
        }

        internal static List<FrameworkElement> RemoveAll(DependencyObject navigationHostObject)
        {
            List<FrameworkElement> edittedElements = null;
            if (navigationHostObject != null)
                if (editingIndexesPerParentControl.ContainsKey(navigationHostObject))
                {
                    edittedElements = editingIndexesPerParentControl[navigationHostObject].RemoveAll();
                    editingIndexesPerParentControl.Remove(navigationHostObject);
                }

            // The result is null, not an empty list, when the host is null or has no entries.
            return edittedElements;
        }

        internal static bool TryFocusingOnNextElement(FrameworkElement frameworkElement)
        {
            var navigationHost = GetNavigationHost(frameworkElement);
            bool focused = false;
            if (navigationHost != null && editingIndexesPerParentControl.ContainsKey(navigationHost))
            {
                var nextToBeFocused = editingIndexesPerParentControl[navigationHost].GetNextElement(frameworkElement);
                if (nextToBeFocused != null)
                    focused = TryFocusingOnElement(navigationHost, nextToBeFocused);
            }
            return focused;
        }

        internal static bool TryFocusingOnElement(DependencyObject navigationHost, FrameworkElement toFocusOn)
        {
            bool focused = false;
            // Custom rules run in collection order, and the first one to return true ends the
            // loop.
            var navigationRules = navigationHost.GetValue(EditingNavigator.NavigationRulesProperty) as NavigationRulesCollection;

            if (navigationRules != null)
                foreach (var navigationRule in navigationRules)
                {
                    focused = navigationRule.TryActivateEditing(toFocusOn);
                    if (focused)
                        break;
                }

            if (!focused)
                focused = NavigationRuleBase.DefaultNavigationRule.TryActivateEditing(toFocusOn);

            // A skipped element leads to a recursive step to the next one. The chain ends at the
            // first element that activates, or returns false at the end of the order.
            if (!focused)
                focused = TryFocusingOnNextElement(toFocusOn);

            return focused;
        }

        private static DependencyObject GetNavigationHost(DependencyObject childControl)
        {
            return childControl.FindAttachedPropertyOwnerUp(EditingNavigator.IsNavigationFocusHostProperty, true);
        }
    }
}
