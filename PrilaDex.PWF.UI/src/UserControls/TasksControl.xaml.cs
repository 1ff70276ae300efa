/*
 * Shows this session's task grid, calls its collection's Loaded on load and Closing when the
 * window closes or the control unloads, and lets the button cancel the selected tasks.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace PrilaDex.PWF.UI.UserControls
{
    public partial class TasksControl : UserControl
    {
        public TasksControl()
        {
            InitializeComponent();
            Loaded += loaded;
        }

        private void loaded(object sender, RoutedEventArgs e)
        {
            // With no collection assigned, nothing is loaded and no closing handler is attached.
            if (MySessionTasks.WorkingTasksCollection == null)
                return;
            MySessionTasks.WorkingTasksCollection.Loaded();
            var window = Window.GetWindow(this);
            // Window.GetWindow is null when the control is not hosted in a Window, so the Unloaded
            // event is used instead.
            if (window != null)
            {
                window.Closing += (object sen, CancelEventArgs args) => {
                    MySessionTasks.WorkingTasksCollection.Closing();
                };
            }
            else
            {
                this.Unloaded += (object sen, RoutedEventArgs args) => { 
                    MySessionTasks.WorkingTasksCollection.Closing(); 
                    };
            }
        }

        public TasksGrid MySessionTasks => mySessionTasks;

        /// <summary>
        /// Cancels whichever rows are selected in this session's grid.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            MySessionTasks.CancelSelectedTasks();
        }
     }
}
