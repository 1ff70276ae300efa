/*
 * Opens the charts list the way the host does and checks what it shows and lets a user do.
 * ChartsListWindow opens the form through ChartListClientFacade and finds the folder and chart
 * trees in it. It reads the rows shown by hit-testing the screen, clicks cells by calling the
 * protected mouse handlers, and answers message boxes from a timer. While a window is open,
 * XDG_DATA_HOME points at a test folder, so the saved window position goes to a file the tests can
 * delete and check. The tests cover a list given as XML or as a DataSet, the delete and rename
 * rights for each session kind, and the window coming back to its bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using PrilaDex.Charts;
using PrilaDex.Charts.ClientFacade;
using PrilaDex.Charts.UI;
using Xunit;

namespace PrilaDex.Tests
{
    /// <summary>Sets an environment variable until disposed.</summary>
    sealed class EnvironmentVariable : IDisposable
    {
        /// <summary>
        /// old may be null when the variable was unset; setting null back in Dispose removes the
        /// variable again.
        /// </summary>
        readonly string name, old;

        public EnvironmentVariable(string name, string value)
        {
            this.name = name;
            // Read before it is overwritten, so Dispose can restore it.
            old = Environment.GetEnvironmentVariable(name);
            Environment.SetEnvironmentVariable(name, value);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(name, old);
        }
    }

    /// <summary>The list of charts opened through the facade as the host opens it, and what a user does on it. While it
    /// is open, the local application data (where the list keeps its window's place) is a folder of the tests.</summary>
    sealed class ChartsListWindow : IDisposable
    {
        /// <summary>
        /// The test for the window's place expects its settings file under this folder, in
        /// PrilaDex/UIConfig.
        /// </summary>
        public static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "PrilaDex.Tests.Charts");
        /// <summary>
        /// A field initializer, so the variable is already set when the constructor opens the form.
        /// </summary>
        readonly EnvironmentVariable dataHome = new EnvironmentVariable("XDG_DATA_HOME", DataFolder);

        public ChartsListWindow(ChartListData data, AppSessionData session)
        {
            // DoEvents processes pending window messages before the controls are searched for.
            Form = ChartListClientFacade.ShowChartsList(null, data, session, null);
            Application.DoEvents();
            Control = Form.Controls.OfType<ChartsListControl>().Single();
            // Searches all nested controls by name; Single throws unless exactly one tree has that
            // name.
            Folders = (TreeList)Control.Controls.Find("treeList1", true).Single();
            Charts = (TreeList)Control.Controls.Find("treeList2", true).Single();
        }

        public Form Form { get; }
        public ChartsListControl Control { get; }
        public TreeList Folders { get; }
        public TreeList Charts { get; }

        public static ChartProperties Chart(int id, string group, string name, bool buildIn = false, bool readOnly = false)
        {
            // Each chart gets a new Guid. GroupID.Name is the group that becomes a folder in the
            // list.
            var chart = new ChartProperties { Id = id, Name = name, BuildIn = buildIn, ReadOnly = readOnly, Guid = Guid.NewGuid() };
            chart.GroupID.Name = group;
            return chart;
        }

        /// <summary>The list as the host describes it in XML.</summary>
        public static ChartListData ListXml(params ChartProperties[] charts)
        {
            // Serialized and rewound to position 0, then passed as the stream with no DataSet. The
            // DataSet test passes the opposite pair.
            var list = new ChartListDescription { Version = 1, ChartsLists = new ChartList() };
            list.ChartsLists.ChartDescriptionList.AddRange(charts);
            var stream = new MemoryStream();
            new XmlSerializer(typeof(ChartListDescription)).Serialize(stream, list);
            stream.Position = 0;
            return new ChartListData(null, stream);
        }

        public TreeListNode Node(int id)
        {
            // Looks only at the top-level nodes of the chart tree. Single throws unless exactly
            // one row has that Id.
            return Charts.Nodes.Single(n => (int)n.GetValue(Charts.Columns["Id"].AbsoluteIndex) == id);
        }

        /// <summary>The values of a field in the rows shown, top to bottom.</summary>
        public static List<object> Shown(TreeList tree, string field)
        {
            var nodes = new List<TreeListNode>();
            // Tests each pixel row at x = 5 and keeps each node the first time it is hit. The
            // result follows the screen order, sorting included. A row taller than one pixel is
            // added once, and rows below the tree's height are left out.
            for (int y = 0; y < tree.Height; y++)
            {
                var node = tree.CalcHitInfo(new Point(5, y)).Node;
                if (node != null && !nodes.Contains(node)) nodes.Add(node);
            }
            return nodes.Select(n => n.GetValue(tree.Columns[field].AbsoluteIndex)).ToList();
        }

        public ToolStripItem Button(string text)
        {
            // First throws when no tool strip item has exactly this text.
            return All(Control).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Text == text);
        }

        static IEnumerable<Control> All(Control control)
        {
            // Depth first: each control comes before its own children.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// While a cell is being edited its editor is a TextBox inside the tree; otherwise this is
        /// null.
        /// </summary>
        public TextBox Editor { get { return Charts.Controls.OfType<TextBox>().SingleOrDefault(); } }

        /// <summary>A mouse click (press and release) on a cell of the charts.</summary>
        public void Click(TreeListNode node, string field)
        {
            var column = Charts.Columns[field];
            // Steps 2 pixels down and 4 across until a point hits the wanted node and column. It
            // throws when the cell is scrolled off or its column is not shown.
            for (int y = 0; y < Charts.Height; y += 2)
                for (int x = 0; x < Charts.Width; x += 4)
                {
                    var hit = Charts.CalcHitInfo(new Point(x, y));
                    if (hit.Node != node || hit.Column != column) continue;
                    var args = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                    // The methods are looked up on Control but invoked on the tree, so the tree's
                    // own overrides run through virtual dispatch.
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Charts, new object[] { args });
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Charts, new object[] { args });
                    return;
                }
            throw new InvalidOperationException("cell not shown: " + field);
        }

        /// <summary>Runs what opens modal windows (message boxes) and answers each with the next answer (the last one
        /// repeats); returns the captions of the windows, in order.</summary>
        public static List<string> Answer(Action open, params DialogResult[] answers)
        {
            var captions = new List<string>();
            // The WinForms timer ticks on the UI thread while open() waits in a modal loop. Each
            // tick finds a visible modal form, records its caption and sets its DialogResult,
            // which closes it. The answer index is min(count, answers) - 1. With answers Yes, No,
            // the first window gets Yes, the second No, and a third No again.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                    if (modal == null) return;
                    captions.Add(modal.Text);
                    modal.DialogResult = answers[Math.Min(captions.Count, answers.Length) - 1];
                };
                timer.Start();
                open();
            }
            // The using block has disposed the timer by now, so it does not answer windows opened
            // later.
            return captions;
        }

        public void Dispose()
        {
            // Undone in reverse order of creation: the form first, then the variable set before it
            // opened.
            Form.Dispose();
            dataHome.Dispose();
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another. These tests share
    /// Application.OpenForms and the environment variable.
    /// </summary>
    [Collection("WinForms")]
    public class ChartsUITests
    {
        static ChartListData ThreeCharts()
        {
            // Two Sprzedaż charts, Id 1 built in and Id 2 plain, and one read-only Zakupy chart,
            // Id 3. They are listed as 1, 3, 2, so the expected order shows the tree's own
            // sorting.
            return ChartsListWindow.ListXml(
                ChartsListWindow.Chart(1, "Sprzedaż", "Sprzedaż wg miesięcy", buildIn: true),
                ChartsListWindow.Chart(3, "Zakupy", "Zakupy wg dostawców", readOnly: true),
                ChartsListWindow.Chart(2, "Sprzedaż", "Moja sprzedaż"));
        }

        [Fact]
        public void List_FromTheHostsXml_ShowsAFolderPerGroup_AndTheChartsOfTheChosenFolder()
        {
            using (var list = new ChartsListWindow(ThreeCharts(), new AppSessionData(false)))
            {
                Assert.True(list.Folders.Visible);
                // One folder per distinct group, in name order, and the first folder is focused.
                // Only the two Sprzedaż charts are shown, with Moja sprzedaż first although it was
                // added last.
                Assert.Equal(new object[] { "Sprzedaż", "Zakupy" }, ChartsListWindow.Shown(list.Folders, "Katalog"));
                Assert.Equal(new object[] { "Moja sprzedaż", "Sprzedaż wg miesięcy" }, ChartsListWindow.Shown(list.Charts, "Name"));

                list.Folders.FocusedNode = list.Folders.Nodes[1];
                Assert.Equal(new object[] { "Zakupy wg dostawców" }, ChartsListWindow.Shown(list.Charts, "Name"));
                // Choosing a folder only filters what is shown; the table behind the list still
                // holds all three charts.
                Assert.Equal(3, list.Control.ListData.Data.Tables["lista"].Rows.Count);
            }
        }

        [Fact]
        public void List_FromTheHostsDataSet_WithOneGroup_ShowsNoFolders()
        {
            var data = new eldelorDataSet();
            // Both rows share the group Kadry, and with a single group the folder tree is hidden.
            data.lista.AddlistaRow(7, "Kadry", "Zatrudnienie", true, false, 1, false, 1, 5, "admin", Guid.NewGuid(), "", false, false);
            data.lista.AddlistaRow(8, "Kadry", "Absencje", false, true, 1, true, 1, 5, "admin", Guid.NewGuid(), "", false, false);
            using (var list = new ChartsListWindow(new ChartListData(data, null), new AppSessionData(false)))
            {
                Assert.False(list.Folders.Visible);
                Assert.Equal(new object[] { "Absencje", "Zatrudnienie" }, ChartsListWindow.Shown(list.Charts, "Name"));
            }
        }

        [Fact]
        public void Rights_DeleteAndRename_AreOfferedOnlyWhereTheUserMayDoThem()
        {
            // With AppSessionData(false), the built-in chart 1 and the read-only chart 3 cannot be
            // deleted but the plain chart 2 can. Chart 3 opens no editor on a second click of its
            // focused name. With AppSessionData(true), chart 3 can be deleted too, while chart 1
            // still cannot.
            using (var list = new ChartsListWindow(ThreeCharts(), new AppSessionData(false)))
            {
                var delete = list.Button("Usuń");
                list.Charts.FocusedNode = list.Node(1);
                Assert.False(delete.Enabled);
                list.Charts.FocusedNode = list.Node(2);
                Assert.True(delete.Enabled);

                list.Folders.FocusedNode = list.Folders.Nodes[1];
                list.Charts.FocusedNode = list.Node(3);
                Assert.False(delete.Enabled);
                // The first click focuses the cell. The second click lands on the already focused
                // cell, where a rename would start.
                list.Click(list.Node(3), "Name");
                list.Click(list.Node(3), "Name");
                Assert.Null(list.Editor);
            }
            using (var list = new ChartsListWindow(ThreeCharts(), new AppSessionData(true)))
            {
                var delete = list.Button("Usuń");
                list.Charts.FocusedNode = list.Node(1);
                Assert.False(delete.Enabled);
                list.Folders.FocusedNode = list.Folders.Nodes[1];
                list.Charts.FocusedNode = list.Node(3);
                Assert.True(delete.Enabled);
            }
        }

        [Fact]
        public void Window_ClosedAndOpenedAgain_ComesBackWhereItWas()
        {
            string file = Path.Combine(ChartsListWindow.DataFolder, "PrilaDex", "UIConfig", "LZGUIConf.xml");
            // Deleted first, so the check after closing proves this run wrote the file.
            if (File.Exists(file)) File.Delete(file);
            using (var list = new ChartsListWindow(ThreeCharts(), new AppSessionData(false)))
            {
                list.Form.Bounds = new Rectangle(40, 30, 600, 300);
                list.Form.Close();
            }
            Assert.True(File.Exists(file));
            using (var list = new ChartsListWindow(ThreeCharts(), new AppSessionData(false)))
                Assert.Equal(new Rectangle(40, 30, 600, 300), list.Form.Bounds);
        }
    }
}
