/*
 * A view service bound to a grid through the GridControl dependency property. It brackets data
 * changes with BeginDataUpdate and EndDataUpdate. Both calls run synchronously on the service's
 * dispatcher, so they may be issued from a background thread, and they do nothing while no grid is
 * set.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Services
{
    public class GridControlSafeUpdateService : ServiceBase, IGridControlSafeUpdateService
    {
        public GridControl GridControl
        {
            get { return (GridControl)GetValue(GridControlProperty); }
            set { SetValue(GridControlProperty, value); }
        }
        public static readonly DependencyProperty GridControlProperty =
           DependencyProperty.Register("GridControl", typeof(GridControl), typeof(GridControlSafeUpdateService), new PropertyMetadata(null));

        public void BeginUpdate()
        {
            // Invoke blocks the caller until the UI thread has run the call, so the grid is paused
            // before the caller goes on changing data.
            Dispatcher.Invoke(() =>
            {
                if (GridControl != null)
                {
                    GridControl.BeginDataUpdate();
                }
            });
        }

        public void EndUpdate()
        {
            Dispatcher.Invoke(() =>
            {
                if (GridControl != null)
                {
                    GridControl.EndDataUpdate();
                }
            });
        }

    }

}
