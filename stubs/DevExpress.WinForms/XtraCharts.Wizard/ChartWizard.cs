// Stand-in for DevExpress.XtraCharts.Wizard (commercial DevExpress library): the chart wizard, a dialog with a tab per
// page of its registered groups. The construction group holds the chart (view type), appearance, series and data
// pages, the presentation group the diagram, axis, pane and annotation pages; a page or group unregistered is not
// shown, and a page's hidden tabs are kept. The chart page lists the view types, the appearance page switches the
// legend and the labels, the other pages edit the series template or the diagram in a property grid. Cancel puts the
// chart back as it was.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Wizard
{
    public class ChartWizard
    {
        readonly ChartControl chart;
        readonly List<WizardGroup> groups = new List<WizardGroup>();

        public ChartWizard(ChartControl chart)
        {
            this.chart = chart;
            ConstructionGroup = new WizardGroup(ChartPage, AppearancePage, SeriesPage, DataPage);
            PresentationGroup = new WizardGroup(DiagramPage, AxisPage, PanePage, AnnotationPage);
            groups.Add(ConstructionGroup);
            groups.Add(PresentationGroup);
        }

        public WizardGroup ConstructionGroup { get; }
        public WizardGroup PresentationGroup { get; }
        public WizardChartPage ChartPage { get; } = new WizardChartPage("Rodzaj wykresu");
        public WizardPage AppearancePage { get; } = new WizardPage("Wygląd");
        public WizardPage SeriesPage { get; } = new WizardPage("Serie");
        public WizardDataPage DataPage { get; } = new WizardDataPage("Dane");
        public WizardDiagramPage DiagramPage { get; } = new WizardDiagramPage("Diagram");
        public WizardAxisPage AxisPage { get; } = new WizardAxisPage("Osie");
        public WizardPage PanePage { get; } = new WizardPage("Panele");
        public WizardAnnotationPage AnnotationPage { get; } = new WizardAnnotationPage("Adnotacje");

        public void UnregisterGroup(WizardGroup group)
        {
            groups.Remove(group);
        }

        public DialogResult ShowDialog()
        {
            var saved = new MemoryStream();
            chart.SaveToStream(saved);
            using (var form = new Form { Text = "Kreator wykresu", Size = new System.Drawing.Size(560, 440), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false })
            {
                var tabs = new TabControl { Dock = DockStyle.Fill };
                // Each page becomes a single tab with one editor, and HiddenPageTabs is never
                // read. DevExpress leaves the listed tabs out of the page.
                foreach (var page in groups.SelectMany(g => g.Pages))
                {
                    var tab = new TabPage(page.Caption);
                    tab.Controls.Add(Content(page));
                    tabs.TabPages.Add(tab);
                }
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
                var cancel = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "Zakończ", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(tabs);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                var result = form.ShowDialog(chart.FindForm());
                if (result != DialogResult.OK)
                {
                    saved.Position = 0;
                    chart.LoadFromStream(saved);
                }
                return result;
            }
        }

        Control Content(WizardPage page)
        {
            if (page == ChartPage)
            {
                var list = new ListBox { Dock = DockStyle.Fill };
                list.Items.AddRange(SeriesViewFactory.StringIDs);
                list.SelectedIndex = Array.IndexOf(SeriesViewFactory.ViewTypes, SeriesViewFactory.GetViewType(chart.SeriesTemplate.View));
                list.SelectedIndexChanged += (s, e) => chart.SeriesTemplate.ChangeView(SeriesViewFactory.ViewTypes[list.SelectedIndex]);
                return list;
            }
            if (page == AppearancePage)
            {
                var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
                var legend = new CheckBox { Text = "Legenda", Checked = chart.Legend.Visible, AutoSize = true };
                legend.CheckedChanged += (s, e) => { chart.Legend.Visible = legend.Checked; chart.Invalidate(); };
                var labels = new CheckBox { Text = "Etykiety danych", Checked = chart.SeriesTemplate.LabelsVisibility == DefaultBoolean.True, AutoSize = true };
                labels.CheckedChanged += (s, e) => { chart.SeriesTemplate.LabelsVisibility = labels.Checked ? DefaultBoolean.True : DefaultBoolean.False; chart.Invalidate(); };
                panel.Controls.Add(legend);
                panel.Controls.Add(labels);
                return panel;
            }
            // Every page except the chart and appearance pages shows the whole series template or
            // diagram in a plain property grid. DevExpress gives each of these pages its own
            // dedicated editors instead.
            var grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            bool ofSeries = page == SeriesPage || page == DataPage || page == AnnotationPage;
            grid.VisibleChanged += (s, e) => grid.SelectedObject = ofSeries ? chart.SeriesTemplate : (object)chart.Diagram;
            grid.PropertyValueChanged += (s, e) => chart.Invalidate();
            return grid;
        }
    }

    public class WizardGroup
    {
        readonly List<WizardPage> pages;

        internal WizardGroup(params WizardPage[] pages)
        {
            this.pages = pages.ToList();
        }

        public IEnumerable<WizardPage> Pages { get { return pages.AsReadOnly(); } }

        public void UnregisterPage(WizardPage page)
        {
            pages.Remove(page);
        }
    }

    public class WizardPage
    {
        internal WizardPage(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; }
    }

    public class WizardPage<TTab> : WizardPage
    {
        internal WizardPage(string caption) : base(caption)
        {
        }

        /// <summary>The tabs of the page that are not shown.</summary>
        public List<TTab> HiddenPageTabs { get; } = new List<TTab>();
    }

    public class WizardChartPage : WizardPage<ChartPageTab>
    {
        internal WizardChartPage(string caption) : base(caption)
        {
        }
    }

    public class WizardDiagramPage : WizardPage<DiagramPageTab>
    {
        internal WizardDiagramPage(string caption) : base(caption)
        {
        }
    }

    public class WizardAxisPage : WizardPage<AxisPageTab>
    {
        internal WizardAxisPage(string caption) : base(caption)
        {
        }
    }

    public class WizardAnnotationPage : WizardPage<AnnotationPageTab>
    {
        internal WizardAnnotationPage(string caption) : base(caption)
        {
        }
    }

    public class WizardDataPage : WizardPage<DataPageTab>
    {
        internal WizardDataPage(string caption) : base(caption)
        {
        }
    }

    public enum ChartPageTab
    {
        ViewSpecificOptionsSetting,
        AdditionalPropertiesSetting
    }

    public enum DiagramPageTab
    {
        General,
        Content
    }

    public enum AxisPageTab
    {
        General,
        Constant
    }

    public enum AnnotationPageTab
    {
        General,
        Constant
    }

    public enum DataPageTab
    {
        Filtering,
        Sorting,
        SummaryFunction
    }
}
