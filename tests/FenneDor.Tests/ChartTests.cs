/*
 * Drives the program's historical and intraday chart views through its main window and checks what
 * the chart control holds afterwards. The server is steered with text commands sent through the
 * fixture. Each test opens its view with NewView or Open, which record the owning form so that
 * Dispose closes it even when an assertion fails part way through. Expected bars are requested
 * from the web service with the view's own dates and interval, so the comparison follows whatever
 * data the server holds. A dialog is answered by a WhenShown handler, which must be registered
 * before the menu click that opens it. The "Program" collection shares one ProgramFixture, and
 * xUnit never runs tests of the same collection in parallel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxSTOCKCHARTXLib;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.Plugins;
using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dialog;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using STOCKCHARTXLib;
using Xunit;
using static FenneDor.Tests.Drive;

namespace FenneDor.Tests
{
    /// <summary>
    /// The historical and intraday chart views against the stand-in server, read back through
    /// the StockChartX stand-in.
    /// </summary>
    [Collection("Program")]
    public class ChartTests : IDisposable
    {
        /// <summary>
        /// Both URIs end in a symbol segment. The opened views report their Uri without that
        /// segment, as the Quotes shortcut test and the first intraday test assert.
        /// </summary>
        private const string Historical = "fisview:///chart/historical/ctp1b";
        private const string Intraday = "fisview:///chart/intraday/ctp1b";

        /// <summary>
        /// Shared fixture for the collection. The tests use its Server to send commands and its
        /// UserBase as the folder for saved files.
        /// </summary>
        private readonly ProgramFixture program;
        private readonly WELSAVOMainWindow window;
        /// <summary>
        /// Forms opened by the current test, added as soon as each view or worksheet is created. A
        /// template-loaded worksheet is added here too.
        /// </summary>
        private readonly List<Form> worksheets = new List<Form>();

        /// <summary>
        /// xUnit builds a new instance for every test, so every test starts logged in, with the
        /// main window present and the feed running.
        /// </summary>
        public ChartTests(ProgramFixture program)
        {
            this.program = program;
            program.EnsureLoggedIn();
            window = program.EnsureMainWindow(true);
            EnsureFeedRunning();
        }

        /// <summary>
        /// xUnit calls this after each test. It closes every recorded form in the order the forms
        /// were opened.
        /// </summary>
        public void Dispose()
        {
            foreach (Form worksheet in worksheets)
            {
                WorksheetUi.CloseWorksheet(worksheet);
            }
        }

        #region Helpers

        /// <summary>
        /// Market 1, segment 1, without special instruments and without those whose text is empty
        /// or "---". Ordering by Key makes ElementAt(n) pick the same share in every test while the
        /// cache keeps the same instruments. The query is lazy and runs again on each access.
        /// </summary>
        private static IEnumerable<Instrument> Stocks
        {
            get
            {
                return WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments.Values
                    .Where(i => !i.IsSpecial && i.ToString() != "" && i.ToString() != "---").OrderBy(i => i.Key);
            }
        }

        /// <summary>A share not traded today, suspended so that the server's own trading leaves it alone.</summary>
        private Instrument Quiet(int n)
        {
            // Prepending "" turns a null field value into an empty string before StartsWith.
            // Skip(n) lets Quiet(0) and Quiet(1) hand two tests different shares. First throws if
            // too few shares qualify.
            Instrument quiet = Stocks.Where(i => !i.Fields.ContainsKey(205) && !("" + i.Fields[613]).StartsWith("I")).Skip(n).First();
            // The test goes on only after field 613 reads "I" in the local cache, so the status
            // change has reached the program before the view opens.
            program.Server.Send("status " + quiet.Key + " I");
            Assert.True(WaitFor(() => ("" + quiet.Fields[613]) == "I"));
            return quiet;
        }

        /// <summary>Opens a view through the main window's NewView (a worksheet closed at the end of the test).</summary>
        private Control NewView(string name, string uri)
        {
            // The form holding the view is recorded before the view is returned, so even a view
            // whose load later fails is closed in Dispose.
            Control view = window.NewView(null, name, uri);
            worksheets.Add(view.FindForm());
            return view;
        }

        /// <summary>Opens a chart through the main window's NewView and waits for its first load.</summary>
        private T Open<T>(string uri, Instrument selected) where T : WELSAVOHistoricalChartView
        {
            // The selection is set before NewView creates the view. The cast throws if the URI
            // opens another view type. The constraint admits the intraday view because it derives
            // from the historical one.
            WELSAVOGlobals.userDataCache.SelectedInstrument = selected;
            T view = (T)NewView("Chart", uri);
            Loaded(view);
            return view;
        }

        /// <summary>Waits for the view's background load to end.</summary>
        private static void Loaded(WELSAVOHistoricalChartView view)
        {
            // The view counts as loaded once it is enabled again and its container no longer
            // reports Busy. The assertion fails if WaitFor gives up.
            Assert.True(WaitFor(() => view.Enabled && !view.WorksheetViewContainer.Busy));
        }

        private static void Reload(WELSAVOHistoricalChartView view)
        {
            // Loads again with whatever the test set on the view beforehand, such as interval,
            // dates or resolution, then waits for the load to end.
            view.LoadDefaultInstrumentChart();
            Loaded(view);
        }

        private static AxStockChartX Chart(Control view)
        {
            // Single throws if the view holds no chart control or more than one.
            return WorksheetUi.All<AxStockChartX>(view).Single();
        }

        private static StockChartXSeries Series(Control view, string suffix)
        {
            AxStockChartX chart = Chart(view);
            // Price and indicator series are named by the chart's Symbol plus a suffix such as
            // ".close". Tests take a null result from GetSeries to mean the series is absent.
            return chart.GetSeries(chart.Symbol + suffix);
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            // Depth-first walk of the items: each item comes before the items of its own
            // drop-down, so submenu entries at any depth are reachable.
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

        /// <summary>A menu item or tool button of the view, by its text or tool tip.</summary>
        private static ToolStripItem Item(Control view, string text)
        {
            // Matches on Text or ToolTipText across every tool strip, so tool buttons without text
            // are found by their tip. The first match wins and First throws if nothing matches.
            // Texts are compared exactly, which is why "MACD " keeps its trailing space.
            return WorksheetUi.All<ToolStrip>(view).SelectMany(m => Items(m.Items)).First(i => i.Text == text || i.ToolTipText == text);
        }

        /// <summary>Clicks the item; a dialog it opens is answered by the WhenShown given before.</summary>
        private static void Menu(Control view, string text)
        {
            // A modal dialog opened by the click runs inside this call, so the WhenShown handler
            // has to exist already.
            Item(view, text).PerformClick();
        }

        private static void Click(Control parent, string text)
        {
            // Removing '&' lets a caption with a mnemonic, such as "&OK", match "OK".
            WorksheetUi.All<Button>(parent).First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        private static void Check(Control parent, string text)
        {
            // Same caption matching as Click. Setting Checked raises the radio button's own change
            // events, as a user's click would.
            WorksheetUi.All<RadioButton>(parent).First(b => b.Text.Replace("&", "") == text).Checked = true;
        }

        /// <summary>The chart control reports a right click on the item called name.</summary>
        private static void RightClick(Control view, ObjectType type, string name)
        {
            // Reads the chart's ItemRightClick handler by name and calls it with the item's type,
            // name and the point (10, 10). The view then decides whether its context menu applies
            // to that item.
            AxStockChartX chart = Chart(view);
            Field<_DStockChartXEvents_ItemRightClickEventHandler>(chart, "ItemRightClick")(chart, new _DStockChartXEvents_ItemRightClickEvent(type, name, 10, 10));
        }

        private static string Title(WELSAVOHistoricalChartView view)
        {
            return view.WorksheetViewContainer.Title;
        }

        /// <summary>The bars the server answers getOHLCVDataAsCSV with, as the view asks for them.</summary>
        private static string[][] ServerBars(Instrument instr, WELSAVOHistoricalChartView view)
        {
            // The query uses the view's current FromDate, ToDate and IntervalType, so the expected
            // bars match the request the view itself made.
            string csv = WELSAVOGlobals.webService.getOHLCVDataAsCSV(WELSAVOGlobals.session.SessionID, 1, 1, instr.Key, view.FromDate, view.ToDate, view.IntervalType);
            // Trim drops the trailing newline so no empty row is left. Skip(1) drops the header
            // line. The tests read columns 2, 4 and 5 as high, close and volume; for example a row
            // "d,1,3,0.5,2,12500" gives high 3, close 2 and volume 12500.
            return csv.Trim().Split('\n').Skip(1).Select(r => r.Split(',')).ToArray();
        }

        /// <summary>The latest past day with trades of instr in the tracking cache.</summary>
        private static DateTime PastTradingDay(Instrument instr)
        {
            TrackingInstrument tracking = WELSAVOGlobals.trackingDataManager.GetTrackingInstrument(instr);
            // Starts from yesterday, so today is never returned. The first earlier day with at
            // least one tracking record wins.
            DateTime day = DateTime.Today.AddDays(-1);
            while (tracking.GetTrackingDataForDay(day).Count == 0)
            {
                day = day.AddDays(-1);
            }
            return day;
        }

        #endregion

        #region Historical chart

        /// <summary>Job 1: shortcut H on a quote grid row.</summary>
        [Fact]
        public void ShortcutHOnAQuotesRowChartsThatRow()
        {
            // The grid is waited on until it has more than five rows, so row index 4 exists.
            WELSAVOStandardDataGridView grid = (WELSAVOStandardDataGridView)NewView("Quotes", WorksheetUi.QuotesUri);
            WELSAVOWorksheetBasePanel cell = grid.WorksheetBasePanel;
            Assert.True(WaitFor(() => grid.RowCount > 5));
            // Making row 4 current is what ties the shortcut to that row. The row's instrument is
            // fetched from the data provider for the comparison below.
            grid.CurrentCell = grid.Rows[4].Cells[0];
            Instrument row = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(grid, 4);

            // A key typed on the grid reaches the container through the grid's KeyPress.
            Raise(grid, "OnKeyPress", new KeyPressEventArgs('H'));
            // The cell was taken before the key press because the chart replaces the grid in the
            // same cell. The cell's container now holds the historical view.
            WELSAVOHistoricalChartView view = (WELSAVOHistoricalChartView)((WELSAVOWorksheetViewContainer)cell.ChildControl).ChildControl;
            Loaded(view);
            Assert.Equal("fisview:///chart/historical", view.Uri);
            Assert.Same(row, view.DefaultInstrument);
            Assert.Equal("Historical Chart - Daily - " + row, Title(view));
        }

        /// <summary>Job 2: daily, weekly and monthly bars from getOHLCVDataAsCSV, volume in its panel.</summary>
        [Fact]
        public void HistoricalChartDrawsDailyWeeklyMonthlyBarsWithVolume()
        {
            // The element at index 3 of the ordered stocks is the default share for most tests in
            // this class.
            Instrument instr = Stocks.ElementAt(3);
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, instr);
            Assert.Equal("Historical Chart - Daily - " + instr, Title(view));
            // The intervals are given in days. The last one, "30", leaves the title at Monthly, as
            // checked after the loop.
            foreach (string interval in new[] { "1", "7", "30" })
            {
                view.IntervalType = interval;
                Reload(view);
                // Requested after Reload so that the new interval is part of the request. More
                // than one bar keeps the comparison from passing on an empty series.
                string[][] bars = ServerBars(instr, view);
                Assert.True(bars.Length > 1);
                // Invariant culture parses the CSV's '.' decimals the same way under any machine
                // locale.
                Assert.Equal(bars.Select(b => double.Parse(b[2], CultureInfo.InvariantCulture)), Series(view, ".high").Values);
                Assert.Equal(bars.Select(b => double.Parse(b[4], CultureInfo.InvariantCulture)), Series(view, ".close").Values);
                // in thousands, in a panel of its own
                Assert.Equal(bars.Select(b => double.Parse(b[5], CultureInfo.InvariantCulture) / 1000), Series(view, ".volume").Values);
                // Panel 0 holds the prices, and volume goes in the panel below it.
                Assert.Equal(1, Series(view, ".volume").Panel);
            }
            Assert.Equal("Historical Chart - Monthly - " + instr, Title(view));

            // an index (segment 2) has no volume panel
            Instrument index = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[2].Instruments.Values.First(i => !i.IsSpecial && i.ToString() != "");
            // The instrument is set directly on the view, and Reload then charts it with the
            // current interval.
            view.DefaultInstrument = index;
            Reload(view);
            Assert.True(Series(view, ".close").Values.Count > 0);
            Assert.Null(Series(view, ".volume"));
            // With no volume series only the price panel is left.
            Assert.Equal(1, Chart(view).PanelCount);
        }

        /// <summary>A Score share or index (market 101) charts the bars of the BTS instrument it stands for.</summary>
        [Fact]
        public void ScoreRowsChartTheBarsOfTheirBtsInstruments()
        {
            Instrument bts = Stocks.ElementAt(3);
            Instrument score = null;
            // The Score instrument is looked up in market 101 by the BTS share's field 601.
            // Waiting covers an entry that is not in the cache yet. The out variable is assigned
            // inside the lambda once the lookup succeeds.
            Assert.True(WaitFor(() => WELSAVOGlobals.marketDataCache.Markets[101].MarketSegments[1].Instruments.TryGetValue(bts.Fields[601].ToString(), out score)));
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, score);
            // The expected bars are those of the BTS share, not of the Score row that was opened.
            string[][] bars = ServerBars(bts, view);
            Assert.True(bars.Length > 1);
            Assert.Equal(bars.Select(b => double.Parse(b[4], CultureInfo.InvariantCulture)), Series(view, ".close").Values);

            // Index "200" of market 101's segment 2. Only a non-trivial close series is checked
            // here.
            view.DefaultInstrument = WELSAVOGlobals.marketDataCache.Markets[101].MarketSegments[2].Instruments["200"];
            Reload(view);
            Assert.True(Series(view, ".close").Values.Count > 1);
        }

        /// <summary>Job 3: File > Load Symbol.</summary>
        [Fact]
        public void LoadSymbolDialogLoadsTheChosenInstrumentIntervalStyleAndRange()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            Instrument other = Stocks.ElementAt(6);
            // The handler picks the instrument, the weekly interval, the past-52-weeks range and
            // the bar style, then presses Load Chart.
            WhenShown("Load Historical Chart", d =>
            {
                WorksheetUi.All<WELSAVOHistoricalChartDialog>(d).Single().SelectedInstrument = other;
                Check(d, "Weekly");
                Check(d, "Past 52 weeks");
                Check(d, "Bar Chart");
                Click(d, "Load Chart");
            });
            Menu(view, "Load Symbol");
            Loaded(view);
            Assert.Same(other, view.DefaultInstrument);
            // The range starts 365 days before today, not 52 times 7 = 364, written as dd-MM-yyyy.
            Assert.Equal(DateTime.Today.AddDays(-365).ToString("dd-MM-yyyy"), view.FromDate);
            Assert.Equal(WELSAVOHistoricalChartView.ChartDataRangeType.Past52Weeks, view.DataRangeType);
            Assert.Equal("Historical Chart - Weekly - " + other, Title(view));
            // The bar style chosen in the dialog shows up as the OHLC series type.
            Assert.Equal(SeriesType.OHLC, Series(view, ".close").Type);
            // The count is compared against a request made with the view's new range and interval.
            Assert.Equal(ServerBars(other, view).Length, Series(view, ".close").Values.Count);
        }

        /// <summary>Job 4: F4 and the Quick Load button open the one instrument picker.</summary>
        [Fact]
        public void F4AndQuickLoadPickAnotherInstrument()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            // Index 7 goes through F4 on the chart and index 8 through Quick Load. Both passes
            // expect the same "Select Instrument" dialog, with a fresh handler each time.
            foreach (int n in new[] { 7, 8 })
            {
                Instrument other = Stocks.ElementAt(n);
                WhenShown("Select Instrument", d =>
                {
                    WorksheetUi.All<InputSymbol>(d).Single().SelectedInstrument = other;
                    Click(d, "OK");
                });
                if (n == 7)
                {
                    // F4 is raised on the chart control itself, where a user's key press would
                    // arrive.
                    Raise(Chart(view), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.F4));
                }
                else
                {
                    Menu(view, "Quick Load");
                }
                Loaded(view);
                Assert.Same(other, view.DefaultInstrument);
                Assert.Equal("Historical Chart - Daily - " + other, Title(view));
            }
        }

        /// <summary>Job 5: an instrument dropped on the view's container.</summary>
        [Fact]
        public void DroppedInstrumentIsCharted()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            Instrument other = Stocks.ElementAt(9);
            // The data object carries the Instrument itself.
            DataObject data = new DataObject(other);
            // Drag enter offers all effects with none chosen yet. The container is expected to
            // answer Copy.
            DragEventArgs enter = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            Raise(view.WorksheetViewContainer, "OnDragEnter", enter);
            Assert.Equal(DragDropEffects.Copy, enter.Effect);
            // The drop is then raised with the Copy effect the container accepted.
            Raise(view.WorksheetViewContainer, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
            Loaded(view);
            Assert.Same(other, view.DefaultInstrument);
            Assert.Equal("Historical Chart - Daily - " + other, Title(view));
        }

        /// <summary>Job 6: Save Chart, Load Chart, Save as Bitmap.</summary>
        [Fact]
        public void ChartIsSavedLoadedAndSavedAsBitmap()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            AxStockChartX chart = Chart(view);
            // Both files go under the fixture's UserBase.
            string file = Path.Combine(program.UserBase, "chart.scf");
            string bitmap = Path.Combine(program.UserBase, "chart.bmp");
            // Copied to an array now, because the series is emptied before the chart is loaded
            // back.
            double[] closes = Series(view, ".close").Values.ToArray();

            // Answers the next "Save As" file dialog with this path.
            OnFileDialog("Save As", file);
            Menu(view, "Save Chart");
            Assert.True(File.Exists(file));

            // With every series removed, the closes checked below can only come back from the
            // saved file.
            chart.RemoveAllSeries();
            OnFileDialog("Open", file);
            Menu(view, "Load Chart");
            Assert.Equal(closes, Series(view, ".close").Values);

            OnFileDialog("Save As", bitmap);
            Menu(view, "Save as Bitmap");
            // The first two bytes of a BMP file are the ASCII characters "BM".
            Assert.Equal("BM", new string(File.ReadAllBytes(bitmap).Take(2).Select(b => (char)b).ToArray()));
        }

        /// <summary>Job 7: the View menu's settings and zoom.</summary>
        [Fact]
        public void ViewMenuSetsScaleGridsTitlesInfoBoxCrosshairsAndZoom()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            AxStockChartX chart = Chart(view);
            Menu(view, "Semi-Log");
            Assert.Equal(ScaleType.SemiLog, chart.ScaleType);
            Menu(view, "Linear");
            Assert.Equal(ScaleType.Linear, chart.ScaleType);
            Menu(view, "Align Left");
            // Alignment values as the chart reports them: 1 after Align Left, 2 after Align Right.
            Assert.Equal(1, chart.ScaleAlignment);
            Menu(view, "Align Right");
            Assert.Equal(2, chart.ScaleAlignment);
            Menu(view, "Show X Grid");
            Menu(view, "Show Y Grid");
            Menu(view, "Display Titles");
            Menu(view, "Enable Left Click Box");
            // One click on each of these four items leaves all four settings off.
            Assert.False(chart.XGrid || chart.YGrid || chart.DisplayTitles || chart.DisplayInfoText);
            Menu(view, "Show Crosshairs");
            Assert.True(chart.CrossHairs);

            // Each Zoom In hides two records, for example 250 records to 248 visible. Zoom Out and
            // Reset Zoom both bring the count back to the full 250.
            int records = chart.RecordCount;
            Menu(view, "Zoom In");
            Assert.Equal(records - 2, chart.VisibleRecordCount);
            Menu(view, "Zoom Out");
            Assert.Equal(records, chart.VisibleRecordCount);
            Menu(view, "Zoom In");
            Menu(view, "Reset Zoom");
            Assert.Equal(records, chart.VisibleRecordCount);
        }

        /// <summary>Job 7: the Right Drawing Space and Set Y Scale dialogs.</summary>
        [Fact]
        public void RightDrawingSpaceAndYScaleDialogsSetTheChart()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            AxStockChartX chart = Chart(view);
            WhenShown("Right Drawing Space", d =>
            {
                // The dialog has a single numeric field, the width in pixels.
                WorksheetUi.All<NumericUpDown>(d).Single().Value = 40;
                Click(d, "OK");
            });
            Menu(view, "Right Drawing Space");
            Assert.Equal(40, chart.RightDrawingSpacePixels);

            decimal offeredMax = 0;
            WhenShown("Set Y Scale", d =>
            {
                InputYScale input = WorksheetUi.All<InputYScale>(d).Single();
                // The maximum the dialog offers is read before it is overwritten. It must equal
                // the highest value of the high series.
                offeredMax = input.MaxPrice;
                input.MaxPrice = 100;
                input.MinPrice = 1;
                Click(d, "OK");
            });
            Menu(view, "Set Y Scale");
            Assert.Equal((decimal)Series(view, ".high").Values.Max(), offeredMax);
            double max, min;
            // Panel 0 now has a fixed scale of 100 down to 1. After Reset, TryGetYScale reports no
            // fixed scale.
            Assert.True(chart.TryGetYScale(0, out max, out min));
            Assert.Equal(new[] { 100.0, 1.0 }, new[] { max, min });

            WhenShown("Set Y Scale", d => Click(d, "Reset"));
            Menu(view, "Set Y Scale");
            Assert.False(chart.TryGetYScale(0, out max, out min));
        }

        /// <summary>Job 8: the drawing tools.</summary>
        [Fact]
        public void DrawingToolsDrawTheirStudiesAndClearAllRemovesThem()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            AxStockChartX chart = Chart(view);
            // Menu text to the study type expected on the newest drawing, which is the last entry
            // of Drawings.
            Dictionary<string, StudyType> studies = new Dictionary<string, StudyType>
            {
                { "Ellipse", StudyType.byEllipse }, { "Rectangle", StudyType.byRectangle }, { "Speed Lines", StudyType.bySpeedLines },
                { "Gann Fan", StudyType.byGannFan }, { "Fibonacci Arcs", StudyType.byFibonacciArcs }, { "Fibonacci Fan", StudyType.byFibonacciFan },
                { "Fibonacci Retracements", StudyType.byFibonacciRetracement }, { "Fibonacci Time Zones", StudyType.byFibonacciTimeZones },
                { "Quadrant Lines", StudyType.byQuadrantLines }, { "Raff Regression", StudyType.byRaffRegression },
            };
            foreach (KeyValuePair<string, StudyType> study in studies)
            {
                Menu(view, study.Key);
                Assert.Equal(study.Value, chart.Drawings.Last().StudyType);
                if (study.Value == StudyType.byFibonacciFan)
                {
                    // the fan is given its ratios once drawn
                    Assert.Equal(new[] { 0.236, 0.382, 0.5, 0.618, 1.0 }, chart.Drawings.Last().Params.OrderBy(p => p.Key).Select(p => p.Value));
                }
            }
            // These three tools are told apart by name, by object type and by a null study type.
            Menu(view, "Draw Solid Rectangle");
            Assert.Equal("Test z-Order Back", chart.Drawings.Last().Name);
            Menu(view, "Add Text");
            Assert.Equal(ObjectType.Text, chart.Drawings.Last().ObjectType);
            Menu(view, "Trend Line");
            Assert.Null(chart.Drawings.Last().StudyType);

            Menu(view, "Clear All Drawings");
            Assert.Empty(chart.Drawings);
        }

        /// <summary>Job 9: technical indicators, overlaid on the prices or in a panel of their own.</summary>
        [Fact]
        public void TechnicalIndicatorsGoOnThePricePanelOrANewPanel()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            AxStockChartX chart = Chart(view);
            // Overlays must land on price panel 0.
            Dictionary<string, Indicator> overlays = new Dictionary<string, Indicator>
            {
                { "Simple Moving Average", Indicator.byMovingAvg }, { "Parabolic SAR", Indicator.byParabolicSAR },
                { "Bollinger Bands", Indicator.byBollinger }, { "Moving Average Envelop", Indicator.byMAEnv },
            };
            // Each of these must open a new panel. Panels are numbered from 0, so the new index
            // equals the count before the click; with prices and volume present the count is 2 and
            // RSI lands in panel 2.
            Dictionary<string, Indicator> panels = new Dictionary<string, Indicator>
            {
                { "Relative Strength Indicator", Indicator.byRSI }, { "Accumulation / Distribution", Indicator.byAccuSwing },
                { "MACD ", Indicator.byMACD }, { "Historical Volatility", Indicator.byVolatility },
                { "Momentum Oscillator", Indicator.byMomentumOsci }, { "Williams %R", Indicator.byWillR },
                { "Stochastic Oscillator", Indicator.bySTO },
            };
            foreach (KeyValuePair<string, Indicator> overlay in overlays)
            {
                Menu(view, overlay.Key);
                Assert.Equal(overlay.Value, chart.Series.Last().Indicator);
                Assert.Equal(0, chart.Series.Last().Panel);
            }
            foreach (KeyValuePair<string, Indicator> panel in panels)
            {
                int panelCount = chart.PanelCount;
                Menu(view, panel.Key);
                Assert.Equal(panel.Value, chart.Series.Last().Indicator);
                Assert.Equal(panelCount, chart.Series.Last().Panel);
            }
            // 4 overlays plus 7 panel indicators. Counting distinct names counts each indicator
            // once, however many entries in Series share its name.
            Assert.Equal(11, chart.Series.Select(s => s.Name).Distinct().Count(s => chart.GetSeries(s).Indicator != null));
        }

        /// <summary>Job 10: chart styles; a line chart is rebuilt from the close alone.</summary>
        [Fact]
        public void ChartStylesSwitchBetweenBarsCandlesAndLine()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            AxStockChartX chart = Chart(view);
            // Taken under the default style, so every later style must keep the same number of
            // bars.
            int bars = Series(view, ".close").Values.Count;
            Menu(view, "Bar Chart");
            Assert.Equal(SeriesType.OHLC, Series(view, ".open").Type);
            Menu(view, "Candlestick 2D");
            Assert.Equal(SeriesType.CandleStick, Series(view, ".low").Type);
            Assert.False(chart.ThreeDStyle);
            Menu(view, "Candlestick 3D");
            Assert.True(chart.ThreeDStyle);
            Menu(view, "Line Chart");
            Assert.Null(Series(view, ".open"));
            // The line chart keeps only ".close", drawn at weight 3, and still holds one value per
            // bar.
            Assert.Equal(3, Series(view, ".close").Weight);
            Assert.Equal(bars, Series(view, ".close").Values.Count);
            // Going back from the line chart rebuilds ".high" with the full bar count.
            Menu(view, "Bar Chart");
            Assert.Equal(bars, Series(view, ".high").Values.Count);
            Assert.Equal(WELSAVOHistoricalChartView.ChartBarStyle.BarChart, view.BarStyle);
        }

        /// <summary>Job 11: right-click deletes an indicator or a drawing, not the prices.</summary>
        [Fact]
        public void RightClickDeletesIndicatorsAndDrawings()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            AxStockChartX chart = Chart(view);
            Menu(view, "MACD ");
            // The names are taken from the newest series and drawing, so the right clicks below
            // target exactly what was just added.
            string macd = chart.Series.Last().Name;
            Menu(view, "Gann Fan");
            string fan = chart.Drawings.Last().Name;

            RightClick(view, ObjectType.ChartSeries, macd);
            // The first item of the series context menu deletes the series the right click named.
            Field<ContextMenuStrip>(view, "seriesContextMenuStrip").Items[0].PerformClick();
            Assert.Null(chart.GetSeries(macd));

            RightClick(view, ObjectType.Gann, fan);
            Field<ContextMenuStrip>(view, "drawingObjectContextMenuStrip").Items[0].PerformClick();
            // The Gann fan was the only drawing, so deleting it leaves the list empty.
            Assert.Empty(chart.Drawings);

            // the price series, the line's ".close" among them, get no menu
            foreach (string price in new[] { ".high", ".close" })
            {
                RightClick(view, ObjectType.ChartSeries, chart.Symbol + price);
                Field<ContextMenuStrip>(view, "seriesContextMenuStrip").Items[0].PerformClick();
                // Clicking the menu's first item after a right click on a price series leaves that
                // series in place.
                Assert.NotNull(Series(view, price));
            }
        }

        /// <summary>Job 12: the scroll bar follows the zoom and scrolls the visible records.</summary>
        [Fact]
        public void ScrollBarFollowsZoomAndScrolls()
        {
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, Stocks.ElementAt(3));
            AxStockChartX chart = Chart(view);
            HScrollBar bar = WorksheetUi.All<HScrollBar>(view).Single();
            // The bar stays hidden while every record is visible.
            Assert.False(bar.Visible);
            // Five zoom-ins hide ten records, so part of the range is off screen.
            for (int i = 0; i < 5; i++)
            {
                Menu(view, "Zoom In");
            }
            Assert.True(bar.Visible);
            // The thumb position follows the first visible record.
            Assert.Equal(chart.FirstVisibleRecord, bar.Value);
            // the thumb can reach the last records
            Assert.Equal(chart.FirstVisibleRecord, bar.Maximum - bar.LargeChange + 1);

            int visible = chart.VisibleRecordCount;
            // Setting Value alone does not raise Scroll in WinForms, so the scroll event is raised
            // by hand.
            bar.Value = 3;
            Raise(bar, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, 3));
            Assert.Equal(3, chart.FirstVisibleRecord);
            // The last visible record is the first plus the visible count, for example 3 + 40 =
            // 43.
            Assert.Equal(3 + visible, chart.LastVisibleRecord);

            Menu(view, "Reset Zoom");
            Assert.False(bar.Visible);
        }

        /// <summary>Job 13: a worksheet template keeps the chart's parameters.</summary>
        [Fact]
        public void WorksheetTemplateRestoresTheChart()
        {
            Instrument instr = Stocks.ElementAt(10);
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, instr);
            // Monthly interval, line style and two colours, each of which the restored view is
            // checked for.
            view.IntervalType = "30";
            Menu(view, "Line Chart");
            view.BackColor = System.Drawing.Color.Navy;
            view.GridColor = System.Drawing.Color.Olive;
            string file = Path.Combine(program.UserBase, "chart.fwt");
            // The template is saved under the name "Charts", and loading returns that name.
            Assert.True(WELSAVOUiController.SaveWorksheetTemplate(view.WorksheetBasePanel, file, "Charts"));

            // Another share is selected before loading, so the restored view shows its instrument
            // came from the template.
            WELSAVOGlobals.userDataCache.SelectedInstrument = Stocks.ElementAt(1);
            // The new worksheet's form is recorded at once so Dispose closes it.
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            worksheets.Add(cell.FindForm());
            Assert.Equal("Charts", WELSAVOUiController.LoadWorksheetTemplate(cell, file));
            WELSAVOHistoricalChartView restored = (WELSAVOHistoricalChartView)((WELSAVOWorksheetViewContainer)cell.ChildControl).ChildControl;
            Loaded(restored);
            Assert.Same(instr, restored.DefaultInstrument);
            Assert.Equal("Historical Chart - Monthly - " + instr, Title(restored));
            Assert.Equal(WELSAVOHistoricalChartView.ChartBarStyle.LineChart, restored.BarStyle);
            Assert.Null(Series(restored, ".open"));
            Assert.Equal(ServerBars(instr, restored).Select(b => double.Parse(b[4], CultureInfo.InvariantCulture)), Series(restored, ".close").Values);
            // Compared as ARGB because Color equality also compares names, and a named colour
            // differs from the same colour built from numbers.
            Assert.Equal(System.Drawing.Color.Navy.ToArgb(), Chart(restored).ChartBackColor.ToArgb());
            Assert.Equal(System.Drawing.Color.Olive.ToArgb(), Chart(restored).Gridcolor.ToArgb());

            // the container's zoom reaches the chart
            restored.ZoomIn();
            Assert.Equal(Chart(restored).RecordCount - 2, Chart(restored).VisibleRecordCount);
        }

        /// <summary>Job 14: keys typed on the chart go to the worksheet's shortcuts.</summary>
        [Fact]
        public void ShortcutTypedOnTheChartOpensTheIntradayChart()
        {
            Instrument instr = Stocks.ElementAt(3);
            WELSAVOHistoricalChartView view = Open<WELSAVOHistoricalChartView>(Historical, instr);
            WELSAVOWorksheetBasePanel cell = view.WorksheetBasePanel;
            // 'I' typed on the historical chart opens the intraday chart in the same cell for the
            // same share.
            Raise(Chart(view), "OnKeyPress", new KeyPressEventArgs('I'));
            WELSAVOIntradayChartView intraday = (WELSAVOIntradayChartView)((WELSAVOWorksheetViewContainer)cell.ChildControl).ChildControl;
            Loaded(intraday);
            Assert.Equal("Intraday Chart - Tick - " + instr, Title(intraday));
        }

        #endregion

        #region Intraday chart

        /// <summary>Jobs 15 and 16: today's ticks from the tracking cache, without the quadrant and Raff tools.</summary>
        [Fact]
        public void IntradayChartDrawsTodaysTicks()
        {
            Instrument instr = Stocks.ElementAt(3);
            WELSAVOIntradayChartView view = Open<WELSAVOIntradayChartView>(Intraday, instr);
            Assert.Equal("fisview:///chart/intraday", view.Uri);
            // The intraday view must show both tools but keep them disabled.
            Assert.False(Item(view, "Quadrant Lines").Enabled || Item(view, "Raff Regression").Enabled);
            Assert.Equal("Intraday Chart - Tick - " + instr, Title(view));
            // Today's tracking records, read once. Ticks that arrive later only lengthen the
            // series, which is why only the first ticks.Count values are compared.
            IList<Dictionary<int, object>> ticks = WELSAVOGlobals.trackingDataManager.GetTrackingInstrument(instr).GetTrackingDataForDay(DateTime.Today);
            Assert.NotEmpty(ticks);
            // A trade from the feed meanwhile reaches the chart through the window thread.
            Assert.True(Drive.WaitFor(() => Series(view, ".last").Values.Count() >= ticks.Count));
            // Field 1 is boxed as a float and unboxing must name the exact type, so it is cast to
            // float before widening to double. Volume field 201 is read through its text.
            Assert.Equal(ticks.Select(t => (double)(float)t[1]), Series(view, ".last").Values.Take(ticks.Count));
            Assert.Equal(ticks.Select(t => (double)int.Parse(t[201].ToString())), Series(view, ".volume").Values.Take(ticks.Count));
        }

        /// <summary>Job 16: minute bars built from a past day's trades.</summary>
        [Fact]
        public void IntradayMinuteBarsAreBuiltFromTheDaysTrades()
        {
            Instrument instr = Stocks.ElementAt(3);
            WELSAVOIntradayChartView view = Open<WELSAVOIntradayChartView>(Intraday, instr);
            DateTime day = PastTradingDay(instr);
            // By-date mode with the same day as start and end, at five-minute bars.
            view.DataOn = WELSAVOIntradayChartView.ChartDataOn.ByDate;
            view.FromDate = view.ToDate = day.ToString("dd-MM-yyyy");
            view.Resolution = WELSAVOIntradayChartView.ChartResolution.FiveMinutes;
            Reload(view);
            Assert.Equal("Intraday Chart - 5 Min - " + instr, Title(view));

            // every trade up to the last bar's end is in the bars, but for those in the midday break
            double[] times = Series(view, ".close").JDates.ToArray();
            // More than ten bars keeps the open, close and spacing checks meaningful.
            Assert.True(times.Length > 10);
            // Field 401 holds the date followed by the time, so Substring(8) is the HHmmss part. A
            // trade at "131500" is above "123000" and below "143000", so it is dropped. The 1e-6
            // day tolerance lets a trade stamped at exactly the last bar's time count.
            List<Dictionary<int, object>> trades = WELSAVOGlobals.trackingDataManager.GetTrackingInstrument(instr).GetTrackingDataForDay(day)
                .Where(t => view.GetJDateTime(t[401].ToString()) <= times.Last() + 1e-6)
                .Where(t => string.CompareOrdinal(t[401].ToString().Substring(8), "123000") <= 0 || string.CompareOrdinal(t[401].ToString().Substring(8), "143000") >= 0).ToList();
            // High, low, open, close and total volume of the bars must all match the filtered
            // trades.
            Assert.Equal((double)trades.Max(t => (float)t[1]), Series(view, ".high").Values.Max());
            Assert.Equal((double)trades.Min(t => (float)t[1]), Series(view, ".low").Values.Min());
            Assert.Equal((double)(float)trades[0][1], Series(view, ".open").Values[0]);
            Assert.Equal((double)(float)trades.Last()[1], Series(view, ".close").Values.Last());
            Assert.Equal(trades.Sum(t => (double)int.Parse(t[201].ToString())), Series(view, ".volume").Values.Sum());
            // five minutes apart in the morning
            Assert.Equal(5.0 / 1440, times[1] - times[0], 6);
        }

        /// <summary>Job 17: a trade on the feed adds one tick to a today chart, however often it was reloaded.</summary>
        [Fact]
        public void LiveTradeAddsOneTickAfterReloads()
        {
            // A quiet share gets no ticks from the server's own trading, and two reloads must not
            // make one trade count more than once.
            Instrument instr = Quiet(0);
            WELSAVOIntradayChartView view = Open<WELSAVOIntradayChartView>(Intraday, instr);
            Reload(view);
            Reload(view);
            int before = Series(view, ".last").Values.Count;

            program.Server.Send("price 1/1 " + instr.Key + " 1.23 500");
            // After the first new tick appears, pumping messages for about 200 ms gives any
            // repeated tick time to arrive before the exact count is checked.
            Assert.True(WaitFor(() => Series(view, ".last").Values.Count > before));
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.Equal(before + 1, Series(view, ".last").Values.Count);
            // Three places, since the price passes through a float.
            Assert.Equal(1.23, Series(view, ".last").Values.Last(), 3);

            // Two trades that reach the view before the window thread draws are each drawn once.
            Func<int> recorded = () => WELSAVOGlobals.trackingDataManager.GetTrackingInstrument(instr).GetTrackingDataForDay(DateTime.Today).Count;
            // The tracking count before the two trades are sent.
            int count = recorded();
            program.Server.Send("price 1/1 " + instr.Key + " 1.25 500");
            program.Server.Send("price 1/1 " + instr.Key + " 1.27 500");
            // SpinUntil waits for both trades in the cache for up to 5000 ms without pumping
            // messages. The pause that follows adds 200 ms more before the chart is read.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => recorded() == count + 2, 5000));
            System.Threading.Thread.Sleep(200);
            Assert.True(WaitFor(() => Series(view, ".last").Values.Count == before + 3));
            // Rounded to three places, the two prices must follow in the order they were sent.
            Assert.Equal(new[] { 1.25, 1.27 }, Series(view, ".last").Values.Skip(before + 1).Select(v => Math.Round(v, 3)));
        }

        /// <summary>Job 17: at a minute resolution the trades of each minute are added as bars once a minute.</summary>
        [Fact]
        public void LiveTradesAreAddedAsMinuteBars()
        {
            // Quiet(1) gives a different share from the test above.
            Instrument instr = Quiet(1);
            WELSAVOIntradayChartView view = Open<WELSAVOIntradayChartView>(Intraday, instr);
            view.Resolution = WELSAVOIntradayChartView.ChartResolution.Minute;
            Reload(view);
            // The quiet share has no trades today, so the minute chart starts empty.
            Assert.Empty(Series(view, ".close").Values);
            Timer timer = Field<Timer>(view, "intervalTimer");
            Assert.True(timer.Enabled);
            // 60000 ms is one minute.
            Assert.Equal(60000, timer.Interval);

            // The trades are stamped in yesterday's morning session, whose bars have ended at any hour.
            string day = DateTime.Today.AddDays(-1).ToString("yyyyMMdd");
            // Sends a raw record with the key in field 0, price in 1, quantity in 201, the no
            // argument in 205 and the stamp in 401.
            Action<int, string, string, int> trade = (no, time, price, qty) =>
                program.Server.Send("send 1 1 0=" + instr.Key + "|1=" + price + "|201=" + qty + "|205=" + no + "|401=" + day + time);
            trade(1, "090030", "2.000", 100);
            trade(2, "090210", "2.100", 200);
            // The timer is ticked only once both trades are in today's tracking data.
            Assert.True(WaitFor(() => WELSAVOGlobals.trackingDataManager.GetTrackingInstrument(instr).GetTrackingDataForDay(DateTime.Today).Count == 2));
            // The timer's tick is raised directly rather than waiting a minute.
            Raise(timer, "OnTick", EventArgs.Empty);
            // After the first tick there are two bars: close 2.0 with volume 100, then close 2.0
            // again with volume 0. The 2.1 trade is not a bar yet.
            Assert.Equal(new[] { 2.0, 2.0 }, Series(view, ".close").Values);
            Assert.Equal(new[] { 100.0, 0.0 }, Series(view, ".volume").Values);

            trade(3, "090500", "1.900", 300);
            Assert.True(WaitFor(() => WELSAVOGlobals.trackingDataManager.GetTrackingInstrument(instr).GetTrackingDataForDay(DateTime.Today).Count == 3));
            Raise(timer, "OnTick", EventArgs.Empty);
            // The second tick adds 2.1, 2.1 again, and 1.9 from the third trade.
            Assert.Equal(new[] { 2.0, 2.0, 2.1, 2.1, 1.9 }, Series(view, ".close").Values.Select(v => Math.Round(v, 3)));
        }

        /// <summary>Job 18: Load Symbol with the intraday dialog, and its parameters saved.</summary>
        [Fact]
        public void IntradayDialogLoadsResolutionAndDayAndTheyAreSaved()
        {
            Instrument instr = Stocks.ElementAt(3);
            WELSAVOIntradayChartView view = Open<WELSAVOIntradayChartView>(Intraday, instr);
            DateTime day = PastTradingDay(instr);
            WhenShown("Load Intraday Chart", d =>
            {
                Check(d, "15 Minutes");
                Check(d, "By Date");
                // Only the date picker that By Date enables is set.
                WorksheetUi.All<DateTimePicker>(d).First(p => p.Enabled).Value = day;
                Click(d, "Load Chart");
            });
            Menu(view, "Load Symbol");
            Loaded(view);
            Assert.Equal("Intraday Chart - 15 Min - " + instr, Title(view));
            // Bars 15 minutes apart, 15/1440 of a day in JDate units.
            Assert.Equal(15.0 / 1440, Series(view, ".close").JDates[1] - Series(view, ".close").JDates[0], 6);
            // Saved parameters hold the enum names as text and the start date as dd-MM-yyyy.
            Dictionary<string, string> saved = view.SaveParams;
            Assert.Equal("ByDate", saved["DataOn"]);
            Assert.Equal("FifteenMinutes", saved["Resolution"]);
            Assert.Equal(day.ToString("dd-MM-yyyy"), saved["FromDate"]);
        }

        #endregion
    }
}
