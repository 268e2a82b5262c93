/*
 * Opens data grid views in fresh worksheets of the main window and checks how they show market
 * data: the sort, filter and row limit a definition sets, percent changes, mode keys, blinking and
 * resorting from the live feed, the row context menu, column customizing, F4 search and favorites
 * grids. Each test makes its own worksheet and closes it in finally, and restores any global it
 * changes, such as a favorites list or a grid definition. Rows are read through the standard grid
 * data provider because the shown order differs from the cache's. Dialogs are answered by handlers
 * registered with Drive before the click that opens them, and live data comes from commands sent
 * to the fixture's server.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenneDor.Config.GridViewDefinitions;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Data.User.Favorites;
using FenneDor.Globals;
using FenneDor.Plugins;
using FenneDor.Utils;
using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dialog;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using Xunit;

namespace FenneDor.Tests
{
    [Collection("Program")]
    public class GridTests
    {
        private readonly ProgramFixture program;
        private readonly WELSAVOMainWindow window;

        public GridTests(ProgramFixture program)
        {
            this.program = program;
            // The main window WorksheetUi returns for the fixture's program.
            window = WorksheetUi.Window(program);
        }

        private WELSAVOBlinkableStandardDataGridView OpenGrid(WELSAVOWorksheetBasePanel cell, string uri)
        {
            // Opens in the given cell titled Grid; the cast throws if the URI makes another kind
            // of view.
            return (WELSAVOBlinkableStandardDataGridView)window.NewView(cell, "Grid", uri);
        }

        private static Instrument Row(WELSAVOStandardDataGridView grid, int row)
        {
            // Asks the provider which instrument the grid shows at that row, since sorting and
            // filtering decide the row order.
            return WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(grid, row);
        }

        /// <summary>The row's context menu, as a right click on the row opens it.</summary>
        private static ContextMenuStrip RowMenu(WELSAVOStandardDataGridView grid, int row)
        {
            // Closes a menu left open by an earlier call and makes this row the only selected one.
            grid.ContextMenuStrip.Close();
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
            Rectangle cell = grid.GetCellDisplayRectangle(0, row, true);
            // The real cursor moves 5 px into the row's first cell at mid height and the menu is
            // shown there, so handlers that read the cursor or the selection find this row.
            Cursor.Position = grid.PointToScreen(new Point(cell.X + 5, cell.Y + cell.Height / 2));
            grid.ContextMenuStrip.Show(grid, grid.PointToClient(Cursor.Position));
            return grid.ContextMenuStrip;
        }

        private static ToolStripMenuItem Item(ContextMenuStrip menu, string text)
        {
            // First item with exactly this text; First throws when the menu lacks it.
            return menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
        }

        [Fact]
        public void RowsComeSortedFilteredAndLimitedAsTheDefinitionSays()
        {
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            try
            {
                WELSAVOBlinkableStandardDataGridView quotes = OpenGrid(cell, WorksheetUi.QuotesUri);
                // One row more than the instruments of market 1, segment 1.
                Assert.Equal(WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments.Count + 1, quotes.RowCount);
                // The first two rows come in ordinal order of field 602.
                Assert.True(string.CompareOrdinal(Row(quotes, 0).Fields[602].ToString(), Row(quotes, 1).Fields[602].ToString()) < 0);

                cell.SplitHorizontally();
                // The split makes a second panel, where the top-gainers grid opens.
                WELSAVOBlinkableStandardDataGridView gainers = OpenGrid(((WELSAVOWorksheetSplitViewContainer)cell.ChildControl).WorksheetBasePanel2, "fisview:///stddatagrid/ctp1b/topgainers20");
                // The definition limits this grid to 20 rows.
                Assert.Equal(20, gainers.RowCount);
                for (int r = 0; r < 20; r++)
                {
                    // Each row must pass the grid's filter and rank no higher than the row above,
                    // as the order is descending.
                    Assert.True(WELSAVOGlobals.definitions.GetFieldFilterResult(1, gainers.FilterID, Row(gainers, r)));
                    Assert.True(r == 0 || Comparer.Default.Compare(gainers.SortByField.GetValue(Row(gainers, r - 1)), gainers.SortByField.GetValue(Row(gainers, r))) >= 0);
                }
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
            }
        }

        /// <summary>
        /// The derivatives grid shows %Chg in percent of the previous settlement (field 18).
        /// </summary>
        [Fact]
        public void DerivativesGridShowsItsPercentChangesInPercent()
        {
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            WELSAVOBlinkableStandardDataGridView grid = OpenGrid(cell, "fisview:///stddatagrid/elvenix/customizable1");
            try
            {
                int pct = grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == "%Chg").Index;
                // A row counts only if it is not special, shows a float and has field 18.
                Func<int, bool> percent = row =>
                {
                    Instrument future = Row(grid, row);
                    object shown = grid.Rows[row].Cells[pct].Value;
                    if (future.IsSpecial || !(shown is float) || !future.Fields.ContainsKey(18))
                    {
                        return false;
                    }
                    double settlement = (float)future.Fields[18];
                    // With a settlement of 100 and a last of 103 the expected value is 3; the
                    // shown float must lie within 0.01 of it.
                    double expected = ((float)future.Fields[1] - settlement) / settlement * 100;
                    // Changes of 0.1 or less are skipped, so a zero change cannot pass without
                    // showing a real percent.
                    return Math.Abs(expected) > 0.1 && Math.Abs(expected - (float)shown) < 0.01;
                };
                // The last row is left out of the range, and any single passing row is enough.
                Assert.True(Drive.WaitFor(() => Enumerable.Range(0, grid.RowCount - 1).Any(percent)));
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
            }
        }

        [Fact]
        public void ModeKeysSwitchTheColumnsAndTheTitle()
        {
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            try
            {
                WELSAVOBlinkableStandardDataGridView quotes = OpenGrid(cell, WorksheetUi.QuotesUri);
                // A click selects the cell and leaves the keys with the grid.
                quotes.Focus();
                // The click lands at x 10, y 30 inside the grid.
                Drive.Raise(quotes, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 10, 30, 0));
                Assert.Same(cell, WELSAVOWorksheetBasePanel.SelectedWorksheetBasePanel);
                Assert.True(quotes.Focused);
                // The mode key switches the mode and opens no other grid in its place.
                Drive.Key(quotes, '2');
                Assert.Same(quotes, WorksheetUi.View<Control>(cell));
                // The container's title names the new mode.
                Assert.Equal("Grid -- Depth", ((WELSAVOWorksheetViewContainer)cell.ChildControl).Title);
                string[] shown = quotes.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText).ToArray();
                // Exactly these headers, in this order, are visible in that mode.
                Assert.Equal(new[] { "Symbol", "BQty", "Bid", "Ask", "AQty", "BQty2", "Bid2", "Ask2", "AQty2", "BQty3", "Bid3", "Ask3", "AQty3" }, shown);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
            }
        }

        /// <summary>
        /// A trade from the feed blinks its row once however often the filtered grid was sorted,
        /// and a new instrument from the feed becomes a row.
        /// </summary>
        [Fact]
        public void LiveUpdatesBlinkOnceAndNewInstrumentsAreAdded()
        {
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            FISBCFHandler feed = WELSAVOGlobals.bcfHandler;
            // Remembers whether this test starts the feed, so finally stops it only then.
            bool started = feed.Status == FISBCFHandler.BCFHandlerStatus.Stopped;
            try
            {
                if (started)
                {
                    feed.Start();
                }
                Assert.True(Drive.WaitFor(() => feed.Status == FISBCFHandler.BCFHandlerStatus.Running));
                WELSAVOBlinkableStandardDataGridView gainers = OpenGrid(cell, "fisview:///stddatagrid/ctp1b/topgainers20");
                for (int i = 0; i < 3; i++)
                {
                    // Three clicks on column 4's header sort the filtered grid three times.
                    Drive.Raise(gainers, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(4, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                }
                Instrument top = Row(gainers, 0);
                // The instrument's private delegate field holding its blink handlers.
                FieldInfo handlers = typeof(Instrument).GetField("blinkCellHandlers", BindingFlags.Instance | BindingFlags.NonPublic);
                // Exactly one handler targets this grid's view info, so sorting did not subscribe
                // the grid again.
                Assert.Single(((Delegate)handlers.GetValue(top)).GetInvocationList(),
                    d => d.Target is WELSAVOStdGridViewDataProvider.StandardGridViewInfo && ((WELSAVOStdGridViewDataProvider.StandardGridViewInfo)d.Target).StdGridView == gainers);

                // The grid's private list of cells currently blinking.
                IList blinking = (IList)typeof(WELSAVOBlinkableStandardDataGridView).GetField("activeBlinkCells", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gainers);
                // A price 0.005 above the top row's, sent without a quantity.
                program.Server.Send("price " + top.Fields[601].ToString().Trim() + " " + ((float)top.Fields[1] + 0.005f).ToString(System.Globalization.CultureInfo.InvariantCulture));
                Assert.True(Drive.WaitFor(() => blinking.Count > 0));

                // The first worksheet is closed here and cell reassigned, so finally closes the
                // second one.
                WorksheetUi.CloseWorksheet(cell);
                cell = WorksheetUi.NewWorksheet(window);
                WELSAVOBlinkableStandardDataGridView quotes = OpenGrid(cell, WorksheetUi.QuotesUri);
                int rows = quotes.RowCount;
                // A record for a new share, code 9996, sent as fields joined by '|'; the quotes
                // grid must gain exactly one row.
                program.Server.Send("send 1 1 0=NEWCO|601=9996|602=NEWCO|603=NEWCO BHD|1=1.5|7=1.4");
                Assert.True(Drive.WaitFor(() => quotes.RowCount == rows + 1));
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
                if (started)
                {
                    feed.Stop();
                }
            }
        }

        /// <summary>
        /// A burst of trades from the feed on many shares leaves the most active in order, the
        /// heaviest first, and the grid is redrawn on its own thread.
        /// </summary>
        [Fact]
        public void LiveTradesReSortTheGridOnItsOwnThread()
        {
            Drive.EnsureFeedRunning();
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            try
            {
                WELSAVOBlinkableStandardDataGridView active = OpenGrid(cell, "fisview:///stddatagrid/ctp1b/mostactive20");
                bool offThread = false;
                // Set when any invalidation happens off the grid's UI thread, as InvokeRequired
                // tells; the test expects none.
                active.Invalidated += delegate { offThread |= active.InvokeRequired; };
                int count = WELSAVOGlobals.stdGridViewDataProvider.GetRowsCount(active);
                // The top row's field 204 scales the quantities below.
                long top = Convert.ToInt64(Row(active, 0).Fields[204]);
                // Sixty rows from the bottom upward with a stride of count/60; for 600 rows these
                // are rows 599, 589 and so on up to 9.
                Instrument[] traded = Enumerable.Range(0, 60).Select(r => Row(active, count - 1 - r * (count / 60))).ToArray();
                for (int t = 0; t < traded.Length; t++)
                {
                    // Each share ends somewhere else in the list, the last one traded above all.
                    program.Server.Send("price " + traded[t].Fields[601].ToString().Trim() + " " + Convert.ToString(traded[t].Fields[1], System.Globalization.CultureInfo.InvariantCulture) + " " + (top / 60 * ((t * 37) % 60) + (t == traded.Length - 1 ? top * 2 : 100)));
                }
                // The heaviest trade must reach row 0, then the whole grid must stand in
                // descending order.
                Assert.True(Drive.WaitFor(() => Row(active, 0) == traded[traded.Length - 1]));
                Assert.True(Drive.WaitFor(() => Enumerable.Range(1, count - 1).All(r => Comparer.Default.Compare(active.SortByField.GetValue(Row(active, r - 1)), active.SortByField.GetValue(Row(active, r))) >= 0)));
                Assert.False(offThread);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
            }
        }

        [Fact]
        public void RowMenuAddsToFavoritesAndTickerAndOpensTheRowsViews()
        {
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            WELSAVOGlobals.userDataCache.NewFavoriteCollection("Menu list");
            try
            {
                WELSAVOBlinkableStandardDataGridView quotes = OpenGrid(cell, WorksheetUi.QuotesUri);
                Instrument instr = Row(quotes, 2);

                ((ToolStripMenuItem)RowMenu(quotes, 2).Items[0]).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Menu list").PerformClick();
                Assert.Contains(instr, WELSAVOGlobals.userDataCache.GetFavoriteCollection("Menu list").Instruments);
                Item(RowMenu(quotes, 2), "Add to Ticker").PerformClick();
                // The ticker takes the instrument as its last entry.
                Assert.Same(instr, WELSAVOGlobals.userDataCache.QuotesTickerInstrList.Last().Instrument);

                Type[] views = { typeof(WELSAVOQueuePricesDataGridView), typeof(WELSAVOTrackingDataGridView), typeof(WELSAVOBusinessDoneDataGridView),
                    typeof(WELSAVODetailsHTMLView), typeof(WELSAVOIntradayChartView), typeof(WELSAVOHistoricalChartView), typeof(WELSAVONewsView2) };
                // The two arrays pair by index: each menu item must open a view of the type at the
                // same position.
                string[] items = { "Queue Prices", "Tracking", "Business Done", "Details", "Intraday Chart", "Historical Chart", "News and Announcements" };
                for (int i = 0; i < items.Length; i++)
                {
                    // Reselects the grid's cell before each item so every view is opened from it.
                    WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel(cell);
                    Item(RowMenu(quotes, 2), items[i]).PerformClick();
                    // Each view opens as a new document of the dock manager, found as the active
                    // one and closed after its type is checked.
                    WELSAVOWorksheetBasePanel opened = (WELSAVOWorksheetBasePanel)((WELSAVODockableForm)DockUtils.GetActiveDocument(window.CentralDockManager)).ChildControl;
                    Assert.IsType(views[i], WorksheetUi.View<Control>(opened));
                    WorksheetUi.CloseWorksheet(opened);
                }

                WELSAVOAlertEdit editor = null;
                // The alert dialog is captured and disposed as soon as it shows, keeping its
                // editor for the check.
                Drive.WhenShown(form => form is WELSAVODialog, dialog =>
                {
                    editor = Drive.Content<WELSAVOAlertEdit>(dialog);
                    dialog.Dispose();
                });
                Item(RowMenu(quotes, 2), "Set Alert").PerformClick();
                Assert.Same(instr, editor.SelectedInstrument);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
                WELSAVOGlobals.userDataCache.RemoveFavoriteCollection("Menu list");
            }
        }

        [Fact]
        public void CustomizedColumnsAndTheirFactoryRestore()
        {
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            // A clone of the quotes definition, put back in finally, since customizing edits the
            // shared one.
            StdDataGridViewInfo definition = WELSAVOGlobals.definitions.StdGridViewInfoList[WorksheetUi.QuotesUri].Clone;
            try
            {
                WELSAVOBlinkableStandardDataGridView quotes = OpenGrid(cell, WorksheetUi.QuotesUri);
                Drive.WhenShown(form => form is WELSAVODialog, dialog =>
                {
                    CustomizeStandardGridView customize = Drive.Content<CustomizeStandardGridView>(dialog);
                    TreeView fields = (TreeView)customize.Controls["selectedFieldsTreeView"];
                    // Selects the Code field of the first mode so it is deleted before OK.
                    fields.SelectedNode = fields.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Code");
                    ((Button)customize.Controls["deleteFromTargetButton"]).PerformClick();
                    ((Button)customize.Controls["okButton"]).PerformClick();
                });
                Item(RowMenu(quotes, 0), "Customize...").PerformClick();
                Assert.DoesNotContain(quotes.Columns.Cast<DataGridViewColumn>(), c => c.HeaderText == "Code");

                Drive.WhenShown(form => form is WELSAVODialog, dialog =>
                {
                    CustomizeStandardGridView customize = Drive.Content<CustomizeStandardGridView>(dialog);
                    // Registered inside the dialog handler, before restore, so the message box
                    // restore brings up is closed.
                    Drive.WhenShown(form => form.GetType().Name == "MessageBoxForm", message => message.Close());
                    ((Button)customize.Controls["restoreButton"]).PerformClick();
                    ((Button)customize.Controls["okButton"]).PerformClick();
                });
                Item(RowMenu(quotes, 0), "Customize...").PerformClick();
                Assert.Contains(quotes.Columns.Cast<DataGridViewColumn>(), c => c.HeaderText == "Code");

                // OK with every field removed is refused; after Cancel the grid keeps its modes.
                string refused = null;
                Drive.WhenShown(form => form is WELSAVODialog, dialog =>
                {
                    CustomizeStandardGridView customize = Drive.Content<CustomizeStandardGridView>(dialog);
                    TreeView fields = (TreeView)customize.Controls["selectedFieldsTreeView"];
                    // ToList takes every field of every mode up front, since deleting changes the
                    // tree while it is walked.
                    foreach (TreeNode field in fields.Nodes.Cast<TreeNode>().SelectMany(m => m.Nodes.Cast<TreeNode>()).ToList())
                    {
                        fields.SelectedNode = field;
                        ((Button)customize.Controls["deleteFromTargetButton"]).PerformClick();
                    }
                    // OK with nothing left is answered by a message, caught here; Cancel then
                    // closes the dialog.
                    Drive.WhenMessage(text => refused = text);
                    ((Button)customize.Controls["okButton"]).PerformClick();
                    ((Button)customize.Controls["cancelButton"]).PerformClick();
                });
                Item(RowMenu(quotes, 0), "Customize...").PerformClick();
                Assert.Equal("All modes can not be empty. Please add some Fields to the modes", refused);
                // The refused OK left the definition with its modes.
                Assert.NotEmpty(WELSAVOGlobals.definitions.StdGridViewInfoList[WorksheetUi.QuotesUri].Modes);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
                WELSAVOGlobals.definitions.StdGridViewInfoList[WorksheetUi.QuotesUri] = definition;
            }
        }

        [Fact]
        public void F4FindsTheSymbolAndSelectsItsRow()
        {
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            try
            {
                WELSAVOBlinkableStandardDataGridView quotes = OpenGrid(cell, WorksheetUi.QuotesUri);
                // Row 30's instrument, whose field 602 is typed into the find dialog.
                Instrument wanted = Row(quotes, 30);
                Drive.WhenShown(form => form is WELSAVODialog, dialog =>
                {
                    WorksheetUi.All<TextBox>(dialog).First().Text = wanted.Fields[602].ToString().Trim();
                    WorksheetUi.Click(dialog, "&Find");
                });
                // F4 shows the find dialog the handler answers; afterwards row 30 is selected and
                // its instrument is the selected one.
                Drive.Raise(quotes, "OnKeyDown", new KeyEventArgs(Keys.F4));
                Assert.Equal(30, quotes.SelectedRows[0].Index);
                Assert.Same(wanted, WELSAVOGlobals.userDataCache.SelectedInstrument);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
            }
        }

        [Fact]
        public void FavoritesGridTakesDropsDeletesAndEditsItsList()
        {
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            FavoritesCollection list = WELSAVOGlobals.userDataCache.NewFavoriteCollection("Grid list");
            // The first two instruments of market 1, segment 1.
            Instrument first = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments.Values.ElementAt(0);
            Instrument second = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments.Values.ElementAt(1);
            try
            {
                WELSAVOGlobals.userDataCache.AddFavoriteInstrument("Grid list", first);
                WELSAVOFavoritesDataGridView grid = (WELSAVOFavoritesDataGridView)window.NewView(cell, "Grid list", FavoritesCollectionNode.FavoritesViewUri);
                // Two rows for one instrument: the list's row plus one more.
                Assert.Equal(2, grid.RowCount);

                // A drop appends the instrument to the list.
                Drive.Raise(grid, "OnDragDrop", WorksheetUi.Drop(second));
                Assert.Equal(new[] { first, second }, list.Instruments);
                Assert.Equal(3, grid.RowCount);

                // Delete on row 0 removes only the first instrument.
                Item(RowMenu(grid, 0), "Delete").PerformClick();
                Assert.Equal(new[] { second }, list.Instruments);

                Drive.WhenShown(form => form is WELSAVODialog, dialog =>
                {
                    // The edit dialog removes the first listed instrument and confirms with OK,
                    // emptying the list.
                    ListBox listed = WorksheetUi.All<ListBox>(dialog).First();
                    listed.SelectedIndex = 0;
                    WorksheetUi.Click(dialog, "&Remove");
                    WorksheetUi.Click(dialog, "&OK");
                });
                Item(RowMenu(grid, 0), "Edit Favorites List").PerformClick();
                Assert.Empty(list.Instruments);
                Assert.Equal(1, grid.RowCount);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
                WELSAVOGlobals.userDataCache.RemoveFavoriteCollection("Grid list");
            }
        }

        /// <summary>
        /// A favorites grid keeps its list's order, in a saved worksheet too; a sort picked by a
        /// header click sorts it and is saved with the worksheet.
        /// </summary>
        [Fact]
        public void FavoritesGridKeepsTheListsOrderUntilAHeaderIsClicked()
        {
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            WELSAVOWorksheetBasePanel copy = WorksheetUi.NewWorksheet(window);
            // A unique temporary file name, deleted in finally.
            string file = Path.Combine(Path.GetTempPath(), "template-" + Guid.NewGuid().ToString("N") + ".fwt");
            FavoritesCollection list = WELSAVOGlobals.userDataCache.NewFavoriteCollection("Order list");
            // One instrument for each of the first three leading characters of field 602, so the
            // three sort without ties.
            Instrument[] bySymbol = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments.Values
                .GroupBy(i => i.Fields[602].ToString()[0]).OrderBy(g => g.Key).Select(g => g.First()).Take(3).ToArray();
            try
            {
                // Added as 1, 2, 0, so the list order differs from the sorted one.
                foreach (Instrument instr in new[] { bySymbol[1], bySymbol[2], bySymbol[0] })
                {
                    WELSAVOGlobals.userDataCache.AddFavoriteInstrument("Order list", instr);
                }
                WELSAVOFavoritesDataGridView grid = (WELSAVOFavoritesDataGridView)window.NewView(cell, "Order list", FavoritesCollectionNode.FavoritesViewUri);
                // Saving and loading into the second worksheet must keep the list's order.
                Assert.True(WELSAVOUiController.SaveWorksheetTemplate(cell, file, "Favorites"));
                WELSAVOUiController.LoadWorksheetTemplate(copy, file);
                Assert.Equal(list.Instruments, Enumerable.Range(0, 3).Select(r => Row(WorksheetUi.View<WELSAVOFavoritesDataGridView>(copy), r)));

                // A click on column 0's header puts the rows in reversed order of bySymbol.
                Drive.Raise(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                Assert.Equal(bySymbol.Reverse(), Enumerable.Range(0, 3).Select(r => Row(grid, r)));
                // The sort is saved with the worksheet and comes back in the copy.
                Assert.True(WELSAVOUiController.SaveWorksheetTemplate(cell, file, "Favorites"));
                WELSAVOUiController.LoadWorksheetTemplate(copy, file);
                Assert.Equal(bySymbol.Reverse(), Enumerable.Range(0, 3).Select(r => Row(WorksheetUi.View<WELSAVOFavoritesDataGridView>(copy), r)));
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
                WorksheetUi.CloseWorksheet(copy);
                WELSAVOGlobals.userDataCache.RemoveFavoriteCollection("Order list");
                File.Delete(file);
            }
        }

        [Fact]
        public void ScoreRowsOfAFavoritesGridShowTheChangesOfTheirBtsRows()
        {
            Drive.EnsureFeedRunning();
            // A trade on 1015 and an index price give the rows changes other than 0.
            Drive.FeedTrade(program.Server, "1015", "9.45");
            program.Server.Send("price 1/2 MYX020000000 1650.00");
            Instrument bts = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, "1015");
            Instrument btsIndex = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[2].Instruments["MYX020000000"];
            // The Score counterparts sit in market 101, under the same share code and under 200
            // for the index.
            Instrument score = WELSAVOGlobals.marketDataCache.Markets[101].MarketSegments[1].Instruments["1015"];
            Instrument scoreIndex = WELSAVOGlobals.marketDataCache.Markets[101].MarketSegments[2].Instruments["200"];
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            WELSAVOGlobals.userDataCache.NewFavoriteCollection("Score list");
            try
            {
                // Added in this order, so each BTS row is followed by its Score row: shares in
                // rows 0 and 1, indices in rows 2 and 3.
                foreach (Instrument instr in new[] { bts, score, btsIndex, scoreIndex })
                {
                    WELSAVOGlobals.userDataCache.AddFavoriteInstrument("Score list", instr);
                }
                WELSAVOFavoritesDataGridView grid = (WELSAVOFavoritesDataGridView)window.NewView(cell, "Score list", FavoritesCollectionNode.FavoritesViewUri);
                // %Chg of the shares and Chg of the indices, as the BTS row shows it (not 0) and the Score row below it
                Func<int, string, bool> same = (row, header) =>
                {
                    int column = grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == header).Index;
                    object shown = grid.Rows[row].Cells[column].Value;
                    // The row's value must be a non-zero float equal to the next row's value in
                    // the same column.
                    return shown is float && (float)shown != 0 && Equals(shown, grid.Rows[row + 1].Cells[column].Value);
                };
                Assert.True(Drive.WaitFor(() => same(0, "%Chg") && same(2, "Chg")));
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
                WELSAVOGlobals.userDataCache.RemoveFavoriteCollection("Score list");
            }
        }
    }
}
