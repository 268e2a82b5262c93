/*
 * Tests the news explorer, the news view and the archived data view with xUnit tests that share
 * the Program collection's fixture. Each view is opened through the main window's NewView, and
 * headlines are sent through program.Server so they arrive over the program's feed. Every form a
 * test opens, including the browser a double click opens, goes into forms, and Dispose closes
 * them. Helpers wait for background workers or the container's Busy flag before reading grids,
 * because loading and story downloads finish asynchronously. Headlines carry a random tag so a
 * test finds only its own items in the shared news cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.Plugins;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dialog;
using FenneDor.View.CustomControls.Dock.DockViews;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using Xunit;
using static FenneDor.Tests.Drive;

namespace FenneDor.Tests
{
    /// <summary>
    /// The news explorer, the news view and the archived data view against the stand-in server,
    /// opened the way the main window opens a view.
    /// </summary>
    [Collection("Program")]
    public class NewsTests : IDisposable
    {
        private readonly ProgramFixture program;
        /// <summary>
        /// xUnit builds a new instance for each test, so this list holds only the forms of the
        /// current test.
        /// </summary>
        private readonly List<Form> forms = new List<Form>();

        /// <summary>
        /// Runs before every test, so each test finds a logged-in session and a main window
        /// whatever ran before it.
        /// </summary>
        public NewsTests(ProgramFixture program)
        {
            this.program = program;
            program.EnsureLoggedIn();
            program.EnsureMainWindow(true);
        }

        /// <summary>Closes the worksheets (and the browser) a test opened.</summary>
        public void Dispose()
        {
            foreach (Form form in forms)
            {
                WorksheetUi.CloseWorksheet(form);
            }
        }

        [Fact]
        public void NewsExplorerListsOnlyTheSectionsTheAccountHoldsAndOpensTheirView()
        {
            List<int> features = WELSAVOGlobals.session.FeatureIDList;
            // Feature 82 is out of the session's list only while the explorer is constructed, and
            // the finally block adds it back even if the constructor throws.
            features.RemoveAll(f => f == 82);
            WELSAVONewsExplorer explorer;
            try
            {
                explorer = new WELSAVONewsExplorer();
            }
            finally
            {
                features.Add(82);
            }
            TreeView tree = Field<TreeView>(explorer, "marketFeaturesTreeView");
            // Single fails if BURSA is missing or appears twice, so the lookup itself checks for
            // one such node.
            TreeNode bursa = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "BURSA");
            Assert.Equal(7, bursa.Nodes.Count);
            Assert.Empty(tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "BERNAMA").Nodes);

            NewViewEventArgs opened = null;
            // Keeps the arguments of the last NewView raised, and the cast expects them to be
            // NewViewEventArgs.
            explorer.NewView += (s, e) => opened = (NewViewEventArgs)e;
            TreeNode results = bursa.Nodes.Cast<TreeNode>().Single(n => n.Text == "Financial Results");
            // Fires the tree's node click as a single left click on the Financial Results node
            // would.
            Raise(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(results, MouseButtons.Left, 1, 0, 0));
            Assert.Equal("fisview:///news/default?sourceID=1&categoryID=31", opened.Uri);

            // Opening the raised uri gives a news view whose SourceID and CategoryID come from its
            // query, categoryID=31 becoming the one-element array {31}.
            WELSAVONewsView2 view = (WELSAVONewsView2)Open(opened.Uri, opened.Text);
            Assert.Equal(1, view.SourceID);
            Assert.Equal(new[] { 31 }, view.CategoryID);
            Assert.Contains("Year", Headers(RecentGrid(view)));
        }

        [Fact]
        public void NewsViewShowsTheDownloadedHeadlinesOfItsSourceAndThoseFromTheFeedNewestFirst()
        {
            // The feed must be running before headlines are sent, or they would not reach the
            // cache or the grid.
            StartFeed();
            WELSAVONewsView2 view = (WELSAVONewsView2)Open("fisview:///news/default?sourceID=1&categoryID=0", "All Announcements");
            DataGridView grid = RecentGrid(view);
            // The expected row count is the number of cached news items whose field 1007 is "1".
            int downloaded = News().Count(n => n.Fields[1007].ToString() == "1");
            Assert.Equal(downloaded, grid.RowCount);
            Assert.All(Column(grid, 0), source => Assert.Equal("BURSA", source));

            string headline = "Feed headline " + Guid.NewGuid().ToString("N");
            // Two headlines differ in the first number after news, and the wait below expects
            // exactly one new row, so only the first may join this view.
            program.Server.Send("news 1 20 - " + headline);
            program.Server.Send("news 11 1 - Other source " + headline);
            Assert.True(WaitFor(() => grid.RowCount == downloaded + 1));
            // IndexOf gives -1 if the headline is missing, and the row lookup on the next line
            // then throws.
            int row = Column(grid, 4).IndexOf(headline);
            // Equal column 1 values in the top row and the new row show the fed headline sorted
            // with the newest.
            Assert.Equal(grid.Rows[0].Cells[1].Value, grid.Rows[row].Cells[1].Value);
        }

        [Fact]
        public void NewsViewKeepsOnlyItsCategoriesAndItsStock()
        {
            WELSAVONewsView2 view = (WELSAVONewsView2)Open("fisview:///news/default?sourceID=1&categoryID=21,22", "Shareholdings");
            DataGridView grid = RecentGrid(view);
            // Split turns "21,22" into two codes, and only items with field 1007 equal to "1" and
            // field 1009 equal to one of them count.
            Assert.Equal(News().Count(n => n.Fields[1007].ToString() == "1" && "21,22".Split(',').Contains(n.Fields[1009].ToString())), grid.RowCount);
            Assert.All(Column(grid, 7), type => Assert.Contains(type, new[] { "21", "22" }));

            Instrument stock = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, "1082");
            // With sourceID and categoryID both 0, the stockInstr parameter alone narrows the
            // headlines to the PALMAJU instrument.
            view = (WELSAVONewsView2)Open("fisview:///news/default?sourceID=0&categoryID=0&stockInstr=" + stock.Stringize, "News - PALMAJU");
            grid = RecentGrid(view);
            // Assert.All passes on an empty grid, so the non-zero count keeps the stock check
            // below from passing vacuously.
            Assert.NotEqual(0, grid.RowCount);
            Assert.All(Column(grid, 2), code => Assert.Equal("1082", code));
        }

        [Fact]
        public void NewsViewSortsByTheClickedHeaderAndFlipsOnTheSecondClick()
        {
            DataGridView grid = RecentGrid((WELSAVONewsView2)Open("fisview:///news/default?sourceID=0&categoryID=0", "All News"));
            // Row index -1 marks the header; the first click on column 2 is expected to sort
            // descending.
            Raise(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(2, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            // Column turns null cells into "", and these are dropped so rows without a code do not
            // affect the order check.
            List<string> codes = Column(grid, 2).Where(c => c != "").ToList();
            Assert.Equal(codes.OrderByDescending(c => c).ToList(), codes);

            Raise(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(2, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            codes = Column(grid, 2).Where(c => c != "").ToList();
            Assert.Equal(codes.OrderBy(c => c).ToList(), codes);
        }

        [Fact]
        public void PickingAHeadlineFetchesItsStoryOnceAndThenShowsItFromTheCache()
        {
            // Idle waits out the story the view picks on opening, so that download does not
            // overlap the pick below.
            WELSAVONewsView2 view = Idle((WELSAVONewsView2)Open("fisview:///news/default?sourceID=1&categoryID=0", "All Announcements"));
            DataGridView grid = RecentGrid(view);
            string[] keys = SendNews(1, "Cached story");
            Select(grid, keys[0]);
            // The story is the text after " | " in the sent line, so it appears as "Cached story 0
            // story" followed by the tag.
            Assert.True(WaitFor(() => Shown(view).Contains("Cached story 0 story")));
            Instrument news = WELSAVOGlobals.marketDataCache.NewsMarketSegment.Instruments[keys[0]];
            // After the download the shown text and the cached item's field 1013 are equal.
            Assert.Equal(Shown(view), news.Fields[1013]);

            // Overwriting field 1013 lets the reopened view prove it shows the cached text instead
            // of fetching again.
            news.Fields[1013] = "<p>from the cache</p>";
            view = (WELSAVONewsView2)Open("fisview:///news/default?sourceID=1&categoryID=0", "All Announcements");
            Select(RecentGrid(view), keys[0]);
            // No WaitFor here: the cached story must already be shown once the row is selected.
            Assert.Equal("<p>from the cache</p>", Shown(view));
        }

        [Fact]
        public void PickingAHeadlineWhileAnotherStoryDownloadsShowsTheLastOnePicked()
        {
            WELSAVONewsView2 view = Idle((WELSAVONewsView2)Open("fisview:///news/default?sourceID=1&categoryID=0", "All Announcements"));
            DataGridView grid = RecentGrid(view);
            string[] keys = SendNews(2, "Quick pick");
            Select(grid, keys[0]);
            // once the download has started
            Assert.True(SpinWait.SpinUntil(() => Field<bool>(view, "busy"), 5000));
            Assert.True(Field<BackgroundWorker>(view, "detailedNewsDownloaderBackgroundWorker").IsBusy);
            // Picking the second headline while the first story downloads must end with the second
            // story shown and cached.
            Select(grid, keys[1]);
            Assert.True(WaitFor(() => Shown(view).Contains("Quick pick 1 story")));
            Assert.Contains("Quick pick 1 story", (string)WELSAVOGlobals.marketDataCache.NewsMarketSegment.Instruments[keys[1]].Fields[1013]);
        }

        [Fact]
        public void SearchTabFindsTheServersHeadlinesPageByPage()
        {
            // Twenty-five matching items split into a page of 20 and a page of 5, hence the "1 of
            // 2" and "2 of 2" entries.
            SendNews(25, "Pagetest item");
            WELSAVONewsView2 view = (WELSAVONewsView2)Open("fisview:///news/default?sourceID=1&categoryID=0", "All Announcements");
            DataGridView results = Field<DataGridView>(view, "searchResultsGridView");
            ToolStripComboBox pages = Field<ToolStripComboBox>(view, "pageToolStripComboBox");
            Search(view, "pagetest");
            // The lowercase keyword is expected to find headlines that start with "Pagetest item".
            Assert.True(WaitFor(() => results.Rows.Count == 20 && pages.SelectedIndex == 0));
            Assert.Equal(new[] { "1 of 2", "2 of 2" }, pages.Items.Cast<string>());
            Assert.All(Column(results, 4), headline => Assert.StartsWith("Pagetest item", headline));

            Click(view, "nextPageToolStripButton");
            Assert.True(WaitFor(() => results.Rows.Count == 5 && pages.SelectedIndex == 1));
            // A page chosen while another one loads is fetched after it.
            BackgroundWorker search = Field<BackgroundWorker>(view, "newsSearchBackgroundWorker");
            // The two clicks run without DoEvents between them, so next is chosen while the
            // previous page is still loading.
            Field<ToolStripItem>(view, "prevPageToolStripButton").PerformClick();
            Field<ToolStripItem>(view, "nextPageToolStripButton").PerformClick();
            // The later choice must win: once the worker is idle the second page, with 5 rows, is
            // shown.
            Assert.True(WaitFor(() => !search.IsBusy && results.Rows.Count == 5 && pages.SelectedIndex == 1));
            Click(view, "prevPageToolStripButton");
            Assert.True(WaitFor(() => results.Rows.Count == 20 && pages.SelectedIndex == 0));
        }

        [Fact]
        public void StoryFoundBySearchShowsTheKeywordsHighlighted()
        {
            // Idle runs before SendNews so the opening download has finished before the search.
            WELSAVONewsView2 view = Idle((WELSAVONewsView2)Open("fisview:///news/default?sourceID=1&categoryID=0", "All Announcements"));
            SendNews(1, "Highlight");
            Search(view, "highlight+story");
            DataGridView results = Field<DataGridView>(view, "searchResultsGridView");
            Assert.True(WaitFor(() => results.Rows.Count == 1));
            // Setting CurrentCell picks the first result as a click would, which starts the story
            // display.
            results.CurrentCell = results.Rows[0].Cells[0];
            Assert.True(WaitFor(() => Shown(view).Contains("yellow")));
            // Each keyword, matched against "Highlight" despite the lowercase search, is wrapped
            // in a yellow-background font tag around the story's own text.
            Assert.Contains("<font style=\"background-color: yellow;\">Highlight</font> 0 <font style=\"background-color: yellow;\">story</font>", Shown(view));
        }

        [Fact]
        public void PreviousAndNextStoryMoveThroughTheHeadlinesAndEnlargeHidesThem()
        {
            WELSAVONewsView2 view = (WELSAVONewsView2)Open("fisview:///news/default?sourceID=0&categoryID=0", "All News");
            DataGridView grid = RecentGrid(view);
            // Row 0 is current, so one next click should land on row 1.
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Click(view, "nextNewsToolStripButton");
            Assert.Equal(1, grid.SelectedRows[0].Index);
            // Column 5 holds the id that selectedNewsID must match, the same column Select
            // searches.
            Assert.Equal(grid.Rows[1].Cells[5].Value, Field<string>(view, "selectedNewsID"));
            Click(view, "prevNewsToolStripButton");
            // Two previous clicks from row 1 must leave row 0 selected, so previous does not move
            // past the first row.
            Click(view, "prevNewsToolStripButton");
            Assert.Equal(0, grid.SelectedRows[0].Index);

            Click(view, "enlargeShrinkToolStripButton");
            Assert.True(Field<SplitContainer>(view, "mainSplitContainer").Panel1Collapsed);
        }

        [Fact]
        public void ArchivedDataViewLoadsEveryKindFromTheServer()
        {
            string[] kinds = { "entitlement", "suspension", "changestock", "delisted", "newlisted", "warrantTSR", "loanstocks" };
            // Seven kinds under both historical and forthcoming, plus historicalOHLCV, give 15
            // uris.
            foreach (string uri in kinds.Select(k => "historical/" + k).Concat(kinds.Select(k => "forthcoming/" + k)).Concat(new[] { "historical/historicalOHLCV" }))
            {
                WELSAVOArchivedDataView view = (WELSAVOArchivedDataView)Open("fisview:///archiveddata/" + uri, uri);
                WELSAVODataGridView grid = Loaded(view);
                // The uri is the assertion message, naming the kind whose grid came back empty.
                Assert.True(grid.Rows.Count > 0, uri);
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), row => Assert.NotNull(row.Cells[2].Value));
            }
        }

        [Fact]
        public void ArchivedDataFilterReloadsWithItsCriteriaAndReloadKeepsThem()
        {
            WELSAVOArchivedDataView view = (WELSAVOArchivedDataView)Open("fisview:///archiveddata/historical/entitlement", "Entitlements");
            WELSAVODataGridView grid = Loaded(view);
            Assert.True(grid.Rows.Count > 1);

            // A stock set while a reload runs (its reply in, its completion not yet run) is loaded
            // after it.
            Field<ToolStripItem>(view, "reloadStriptButton").PerformClick();
            // Lets the reload's reply arrive before stockCode is changed, the order the comment
            // above describes.
            Thread.Sleep(1000);
            // Writes the non-public stockCode field through reflection before loading again.
            typeof(WELSAVOArchivedDataView).GetField("stockCode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, "1338");
            view.LoadArchivedData();
            Assert.Equal(new[] { "1338" }, Column(Loaded(view), 0));

            // The dialog handler is registered before the click that shows the dialog.
            WhenShown(form => form is WELSAVODialog, dialog =>
            {
                Assert.IsType<WELSAVOArchivedDataSearch>(dialog.Controls[0]);
                WorksheetUi.All<TextBox>(dialog).First().Text = "1082";
                WorksheetUi.Click(dialog, "&Search");
            });
            Click(view, "biqFilterButton");
            grid = Loaded(view);
            Assert.Equal(new[] { "1082" }, Column(grid, 0));

            // Clearing the rows means only a fresh load can satisfy the check below, so the reload
            // must reuse the 1082 criterion.
            grid.Rows.Clear();
            Click(view, "reloadStriptButton");
            Assert.Equal(new[] { "1082" }, Column(Loaded(view), 0));
        }

        [Fact]
        public void DoubleClickOnAnEntitlementOpensItsAnnouncement()
        {
            WELSAVOArchivedDataView view = (WELSAVOArchivedDataView)Open("fisview:///archiveddata/forthcoming/entitlement", "Entitlements");
            WELSAVODataGridView grid = Loaded(view);
            Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
            // Single requires exactly one data browser to be open after the double click.
            WELSAVODataBrowser browser = Application.OpenForms.OfType<WELSAVODataBrowser>().Single();
            // Added to forms so Dispose closes the browser too.
            forms.Add(browser);
            Assert.Contains("Entitlement announcement " + grid.Rows[0].Cells[0].Value, browser.DocumentText);
        }

        [Fact]
        public void ArchivedDataViewZoomsAndSavesThroughItsContainer()
        {
            WELSAVOArchivedDataView view = (WELSAVOArchivedDataView)Open("fisview:///archiveddata/historical/suspension", "Suspensions");
            WELSAVODataGridView grid = Loaded(view);
            float size = grid.DefaultCellStyle.Font.Size;
            Field<ToolStripMenuItem>(view.WorksheetViewContainer, "zoomInToolStripMenuItem").PerformClick();
            // One zoom-in step from the container's menu adds one point to the grid's font size.
            Assert.Equal(size + 1, grid.DefaultCellStyle.Font.Size);

            string file = Path.Combine(program.UserBase, "suspensions.csv");
            view.Save(file);
            string[] lines = File.ReadAllLines(file);
            Assert.StartsWith("Code,Symbol,Long Name,Susp Date,", lines[0]);
            // The saved file has one header line plus one line per grid row.
            Assert.Equal(grid.Rows.Count + 1, lines.Length);
            Assert.StartsWith(grid.Rows[0].Cells[0].Value + ",", lines[1]);
        }

        /// <summary>Opens a view through the main window's NewView (a worksheet closed at the end of the test).</summary>
        private Control Open(string uri, string title)
        {
            // NewView returns the view control; FindForm gives the worksheet form that Dispose
            // later closes.
            Control view = WELSAVOGlobals.mainWindow.NewView(null, title, uri);
            forms.Add(view.FindForm());
            // DoEvents processes pending messages so the view finishes opening before the test
            // reads it.
            Application.DoEvents();
            return view;
        }

        /// <summary>Starts the program's feed reader unless running, and waits until the server's broadcasts reach it.</summary>
        private void StartFeed()
        {
            // Any status other than Stopped counts as running, and the method returns without
            // sending a check.
            if (WELSAVOGlobals.bcfHandler.Status != FISBCFHandler.BCFHandlerStatus.Stopped)
            {
                return;
            }
            WELSAVOGlobals.StartBCFHandler();
            string check = "Feed check " + Guid.NewGuid().ToString("N");
            // The check headline is sent up to ten times, each followed by a short WaitFor, and
            // the test fails if none reaches the cache.
            for (int i = 0; i < 10; i++)
            {
                program.Server.Send("news 9 1 - " + check);
                // ContainsKey skips cached items that have no field 1006.
                if (WaitFor(() => News().Any(n => n.Fields.ContainsKey(1006) && n.Fields[1006].ToString() == check), 20))
                {
                    return;
                }
            }
            Assert.Fail("the feed does not reach the program");
        }

        /// <summary>Sends headlines of source 1 through the feed and returns their keys once they are in the cache.</summary>
        private string[] SendNews(int count, string text)
        {
            StartFeed();
            // A tag of the first 8 hex digits of a GUID marks this call's headlines among all
            // cached news.
            string tag = " " + Guid.NewGuid().ToString("N").Substring(0, 8);
            for (int i = 0; i < count; i++)
            {
                // The part after " | " is the story text the views later show, as the story tests
                // check.
                program.Server.Send("news 1 20 - " + text + " " + i + tag + " | " + text + " " + i + " story" + tag);
            }
            Func<Instrument[]> sent = () => News().Where(n => n.Fields.ContainsKey(1006) && n.Fields[1006].ToString().EndsWith(tag)).ToArray();
            Assert.True(WaitFor(() => sent().Length == count));
            // Ordering by length first keeps numeric order: "Item 2 tag" is shorter than "Item 10
            // tag" and sorts before it, where plain string order would put 10 first.
            return sent().OrderBy(n => n.Fields[1006].ToString().Length).ThenBy(n => n.Fields[1006].ToString()).Select(n => n.Key).ToArray();
        }

        private static Instrument[] News()
        {
            return WELSAVOGlobals.marketDataCache.NewsMarketSegment.Instruments.Values.ToArray();
        }

        private static DataGridView RecentGrid(WELSAVONewsView2 view)
        {
            return Field<DataGridView>(view, "recentHeadlinesGridView");
        }

        /// <summary>Waits until the story the view picked by itself on opening is shown.</summary>
        private static WELSAVONewsView2 Idle(WELSAVONewsView2 view)
        {
            Assert.True(WaitFor(() => !Field<BackgroundWorker>(view, "detailedNewsDownloaderBackgroundWorker").IsBusy));
            return view;
        }

        private static string Shown(WELSAVONewsView2 view)
        {
            return Field<string>(view, "newsDetailsText");
        }

        /// <summary>Selects the headline's row as a click does.</summary>
        private static void Select(DataGridView grid, string newsID)
        {
            // Single throws unless exactly one row carries the id in column 5.
            int row = Enumerable.Range(0, grid.RowCount).Single(r => (string)grid.Rows[r].Cells[5].Value == newsID);
            grid.CurrentCell = grid.Rows[row].Cells[0];
        }

        /// <summary>Opens the search tab, which shows the search dialog, and searches for the keywords.</summary>
        private void Search(WELSAVONewsView2 view, string keywords)
        {
            // The handler is registered first because selecting the search tab below shows the
            // dialog.
            WhenShown(form => form is WELSAVODialog, dialog =>
            {
                WELSAVONewsSearch2 search = (WELSAVONewsSearch2)dialog.Controls[0];
                search.Keyword = keywords;
                WorksheetUi.Click(dialog, "&Search");
            });
            TabControl tabs = Field<TabControl>(view, "headlinesTabControl");
            tabs.SelectedTab = Field<TabPage>(view, "newsSearchTabPage");
        }

        private static WELSAVODataGridView Loaded(WELSAVOArchivedDataView view)
        {
            // The container's Busy flag stays set while the archived data loads.
            Assert.True(WaitFor(() => !view.WorksheetViewContainer.Busy, 400));
            return WorksheetUi.All<WELSAVODataGridView>(view).First();
        }

        private static List<string> Column(DataGridView grid, int column)
        {
            // Convert.ToString turns a null cell into "", so the list has one entry for every row.
            return Enumerable.Range(0, grid.Rows.Count).Select(r => Convert.ToString(grid.Rows[r].Cells[column].Value)).ToList();
        }

        private static List<string> Headers(DataGridView grid)
        {
            return grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();
        }

        private static void Click(object owner, string button)
        {
            Field<ToolStripItem>(owner, button).PerformClick();
            // DoEvents lets the click's handlers and their updates run before the caller inspects
            // the view.
            Application.DoEvents();
        }

    }
}
