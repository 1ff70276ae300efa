using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  /// <summary>
  /// 	Сигнализатор для переопределения поведения View при использовании Edior'ов Checkbox и т.п.
  /// </summary>
  public static class TableViewHelper
  {
    /// <summary>
    /// 	Список Editor'ов, при использовании которых следует вызывать явный Commit
    /// </summary>
    private static Type[] editorTypesToImmediatelyCommitChanges =
      new[]
      {
          typeof (LookUpEdit),
          typeof (DevExpress.Xpf.Editors.ComboBoxEdit),
          typeof (ComboBox),
          typeof (DevExpress.Xpf.Editors.CheckEdit),
          typeof (CheckBox),
          typeof (DevExpress.Xpf.Editors.DateEdit),
      };

    /// <summary>
    /// Only a TableView reacts; on other objects the value is stored and ignored.
    /// </summary>
    public static readonly DependencyProperty ImmediatelyCommitDropAndCheckEditorsProperty =
      DependencyProperty.RegisterAttached
      (
        name: "ImmediatelyCommitDropAndCheckEditors",
        propertyType: typeof(bool),
        ownerType: typeof(TableViewHelper),
        new PropertyMetadata(
          defaultValue: false,
          propertyChangedCallback: ImmediatelyCommitDropAndCheckEditorsChanged)
        );

    public static bool GetImmediatelyCommitDropAndCheckEditors(DependencyObject obj)
    {
      return (bool)obj.GetValue(ImmediatelyCommitDropAndCheckEditorsProperty);
    }

    public static void SetImmediatelyCommitDropAndCheckEditors(DependencyObject obj, bool value)
    {
      obj.SetValue(ImmediatelyCommitDropAndCheckEditorsProperty, value);
    }

    /// <summary>
    /// Устанавливаем/Снимаем слежение за редакторами, при вызове которых нужно вызывать явный Flush
    /// </summary>
    /// <param name="sender">объект связывания</param>
    /// <param name="e">данные об событии связывания</param>
    private static void ImmediatelyCommitDropAndCheckEditorsChanged(
      DependencyObject sender,
      DependencyPropertyChangedEventArgs e
      )
    {
      var newValue = (bool)e.NewValue;
      var component = sender as TableView;
      if (component == null)
      {
        return;
      }
      // устанвка/снятие слежения
      if (newValue)
      {
        component.CellValueChanging += new DevExpress.Xpf.Grid.CellValueChangedEventHandler(TableView_CellValueChanging);
      }
      else
      {
        component.CellValueChanging -= new DevExpress.Xpf.Grid.CellValueChangedEventHandler(TableView_CellValueChanging);
      }
    }

    /// <summary>
    /// Авто-комит данных в редакторах, 
    /// вызывать явный Commit при изменении значений в выпадающем списке, 
    /// (и при "переходе" на новую запись)
    /// </summary>
    /// <param name="sender">отправитель</param>
    /// <param name="e">события связывания</param>
    private static void TableView_CellValueChanging(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
    {
      var tableView = sender as TableView;

      // нет текущего Editor-а - нет проблемы с Commit'ом
      if (tableView?.ActiveEditor == null)
      {
        return;
      }

      // текущий Editor в списке на явный Commit
      if (!editorTypesToImmediatelyCommitChanges.Contains(tableView.ActiveEditor.GetType()))
      {
        return;
      }

      // вызываем явный Commit
      tableView.PostEditor();

      // если изменилась запись на которой сидим нужно переинициализировать запись в Edit-е
      if (e.RowHandle != DataControlBase.NewItemRowHandle)
        return;

      // Deferred so the grid finishes adding the new row before the current item is moved back and
      // the editor shown again.
      Application.Current.Dispatcher.BeginInvoke(
        new Action(() =>
        {
          var changeRow = e.Row;

          tableView.PostEditor();

          // The new-item row may have been replaced as current after posting; the changed row is
          // restored as current before reopening the editor.
          if ((tableView.Grid != null) && (tableView.Grid.CurrentItem != changeRow))
          {
            tableView.Grid.CurrentItem = changeRow;
          }

          tableView.ShowEditor(false);
        }),
        DispatcherPriority.Send);
    }
  }
}
