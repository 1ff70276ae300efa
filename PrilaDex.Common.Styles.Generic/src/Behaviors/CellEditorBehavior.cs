/*
 * Finds the DevExpress CellEditor around the attached element and exposes three read-only flags
 * about it: IsInCell, IsReadOnly and CanShowEditor. OnAttached finds the editor and its column's
 * view. It then subscribes to the column's ReadOnly and AllowEditing and to the view's
 * AllowEditing, and computes the first flag values. Each change notification recomputes one flag
 * by reflection on non-public DevExpress members. OnDetaching removes the same subscriptions
 * through the stored cellEditor and view, and Unloaded hands the behavior to DetachUntilLoaded.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using PrilaDex.Common.Styles.Generic.Commons;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  [TargetType(typeof(FrameworkElement))]
  class CellEditorBehavior : Behavior<FrameworkElement>
  {
    /// <summary>
    /// Registered with a key, so only the protected setter can change the value while bindings and
    /// triggers can still read it; the default is false.
    /// </summary>
    private static readonly DependencyPropertyKey IsReadOnlyPropertyKey = DependencyProperty.RegisterReadOnly("IsReadOnly", typeof(bool), typeof(CellEditorBehavior), new PropertyMetadata(false));
    public static readonly DependencyProperty IsReadOnlyProperty = IsReadOnlyPropertyKey.DependencyProperty;
    public bool IsReadOnly
    {
      get { return (bool)GetValue(IsReadOnlyProperty); }
      protected set { SetValue(IsReadOnlyPropertyKey, value); }
    }

    private static readonly DependencyPropertyKey CanShowEditorPropertyKey = DependencyProperty.RegisterReadOnly("CanShowEditor", typeof(bool), typeof(CellEditorBehavior), new PropertyMetadata(false));
    public static readonly DependencyProperty CanShowEditorProperty = CanShowEditorPropertyKey.DependencyProperty;
    public bool CanShowEditor
    {
      get { return (bool)GetValue(CanShowEditorProperty); }
      protected set { SetValue(CanShowEditorPropertyKey, value); }
    }

    /// <summary>
    /// Becomes true only once a CellEditor with both a column and a view is found, and nothing here
    /// sets it back to false.
    /// </summary>
    private static readonly DependencyPropertyKey IsInCellPropertyKey = DependencyProperty.RegisterReadOnly("IsInCell", typeof(bool), typeof(CellEditorBehavior), new PropertyMetadata(false));
    public static readonly DependencyProperty IsInCellProperty = IsInCellPropertyKey.DependencyProperty;
    public bool IsInCell
    {
      get { return (bool)GetValue(IsInCellProperty); }
      protected set { SetValue(IsInCellPropertyKey, value); }
    }

    /// <summary>
    /// Обнаруженный <see cref="CellEditor" /> для навигации по визуальному дереву.
    /// </summary>
    private CellEditor cellEditor;

    /// <summary>
    /// Обнаруженный <see cref="DataViewBase" /> для навигации по визуальному дереву.
    /// </summary>
    private DataViewBase view;

    /// <summary>
    /// Признак, определяющий наличие зоны наблюдения за визуальных деревом на предмет <see cref="CellEditor" />.
    /// </summary>
    private bool attached;

    protected override void OnAttached()
    {
      base.OnAttached();
      AssociatedObject.Unloaded += AssociatedObject_Unloaded;
      // Set before the lookup so that OnDetaching still removes the Unloaded handler when an early
      // return below is taken.
      attached = true;

      cellEditor = AssociatedObject.WalkUp<CellEditor>(true);
      if (cellEditor == null) return;

      // Without a column or a view there is nothing to watch, so all three flags keep their
      // default of false.
      if ((cellEditor.Column == null) || (cellEditor.Column.View == null))
      {
        return;
      }

      IsInCell = true;

      view = cellEditor.Column.View;

      // Слежение за свойством ReadOnly.
      DependencyPropertyDescriptor.FromProperty(ColumnBase.ReadOnlyProperty, typeof(ColumnBase)).AddValueChanged(cellEditor.Column, ColumnReadOnlyChanged);

      // Слежение за свойством AllowEditing.
      DependencyPropertyDescriptor.FromProperty(ColumnBase.AllowEditingProperty, typeof(ColumnBase)).AddValueChanged(cellEditor.Column, ColumnAllowEditingPropertyChanged);

      // Слежение за свойством AllowEditing DataViewBase.
      DependencyPropertyDescriptor.FromProperty(DataViewBase.AllowEditingProperty, typeof(DataViewBase)).AddValueChanged(view, ViewAllowEditingPropertyChanged);

      // Установка начальных значений IsReadOnly и CanShowEditor;
      IsReadOnly = GetIsReadOnly();
      CanShowEditor = GetCanShowEditor();
    }

    private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
    {
      if (attached)
      {
        var fe = sender as FrameworkElement;
        if (fe != null)
        {
          // The handler removes itself before DetachUntilLoaded, so a later Unloaded does not run
          // it a second time.
          fe.Unloaded -= AssociatedObject_Unloaded;
        }
        this.DetachUntilLoaded((FrameworkElement)sender);
      }
    }

    protected override void OnDetaching()
    {
      // The attached flag makes detaching run only once; a repeated call does nothing,
      // base.OnDetaching included.
      if (attached)
      {
        attached = false;
        if (AssociatedObject != null)
        {
          AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
        }
        if (cellEditor?.Column != null)
        {
          // A DependencyPropertyDescriptor holds its value-changed handlers until they are
          // removed, so each handler added in OnAttached is removed here.
          DependencyPropertyDescriptor.FromProperty(ColumnBase.ReadOnlyProperty, typeof(ColumnBase)).RemoveValueChanged(cellEditor.Column, ColumnReadOnlyChanged);
          DependencyPropertyDescriptor.FromProperty(ColumnBase.AllowEditingProperty, typeof(ColumnBase)).RemoveValueChanged(cellEditor.Column, ColumnAllowEditingPropertyChanged);
        }
        if (view != null)
        {
          DependencyPropertyDescriptor.FromProperty(DataViewBase.AllowEditingProperty, typeof(DataViewBase)).RemoveValueChanged(view, ViewAllowEditingPropertyChanged);
        }
        cellEditor = null;
        view = null;
        base.OnDetaching();
      }
    }

    /// <summary>
    /// Получает статус доступности редактирования ячейки через вызов 
    /// доступного через рефлексию метода <see cref="DataViewBase.CanShowEditor" />
    /// </summary>
    /// <returns>True - доступно редактирование ячейки, False - нет.</returns>
    private bool GetCanShowEditor()
    {
      try
      {
        if (cellEditor?.Column != null)
        {
          // Reads the editor's non-public RowHandle and View and then calls DataViewBase's
          // non-public CanShowEditor(rowHandle, column). If RowHandle is not found, rowHandle
          // becomes -1 and the call is skipped, giving false. An actual handle of -1 gives the
          // same false. Any exception on this path is caught and also yields false.
          var rowHandleProperty = cellEditor.GetType().GetProperty("RowHandle", BindingFlags.NonPublic | BindingFlags.Instance);
          var rowHandle = rowHandleProperty != null ? (int)rowHandleProperty.GetValue(cellEditor, null) : -1;
          var viewSource = cellEditor.GetType().GetProperty("View", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(cellEditor, null);
          var canShowEditor = typeof(DataViewBase).GetMethod("CanShowEditor", BindingFlags.NonPublic | BindingFlags.Instance);
          if (canShowEditor != null && viewSource != null && rowHandle != -1)
          {
            return (bool)canShowEditor.Invoke(viewSource, new object[] { rowHandle, cellEditor.Column });
          }
        }
      }
      catch
      {
      }
      return false;
    }

    /// <summary>
    /// Получает статус свойства IsReadOnly через рефлексию.
    /// True - только для чтения, False - для редактирования.
    /// </summary>
    /// <returns>True - readonly, False - нет.</returns>
    private bool GetIsReadOnly()
    {
      // A null cell editor counts as read-only. Otherwise the value comes from the editor's
      // non-public IsReadOnly property. Exceptions from this reflection are not caught here and
      // reach the caller.
      return cellEditor == null || (bool)(cellEditor.GetType().GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(cellEditor, null);
    }

    /// <summary>
    /// An AllowEditing change only recomputes CanShowEditor; IsReadOnly follows the column's
    /// ReadOnly alone.
    /// </summary>
    private void ColumnAllowEditingPropertyChanged(object sender, EventArgs e)
    {
      CanShowEditor = GetCanShowEditor();
    }

    private void ColumnReadOnlyChanged(object sender, EventArgs e)
    {
      IsReadOnly = GetIsReadOnly();
    }

    private void ViewAllowEditingPropertyChanged(object sender, EventArgs e)
    {
      CanShowEditor = GetCanShowEditor();
    }
  }
}
