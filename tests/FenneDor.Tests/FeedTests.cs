/*
 * Drives the program's live feed against the fixture's server and checks everything the feed
 * reaches: the market cache, the status view, status bar, flash news, message boxes, the queue
 * prices, tracking, business done, scoreboard and details views, and the DDE server. Each test
 * starts logged in with the main window up. It then either starts the feed itself or reuses a
 * running one through EnsureFeedRunning. Trade is the common probe: it sends a price one tick
 * above the cached one and watches the instrument's ValueChange for it, so most assertions follow
 * a full round trip through the reader. Views opened by OpenView are closed in Dispose, and tests
 * that stop the feed log in again so the next start gets a new session.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FenneDor.Config.ConnectionInfoDefinitions;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.Plugins;
using FenneDor.View;
using FenneDor.View.CustomControls;
using NDde.Client;
using Xunit;
using static FenneDor.Tests.Drive;

namespace FenneDor.Tests
{
    /// <summary>
    /// The live feed (the real reader against the stand-in broadcaster) and what it drives: the
    /// cache, the server notices, the live views and the DDE server.
    /// </summary>
    [Collection("Program")]
    public class FeedTests : IDisposable
    {
        private readonly ProgramFixture program;
        /// <summary>
        /// Forms of the views OpenView opened, closed in Dispose; a test that closes its own
        /// worksheet removes it from here first so it is not closed twice.
        /// </summary>
        private readonly System.Collections.Generic.List<Form> worksheets = new System.Collections.Generic.List<Form>();

        public FeedTests(ProgramFixture program)
        {
            this.program = program;
            // Each test starts from a logged-in program with its main window, whatever an earlier
            // test left behind.
            program.EnsureLoggedIn();
            program.EnsureMainWindow(true);
        }

        public void Dispose()
        {
            // Runs after every test, also after a failed assertion, so views left open do not
            // carry into the next test.
            foreach (Form worksheet in worksheets)
            {
                WorksheetUi.CloseWorksheet(worksheet);
            }
        }

        private static FISBCFHandler Feed
        {
            // Read from the global on every access, so it follows whatever handler the program
            // holds at that moment.
            get { return WELSAVOGlobals.bcfHandler; }
        }

        private static void EnsureFeedRunning()
        {
            // Only a stopped feed is started; any other status is left alone, so a running session
            // is reused across tests.
            if (Feed.Status == FISBCFHandler.BCFHandlerStatus.Stopped)
            {
                StartFeed();
            }
        }

        /// <summary>
        /// Starts the feed and waits for the broadcasts: the server sends its login image first
        /// and only then takes the connection into its broadcasts.
        /// </summary>
        private static void StartFeed()
        {
            Feed.Start();
            // The wait needs both the Running status and more than 40 packets read; a false result
            // from WaitFor fails the test.
            Assert.True(WaitFor(() => Feed.Status == FISBCFHandler.BCFHandlerStatus.Running && Feed.TotalPacketsRead > 40));
        }

        /// <summary>
        /// Stops the feed and logs in again, so that the next start takes a new session.
        /// </summary>
        private static void StopFeed()
        {
            Feed.Stop();
            // The Stopped status is awaited before logging in, so the new login never overlaps a
            // reader still shutting down.
            WaitStopped();
            Assert.True(WELSAVOWebServiceDataOperations.Authenticate(StandInServer.ClientID, StandInServer.User, StandInServer.Password));
        }

        private static void WaitStopped()
        {
            Assert.True(WaitFor(() => Feed.Status == FISBCFHandler.BCFHandlerStatus.Stopped));
        }

        private static Instrument Share(string code)
        {
            // Looks the code up in the market data map under 1, the first argument every share
            // lookup in these tests uses.
            return WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, code);
        }

        private static float Last(Instrument instr)
        {
            // Unboxes field 1 as a float; throws when the instrument has no field 1 or holds
            // another type there.
            return (float)instr.Fields[1];
        }

        /// <summary>
        /// Has the server trade the share one tick above its last price and tells whether the
        /// cache took that price (the stand-in also trades at random, so it may not stay).
        /// </summary>
        private bool Trade(string code, int qty)
        {
            float price;
            return Trade(code, qty, out price);
        }

        private bool Trade(string code, int qty, out float price)
        {
            Instrument instr = Share(code);
            // Field 1 when present, otherwise field 7, so a share that has not traded still gets a
            // base price; the float goes through decimal so the tick is added without binary
            // rounding.
            decimal last = (decimal)(float)(instr.Fields.ContainsKey(1) ? instr.Fields[1] : instr.Fields[7]);
            // Tick by price band: under 1 adds 0.005, under 10 adds 0.01, under 100 adds 0.02,
            // otherwise 0.1; a last of 9.45 gives 9.46 and 150 gives 150.1. The same float is sent
            // and handed back through price.
            float traded = price = (float)(last + (last < 1 ? 0.005m : last < 10 ? 0.01m : last < 100 ? 0.02m : 0.1m));
            bool seen = false;
            // Set only by a change of FID 1 whose new value equals the traded float exactly;
            // Equals on the boxed value also needs the field to hold a float.
            EventHandler onChange = (s, e) => seen |= ((Commons.Events.BlinkCellEventArgs)e).FID == 1 && Equals(instr.Fields[1], traded);
            instr.ValueChange += onChange;
            try
            {
                // Invariant culture keeps a dot as decimal separator on any machine; the command
                // reads code, price and quantity.
                program.Server.Send("price " + code + " " + traded.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + qty);
                // Returns the outcome of WaitFor, so the caller gets false when the traded price
                // never reached the cache.
                return WaitFor(() => seen);
            }
            finally
            {
                // Unhooked even when the wait fails or throws, so the handler does not keep firing
                // on later trades.
                instr.ValueChange -= onChange;
            }
        }

        /// <summary>Opens a view through the main window's NewView (a worksheet closed at the end of the test).</summary>
        private Control OpenView(string uri, out WELSAVOWorksheetViewContainer container)
        {
            // A null cell leaves the placement to NewView; the view must implement
            // IFISWorksheetView or the cast below throws.
            Control view = WELSAVOGlobals.mainWindow.NewView(null, "view", uri);
            Assert.NotNull(view);
            // The form, not the control, is kept, as CloseWorksheet in Dispose takes the form.
            worksheets.Add(view.FindForm());
            container = ((IFISWorksheetView)view).WorksheetViewContainer;
            // Lets queued window messages run so the view is laid out before the test reads it.
            Application.DoEvents();
            return view;
        }

        private static void PickInDialog(string title, Instrument instr, Action<Form> more = null)
        {
            // Only registers a handler for the dialog with this title; the caller must then
            // trigger whatever shows it, as the F4 key and FindSymbol calls do.
            WhenShown(title, f =>
            {
                Control picker = f.Controls[0];
                // The dialog's first child is taken as the picker and its SelectedInstrument set
                // through reflection; GetProperty returns null if the picker lacks that property.
                picker.GetType().GetProperty("SelectedInstrument").SetValue(picker, instr);
                if (more != null)
                {
                    // Runs before OK, so extra choices such as a past-days range go in with the
                    // pick.
                    more(f);
                }
                WorksheetUi.All<Button>(f).Single(c => c.Name == "okButton").PerformClick();
            });
        }

        [Fact]
        public void FeedRunsIntoTheCacheShowsItsStatusAndStops()
        {
            // Stopped first, so the Connected and Stopped counters below see exactly one start and
            // one stop.
            if (Feed.Status != FISBCFHandler.BCFHandlerStatus.Stopped)
            {
                StopFeed();
            }
            // A fresh status view, disposed in finally, whose ListView shows the status in row 0
            // and a count in row 3 that must leave 0 once data flows.
            FISBCFStatusView statusView = new FISBCFStatusView();
            int connected = 0, stopped = 0;
            EventHandler onConnected = (s, e) => connected++, onStopped = (s, e) => stopped++;
            Feed.Connected += onConnected;
            Feed.Stopped += onStopped;
            try
            {
                StartFeed();
                Assert.Equal(1, connected);

                Assert.True(Trade("1001", 4000));
                // Besides some packets, the bytes read must average more than 24 per packet.
                Assert.True(Feed.TotalPacketsRead > 0 && Feed.TotalBytesRead > Feed.TotalPacketsRead * 24);
                ListView list = (ListView)statusView.Controls[0];
                Assert.True(WaitFor(() => list.Items[0].SubItems[1].Text == "Running" && list.Items[3].SubItems[1].Text != "0"));

                StopFeed();
                Assert.Equal(1, stopped);
                float last = Last(Share("1001"));
                // A price one above the last, sent after the stop; half a second later the cache
                // must still hold the old value, showing the stopped reader takes no more data.
                program.Server.Send("price 1001 " + (last + 1).ToString(System.Globalization.CultureInfo.InvariantCulture) + " 4000");
                Thread.Sleep(500);
                Assert.Equal(last, Last(Share("1001")));
                // The status view updates on its own, so it is polled until it shows Stopped.
                Assert.True(WaitFor(() => list.Items[0].SubItems[1].Text == "Stopped"));
            }
            finally
            {
                // Handlers come off and the view is disposed even on failure, so later tests do
                // not count into these closures.
                Feed.Connected -= onConnected;
                Feed.Stopped -= onStopped;
                statusView.Dispose();
            }
        }

        [Fact]
        public void FeedFallsBackToTheBackupThenToTheConnectionList()
        {
            // The live list from the definitions, edited in place; its first entry is kept in
            // shipped and put back in finally.
            System.Collections.Generic.List<BCFBroadcaster> listed = WELSAVOGlobals.definitions.BCFBroadcasterList;
            BCFBroadcaster shipped = listed[0];
            try
            {
                if (Feed.Status != FISBCFHandler.BCFHandlerStatus.Stopped)
                {
                    StopFeed();
                }
                // The login reply's broadcaster is down: the backup is used.
                WELSAVOGlobals.session.BroadcasterPort = StandInServer.FreePort();
                WELSAVOGlobals.session.BackupBroadcasterIP = "127.0.0.1";
                WELSAVOGlobals.session.BackupBroadcasterPort = program.Server.FeedPort;
                StartFeed();
                Assert.True(Trade("1562", 100));
                StopFeed();

                // Both down: the broadcasters of WELSAVOConnectionInfo.xml.
                WELSAVOGlobals.session.BroadcasterPort = StandInServer.FreePort();
                WELSAVOGlobals.session.BackupBroadcasterIP = "127.0.0.1";
                WELSAVOGlobals.session.BackupBroadcasterPort = StandInServer.FreePort();
                // Replacing entry 0 points the first listed broadcaster at the server's feed port.
                listed[0] = new BCFBroadcaster("127.0.0.1", program.Server.FeedPort);
                StartFeed();
                StopFeed();

                // Nothing reachable: the reader gives up.
                WELSAVOGlobals.session.BroadcasterPort = StandInServer.FreePort();
                listed[0] = new BCFBroadcaster("127.0.0.1", StandInServer.FreePort());
                // Feed.Start without StartFeed, as no connection can succeed; the handler must end
                // Stopped on its own.
                Feed.Start();
                WaitStopped();
            }
            finally
            {
                // Logs in again because the last phase ends without StopFeed, so the next start
                // gets a new session; this runs also when a phase failed.
                Assert.True(WELSAVOWebServiceDataOperations.Authenticate(StandInServer.ClientID, StandInServer.User, StandInServer.Password));
                listed[0] = shipped;
            }
        }

        [Fact]
        public void FeedGoesThroughTheSocksProxyOfTheConnectionSettings()
        {
            ProxySettings proxy = WELSAVOGlobals.proxySettings;
            int proxyPort = StandInServer.FreePort();
            // Debian's microsocks: SOCKS5 only, here with a user name and password.
            Process socks = Process.Start(new ProcessStartInfo("microsocks", "-i 127.0.0.1 -p " + proxyPort + " -u feeduser -P feedpass") { UseShellExecute = false });
            try
            {
                if (Feed.Status != FISBCFHandler.BCFHandlerStatus.Stopped)
                {
                    StopFeed();
                }
                // Gives the proxy process time to open its port before the feed connects.
                Thread.Sleep(300);
                // Edits the global proxy settings the feed reads; only UseProxy is reset in
                // finally.
                proxy.UseProxy = true;
                proxy.Type = ProxySettings.ProxyType.Socks5;
                proxy.ProxyHost = "127.0.0.1";
                proxy.ProxyPort = proxyPort;
                proxy.ProxyUser = "feeduser";
                proxy.ProxyPassword = "feedpass";
                StartFeed();
                Assert.True(Trade("1562", 100));
                StopFeed();

                // Without the proxy the feed does not go direct.
                socks.Kill();
                socks.WaitForExit();
                Feed.Start();
                WaitStopped();
            }
            finally
            {
                proxy.UseProxy = false;
                // Kills the proxy only if it still runs, so an early failure does not leave the
                // process behind.
                if (!socks.HasExited)
                {
                    socks.Kill();
                }
            }
        }

        [Fact]
        public void ServerNoticesReachTheStatusBarFlashNewsAndMessages()
        {
            EnsureFeedRunning();
            StatusStrip statusBar = WELSAVOGlobals.mainWindow.Controls.OfType<StatusStrip>().Single();
            // The status bar item whose text starts with Server time; its text must change while
            // the feed runs.
            ToolStripItem serverTime = statusBar.Items.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("Server time"));
            string before = serverTime.Text;
            Assert.True(WaitFor(() => serverTime.Text != before));
            // The server time the main window holds must lie within five seconds of the local
            // clock.
            Assert.True(Math.Abs((WELSAVOGlobals.mainWindow.ServerDateTime - DateTime.Now).TotalSeconds) < 5);

            // The announce command's parts are split by '|'; the flash news must show the second
            // part, a blank line, then a dash and the third part.
            program.Server.Send("announce Extended hours | Trading closes at 17:30 today | Exchange");
            Assert.True(WaitFor(() => FlashNews().Contains("Trading closes at 17:30 today\r\n\r\n- Exchange")));

            string message = null;
            // The message handler is set before the breaker command so the box it raises is
            // caught.
            WhenMessage(text => message = text);
            program.Server.Send("breaker MYX020000000 1450.10 1451.12 1612.35");
            Assert.True(WaitFor(() => message != null));
            // Only the ISIN, the value at trigger and the threshold are checked; the command's
            // last number is not.
            Assert.Contains("Index ISIN: MYX020000000\r\nIndex Value at Trigger: 1450.10\r\nThreshold Value: 1451.12", message);
        }

        /// <summary>The text of the newest flash news, as the flash news window shows it.</summary>
        private static string FlashNews()
        {
            // First visible form titled Flash News; an empty string while there is none, so checks
            // on it just stay false until the window shows.
            Form flash = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Flash News" && f.Visible);
            // Single throws if the window holds other than one TextBox.
            return flash == null ? "" : WorksheetUi.All<TextBox>(flash).Single().Text;
        }

        [Fact]
        public void SuspensionFrozenAndResumptionPopUpInTheFlashNews()
        {
            EnsureFeedRunning();
            Instrument instr = Share("1023");
            // Status A is set and awaited first, so the IS below is a real change from a known
            // state.
            program.Server.Send("status 1023 A");
            Assert.True(WaitFor(() => "A".Equals(instr.Fields[613])));

            program.Server.Send("status 1023 IS");
            // A suspension raises its notice, whose text carries the code and the forbidden order
            // entry.
            Assert.True(WaitFor(() => FlashNews().StartsWith("Stock Suspension / Trading Halt Notification")));
            Assert.Contains("Code: 1023", FlashNews());
            Assert.Contains("Order Entry: Forbidden", FlashNews());
            // Going from IS back to A raises the resumption notice.
            program.Server.Send("status 1023 A");
            Assert.True(WaitFor(() => FlashNews().StartsWith("Stock Resumption Notification")));

            // AG raises a frozen notice stating order entry is authorized.
            program.Server.Send("status 1023 AG");
            Assert.True(WaitFor(() => FlashNews().StartsWith("Stock Frozen Notification") && FlashNews().Contains("Order Entry: Authorized")));
            // Leaving a frozen state raises no resumption notice.
            program.Server.Send("status 1023 A");
            Assert.True(WaitFor(() => "A".Equals(instr.Fields[613])));
            // The pause and DoEvents give any notice time to show before checking that the newest
            // is still the frozen one.
            Thread.Sleep(300);
            Application.DoEvents();
            Assert.StartsWith("Stock Frozen Notification", FlashNews());
        }

        [Fact]
        public void NewsOfTheDayMarksTheStock()
        {
            EnsureFeedRunning();
            Instrument instr = Share("1066");
            // Removed first, so ContainsKey can only turn true through the news command.
            instr.Fields.Remove(627);
            program.Server.Send("news 1 20 1066 Board meeting on dividends | The board meets next week.");
            Assert.True(WaitFor(() => instr.Fields.ContainsKey(627)));
            // Trimmed, as the stored mark may carry padding.
            Assert.Equal("*", instr.Fields[627].ToString().Trim());
        }

        [Fact]
        public void QueuePricesFollowTheFeedAndF4PicksTheInstrument()
        {
            EnsureFeedRunning();
            Instrument instr = Share("1082");
            // Set before opening, since the new view starts on the selected instrument.
            WELSAVOGlobals.userDataCache.SelectedInstrument = instr;
            WELSAVOWorksheetViewContainer container;
            DataGridView view = (DataGridView)OpenView("fisview:///queueprices/default", out container);
            Assert.Equal("Queue Prices - PALMAJU", container.Title);
            Assert.Equal("Best 1", view.Rows[0].Cells[0].Value);

            Assert.True(Trade("1082", 700));
            // After the trade the cell at row 7, column 1 must equal field 1 and the cell at row
            // 0, column 2 field 2.
            Assert.True(WaitFor(() => Equals(view.Rows[7].Cells[1].Value, instr.Fields[1]) && Equals(view.Rows[0].Cells[2].Value, instr.Fields[2])));

            instr = Share("1155");
            // Registered before F4, which brings up the dialog.
            PickInDialog("Select Instrument", instr);
            Raise(view, "OnKeyDown", new KeyEventArgs(Keys.F4));
            Assert.Equal("Queue Prices - GELOMBANG", container.Title);
            Assert.True(Trade("1155", 900));
            Assert.True(WaitFor(() => Equals(view.Rows[7].Cells[1].Value, instr.Fields[1])));
        }

        [Fact]
        public void TrackingListsTheTradesLiveAndF4LoadsPastDays()
        {
            EnsureFeedRunning();
            Instrument instr = Share("1295");
            WELSAVOGlobals.userDataCache.SelectedInstrument = instr;
            WELSAVOWorksheetViewContainer container;
            DataGridView view = (DataGridView)OpenView("fisview:///tracking/default", out container);
            // Today's rows load in the background; counting before Busy clears would give a
            // partial count.
            Assert.True(WaitFor(() => !container.Busy));
            int today = view.RowCount;
            // Column found by its Last header rather than a fixed index.
            int last = view.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Last").Index;

            Assert.True(Trade("1295", 1300));
            // A new trade adds a row on top that carries the traded price.
            Assert.True(WaitFor(() => view.RowCount > today && Equals(view.Rows[0].Cells[last].Value, instr.Fields[1])));

            PickInDialog("Select Instrument", instr, f =>
            {
                WorksheetUi.All<RadioButton>(f).Single(c => c.Name == "pastSoManyDaysRadioButton").Checked = true;
                WorksheetUi.All<NumericUpDown>(f).Single(c => c.Name == "pastSoManyDaysNumericUpDown").Value = 7;
            });
            // Seven past days are picked in the dialog; after F4 the rows must grow beyond
            // today's.
            int withToday = view.RowCount;
            Raise(view, "OnKeyDown", new KeyEventArgs(Keys.F4));
            Assert.True(WaitFor(() => !container.Busy && view.RowCount > withToday));

            // An instrument picked while another one loads is loaded after it.
            WELSAVOTrackingDataGridView tracking = (WELSAVOTrackingDataGridView)view;
            // The provider's info for this view, keyed by its unique id; its private
            // trackingInstrument tells which instrument is loading.
            object info = WELSAVOGlobals.trackingGridViewDataProvider.TrackingGridViewInfoList[tracking.UniqueViewID];
            // True when that private field is the same object the tracking data manager maps the
            // share to.
            Func<string, bool> loads = code => Field<object>(info, "trackingInstrument") == WELSAVOGlobals.trackingDataManager.GetTrackingInstrumentFromMap(Share(code));
            tracking.SetInstrument(Share("1338"));
            // SpinUntil polls for up to 5000 ms until 1338 is loading, so the next SetInstrument
            // arrives while that load is still busy.
            Assert.True(SpinWait.SpinUntil(() => loads("1338"), 5000));
            tracking.SetInstrument(Share("1155"));
            Assert.True(WaitFor(() => !container.Busy));
            // Once Busy clears, the later pick has been loaded rather than dropped.
            Assert.True(loads("1155"));

            // Closing the view releases its two picker dialogs.
            Form worksheet = view.FindForm();
            // Taken out of the list so Dispose does not close the worksheet again.
            worksheets.Remove(worksheet);
            WorksheetUi.CloseWorksheet(worksheet);
            // Both picker dialogs are read from private fields and must be disposed.
            Assert.True(Field<Form>(view, "selectInstrumentDialog").IsDisposed && Field<Form>(view, "selectTrackingInstrumentDialog").IsDisposed);
        }

        [Fact]
        public void BusinessDoneSumsTheTradesPerPrice()
        {
            EnsureFeedRunning();
            WELSAVOGlobals.userDataCache.SelectedInstrument = Share("1338");
            WELSAVOWorksheetViewContainer container;
            DataGridView view = (DataGridView)OpenView("fisview:///businessdone/default", out container);
            // The title is awaited, as the view fills in after opening.
            Assert.True(WaitFor(() => container.Title == "Business Done - PUNCAKJY"));
            Func<int, int, long> volume = (row, column) => Convert.ToInt64(view.Rows[row].Cells[column].Value);
            // Index of the row after the one labelled Avg.Price in column 0, which holds the
            // totals; Single throws if that label is missing or repeated.
            Func<int> totals = () => Enumerable.Range(0, view.RowCount).Single(r => Equals(view.Rows[r].Cells[0].Value, "Avg.Price")) + 1;
            // More than three rows are awaited so the totals row exists.
            Assert.True(WaitFor(() => view.RowCount > 3));
            long total = volume(totals(), 3);

            float price;
            Assert.True(Trade("1338", 5000, out price));
            // At least, not exactly, since the server also trades at random and the total may grow
            // by more than this trade.
            Assert.True(WaitFor(() => volume(totals(), 3) >= total + 5000));
            // The row whose column 0 holds the traded price as a float; First throws if there is
            // none.
            int traded = Enumerable.Range(0, view.RowCount).First(r => Equals(view.Rows[r].Cells[0].Value, price));
            Assert.True(volume(traded, 1) >= 5000 && volume(traded, 3) >= 5000);
        }

        [Fact]
        public void ScoreboardsCountTheMarketLive()
        {
            EnsureFeedRunning();
            WELSAVOWorksheetViewContainer container;
            DataGridView score = (DataGridView)OpenView("fisview:///scoreboard/ctp1b/default", out container);
            DataGridView detailed = (DataGridView)OpenView("fisview:///detailedscoreboard/ctp1b/default", out container);
            // Reads a cell as int from the column whose header matches.
            Func<DataGridView, DataGridViewRow, string, int> count = (grid, row, header) =>
                Convert.ToInt32(row.Cells[grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == header).Index].Value);
            // The detailed board's row labelled Total.
            Func<DataGridViewRow> total = () => detailed.Rows.Cast<DataGridViewRow>().Single(r => Equals(r.Cells[0].Value, "Total"));
            // Both boards must count some share Up before the counts are used.
            Assert.True(WaitFor(() => count(score, score.Rows[0], "Up") > 0 && count(detailed, total(), "Up") > 0));

            // A share's first trade takes it out of "Not traded" (trades never put one back).
            Instrument untraded = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments.Values
                .First(i => i.Fields.ContainsKey(602) && i.Fields.ContainsKey(7) && !i.Fields.ContainsKey(204) && !i.IsSpecial);
            int notTraded = count(score, score.Rows[0], "Not traded"), notTradedTotal = count(detailed, total(), "Not traded");
            Assert.True(Trade((string)untraded.Fields[601], 100));
            // The plain board and the Total row must both count fewer untraded shares.
            Assert.True(WaitFor(() => count(score, score.Rows[0], "Not traded") < notTraded && count(detailed, total(), "Not traded") < notTradedTotal));
        }

        [Fact]
        public void DetailsFillTheTemplateAndFollowTheInstrument()
        {
            EnsureFeedRunning();
            Instrument instr = Share("1015");
            WELSAVOGlobals.userDataCache.SelectedInstrument = instr;
            WELSAVOWorksheetViewContainer container;
            Control view = OpenView("fisview:///detailshtml/default", out container);
            // The HTML text the view keeps in its private pageText field.
            Func<string> page = () => Field<string>(view, "pageText");
            // The field-1 cell as the template writes it, with the last price to three decimals:
            // 2.5 becomes 2.500.
            Func<string> lastCell = () => "id=\"fid_1\">" + Last(instr).ToString("F3") + "</td>";
            // Every font-size style in the page, joined by commas, as a fingerprint of the zoom
            // level.
            Func<string> sizes = () => string.Join(",", System.Text.RegularExpressions.Regex.Matches(page(), "font-size:[0-9]+px;").Cast<System.Text.RegularExpressions.Match>());
            // Taken right after opening, before any zoom.
            string opened = sizes();
            Assert.True(WaitFor(() => container.Title == "Details -- KRISBANK"));
            Assert.Contains("<td id=\"fid_602\">KRISBANK</td>", page());

            Assert.True(Trade("1015", 300));
            Assert.True(WaitFor(() => page().Contains(lastCell())));

            // The template's sizes are the view's normal ones: the first zoom changes them, a reset brings them back.
            ((IFISWorksheetView)view).ZoomIn();
            // A single zoom step already changes the sizes.
            Assert.NotEqual(opened, sizes());
            ((IFISWorksheetView)view).ZoomIn();
            // After a second step the page holds 13px and still the current last price, so zooming
            // writes the data in again.
            Assert.Contains("font-size:13px;", page());
            Assert.Contains(lastCell(), page());
            ((IFISWorksheetView)view).ResetZoom();
            Assert.Equal(opened, sizes());

            PickInDialog("Select Instrument", Share("1171"));
            // Invoked through reflection; it shows the dialog registered above and switches the
            // view to 1171.
            view.GetType().GetMethod("FindSymbol").Invoke(view, null);
            Assert.Equal("Details -- BINARIA", container.Title);
            Assert.Contains("<td id=\"fid_601\">1171</td>", page());
        }

        [Fact]
        public void DdeServesAndAdvisesWhileSwitchedOn()
        {
            EnsureFeedRunning();
            ToolStripMenuItem dde = WELSAVOGlobals.mainWindow.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                .SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.Text == "DD&E Server");
            // When already on, two clicks turn DDE off and on again, so each run starts a fresh
            // server that ends switched on.
            if (WELSAVOGlobals.uiConfigCache.DDEEnabled)
            {
                dde.PerformClick();
            }
            dde.PerformClick();
            Assert.True(WELSAVOGlobals.uiConfigCache.DDEEnabled);

            Instrument instr = Share("1171");
            // Service WELSAVO, with a topic of three parts joined by '&' that ends in the share
            // code.
            DdeClient client = new DdeClient("WELSAVO", "1&1&1171");
            client.Connect();
            // Item 602 in clipboard format 1 (CF_TEXT) returns the field's text with a terminating
            // zero.
            Assert.Equal(instr.Fields[602] + "\0", Encoding.ASCII.GetString(client.Request("602", 1)));
            // The same topic with the code replaced by 0000 names no instrument and answers
            // NOINSTR.
            Assert.Equal("NOINSTR\0", Request("1&1&" + instr.Key.Replace("1171", "0000"), "1"));
            // A topic of only two parts answers ERROR.
            Assert.Equal("ERROR\0", Request("1&1", "1"));
            // Format 13 is refused with a DdeException.
            Assert.Throws<NDde.DdeException>(() => client.Request("1", 13));

            System.Collections.Generic.List<string> advised = new System.Collections.Generic.List<string>();
            // The list is locked here and where it is read, as the advise callback and the test
            // may run on different threads.
            client.Advise += (s, e) => { lock (advised) advised.Add(e.Item + "=" + Encoding.ASCII.GetString(e.Data)); };
            client.StartAdvise("1", 1);
            float price;
            Assert.True(Trade("1171", 200, out price));
            // The advised data must hold the traded price followed by a terminating zero.
            lock (advised) Assert.Contains("1=" + price + "\0", advised);

            // A third click switches DDE off: the client is dropped and any new connection fails.
            dde.PerformClick();
            Assert.False(WELSAVOGlobals.uiConfigCache.DDEEnabled);
            Assert.False(client.IsConnected);
            Assert.Throws<NDde.DdeException>(() => new DdeClient("WELSAVO", "1&1&1171").Connect());
        }

        private static string Request(string topic, string item)
        {
            // A one-off client for a single request, disconnected in finally even when the request
            // throws.
            DdeClient client = new DdeClient("WELSAVO", topic);
            client.Connect();
            try
            {
                return Encoding.ASCII.GetString(client.Request(item, 1));
            }
            finally
            {
                client.Disconnect();
            }
        }
    }
}
