/*
 * These tests drive the chart list window through its own controls and check what reaches the host
 * through the facade's static events: a chart to run, a chart to delete, and a changed field of a
 * chart. Each test adds a handler that records the event's arguments and returns a result the test
 * can change between steps. It removes the handler in a finally block, because a handler left on a
 * static event would keep answering in later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using PrilaDex.Charts;
using PrilaDex.Charts.ClientFacade;
using PrilaDex.Charts.Definitions;
using Xunit;

namespace PrilaDex.Tests
{
    [Collection("WinForms")]
    public class ChartsClientFacadeTests
    {
        /// <summary>
        /// Three charts in one group with the IDs 1, 2 and 4, of which only 1 is built in. Because
        /// the IDs skip 3, an asserted 2 or 4 shows that the chart's ID reached the host, not its
        /// place in the list.
        /// </summary>
        static ChartListData Charts()
        {
            return ChartsListWindow.ListXml(
                ChartsListWindow.Chart(1, "Sprzedaż", "Sprzedaż wg miesięcy", buildIn: true),
                ChartsListWindow.Chart(2, "Sprzedaż", "Moja sprzedaż"),
                ChartsListWindow.Chart(4, "Sprzedaż", "Sprzedaż wg klientów"));
        }

        [Fact]
        public void Run_InADialogList_ClosesTheListAndHandsTheFocusedChartToTheHost()
        {
            var run = new List<int>();
            RunForAllChartEventHandler<ChartDataEventArgs> host = (s, e) => run.Add(e.ID);
            ChartListClientFacade.RunChartForAll += host;
            try
            {
                Form shown = null;
                using (new EnvironmentVariable("XDG_DATA_HOME", ChartsListWindow.DataFolder))
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        // Ticks that come before the dialog is up find no modal form and wait for
                        // the next tick. The timer stops only once the form is found, so it acts
                        // just once.
                        var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                        if (form == null) return;
                        timer.Stop();
                        var tree = (DevExpress.XtraTreeList.TreeList)form.Controls.Find("treeList2", true).Single();
                        // The test expects the tree's second top-level node to be the chart with
                        // ID 2, which is what the host must receive.
                        tree.FocusedNode = tree.Nodes[1];
                        foreach (var item in AllItems(form)) if (item.Text == "Wykonaj") item.PerformClick();
                    };
                    timer.Start();
                    shown = ChartListClientFacade.ShowChartsList(null, Charts(), new AppSessionData(false) { IsDialog = true }, null);
                }
                Assert.False(shown.Visible);
                Assert.Equal(new[] { 2 }, run);
            }
            finally
            {
                ChartListClientFacade.RunChartForAll -= host;
            }
        }

        /// <summary>
        /// Collects the top-level items of the tool strips among a control's children, then those
        /// of every descendant; drop-down entries are not included. Each level is made into a list,
        /// so the whole set is gathered before the caller's first click closes the form and changes
        /// the controls being walked.
        /// </summary>
        static IEnumerable<ToolStripItem> AllItems(Control control)
        {
            return control.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
                .Concat(control.Controls.Cast<Control>().SelectMany(AllItems)).ToList();
        }

        [Fact]
        public void Delete_Confirmed_ReachesTheHost_AndTheRowGoesOnlyWhenTheHostSucceeds()
        {
            var removed = new List<int>();
            var answer = new SaveChartDataResult { Status = BaseOperationStatus.Successfull };
            // The handler reads the variable answer at each call, so assigning a new result to it
            // below changes what the host returns from then on.
            RemoveChartEventHandler<ChartDataEventArgs> host = (s, e) => { removed.Add(e.ID); return answer; };
            ChartListClientFacade.RemoveChartDefinition += host;
            try
            {
                using (var list = new ChartsListWindow(Charts(), new AppSessionData(false)))
                {
                    var delete = list.Button("Usuń");
                    list.Charts.FocusedNode = list.Node(2);
                    Assert.Single(ChartsListWindow.Answer(delete.PerformClick, DialogResult.No));
                    Assert.Empty(removed);

                    Assert.Single(ChartsListWindow.Answer(delete.PerformClick, DialogResult.Yes));
                    Assert.Equal(new[] { 2 }, removed);
                    Assert.Equal(new object[] { "Sprzedaż wg klientów", "Sprzedaż wg miesięcy" }, ChartsListWindow.Shown(list.Charts, "Name"));

                    answer = new SaveChartDataResult();
                    answer.SetError("Wykres jest używany.", 1);
                    list.Charts.FocusedNode = list.Node(4);
                    // With the host reporting an error, the confirmation is followed by a box with
                    // the operation's result. The host has been asked about chart 4, yet both
                    // remaining rows stay.
                    var boxes = ChartsListWindow.Answer(delete.PerformClick, DialogResult.Yes, DialogResult.OK);
                    Assert.Equal(2, boxes.Count);
                    Assert.StartsWith("Wynik operacji", boxes[1]);
                    Assert.Equal(new[] { 2, 4 }, removed);
                    Assert.Equal(2, ChartsListWindow.Shown(list.Charts, "Name").Count);

                    // Without a host handler the facade answers with an error: nothing is removed.
                    ChartListClientFacade.RemoveChartDefinition -= host;
                    Assert.Equal(2, ChartsListWindow.Answer(delete.PerformClick, DialogResult.Yes, DialogResult.OK).Count);
                    Assert.Equal(2, ChartsListWindow.Shown(list.Charts, "Name").Count);
                }
            }
            finally
            {
                ChartListClientFacade.RemoveChartDefinition -= host;
            }
        }

        [Fact]
        public void Changes_RenameInPlaceAndActive_ReachTheHostWithTheFieldThatChanged()
        {
            var changes = new List<Tuple<int, string, XElement>>();
            var answer = new SaveChartDataResult();
            SaveChangeChartEventHandler<ChartDataEventArgs> host = (s, e) =>
            {
                // The description arrives as UTF-8 bytes. A leading byte order mark is trimmed,
                // since XElement.Parse takes text and the mark would stand before the root
                // element.
                changes.Add(Tuple.Create(e.ID, e.NazwaZmienionegoPola, XElement.Parse(Encoding.UTF8.GetString(e.XmlData.ToArray()).TrimStart('\uFEFF'))));
                return answer;
            };
            ChartListClientFacade.SaveChangeChartDefinition += host;
            try
            {
                using (var list = new ChartsListWindow(Charts(), new AppSessionData(false)))
                {
                    // The first click on the name cell opens no editor; a second click on the same
                    // cell does.
                    list.Click(list.Node(2), "Name");
                    Assert.Null(list.Editor);
                    list.Click(list.Node(2), "Name");
                    list.Editor.Text = "Sprzedaż moich klientów";
                    Assert.True(list.Button("Zapisz").Available);
                    // The rename is held until Zapisz is pressed. Only then does the host get the
                    // chart's ID, the name of the changed field and the description carrying the
                    // new name.
                    list.Button("Zapisz").PerformClick();

                    Assert.Equal(2, changes[0].Item1);
                    Assert.Equal("Name", changes[0].Item2);
                    Assert.Equal("Sprzedaż moich klientów", (string)changes[0].Item3.Element("ChartProperties").Element("Name"));
                    Assert.Equal("Sprzedaż moich klientów", list.Node(2).GetValue(list.Charts.Columns["Name"].AbsoluteIndex));
                    Assert.False(list.Button("Zapisz").Available);

                    // A built-in chart cannot be renamed, but it can be made active.
                    list.Click(list.Node(1), "Active");
                    // Unlike the rename, a change of Active reaches the host at the click itself,
                    // without Zapisz.
                    Assert.Equal(Tuple.Create(1, "Active"), Tuple.Create(changes[1].Item1, changes[1].Item2));
                    Assert.True((bool)changes[1].Item3.Element("ChartProperties").Element("Active"));

                    // A change the host refuses is taken back.
                    answer.SetError("Brak uprawnień.", 1);
                    // The refused change still reaches the host with Active set to true and brings
                    // up one box; afterwards the row shows false again.
                    Assert.Single(ChartsListWindow.Answer(() => list.Click(list.Node(4), "Active"), DialogResult.OK));
                    Assert.True((bool)changes[2].Item3.Element("ChartProperties").Element("Active"));
                    Assert.Equal(false, list.Node(4).GetValue(list.Charts.Columns["Active"].AbsoluteIndex));
                }
            }
            finally
            {
                ChartListClientFacade.SaveChangeChartDefinition -= host;
            }
        }
    }
}
