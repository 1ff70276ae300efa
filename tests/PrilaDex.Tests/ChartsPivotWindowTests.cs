/*
 * These tests open the pivot grid with chart through ChartsClientFacade.ShowPivotGridWithChart on
 * a three-row sales table, change it through its controls and menus, and check the grid's cells,
 * the chart's series, the window's title and what the host is sent. PivotChartWindow builds chart
 * descriptions from layout XML and opens the window on one, with its own save and undo handlers on
 * the facade's static events. It finds the grid, the chart, buttons and menu entries by name or
 * caption. Its save handler records every description sent and keeps the last one the host
 * accepted, which its undo handler returns. An undo therefore reloads that save or, before any,
 * the opening description.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPivotGrid;
using PrilaDex.Charts;
using PrilaDex.Charts.ClientFacade;
using PrilaDex.Charts.Definitions;
using PrilaDex.Charts.UI;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>The pivot grid with chart opened through the facade as the host opens it, with the host's save and undo
    /// handlers; while it is open, the local application data (its UI settings) is a folder of the tests.</summary>
    sealed class PivotChartWindow : IDisposable
    {
        /// <summary>
        /// These type names are the keys under which a description keeps each control's layout:
        /// SetLayoutStreamForControl files a layout under one, and Layout finds it again through
        /// the LayoutSet's ControlType attribute.
        /// </summary>
        const string PivotType = "PrilaDex.Charts.UI.eldelorPivotGridControl", ChartType = "DevExpress.XtraCharts.ChartControl";
        /// <summary>
        /// A field initializer runs before the constructor's body, so XDG_DATA_HOME points at the
        /// tests' folder before the window opens and reads its settings. Dispose ends it last.
        /// </summary>
        readonly EnvironmentVariable dataHome = new EnvironmentVariable("XDG_DATA_HOME", ChartsListWindow.DataFolder);
        readonly SaveChartDefinitionEventHandler<SaveChartDescriptionXmlDataEventArgs> save;
        readonly UndoChangesChartDefinitionEventHandler<UndoChangesChartDataEventArgs> undo;

        /// <summary>Opens the window; the host answers a save with saveStatus and an undo with the last saved description.</summary>
        public PivotChartWindow(MemoryStream description, AppSessionData session, int saveStatus = BaseOperationStatus.Successfull)
        {
            // Starts as the opening description's bytes, so an undo before any accepted save
            // reloads the description the window opened with.
            LastSaved = description?.ToArray();
            save = (s, e) =>
            {
                // XDocument.Load reads from the stream's current position, so the stream is
                // rewound to read the whole description whatever position the writer left.
                e.DescriptionXmlData.Seek(0, SeekOrigin.Begin);
                Saved.Add(XDocument.Load(e.DescriptionXmlData));
                // ToArray copies the whole buffer regardless of position. Only an accepted save
                // replaces LastSaved, so after a refused one undo still reloads the earlier
                // description.
                if (saveStatus == BaseOperationStatus.Successfull) LastSaved = e.DescriptionXmlData.ToArray();
                return new SaveChartDataResult { Status = saveStatus };
            };
            // LastSaved is read when the undo happens, not when the handler is made, and each undo
            // gets a fresh stream positioned at its start.
            undo = (s, e) => new UndoChangesChartDataResult { DescriptionXmlData = new MemoryStream(LastSaved) };
            ChartsClientFacade.SaveChartDescriptionData += save;
            ChartsClientFacade.UndoChangesChartDescriptionData += undo;
            Form = ChartsClientFacade.ShowPivotGridWithChart(null, new ChartData(Data(), description), session, null);
            // Processes the messages queued by opening the window before the tests look at its
            // controls.
            Application.DoEvents();
            // Find searches all descendants; Single requires exactly one control with each name
            // and throws otherwise.
            Grid = (eldelorPivotGridControl)Form.Controls.Find("pivotGrid", true).Single();
            Chart = (ChartControl)Form.Controls.Find("chart", true).Single();
        }

        public Form Form { get; }
        public eldelorPivotGridControl Grid { get; }
        public ChartControl Chart { get; }
        public List<XDocument> Saved { get; } = new List<XDocument>();
        public byte[] LastSaved { get; private set; }

        /// <summary>
        /// Each row's Zysk is Przychód minus Koszt: 200 − 150 = 50, 100 − 80 = 20, 300 − 330 = −30.
        /// Zachód has a single product and a loss, which the totals and margin tests rely on.
        /// </summary>
        public static DataSet Data()
        {
            var table = new DataTable("Sprzedaz");
            table.Columns.Add("Region");
            table.Columns.Add("Produkt");
            table.Columns.Add("Przychód", typeof(decimal));
            table.Columns.Add("Koszt", typeof(decimal));
            table.Columns.Add("Zysk", typeof(decimal));
            table.Rows.Add("Północ", "Woda", 200m, 150m, 50m);
            table.Rows.Add("Północ", "Sok", 100m, 80m, 20m);
            table.Rows.Add("Zachód", "Woda", 300m, 330m, -30m);
            var set = new DataSet("Zestawienie");
            set.Tables.Add(table);
            return set;
        }

        /// <summary>A chart's description as the host keeps it: a name and the layouts of the grid and the chart.</summary>
        public static MemoryStream Description(string name, string pivotLayout, string chartLayout, bool buildIn = false, string filter = null)
        {
            // Every description gets a new Guid. BuildIn marks it as built in, which the
            // refused-save test needs.
            var description = new ChartDescriptionData((MemoryStream)null) { Name = name, Guid = Guid.NewGuid(), BuildIn = buildIn };
            if (filter != null) description.XmlDataDescription.AppFilter.TextDescription = filter;
            description.SetLayoutStreamForControl(PivotType, new MemoryStream(Encoding.UTF8.GetBytes(pivotLayout)));
            description.SetLayoutStreamForControl(ChartType, new MemoryStream(Encoding.UTF8.GetBytes(chartLayout)));
            // The copy is a new stream over the description's bytes, positioned at 0, so the
            // window reads it from the start.
            return new MemoryStream(description.XmlStream.ToArray());
        }

        /// <summary>Region in the rows, the revenue in the data, the product hidden; a line chart without legend.</summary>
        public static MemoryStream RegionRevenue(string filter = null)
        {
            // The optional filter text goes into the description's AppFilter; the print test
            // expects it in the page header.
            return Description("Przychód wg regionów",
                "<XtraSerializer><Fields>" + Field("fRegion", "Region", "RowArea") + Field("fPrzychod", "Przychód", "DataArea")
                + Field("fProdukt", "Produkt", "FilterArea", visible: false) + "</Fields></XtraSerializer>",
                "<ChartControl><ViewType>Line</ViewType><Legend><Visible>False</Visible></Legend></ChartControl>", filter: filter);
        }

        public static string Field(string name, string fieldName, string area, bool visible = true, string more = "")
        {
            // A bool formats as True or False, and more is inserted raw inside Item. For example,
            // Field("fRegion", "Region", "RowArea") gives Item with Name fRegion, FieldName
            // Region, Area RowArea and Visible True.
            return string.Format("<Item><Name>{0}</Name><FieldName>{1}</FieldName><Area>{2}</Area><Visible>{3}</Visible>{4}</Item>", name, fieldName, area, visible, more);
        }

        /// <summary>The layout of a control in a saved description.</summary>
        public static XElement Layout(XDocument description, string controlType)
        {
            // Single throws unless exactly one LayoutSet has the type and its Layout holds exactly
            // one element, so a test fails at once on a missing or doubled layout.
            return description.Descendants("LayoutSet").Single(s => (string)s.Attribute("ControlType") == controlType).Element("Layout").Elements().Single();
        }

        public static XElement PivotLayout(XDocument description) { return Layout(description, PivotType); }
        public static XElement ChartLayout(XDocument description) { return Layout(description, ChartType); }

        public List<string> FieldsOf(PivotArea area)
        {
            return Grid.GetFieldsByArea(area).Select(f => f.FieldName).ToList();
        }

        /// <summary>A button of the window's bars (also when it stands in a bar's overflow).</summary>
        public ToolStripItem Button(string text)
        {
            // Walks every control of the form, not only its direct children, and takes each tool
            // strip's Items, which still hold entries moved to the overflow. First throws when no
            // item has the caption.
            return All(Form).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Text == text);
        }

        /// <summary>An entry of the pivot grid's popup menu (the window's own), as a context menu shows it.</summary>
        public ToolStripItem PivotMenu(string text)
        {
            // A new BarManager binds the window's private popup menu popMenuPivot to the grid. The
            // test then relies on the grid's ContextMenuStrip to show that menu's entries, opened
            // at the grid's top-left corner. Dispose disposes that strip.
            new DevExpress.XtraBars.BarManager().SetPopupContextMenu(Grid, OwnField<DevExpress.XtraBars.PopupMenu>("popMenuPivot"));
            Grid.ContextMenuStrip.Show(Grid, System.Drawing.Point.Empty);
            return Grid.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        /// <summary>An entry of a menu, found through its sub-menus as they open.</summary>
        public static ToolStripItem Entry(ToolStripItem menu, params string[] path)
        {
            // Each step opens the current item's drop-down, picks the entry with the next caption
            // and closes the drop-down again. Every item on the path but the last must therefore
            // be a ToolStripDropDownItem. For example, Entry(Button("Wykres"), "Pobierz sumy")
            // returns that entry of the Wykres menu.
            foreach (var text in path)
            {
                var opened = (ToolStripDropDownItem)menu;
                opened.ShowDropDown();
                menu = opened.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == text);
                opened.HideDropDown();
            }
            return menu;
        }

        /// <summary>The grid's lines as shown, their cells joined by "|".</summary>
        public List<string> Lines()
        {
            // The grid is expected to show its lines through a single DataGridView child.
            // string.Join writes a null cell as nothing, which gives the empty middle in "Północ
            // Suma||300".
            return Grid.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToList();
        }

        static IEnumerable<Control> All(Control control)
        {
            // Depth first: each control is followed by all of its descendants before its next
            // sibling.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// The window marks unsaved changes by ending its title with " *".
        /// </summary>
        public bool Changed { get { return Form.Text.EndsWith(" *"); } }

        /// <summary>The link that prints the chart and the table together (the window's own field).</summary>
        public DevExpress.XtraPrintingLinks.CompositeLink PrintLink { get { return OwnField<DevExpress.XtraPrintingLinks.CompositeLink>("eldelorCompositeLinkAll"); } }

        /// <summary>A private field of the window's control.</summary>
        T OwnField<T>(string name)
        {
            // Reads a non-public instance field declared on PivotGridWithChartControl. The control
            // is looked for only among the form's direct children, where exactly one is required.
            return (T)typeof(PivotGridWithChartControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(Form.Controls.OfType<PivotGridWithChartControl>().Single());
        }

        public void Dispose()
        {
            // The context menu exists only if a test opened it. The handlers come off the static
            // events after the form is gone, and the data folder setting ends last.
            Grid.ContextMenuStrip?.Dispose();
            Form.Dispose();
            ChartsClientFacade.SaveChartDescriptionData -= save;
            ChartsClientFacade.UndoChangesChartDescriptionData -= undo;
            dataHome.Dispose();
        }
    }

    [Collection("WinForms")]
    public class ChartsPivotWindowTests
    {
        /// <summary>
        /// The title is built from this session as the program name and version, then the company,
        /// then the chart's name, as in "PrilaDex 1.0 - Firma - Przychód".
        /// </summary>
        static AppSessionData User()
        {
            return new AppSessionData(false, "Jan Kowalski", "ERP", "Firma", "PrilaDex", "1.0");
        }

        [Fact]
        public void Open_OnTheHostsData_PivotsItAsTheDescriptionLaysItOut_AndClosingWritesTheWindowsSettings()
        {
            var layout = "<XtraSerializer><Fields>" + PivotChartWindow.Field("fRegion", "Region", "RowArea") + PivotChartWindow.Field("fProdukt", "Produkt", "ColumnArea")
                + PivotChartWindow.Field("fPrzychod", "Przychód", "DataArea") + "</Fields></XtraSerializer>";
            var description = PivotChartWindow.Description("Przychód", layout, "<ChartControl><ViewType>Line</ViewType><Legend><Visible>False</Visible></Legend></ChartControl>");
            // A file left by an earlier run is deleted, so the check after disposal proves this
            // window wrote it.
            string settings = Path.Combine(ChartsListWindow.DataFolder, "PrilaDex", "UIConfig", "UIConf.xml");
            if (File.Exists(settings)) File.Delete(settings);
            using (var window = new PivotChartWindow(description, User()))
            {
                Assert.Equal("PrilaDex 1.0 - Firma - Przychód", window.Form.Text);
                Assert.All(window.Grid.Fields, f => Assert.IsType<eldelorPivotGridField>(f));
                // lines Północ, Zachód, grand total; columns Sok, Woda, grand total
                Assert.Equal(new object[] { 100m, 200m, 300m, null, 300m, 300m, 100m, 500m, 600m }, Enumerable.Range(0, 9).Select(i => window.Grid.Cells.GetCellInfo(i % 3, i / 3).Value));
                Assert.Equal(ViewType.Line, SeriesViewFactory.GetViewType(window.Chart.SeriesTemplate.View));
                Assert.False(window.Chart.Legend.Visible);
                // a series per product, a point per region
                Assert.Equal(new[] { "Sok: Północ 100", "Woda: Północ 200", "Woda: Zachód 300" }, window.Chart.Series.SelectMany(s => s.Points.Select(p => s.Name + ": " + p.Argument + " " + p.Values[0])));

                // The window is unchanged, so closing it brings up no box.
                Assert.Empty(ChartsListWindow.Answer(window.Form.Close, DialogResult.OK));
            }
            Assert.True(File.Exists(settings));
        }

        [Fact]
        public void RowTotals_WithTwoRowFields_ATotalLinePerOuterValue_ChartedOnlyWhenSelectedAlone_ToggledFromThePivotMenu()
        {
            var layout = "<XtraSerializer><Fields>" + PivotChartWindow.Field("fRegion", "Region", "RowArea") + PivotChartWindow.Field("fProdukt", "Produkt", "RowArea")
                + PivotChartWindow.Field("fPrzychod", "Przychód", "DataArea") + "</Fields></XtraSerializer>";
            using (var window = new PivotChartWindow(PivotChartWindow.Description("Przychód", layout, "<ChartControl />"), User()))
            {
                // Zachód holds one product: the window shows totals for single values too
                Assert.Equal(new[] { "Północ|Sok|100", "Północ|Woda|200", "Północ Suma||300", "Zachód|Woda|300", "Zachód Suma||300", "Suma końcowa||600" }, window.Lines());
                // The third row, Północ Suma, is a total row, not a product row.
                Assert.Equal(PivotGridValueType.Total, window.Grid.Cells.GetCellInfo(0, 2).RowValueType);
                Func<IEnumerable<string>> points = () => window.Chart.Series.SelectMany(s => s.Points.Select(p => p.Argument + " " + p.Values[0]));
                // Selecting column 0 of all six rows, totals included, charts only the three
                // product rows, each argument joining region and product with " | ".
                window.Grid.Cells.MultiSelection.SetSelection(Enumerable.Range(0, 6).Select(y => new System.Drawing.Point(0, y)).ToArray());
                Assert.Equal(new[] { "Północ | Sok 100", "Północ | Woda 200", "Zachód | Woda 300" }, points());
                window.Grid.Cells.MultiSelection.SetSelection(new[] { new System.Drawing.Point(0, 2), new System.Drawing.Point(0, 4) });
                // Selected without product rows, the two region totals are charted.
                Assert.Equal(new[] { "Północ Suma 300", "Zachód Suma 300" }, points());

                // Through the grid's popup menu, Sumy then Suma cząstkowa wierszy turns the row
                // totals off; the grand total stays.
                PivotChartWindow.Entry(window.PivotMenu("Sumy"), "Suma cząstkowa wierszy").PerformClick();

                Assert.Equal(new[] { "Północ|Sok|100", "Północ|Woda|200", "Zachód|Woda|300", "Suma końcowa||600" }, window.Lines());
            }
        }

        [Fact]
        public void ChartSums_TheManualSumsMenuShowsOnlyWhileAutomaticSumsAreOff()
        {
            using (var window = new PivotChartWindow(PivotChartWindow.RegionRevenue(), User()))
            {
                // As the window opens, the Wykres menu's Pobierz sumy entry is not available.
                Assert.False(PivotChartWindow.Entry(window.Button("Wykres"), "Pobierz sumy").Available);

                // Entry reopens the menu for each lookup, so the entry's availability is read as
                // the menu stands after this click.
                PivotChartWindow.Entry(window.Button("Wykres"), "Domyślne pobieranie sum").PerformClick();

                Assert.True(PivotChartWindow.Entry(window.Button("Wykres"), "Pobierz sumy").Available);
            }
        }

        [Fact]
        public void Open_ThenAnyRedraw_SaysUnchanged_UntilTheLayoutChanges()
        {
            using (var window = new PivotChartWindow(PivotChartWindow.RegionRevenue(), User()))
            {
                // The button is taken once, and its Enabled is read after each step together with
                // the title's mark.
                var undo = window.Button("Przywróć stan zapisany");
                // Refreshing the data and changing the selection redraw the window but must leave
                // it unchanged.
                window.Grid.RefreshData();
                window.Grid.Cells.MultiSelection.SetSelection(new[] { new System.Drawing.Point(0, 1) });
                Assert.False(window.Changed);
                Assert.False(undo.Enabled);

                // Showing the Produkt field, hidden in RegionRevenue, is a change of layout: the
                // title gets its mark and undo is enabled.
                window.Grid.Fields.Single(f => f.FieldName == "Produkt").Visible = true;
                Assert.True(window.Changed);
                Assert.True(undo.Enabled);
            }
        }

        [Fact]
        public void Save_SendsTheHostADescriptionHoldingBothLayouts_AndClearsTheChangedMark()
        {
            using (var window = new PivotChartWindow(PivotChartWindow.RegionRevenue(), User()))
            {
                var produkt = window.Grid.Fields.Single(f => f.FieldName == "Produkt");
                produkt.Visible = true;
                // Produkt is put first in the column area, and the chart's view becomes a pie, so
                // both layouts change.
                produkt.SetAreaPosition(PivotArea.ColumnArea, 0);
                window.Chart.SeriesTemplate.ChangeView(ViewType.Pie);
                Assert.True(window.Changed);

                ((ToolStripSplitButton)window.Button("Zapisz")).PerformButtonClick();

                // PerformButtonClick runs the split button's own action rather than opening its
                // drop-down. Assert.Single requires exactly one description sent and returns it.
                var saved = Assert.Single(window.Saved);
                Assert.Equal("Przychód wg regionów", saved.Descendants("ChartProperties").Single().Element("Name").Value);
                var fields = PivotChartWindow.PivotLayout(saved).Element("Fields").Elements("Item").ToList();
                Assert.Equal("ColumnArea", fields.Single(f => f.Element("FieldName").Value == "Produkt").Element("Area").Value);
                Assert.Equal("RowArea", fields.Single(f => f.Element("FieldName").Value == "Region").Element("Area").Value);
                Assert.Equal("Pie", PivotChartWindow.ChartLayout(saved).Element("ViewType").Value);
                Assert.False(window.Changed);
            }
        }

        [Fact]
        public void Save_RefusedByTheHost_ShowsTheErrorAndKeepsTheChartAsItWas()
        {
            var description = PivotChartWindow.Description("Wbudowany", "<XtraSerializer />", "<ChartControl />", buildIn: true);
            // With saveStatus 1 the host refuses every save, so LastSaved stays the opening
            // description.
            using (var window = new PivotChartWindow(description, User(), saveStatus: 1))
            {
                // Every box is answered OK: first the one asking for the name, then the one with
                // the host's error.
                var captions = ChartsListWindow.Answer(((ToolStripSplitButton)window.Button("Zapisz jako")).PerformButtonClick, DialogResult.OK);

                Assert.Equal(2, captions.Count); // the name, then the error
                var sent = Assert.Single(window.Saved).Descendants("ChartProperties").Single();
                Assert.Equal("false", sent.Element("BuildIn").Value); // a user saves a built-in chart as his own copy
                Assert.Equal("PrilaDex 1.0 - Firma - Wbudowany", window.Form.Text);
                Assert.Equal("Zapisz jako", window.Button("Zapisz jako").Text); // still only "save as" for this user
            }
        }

        [Fact]
        public void Undo_ReloadsTheDescriptionTheHostReturns()
        {
            using (var window = new PivotChartWindow(PivotChartWindow.RegionRevenue(), User()))
            {
                // Region moves from the rows to the columns and the legend is shown, so both the
                // grid and the chart differ from the saved description.
                window.Grid.Fields.Single(f => f.FieldName == "Region").SetAreaPosition(PivotArea.ColumnArea, 0);
                window.Chart.Legend.Visible = true;
                Assert.True(window.Changed);

                window.Button("Przywróć stan zapisany").PerformClick();

                // The reload restores RegionRevenue's layout: Region alone in the rows, no column
                // fields, legend hidden.
                Assert.Equal(new[] { "Region" }, window.FieldsOf(PivotArea.RowArea));
                Assert.Empty(window.FieldsOf(PivotArea.ColumnArea));
                Assert.False(window.Chart.Legend.Visible);
                Assert.False(window.Changed);
            }
        }

        [Fact]
        public void PrintPreview_SheetsKeepSideMarginsOfAtLeast40_HeaderHoldsTheFilterOnce_FooterTheProgramOnce()
        {
            using (var window = new PivotChartWindow(PivotChartWindow.RegionRevenue("Okres: 2024"), User()))
            {
                window.Button("Parametry zestawienia").PerformClick(); // the filter shown above the chart
                // The left margin of 10 is below 40 and the right one of 60 above it, so the check
                // shows only a side under 40 is raised.
                window.PrintLink.Margins = new System.Drawing.Printing.Margins(10, 60, 5, 5);
                var preview = (ToolStripSplitButton)window.Button("Podgląd wydruku i eksportu");
                // The preview is opened twice; each time one box comes up and is answered Cancel.
                var captions = ChartsListWindow.Answer(() => { preview.PerformButtonClick(); preview.PerformButtonClick(); }, DialogResult.Cancel);

                Assert.Equal(2, captions.Count);
                var margins = window.PrintLink.Margins;
                // Only the left margin changes, to 40; the right margin, top and bottom keep their
                // values.
                Assert.Equal(new[] { 40, 60, 5, 5 }, new[] { margins.Left, margins.Right, margins.Top, margins.Bottom });
                var sheet = (DevExpress.XtraPrinting.PageHeaderFooter)window.PrintLink.PageHeaderFooter;
                // Despite two previews, the filter text stands once, in the middle part of the
                // header.
                Assert.Equal(new[] { "", "Okres: 2024", "" }, sheet.Header.Content.Cast<string>().Select(t => t.Trim()));
                var footer = sheet.Footer.Content.Cast<string>().ToList();
                Assert.Equal("Kontroler wykresów", footer[0].Trim());
                // The third footer part is compared untrimmed: the date and time placeholders are
                // kept exactly as written.
                Assert.Equal("[Date Printed] [Time Printed]", footer[2]);
            }
        }

        [Fact]
        public void MarzaAndIntegerRanges_FollowTheProgramsOwnPivotRules()
        {
            // Marza is not a column of the data set; the layout makes it an unbound field, so its
            // values are computed. The three integer ranges of Zysk are expected to be named Do 0,
            // Od 0 do 40 and Od 40, in that order.
            var layout = "<XtraSerializer><Fields>" + PivotChartWindow.Field("fRegion", "Region", "RowArea")
                + PivotChartWindow.Field("fMarza", "Marza", "DataArea", more: "<UnboundFieldName>Marza</UnboundFieldName><UnboundExpressionSage>True</UnboundExpressionSage>")
                + PivotChartWindow.Field("fZysk", "Zysk", "ColumnArea", more: "<GroupInterval>Custom</GroupInterval><GroupIntervalCustom>IntegerValues</GroupIntervalCustom>"
                    + "<IntegerValuesRanges><Item><ValueFrom>0</ValueFrom><ValueTo>0</ValueTo></Item><Item><ValueFrom>0</ValueFrom><ValueTo>40</ValueTo></Item>"
                    + "<Item><ValueFrom>40</ValueFrom><ValueTo>0</ValueTo></Item></IntegerValuesRanges>")
                + "</Fields></XtraSerializer>";
            using (var window = new PivotChartWindow(PivotChartWindow.Description("Marża", layout, "<ChartControl />"), User()))
            {
                // Zysk / Przychód * 100 over a cell's rows: Północ 20/100 (Od 0 do 40), 50/200 (Od 40), both 70/300; Zachód -30/300 (Do 0)
                Assert.Equal(new object[] { null, 20d, 25d, 70d / 300 * 100 }, Enumerable.Range(0, 4).Select(x => window.Grid.Cells.GetCellInfo(x, 0).Value));
                // Zachód's only row has a profit of −30 on revenue of 300, giving −10 in the first
                // range.
                Assert.Equal(-10d, window.Grid.Cells.GetCellInfo(0, 1).Value);
                // the profit's values shown as the ranges they fall in, ranges in their order (no range selected: the total too)
                Assert.Equal(new[] { "Do 0", "Od 0 do 40", "Od 40", "Suma końcowa" }, window.Chart.Series.Select(s => s.Name));
            }
        }
    }
}
