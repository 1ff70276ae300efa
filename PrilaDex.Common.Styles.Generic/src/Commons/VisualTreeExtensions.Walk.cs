/*
 * Extension methods that search a WPF element's visual ancestors or descendants. WalkUp takes
 * parents from LayoutTreeHelper, and BetterWalkUp takes them from BetterLayoutTreeHelper. Each
 * maps the nodes of type T through a condition and returns the first non-null result. WalkDown
 * returns the first descendant matching a predicate, and its Action overload visits every node
 * because its predicate is always false. The behavior and attached-property finders are built on
 * these walks and record the match in a local variable set inside the lambda.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PrilaDex.Common.Styles.Generic.Commons
{

    public static partial class VisualTreeExtensions
    {
        /// <summary>
        /// Tests start first when checkCurrent is true and start is a T; the ancestor query is
        /// lazy, so condition stops running at the first non-null result. Returns null when nothing
        /// matches.
        /// </summary>
        public static R WalkUp<T, R>(this DependencyObject start, bool checkCurrent, Func<T, R> condition)
        where T : DependencyObject
        where R : DependencyObject
        {
            if (checkCurrent && start is T)
            {
                var result = condition((T)start);
                if (result != null)
                {
                    return result;
                }
            }

            return LayoutTreeHelper.GetVisualParents(start)
                .OfType<T>()
                .Select(t => condition(t))
                .FirstOrDefault(el => el != null);
        }

        /// <summary>
        /// Same as WalkUp, except that parents come from BetterLayoutTreeHelper.GetVisualParents
        /// called with a null second argument.
        /// </summary>
        public static R BetterWalkUp<T, R>(this DependencyObject start, bool checkCurrent, Func<T, R> condition)
        where T : DependencyObject
        where R : DependencyObject
        {
            if (checkCurrent && start is T)
            {
                var result = condition((T)start);
                if (result != null)
                {
                    return result;
                }
            }

            return BetterLayoutTreeHelper.GetVisualParents(start, null)
                .OfType<T>()
                .Select(t => condition(t))
                .FirstOrDefault(el => el != null);
        }

        /// <summary>
        /// Returns start when checkCurrent is true and start is a T; otherwise returns the nearest
        /// ancestor of type T, or null.
        /// </summary>
        public static T BetterWalkUp<T>(this DependencyObject start, bool checkCurrent)
        where T : DependencyObject
        {
            if (checkCurrent && start is T)
            {
                return (T)start;
            }

            return BetterLayoutTreeHelper.GetVisualParents(start, null).OfType<T>()
                .FirstOrDefault();
        }

        /// <summary>
        /// Turns the bool predicate into a selector that yields the node or null, so the result is
        /// the first node that passes.
        /// </summary>
        public static T BetterWalkUp<T>(this DependencyObject start, bool checkCurrent, Func<T, bool> condition)
        where T : DependencyObject
        {
            return BetterWalkUp(start, checkCurrent, (T t) => condition(t) ? t : default(T));
        }

        public static T WalkUp<T>(this DependencyObject start, bool checkCurrent, Func<T, bool> condition)
        where T : DependencyObject
        {
            return WalkUp(start, checkCurrent, (T t) => condition(t) ? t : default(T));
        }

        /// <summary>
        /// With a predicate that is always true, this returns start when it is a T, otherwise the
        /// nearest T ancestor.
        /// </summary>
        public static T WalkUp<T>(this DependencyObject start, bool checkCurrent = true)
        where T : DependencyObject
        {
            return WalkUp<T>(start, checkCurrent, v => true);
        }

        /// <summary>
        /// Returns start when includeStart is true and start matches; otherwise returns the first
        /// visual child from BetterLayoutTreeHelper that matches, or null.
        /// </summary>
        public static DependencyObject WalkDown(this DependencyObject start, bool includeStart, Func<DependencyObject, bool> condition)
        {
            if (includeStart && condition(start))
                return start;

            return BetterLayoutTreeHelper.GetVisualChildren(start).FirstOrDefault(v => condition(v));
        }

        /// <summary>
        /// The predicate always returns false, so no node ends the walk and action runs on every
        /// node visited.
        /// </summary>
        public static void WalkDown(this DependencyObject start, bool includeStart, Action<DependencyObject> action)
        {
            WalkDown(start, includeStart, (DependencyObject dp) => {
                action(dp);
                return false;
            });
        }

        public static bool IsParent(this DependencyObject parent, DependencyObject child)
        {
            // child itself is excluded, so IsParent(x, x) is false; any Visual ancestor counts,
            // not just the direct parent.
            return WalkUp<Visual>(child, false, v => parent == v) != null;
        }

        public static T FindBehaviorUp<T>(this DependencyObject start)
        where T : Behavior
        {
            // Checks start, then each ancestor, and returns the first T behavior found in its
            // Interaction behaviors.
            return VisualTreeExtensions.WalkUp<DependencyObject, T>(start, true, (DependencyObject d) => FindBehavior<T>(d));
        }

        public static T FindBehaviorDown<T>(this DependencyObject start)
        where T : Behavior
        {
            T result = default(T);
            WalkDown(start, true, (DependencyObject d) => {
                // Only Decorator and ContentControl nodes are checked; other nodes are skipped and
                // the walk goes on.
                if (d is Decorator || d is ContentControl)
                {
                    result = FindBehavior<T>(d);
                    return result != null;
                }
                else
                {
                    return false;
                }
            });
            // Holds the first behavior of type T found, or the default of T.
            return result;
        }

        public static T FindBehavior<T>(this DependencyObject obj)
        where T : Behavior
        {
            var behaviors = Interaction.GetBehaviors(obj);

            // An object with no behaviors collection yields the default of T.
            if (Object.ReferenceEquals(behaviors, DependencyProperty.UnsetValue))
                return default(T);

            // SingleOrDefault throws when more than one behavior of type T is attached to the same
            // object.
            return behaviors.OfType<T>().SingleOrDefault();
        }

        /// <summary>
        /// Returns the first Decorator or ContentControl, start included, whose value for property
        /// is a T; null values and values of other types are skipped.
        /// </summary>
        public static T FindAttachedPropertyValueDown<T>(this DependencyObject start, DependencyProperty property)
            where T : class
        {
            T result = default(T);

            WalkDown(start, true, (DependencyObject d) =>
            {
                // Nodes that are neither Decorator nor ContentControl are skipped and the walk
                // goes on.
                if (!(d is Decorator) && !(d is ContentControl))
                    return false;

                object value = d.GetValue(property);

                if (value == null)
                    return false;

                T objVal = value as T;

                if (objVal == null)
                {
                    return false;
                }
                else
                {
                    result = objVal;
                    return true;
                }
            });

            return result;
        }

        /// <summary>
        /// Unlike the downward search, every ancestor type is checked; a null value fails the is
        /// test and the walk goes on.
        /// </summary>
        public static T FindAttachedPropertyValueUp<T>(this DependencyObject start, DependencyProperty property)
            where T : class
        {
            T result = default(T);

            WalkUp(start, true, (DependencyObject d) =>
            {
                object value = d.GetValue(property);

                if (!(value is T))
                    return false;

                result = (T)value;
                return true;
            });

            return result;
        }

        /// <summary>
        /// Reads local values only, so styled or inherited values do not count; start is excluded.
        /// For a bool property and expectedValue true, the result is the nearest ancestor where the
        /// property is locally set to true.
        /// </summary>
        public static DependencyObject FindAttachedPropertyOwnerUp<T>(this DependencyObject start, DependencyProperty property, T expectedValue)
        {
            DependencyObject result = null;

            BetterWalkUp(start, false, (DependencyObject d) => {
                object value = d.ReadLocalValue(property);
                if (value is T && expectedValue.Equals(value))
                {
                    result = d;
                    return true;
                }
                return false;
            });

            return result;
        }

        /// <summary>
        /// Uses effective values from GetValue, start excluded; returns the nearest ancestor whose
        /// value for property is a T, or null.
        /// </summary>
        public static DependencyObject FindAttachedPropertyOwnerUp<T>(this DependencyObject start, DependencyProperty property)
            where T : class
        {
            DependencyObject result = null;

            BetterWalkUp<DependencyObject, DependencyObject>(start, false, (DependencyObject d) =>
            {
                object value = d.GetValue(property);

                if (!(value is T))
                    return null;

                result = d;
                return result;
            });

            return result;
        }

        /// <summary>
        /// Includes start; on each node the properties are tried in order, and the first one with a
        /// T value makes that node the result.
        /// </summary>
        public static DependencyObject FindAttachedPropertyOwnerUp<T>(this DependencyObject start, IEnumerable<DependencyProperty> properties)
            where T : class
        {
            DependencyObject result = null;

            BetterWalkUp<DependencyObject, DependencyObject>(start, true, (DependencyObject d) =>
            {
                foreach (DependencyProperty property in properties)
                {
                    object value = d.GetValue(property);

                    if (!(value is T))
                        continue;

                    result = d;
                    return result;
                }

                return null;
            });

            return result;
        }

        /// <summary>
        /// The predicate returns false, so the walk covers start and all descendants; every node
        /// with a non-null local value is collected, and none gives an empty list.
        /// </summary>
        public static List<DependencyObject> FindAttachedPropertyOwnersDown(this DependencyObject start, DependencyProperty property)
        {
            var results = new List<DependencyObject>();

            WalkDown(start, true, (DependencyObject d) =>
            {
                object value = d.ReadLocalValue(property);

                if (value != null && value != DependencyProperty.UnsetValue)
                {
                    results.Add(d);
                }

                return false;
            });

            return results;
        }
    }
}
