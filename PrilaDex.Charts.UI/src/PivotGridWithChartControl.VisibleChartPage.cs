/*
 * Declares a private enum nested in the pivot grid and chart control, whose members name chart
 * setup pages and groups, with a final All member.
 */
using System.Windows.Forms;
using SW = System.Windows;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using DevExpress.XtraCharts.Wizard;

using PrilaDex.Charts.Definitions;
using PrilaDex.Charts.UI;
using SDef = PrilaDex.Charts.Definitions;
using SUI = PrilaDex.Charts.UI;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using PXL = DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace PrilaDex.Charts.UI
{
    public partial class PivotGridWithChartControl : DevExpress.XtraEditors.XtraUserControl, IkgwHelp
    {
        /// <summary>
        /// Members take implicit values from 0 (AnnotationPage) up to 10 (All), so inserting or
        /// reordering a member renumbers every later one.
        /// </summary>
        private enum VisibleChartPage
        {
            AnnotationPage,
            AppearancePage,
            AxisPage,
            Caption,
            ChartPage,
            ChartTypePage,
            ConstructionGroup,
            DataPage,
            Description,
            DiagramPage,
            All,
        }
    }
}
