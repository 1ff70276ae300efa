/*
 * Grid of running tasks backed by a WorkingTasksCollection. Setting the collection also makes it
 * the grid's ItemsSource, and the display text handler formats the task type and creation date
 * columns. CancelSelectedTasks passes the selected rows to the collection's CancelTasks.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using PrilaDex.PWF.Defs;
using PrilaDex.SDrive.Defs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PrilaDex.PWF.UI.UserControls
{
   
    public partial class TasksGrid : UserControl
    {
        private WorkingTasksCollection workingTasksCollection;
        /// <summary>
        /// Descriptions of every TypeTask value, built once per instance; the display handler skips
        /// values that already equal one of them.
        /// </summary>
        private List<String> typeTaskDscs = Enum.GetValues(typeof(TypeTask))
            .Cast<Enum>()
            .Select(v => v.GetDesctiption()).ToList();

        public TasksGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null values keep the grid's default text; only the two named columns are changed.
        /// </summary>
        private void gridControl_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName.Equals("TaskRecord_TypeTask") && e.Value!=null)
            {
                // An enum value never equals a description string, so a TypeTask is replaced by
                // its description, while a value that already is a description is left as it is.
                if(!typeTaskDscs.Any(item=>item.Equals(e.Value)))
                    e.DisplayText = ((TypeTask)e.Value).GetDesctiption();

            }else if(e.Column.FieldName.Equals("TaskRecord_CreationDate") && e.Value!=null)
            {
                // A DateTime never equals a string, so this check always passes and the date is
                // shown as short date, a space, then long time.
                if (!typeTaskDscs.Any(item => item.Equals(e.Value)))
                    e.DisplayText = ((DateTime)e.Value).ToShortDateString()+ " "+ ((DateTime)e.Value).ToLongTimeString();
            }
        }

        public WorkingTasksCollection WorkingTasksCollection
        {
            get { return workingTasksCollection; }
            set
            {
                // Field and ItemsSource are assigned together, so the grid always shows the
                // collection this property returns.
                WorkingTasks.ItemsSource = workingTasksCollection = value;
            }
        }

        private void WorkingTasks_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
         }

        /// <summary>
        /// Yields the selected rows lazily; each selected item must be a TaskRecordsPair, or the
        /// cast in the foreach throws.
        /// </summary>
        IEnumerable<TaskRecordsPair> getSelectedTasks()
        {
            System.Collections.IList selected = WorkingTasks.SelectedItems;
            foreach(TaskRecordsPair task in selected)
            {
                yield return task;
            }
        }
        public void CancelSelectedTasks()
        {
            // The selection is copied into an array before CancelTasks runs; with no collection
            // assigned, nothing is cancelled.
            var selected = this.getSelectedTasks().ToArray();
            if (this.workingTasksCollection != null)
            {
                this.workingTasksCollection.CancelTasks(selected);
            }

        }

        private void WorkingTasks_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
        }
    }
}
