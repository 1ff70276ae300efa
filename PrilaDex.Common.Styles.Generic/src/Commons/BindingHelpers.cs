/*
 * Builds a binding in code from a path on a given source object and attaches it to a dependency
 * property of the target.
 */
using System.Windows;
using System.Windows.Data;

namespace PrilaDex.Common.Styles.Generic.Commons
{
    public static class BindingHelpers
    {
        /// <summary>
        /// By default the binding is two-way and writes back to the source only when the target
        /// loses focus.
        /// </summary>
        public static void SetBinding(object source, string sourcePath, DependencyObject targetObject, DependencyProperty targetDependecyProperty, BindingMode bindingMode = BindingMode.TwoWay, UpdateSourceTrigger updateSourceTrigger = UpdateSourceTrigger.LostFocus)
        {
            Binding b = new Binding(sourcePath);
            b.Source = source;
            b.Mode = bindingMode;
            b.UpdateSourceTrigger = updateSourceTrigger;
            BindingOperations.SetBinding(targetObject, targetDependecyProperty, b);
        }
    }
}
