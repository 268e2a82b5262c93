using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AxSTOCKCHARTXLib;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using STOCKCHARTXLib;
using Xunit;

namespace FenneDor.Tests
{
    /// <summary>
    /// The historical and intraday chart views against the stand-in server, read back through
    /// the StockChartX stand-in.
    /// </summary>
    [Collection("Program")]
    public class ChartTests : IDisposable
    {
        private readonly ProgramFixture program;
        private readonly List<Form> hosts = new List<Form>();

        public ChartTests(ProgramFixture program)
        {
            this.program = program;
            program.EnsureLoggedIn();
            if (WELSAVOGlobals.mainWindow == null)
            {
                // As Program.Main: the main window, then the package locks.
                WELSAVOGlobals.mainWindow = new WELSAVOMainWindow();
                WELSAVOGlobals.packageManager.PerformInitialLocks();
                WELSAVOGlobals.marketDataCache.PopulateFilteredMarketsListAsPerPackage();
            }
        }

        public void Dispose()
        {
            foreach (Form host in hosts)
            {
                host.Dispose();
            }
        }

        private static Instrument Stock(string key)
        {
            return WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments[key];
        }

        private static Instrument FirstStock(int skip)
        {
            return WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments.Values
                .Where(i => !i.IsSpecial && i.ToString() != "" && i.ToString() != "---").OrderBy(i => i.Key).Skip(skip).First();
        }

        /// <summary>A shown worksheet cell: base panel and view container, as a worksheet holds them.</summary>
        private WELSAVOWorksheetBasePanel NewCell()
        {
            Form host = new Form();
            host.Size = new System.Drawing.Size(800, 600);
            WELSAVOWorksheetBasePanel panel = new WELSAVOWorksheetBasePanel();
            host.Controls.Add(panel);
            host.Show();
            hosts.Add(host);
            return panel;
        }

        /// <summary>Opens a view as a worksheet template or NewView does.</summary>
        private Control Open(string uri, Instrument selected)
        {
            WELSAVOGlobals.userDataCache.SelectedInstrument = selected;
            WELSAVOWorksheetViewContainer container = new WELSAVOWorksheetViewContainer(NewCell(), "Chart", null);
            Control view = WELSAVOUiController.GetViewControl(uri, "Chart", container);
            container.ChildControl = view;
            return view;
        }

        private static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 400 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
            Assert.True(done());
        }

        /// <summary>Waits for the view's background load to end.</summary>
        private static void Loaded(Control view)
        {
            Pump(() => view.Enabled && !((WELSAVOHistoricalChartView)view).WorksheetViewContainer.Busy);
        }

        private static AxStockChartX Chart(Control view)
        {
            return Find<AxStockChartX>(view).Single();
        }

        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                {
                    yield return (T)c;
                }
                foreach (T t in Find<T>(c))
                {
                    yield return t;
                }
            }
        }

        /// <summary>Clicks a menu item of the chart's menu bar, found by its text.</summary>
        private static void Menu(Control view, string text)
        {
            ToolStripItem item = Find<MenuStrip>(view).SelectMany(m => Items(m.Items)).First(i => i.Text == text);
            item.PerformClick();
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu != null)
                {
                    foreach (ToolStripItem child in Items(menu.DropDownItems))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>Runs act on the dialog titled title as soon as it shows.</summary>
        private static void OnDialog(string title, Action<Form> act)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
                if (dialog != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    act(dialog);
                }
            };
            timer.Start();
        }

        private static void Click(Control parent, string text)
        {
            Find<Button>(parent).First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        private static string Title(Control view)
        {
            return ((IFISWorksheetView)view).WorksheetViewContainer.Title;
        }

        /// <summary>The bars the server answers getOHLCVDataAsCSV with, as the view asks for them.</summary>
        private static string[][] ServerBars(Instrument instr, WELSAVOHistoricalChartView view)
        {
            string csv = WELSAVOGlobals.webService.getOHLCVDataAsCSV(WELSAVOGlobals.session.SessionID, 1, 1, instr.Key, view.FromDate, view.ToDate, view.IntervalType);
            return csv.Trim().Split('\n').Skip(1).Select(r => r.Split(',')).ToArray();
        }

        /// <summary>Types key on a quotes grid whose row 4 is selected; returns the view that replaced it.</summary>
        private Control ShortcutOnQuotesRow(char key, out Instrument rowInstrument)
        {
            WELSAVOWorksheetBasePanel cell = NewCell();
            WELSAVOWorksheetViewContainer container = new WELSAVOWorksheetViewContainer(cell, "Quotes", null);
            WELSAVOStandardDataGridView grid = (WELSAVOStandardDataGridView)WELSAVOUiController.GetViewControl("fisview:///stddatagrid/ctp1b/quotes", "Quotes", container);
            container.ChildControl = grid;
            Pump(() => grid.RowCount > 5);
            grid.CurrentCell = grid.Rows[4].Cells[0];
            rowInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(grid, 4);
            Assert.Same(rowInstrument, WELSAVOGlobals.userDataCache.SelectedInstrument);
            cell.WELSAVOWorksheetBasePanel_KeyPress(grid, new KeyPressEventArgs(key));
            Pump(() => ((WELSAVOWorksheetViewContainer)cell.ChildControl).ChildControl != grid);
            return ((WELSAVOWorksheetViewContainer)cell.ChildControl).ChildControl;
        }

        [Fact]
        public void ShortcutHOnAQuotesRowChartsThatRow()
        {
            Instrument row;
            WELSAVOHistoricalChartView view = (WELSAVOHistoricalChartView)ShortcutOnQuotesRow('H', out row);
            Loaded(view);
            Assert.Same(row, view.DefaultInstrument);
            Assert.Equal("Historical Chart - Daily - " + row, Title(view));
        }

        [Fact]
        public void HistoricalChartOpensOnTheSelectedInstrumentAndDrawsDailyWeeklyMonthlyBars()
        {
            Instrument instr = FirstStock(3);
            WELSAVOHistoricalChartView view = (WELSAVOHistoricalChartView)Open("fisview:///chart/historical/ctp1b", instr);
            Assert.Equal("fisview:///chart/historical", view.Uri);
            Loaded(view);
            ToolStripContainer tc = Find<ToolStripContainer>(view).Single();
            System.IO.File.AppendAllText("/tmp/w8/dbg.txt", "\nview " + view.Bounds + " tc " + tc.Bounds + " left " + tc.LeftToolStripPanel.Bounds + " strip " + tc.LeftToolStripPanel.Controls[0].Bounds + " content " + tc.ContentPanel.Bounds + " chart " + Chart(view).Bounds + " " + ((ToolStrip)tc.LeftToolStripPanel.Controls[0]).LayoutStyle);
            AxStockChartX chart = Chart(view);
            string sym = instr.ToString();
            Assert.Equal("Historical Chart - Daily - " + sym, Title(view));

            foreach (string interval in new[] { "1", "7", "30" })
            {
                view.IntervalType = interval;
                view.LoadDefaultInstrumentChart();
                Loaded(view);
                string[][] bars = ServerBars(instr, view);
                Assert.True(bars.Length > 1);
                Assert.Equal(bars.Select(b => double.Parse(b[4])), chart.GetSeries(sym + ".close").Values);
                Assert.Equal(bars.Select(b => double.Parse(b[2])), chart.GetSeries(sym + ".high").Values);
                // volume in thousands, in its own panel
                Assert.Equal(bars.Select(b => double.Parse(b[5]) / 1000), chart.GetSeries(sym + ".volume").Values);
                Assert.Equal(1, chart.GetSeries(sym + ".volume").Panel);
            }
            Assert.Equal("Historical Chart - Monthly - " + sym, Title(view));
        }
    }
}
