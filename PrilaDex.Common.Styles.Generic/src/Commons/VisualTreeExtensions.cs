/*
 * Extension methods that walk WPF element trees to find ancestors or descendants by type, by name
 * or by a property value. Upward searches step through FindDependencyParent, which takes the
 * logical parent and falls back to the visual parent; FindAnyOfAttachedPropertyOwnerUp follows
 * visual parents only. Downward searches run over FindChildsBFS, which feeds the logical tree into
 * the stack-based Traverse, and they are evaluated lazily.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace PrilaDex.Common.Styles.Generic.Commons
{
    public static partial class VisualTreeExtensions
    {
        /// <summary>
        /// search in each upper parents up to the root for matching list of dependency property
        /// </summary>
        /// <param name="childControlObject"></param>
        /// <param name="attachedProperties"></param>
        /// <returns></returns>
        public static DependencyObject FindAnyOfAttachedPropertyOwnerUp(this DependencyObject childControlObject, IEnumerable<DependencyProperty> attachedProperties)
        {
            // The search starts at the parent, so the element's own values are never checked.
            var currentParent = VisualTreeHelper.GetParent(childControlObject);

            while (currentParent != null)
            {
                foreach (var attachedProperty in attachedProperties)
                {
                    object currentParentPropertyValue = currentParent.GetValue(attachedProperty);
                    // The first ancestor holding a non-null value for any listed property is
                    // returned, and the properties are tried in the order given.
                    if (currentParentPropertyValue != null)
                        return currentParent;
                }

                currentParent = VisualTreeHelper.GetParent(currentParent);
            }

            return null;
        }

        public static Type FindChildControlWithPropertyUp(this DependencyObject childControl, DependencyProperty property, object value)
        {
            if (childControl == null || value == null)
                return null;

            // The element itself is tested before its parents, and object == compares by
            // reference.
            if (childControl.GetValue(property) == value)
                return childControl.GetType();

            var parent = childControl.FindDependencyParent();
            return parent?.FindChildControlWithPropertyUp(property, value);
        }

        public static T FindChildUp<T>(this DependencyObject childControl) where T : class
        {
            if (childControl == null)
                return null;

            var attachedProperty = childControl as T;
            if (attachedProperty != null)
                return attachedProperty;

            var parent = childControl.FindDependencyParent();
            return parent?.FindChildUp<T>();
        }

        public static T FindChildUp<T>(this DependencyObject childControl, DependencyProperty property, object value) where T : DependencyObject
        {
            if (childControl == null)
                return null;

            // A match that is not a T returns null rather than continuing upward; a null value
            // matches wherever the property is null.
            if (childControl.GetValue(property) == value)
                return childControl as T;

            var parent = childControl.FindDependencyParent();

            return parent?.FindChildUp<T>(property, value);
        }

        public static T FindChildDown<T>(this DependencyObject control, string name) where T : DependencyObject
        {
            var childs = control.FindChildsBFS();
            // The starting control itself is included; the first element in traversal order with
            // this Name is returned, or null if there is none or it is not a T.
            return childs.Where(c => (c as FrameworkElement)?.Name == name).FirstOrDefault() as T;
        }

        public static IEnumerable<T> FindChildsDown<T>(this DependencyObject control) where T : DependencyObject
        {
            var childs = control.FindChildsBFS();
            return childs.OfType<T>();
        }

        public static DependencyObject FindDependencyParent(this DependencyObject childControl)
        {
            return System.Windows.LogicalTreeHelper.GetParent(childControl) ?? System.Windows.Media.VisualTreeHelper.GetParent(childControl);
        }

        public static IEnumerable<DependencyObject> FindChildsBFS(this DependencyObject dependencyObject)
        {
            // A null start gives an empty sequence.
            return dependencyObject?.Traverse<object>(o =>
            {
                var collection = o as IEnumerable;
                var element = o as DependencyObject;
                if (collection == null && element == null)
                    return Enumerable.Empty<object>();
                // An element's children come back as one enumerable node, which the next step
                // expands into the children themselves; OfType<DependencyObject> then drops those
                // intermediate nodes.
                return collection == null ? Enumerable.Repeat(System.Windows.LogicalTreeHelper.GetChildren(element), 1).OfType<object>() : collection.OfType<object>();
            }).OfType<DependencyObject>() ?? Enumerable.Empty<DependencyObject>();
        }

        public static IEnumerable<T> Traverse<T>(this T item, Func<T, IEnumerable<T>> childSelector)
        {
            // Items come off a stack, so each node is yielded before its children and the
            // selector's last child is visited first; the selector runs only as items are pulled.
            var stack = new Stack<T>();
            stack.Push(item);
            while (stack.Any())
            {
                var next = stack.Pop();
                yield return next;
                foreach (var child in childSelector(next))
                    stack.Push(child);
            }
        }
    }
}
