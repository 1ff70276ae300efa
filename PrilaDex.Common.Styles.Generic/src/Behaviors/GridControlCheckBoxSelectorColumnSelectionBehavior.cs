/*
 * Reacts to a GridControl's selection refresh by unselecting rows that IsSelectablePropertyName
 * marks as not selectable. The property is read by reflection from each row object. When Converter
 * is set, the value passes through it to get a bool. The allSelected flag makes successive refresh
 * events alternate: one pass filters the selection and sets the flag, and the next clears all
 * selection and resets it.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using PrilaDex.Common.Styles.Generic.Commons;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  //при использовании checkboxselector колонки - её свойство selectall может быть установлено в False в случае, 
  //если выделено хотя бы 1 неактивный элемент. 
  //В случае если выделить несколько элементов активного и неактивного - 
  //на неактивную строку может быть установлена галочка в ячейке. 
  //данный Behavior решает данные проблемы

  public class GridControlCheckBoxSelectorColumnSelectionBehavior : Behavior<GridControl>
  {
    /// <summary>
    /// Name of a property on the row objects; it has to exist on the type of every selected row.
    /// </summary>
    public string IsSelectablePropertyName { get; set; }
    public IValueConverter Converter { get; set; }

    private bool allSelected;

    private bool attached;

    protected override void OnAttached()
    {
      base.OnAttached();
      AssociatedObject.SelectionChanged += AssociatedGrid_SelectionChanged;
      AssociatedObject.Unloaded += AssociatedObject_Unloaded;
      attached = true;
    }

    protected override void OnDetaching()
    {
      if (attached)
      {
        AssociatedObject.SelectionChanged -= AssociatedGrid_SelectionChanged;
        AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
        attached = false;
        base.OnDetaching();
      }
    }

    private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
    {
      if (attached)
      {
        this.DetachUntilLoaded((FrameworkElement)sender);
      }
    }

    void AssociatedGrid_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
    {
      // Add and Remove actions from single-row changes are ignored, and only Refresh is handled.
      if (e.Action != CollectionChangeAction.Refresh)
        return;

      int[] selectedRowHandles = AssociatedObject.GetSelectedRowHandles();
      // A refresh that arrives after a filtering pass clears the whole selection, SelectedItems
      // included, and resets the flag.
      if (allSelected)
      {
        AssociatedObject.UnselectAll();
        if (AssociatedObject.SelectedItems != null)
          AssociatedObject.SelectedItems.Clear();
        allSelected = false;
        return;
      }

      foreach (int selectedRowHandle in selectedRowHandles)
      {
        object row = AssociatedObject.GetRow(selectedRowHandle);
        object value = row.GetType().GetProperty(IsSelectablePropertyName).GetValue(row, null);
        bool isSelectable = true;
        if (Converter != null)
          isSelectable = Convert.ToBoolean(Converter.Convert(value, typeof(bool), null, null));
        else
          isSelectable = (bool)value;

        if (!isSelectable)
        {
          AssociatedObject.UnselectItem(selectedRowHandle);
          if (AssociatedObject.SelectedItems != null && AssociatedObject.SelectedItems.Contains(selectedRowHandle))
            AssociatedObject.SelectedItems.Remove(selectedRowHandle);
        }
      }
      allSelected = true;
    }
  }
}
