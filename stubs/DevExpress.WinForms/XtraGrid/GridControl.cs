// Stand-in for DevExpress.XtraGrid.GridControl (commercial DevExpress library): a user control holding a
// DataGridView in which its main view (a GridView) shows the records of DataSource. A search control set on it
// filters that view.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public partial class GridControl : UserControl, ISupportInitialize, ISearchControlClient
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;

        object dataSource;
        BaseView mainView;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = System.Drawing.SystemColors.Window
            };
            Controls.Add(Grid);
        }

        /// <summary>The WinForms grid that shows the main view's rows.</summary>
        internal DataGridView Grid { get; }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                (mainView as GridView)?.RefreshData();
            }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value is GridView view) view.GridControl = this;
            }
        }

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ViewCollection ViewCollection { get; } = new ViewCollection();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            (mainView as GridView)?.RefreshData();
        }

        void ISearchControlClient.ApplyFindFilter(string text)
        {
            (mainView as GridView)?.ApplyFindFilter(text);
        }
    }

    public partial class ViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (var view in views) Add(view);
        }
    }
}
