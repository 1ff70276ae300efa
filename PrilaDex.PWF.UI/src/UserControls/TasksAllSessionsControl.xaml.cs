/*
 * Shows two task grids, one for this session and one for other sessions, and ties the
 * other-sessions collection's Loaded and Closing calls to this control's lifetime.
 */
using PrilaDex.PWF.Defs;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace PrilaDex.PWF.UI.UserControls
{
    public partial class TasksAllSessionsControl : UserControl
    {
        public TasksAllSessionsControl()
        {
            InitializeComponent();
            // The other-sessions grid allows no selection; the cancel button acts only on
            // MySessionTasks.
            OtherSessionsTasks.WorkingTasks.SelectionMode = DevExpress.Xpf.Grid.MultiSelectMode.None;
            Loaded += loaded; 
         }

        private void loaded(object sender, RoutedEventArgs e)
        {
            // No null check here: the collection of OtherSessionsTasks must be assigned before the
            // control loads.
            OtherSessionsTasks.WorkingTasksCollection.Loaded();
            var window = Window.GetWindow(this);
            // Closing is paired with Loaded: it runs on the host window's Closing when a window
            // exists, otherwise when this control is unloaded.
            if (window != null)
            {
                window.Closing += (object sen, CancelEventArgs args) => {
                    OtherSessionsTasks.WorkingTasksCollection.Closing();
                    };
            }
            else
            {
                this.Unloaded += (object sen, RoutedEventArgs args) => { OtherSessionsTasks.WorkingTasksCollection.Closing(); };
            }
        }

        public TasksGrid MySessionTasks => mySessionTasks;
        public TasksGrid OtherSessionsTasks => otherSessionsTasks;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            MySessionTasks.CancelSelectedTasks();
        }
    }
}
