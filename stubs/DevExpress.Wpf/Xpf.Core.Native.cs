// Stand-in for DevExpress.Xpf.Core.Native (commercial DevExpress library): walks over the element tree.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutTreeHelper
    {
        /// <summary>The parents from the nearest outward: visual parents, or the logical parent of a non-visual element.</summary>
        public static IEnumerable<DependencyObject> GetVisualParents(DependencyObject child) => BetterLayoutTreeHelper.GetVisualParents(child, null);
    }

    public static class BetterLayoutTreeHelper
    {
        public static IEnumerable<DependencyObject> GetVisualParents(DependencyObject child, DependencyObject stopSearchNode)
        {
            for (var parent = Parent(child); parent != null && parent != stopSearchNode; parent = Parent(parent))
            {
                yield return parent;
            }
        }

        /// <summary>All visual descendants, depth first, in child order.</summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject parent)
        {
            if (!(parent is Visual || parent is Visual3D)) yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach (var descendant in GetVisualChildren(child)) yield return descendant;
            }
        }

        static DependencyObject Parent(DependencyObject d)
            => d is Visual || d is Visual3D ? VisualTreeHelper.GetParent(d) ?? LogicalTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d);
    }

    public static class LayoutHelper
    {
        /// <summary>The element itself or its first visual descendant with the name.</summary>
        public static FrameworkElement FindElementByName(FrameworkElement treeRoot, string name)
            => new DependencyObject[] { treeRoot }.Concat(BetterLayoutTreeHelper.GetVisualChildren(treeRoot))
                .OfType<FrameworkElement>().FirstOrDefault(e => e.Name == name);
    }
}
