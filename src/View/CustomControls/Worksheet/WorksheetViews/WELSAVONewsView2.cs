/*
 * Lists news headlines in two grids and shows the chosen story as HTML in an embedded browser,
 * inside a worksheet container. The recent-headlines grid runs in virtual mode. It gets every cell
 * value from the global news data provider, which the constructor registers the view with, and it
 * asks that provider to re-sort when a header is clicked. The search grid is filled row by row
 * from pages fetched by a background worker once the search dialog hands back its criteria.
 * Selecting a row records the story's id, source and category, then takes the text from the news
 * segment of the market data cache or downloads it on a second worker, which writes it back to the
 * cache. Each worker passes the value it fetched to its completion handler, which fetches again if
 * the page or story has changed meanwhile; control updates from worker threads go to the UI thread
 * through BeginInvoke.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using FenneDor.Data.Ui;

using FenneDor.View.CustomControls;
using FenneDor.WELSAVOWebServices;
using FenneDor.Data.Market;
using FenneDor.Utils;
using FenneDor.Commons.Exceptions;
using FenneDor.Globals;
using FenneDor.View.CustomControls.Dialog;
using FenneDor.Controller;

using FenneDor.Config.FieldDefinitions;
using FieldInfo = FenneDor.Config.FieldDefinitions.FieldInfo;

namespace FenneDor.View.CustomControls.Worksheet.WorksheetViews
{
    /// <summary>
    /// Implements IFISWorksheetView so a WELSAVOWorksheetViewContainer can host it, and drives that
    /// container's Busy flag while downloads run. The source, category list and optional stock
    /// filter all come from the view's uri. The first source and category also decide which two
    /// extra columns both grids get and whether search headlines are parsed for tags.
    /// </summary>
    public class WELSAVONewsView2 : UserControl, IFISWorksheetView
    {
        /// <summary>
        /// Records which tab is active, so the Prev and Next story buttons know which grid to move
        /// in. headlinesTabControl_Selected switches it.
        /// </summary>
        public enum NewsViewMode
        {
            RecentHeadlines,
            NewsSearch
        } ;

        /// <summary>
        /// Starts on RecentHeadlines, which matches the tab InitializeComponent selects first
        /// (SelectedIndex 0).
        /// </summary>
        private NewsViewMode viewMode = NewsViewMode.RecentHeadlines;

        /// <summary>
        /// Set once in the protected constructor from WELSAVOUiController.GetUniqueID and
        /// afterwards only read, through UniqueViewID.
        /// </summary>
        private int uniqueViewID = 0;

        /// <summary>
        /// The search control of the dialog last shown. ShowSearchDialog replaces it each time, and
        /// newsSearch_Search reads the criteria back from it.
        /// </summary>
        private WELSAVONewsSearch2 newsSearch;

        /// <summary>
        /// Criteria of the last search, kept between dialogs so the next dialog opens prefilled.
        /// UpdateDetailedNews also uses searchKeyword to highlight every story shown, including
        /// stories opened from the recent list.
        /// </summary>
        private string searchStockCode = "";
        private string searchKeyword = "";
        private DateTime searchFromDate = DateTime.Today;
        private DateTime searchToDate = DateTime.Today;

        /// <summary>
        /// Identity of the story chosen last. LoadDetailedNewsAsync sets these on the UI thread
        /// before a download starts, and the worker reads them. Both selection loaders compare
        /// selectedNewsID with the clicked row, so a row that is already chosen is not loaded
        /// again.
        /// </summary>
        private string selectedNewsID = "";
        private int selectedNewsSourceID = 0;
        private int selectedNewsCategoryID = 0;
        /// <summary>
        /// Raw story text from the cache or the web service, rendered by UpdateDetailedNews. The
        /// download worker writes it from its own thread.
        /// </summary>
        private string selectedNewsText = "";

        /// <summary>
        /// The HTML last handed to the story browser, which is what Save News writes. Some
        /// browser engines (Mono's) give no DocumentText back.
        /// </summary>
        private string newsDetailsText = "";

        /// <summary>
        /// Id returned by initiateSearch for the current search. Every page request sends it back
        /// with the page number until a fresh search replaces it.
        /// </summary>
        private int newsSearchID = 0;

        /// <summary>
        /// Page count from initiateSearch and the 1-based page shown. Both are 0 until a search has
        /// run, and the page buttons and combo keep the current page within 1..count.
        /// </summary>
        private int searchResultsPageCount = 0;
        private int searchResultsCurrentPage = 0;

        /// <summary>
        /// Carries a count set through RecentHeadlinesRowCount into
        /// SetRecentHeadlinesGridViewRowCount. That method's MethodInvoker takes no argument and
        /// may run later on the UI thread.
        /// </summary>
        private int recentHeadlinesGridViewRowCount = 0;

        public int UniqueViewID
        {
            get
            {
                return uniqueViewID;
            }
        }

        /// <summary>
        /// A read returns the grid's RowCount. After a set from another thread, that value stays
        /// old until the queued update has run.
        /// </summary>
        public int RecentHeadlinesRowCount
        {
            get
            {
                return recentHeadlinesGridView.RowCount;
            }
            set
            {
                recentHeadlinesGridViewRowCount = value;
                SetRecentHeadlinesGridViewRowCount();
            }
        }

        /// <summary>
        /// Sets the virtual grid's row count on the UI thread. Called from another thread, it
        /// queues itself with BeginInvoke and returns without waiting. The queued call then finds
        /// InvokeRequired false and applies the stored count.
        /// </summary>
        private void SetRecentHeadlinesGridViewRowCount()
        {
            try
            {
                if (recentHeadlinesGridView.InvokeRequired)
                {
                    recentHeadlinesGridView.BeginInvoke(
                        new MethodInvoker(SetRecentHeadlinesGridViewRowCount)
                        );
                }
                else
                {
                    recentHeadlinesGridView.RowCount = recentHeadlinesGridViewRowCount;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// The field and direction the recent list is sorted by, exposed for the data provider that
        /// SortRecentHeadlinesGridView hands this view to. Before any header is clicked they hold
        /// the DateTime column's field, descending, as the constructor sets them.
        /// </summary>
        public FieldInfo RecentHeadlinesGridViewSortByField
        {
            get
            {
                return recentHeadlinesGridViewSortByField;
            }
        }

        public SortOrder RecentHeadlinesGridViewSortOrder
        {
            get
            {
                return recentHeadlinesGridViewSortOrder;
            }
        }

        /// <summary>
        /// Default for a view built without a uri. The public constructor replaces it with the uri
        /// it is given, and the source, categories and stock filter are parsed from that uri.
        /// </summary>
        private string uri = "fisview:///news/default?sourceID=0&categoryID=0";

        private string title = "WELSAVO News";

        /// <summary>
        /// True from the start of a search run until UpdateSearchResults has redrawn the grid.
        /// headlinesTabControl_Selected checks it, so switching to the search tab does not open the
        /// dialog while results are on the way.
        /// </summary>
        private bool searching = false;

        /// <summary>
        /// News source id from the uri. It is sent to initiateSearch, and source 1 with first
        /// category 31 or 32 also selects the extra columns and the parsing of headline tags.
        /// </summary>
        private int sourceID = 0;

        /// <summary>
        /// Only the first element is used for category checks. The full array goes to
        /// initiateSearch.
        /// </summary>
        private int[] categoryID = {0};

        /// <summary>
        /// Built in code by the constructor, not in InitializeComponent, and docked into the
        /// recent-headlines tab page.
        /// </summary>
        private DataGridView recentHeadlinesGridView;

        private DataGridView searchResultsGridView;

        /// <summary>
        /// Column index the user last sorted by, or -1 before any header click. It is a column
        /// index, so moving columns on screen does not change it.
        /// </summary>
        protected int recentHeadlinesGridViewSortByColumn = -1;
        protected FieldInfo recentHeadlinesGridViewSortByField;
        protected SortOrder recentHeadlinesGridViewSortOrder = SortOrder.Descending;

        public int SourceID
        {
            get
            {
                return sourceID;
            }

            set
            {
                sourceID = value;
            }
        }

        public int[] CategoryID
        {
            get
            {
                return categoryID;
            }

            set
            {
                categoryID = value;
            }
        }

        public NewsViewMode ViewMode
        {
            get
            {
                return viewMode;
            }

            set
            {
                viewMode = value;
            }
        }

        /// <summary>
        /// Fetches search pages off the UI thread, one run at a time. A page chosen while a run is
        /// active is picked up by that run's completion handler, not by a second concurrent run.
        /// </summary>
        BackgroundWorker newsSearchBackgroundWorker = new BackgroundWorker();

        /// <summary>
        /// Downloads one story at a time. A story chosen during a download is fetched by the
        /// completion handler once that download ends.
        /// </summary>
        BackgroundWorker detailedNewsDownloaderBackgroundWorker = new BackgroundWorker();

        /// <summary>
        /// Stays true until OnLoad, so the recent-list loader ignores selection changes raised
        /// while the control is still being built.
        /// </summary>
        bool controlLoading = true;
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            controlLoading = false;
        }        

        /// <summary>
        /// Current page of search results. Each fetch replaces it on the worker thread, and
        /// UpdateSearchResults reads it on the UI thread. It starts as an empty array, not null.
        /// </summary>
        private HeadLine[] searchResults = new HeadLine[0];

        /// <summary>
        /// True after the dialog returns new criteria: the next worker run calls initiateSearch
        /// first and resets to page 1. A page change clears it, so that run calls only
        /// getSearchResults.
        /// </summary>
        private bool freshSearch = true;

        /// <summary>
        /// Shared by both workers and LoadDetailedNews. Each sets it at the start and clears it at
        /// the end, and UpdateBusyStatus copies it to the container.
        /// </summary>
        private bool busy = false;

        /// <summary>
        /// Set while UpdateSelectedPage changes the combo's SelectedIndex in code, so the
        /// SelectedIndexChanged this raises does not request the same page a second time.
        /// </summary>
        private bool disablePageToolStripComboBoxEvents = false;

        /// <summary>
        /// Stock the recent list is filtered to. It comes from the uri or from FilterInstrument and
        /// is handed to the data provider at registration and on every change.
        /// </summary>
        private Data.Market.Instrument filterInstrument = null;

        /// <summary>
        /// Builds both grids and wires the two workers. Each recent-grid column carries a
        /// FieldInfo, which CellValueNeeded passes to the data provider; the search grid uses plain
        /// columns filled by Rows.Add. The column order matters: the selection loaders read NewsID,
        /// SourceID and Type as cells 5, 6 and 7 in both grids. This constructor reads no uri and
        /// registers nothing; the public constructor chains to it and does both.
        /// </summary>
        protected WELSAVONewsView2()
        {
            uniqueViewID = WELSAVOUiController.GetUniqueID();

            InitializeComponent();

            recentHeadlinesGridView = new DataGridView();
            recentHeadlinesGridView.Dock = DockStyle.Fill;

            WELSAVODataGridViewTextBoxColumn column = null;

            column = new WELSAVODataGridViewTextBoxColumn(0, 1008);
            column.HeaderText = "Source";
            recentHeadlinesGridView.Columns.Add(column);

            column = new WELSAVODataGridViewTextBoxColumn(0, 1005);
            column.HeaderText = "DateTime";
            column.Width = 120;
            recentHeadlinesGridView.Columns.Add(column);
            // The DateTime column is the default sort field, newest first, until the user clicks a
            // header.
            recentHeadlinesGridViewSortByField = column.FieldInfo;
            recentHeadlinesGridViewSortOrder = SortOrder.Descending;

            column = new WELSAVODataGridViewTextBoxColumn(0, 601);
            column.HeaderText = "Code";
            recentHeadlinesGridView.Columns.Add(column);

            column = new WELSAVODataGridViewTextBoxColumn(0, 602);
            column.HeaderText = "ShortName";
            recentHeadlinesGridView.Columns.Add(column);

            column = new WELSAVODataGridViewTextBoxColumn(0, 1006);
            column.HeaderText = "Headline";
            column.Width = 320;
            recentHeadlinesGridView.Columns.Add(column);

            column = new WELSAVODataGridViewTextBoxColumn(0, 0);
            column.HeaderText = "NewsID";
            recentHeadlinesGridView.Columns.Add(column);

            column = new WELSAVODataGridViewTextBoxColumn(0, 1007);
            column.HeaderText = "SourceID";
            column.Visible = false;
            recentHeadlinesGridView.Columns.Add(column);

            column = new WELSAVODataGridViewTextBoxColumn(0, 1009);
            column.HeaderText = "Type";
            column.Visible = true;
            recentHeadlinesGridView.Columns.Add(column);

            // In virtual mode the grid keeps no values and raises CellValueNeeded for each cell it
            // shows. Its RowCount changes only through SetRecentHeadlinesGridViewRowCount.
            recentHeadlinesGridView.VirtualMode = true;

            recentHeadlinesGridView.ReadOnly = true;

            recentHeadlinesGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(recentHeadlinesGridView_ColumnHeaderMouseClick);

            recentHeadlinesGridView.RowHeadersVisible = false;
            // Full-row, single selection: the loaders read SelectedRows[0] and expect at most one
            // selected row.
            recentHeadlinesGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            recentHeadlinesGridView.AllowUserToOrderColumns = true;
            recentHeadlinesGridView.AllowUserToResizeRows = false;
            recentHeadlinesGridView.MultiSelect = false;

            recentHeadlinesGridView.AllowUserToAddRows = false;
            recentHeadlinesGridView.AllowUserToDeleteRows = false;
            recentHeadlinesGridView.AllowUserToResizeRows = false;

            // A mouse click raises both CellClick and SelectionChanged, and both call the same
            // loader. The selectedNewsID check inside the loader stops the second call from
            // loading the story again.
            recentHeadlinesGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(recentHeadlinesGridView_CellValueNeeded);

            recentHeadlinesGridView.CellClick += new DataGridViewCellEventHandler(recentHeadlinesGridView_CellClick);
            recentHeadlinesGridView.CellDoubleClick += new DataGridViewCellEventHandler(recentHeadlinesGridView_CellDoubleClick);
            recentHeadlinesGridView.SelectionChanged += new EventHandler(recentHeadlinesGridView_SelectionChanged);

            recentHeadlinesTabPage.Controls.Add(recentHeadlinesGridView);

            searchResultsGridView = new DataGridView();
            searchResultsGridView.Dock = DockStyle.Fill;
            searchResultsGridView.Columns.Add("source", "Source");
            searchResultsGridView.Columns.Add("datetime", "DateTime");
            searchResultsGridView.Columns.Add("code", "Code");
            searchResultsGridView.Columns.Add("symbol", "ShortName");
            searchResultsGridView.Columns.Add("headline", "Headline");
            searchResultsGridView.Columns.Add("newsid", "NewsID");
            searchResultsGridView.Columns.Add("sourceid", "SourceID");
            searchResultsGridView.Columns.Add("categoryid", "Type");

            searchResultsGridView.ReadOnly = true;

            searchResultsGridView.RowHeadersVisible = false;
            searchResultsGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            searchResultsGridView.AllowUserToOrderColumns = true;
            searchResultsGridView.AllowUserToResizeRows = false;
            searchResultsGridView.MultiSelect = false;

            searchResultsGridView.AllowUserToAddRows = false;
            searchResultsGridView.AllowUserToDeleteRows = false;
            searchResultsGridView.AllowUserToResizeRows = false;

            searchResultsGridView.Columns["headline"].Width = 320;

            // Rows.Add receives DateTime objects from GetDateTime, so this format sets how they
            // are shown. A null from a failed parse shows as an empty cell.
            searchResultsGridView.Columns["datetime"].DefaultCellStyle.Format = "dd/MM/yyyy HH:mm:ss";
            searchResultsGridView.Columns["datetime"].Width = 120;

            // Hidden from view, but read back as Cells[6] when a story is loaded.
            searchResultsGridView.Columns["sourceid"].Visible = false;

            searchResultsGridView.CellClick += new DataGridViewCellEventHandler(searchResultsGridView_CellClick);
            searchResultsGridView.SelectionChanged += new EventHandler(searchResultsGridView_SelectionChanged);

            newsSearchToolStripContainer.ContentPanel.Controls.Add(searchResultsGridView);

            // Both workers allow CancelAsync; the page and story loaders use it only while a run
            // is active, then leave it to the completion handler to fetch the newer request.
            newsSearchBackgroundWorker.DoWork += new DoWorkEventHandler(newsSearchBackgroundWorker_DoWork);
            newsSearchBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(newsSearchBackgroundWorker_RunWorkerCompleted);
            newsSearchBackgroundWorker.WorkerSupportsCancellation = true;

            detailedNewsDownloaderBackgroundWorker.WorkerSupportsCancellation = true;
            detailedNewsDownloaderBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(detailedNewsDownloaderBackgroundWorker_RunWorkerCompleted);
            detailedNewsDownloaderBackgroundWorker.DoWork += new DoWorkEventHandler(detailedNewsDownloaderBackgroundWorker_DoWork);

        }

        private void searchResultsGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                LoadSelectedNewsFromSearchResults();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Loads the story, then switches to text only. Forcing enlarged to false makes the toggle
        /// always take its collapse branch, so a double-click while already in text-only mode keeps
        /// that layout.
        /// </summary>
        private void recentHeadlinesGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.RowIndex < recentHeadlinesGridView.RowCount)
                {
                    LoadSelectedNewsFromRecentHeadlines();
                    enlarged = false;
                    enlargeShrinkToolStripButton_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void recentHeadlinesGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                LoadSelectedNewsFromRecentHeadlines();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void recentHeadlinesGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.RowIndex < recentHeadlinesGridView.RowCount)
                {
                    LoadSelectedNewsFromRecentHeadlines();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Handles a selection in the recent list. In virtual mode, reading Cells[4].Value raises
        /// CellValueNeeded, so the check also confirms the provider gives the row a headline. A
        /// story already held in the news segment of the market data cache with field 1013 is shown
        /// from there at once; any other story goes to the download worker. Choosing the story
        /// already shown does nothing.
        /// </summary>
        private void LoadSelectedNewsFromRecentHeadlines()
        {
            try
            {
                if (controlLoading)
                {
                    return;
                }

                if (recentHeadlinesGridView.SelectedRows.Count > 0 && recentHeadlinesGridView.SelectedRows[0].Cells.Count > 4 && recentHeadlinesGridView.SelectedRows[0].Cells[4].Value != null)
                {
                    string dataID = recentHeadlinesGridView.SelectedRows[0].Cells[5].Value.ToString();
                    // Cells are indexed by column index, not display order, so the extra columns
                    // appended later as cells 8 and 9, or any moving of columns by the user, leave
                    // cells 5 to 7 in place. A SourceID or Type that is not a number throws here,
                    // and the selection is only logged.
                    int newsSourceID = int.Parse(recentHeadlinesGridView.SelectedRows[0].Cells[6].Value.ToString());
                    int newsCategoryID = int.Parse(recentHeadlinesGridView.SelectedRows[0].Cells[7].Value.ToString());

                    if (selectedNewsID != dataID)
                    {
                        if (WELSAVOGlobals.marketDataCache.NewsMarketSegment.Instruments.ContainsKey(dataID))
                        {
                            FenneDor.Data.Market.Instrument ins = WELSAVOGlobals.marketDataCache.NewsMarketSegment.Instruments[dataID];
                            if (ins != null && ins.Fields.ContainsKey(1013))
                            {
                                selectedNewsSourceID = newsSourceID;
                                selectedNewsCategoryID = newsCategoryID;
                                selectedNewsID = dataID;
                                // The cached text is rendered straight away and the method returns
                                // before the download. An instrument without field 1013 falls
                                // through to the download.
                                selectedNewsText = ins.Fields[1013].ToString();

                                UpdateDetailedNews();
                                return;
                            }
                        }
                        LoadDetailedNewsAsync(newsSourceID, newsCategoryID, dataID);
                    }
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Works like the recent-list loader but has no cache lookup and no loading guard: each
        /// newly chosen search result is downloaded.
        /// </summary>
        private void LoadSelectedNewsFromSearchResults()
        {
            try
            {

                if (searchResultsGridView.SelectedRows.Count > 0 && searchResultsGridView.SelectedRows[0].Cells.Count > 4 && searchResultsGridView.SelectedRows[0].Cells[4].Value != null)
                {
                    string dataID = searchResultsGridView.SelectedRows[0].Cells[5].Value.ToString();
                    int newsSourceID = int.Parse(searchResultsGridView.SelectedRows[0].Cells[6].Value.ToString());
                    int newsCategoryID = int.Parse(searchResultsGridView.SelectedRows[0].Cells[7].Value.ToString());

                    if (selectedNewsID != dataID)
                    {
                        LoadDetailedNewsAsync(newsSourceID, newsCategoryID, dataID);
                    }
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Unlike SelectionChanged, a click does not compare with selectedNewsID, so clicking the
        /// row already chosen downloads that story again.
        /// </summary>
        private void searchResultsGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.RowIndex < searchResultsGridView.RowCount && searchResultsGridView.SelectedRows.Count > 0)
                {
                    if (searchResultsGridView.SelectedRows[0].Cells.Count > 4 && searchResultsGridView.SelectedRows[0].Cells[4].Value != null)
                    {
                        string newsId = searchResultsGridView.SelectedRows[0].Cells[5].Value.ToString();
                        int newsSourceID = int.Parse(searchResultsGridView.SelectedRows[0].Cells[6].Value.ToString());
                        int newsCategoryID = int.Parse(searchResultsGridView.SelectedRows[0].Cells[7].Value.ToString());

                        LoadDetailedNewsAsync(newsSourceID, newsCategoryID, newsId);
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Blocking way to load a story: it fetches with getDetailedNews on the calling thread and
        /// renders the result, holding the busy flag meanwhile. It neither caches the text nor
        /// checks for a newer selection.
        /// </summary>
        private void LoadDetailedNews(int newsSourceID, int newsCategoryID, string newsID)
        {
            try
            {
                busy = true;

                UpdateBusyStatus();

                selectedNewsSourceID = newsSourceID;

                selectedNewsCategoryID = newsCategoryID;

                selectedNewsID = newsID;

                selectedNewsText = WELSAVOGlobals.webService.getDetailedNews(WELSAVOGlobals.session.SessionID, selectedNewsSourceID, selectedNewsCategoryID, selectedNewsID);

                UpdateDetailedNews();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            finally
            {
                busy = false;

                UpdateBusyStatus();
            }
        }

        /// <summary>
        /// Records the selection first, so whichever worker run reads it next, whether started here
        /// or by the completion handler, fetches the latest choice. Example: choose A, then B and C
        /// during A's download. C's ids overwrite B's, A's completion sees that C differs from A
        /// and starts one more run, which fetches C; B is never fetched.
        /// </summary>
        private void LoadDetailedNewsAsync(int newsSourceID, int newsCategoryID, string newsID)
        {
            try
            {
                selectedNewsSourceID = newsSourceID;

                selectedNewsCategoryID = newsCategoryID;

                selectedNewsID = newsID;

                // CancelAsync only sets CancellationPending. The DoWork handler never checks it,
                // so a download already in progress runs to the end, and its completion then
                // starts the download of the story chosen last.
                if (detailedNewsDownloaderBackgroundWorker.IsBusy)
                {
                    detailedNewsDownloaderBackgroundWorker.CancelAsync();
                    return;
                }

                detailedNewsDownloaderBackgroundWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        /// <summary>
        /// Runs on a worker thread. On a fresh search it registers the criteria with
        /// initiateSearch, which returns the search id in element 0 and the page count in element
        /// 1, fills the page combo and moves to page 1. If initiateSearch throws, e.Result is never
        /// set, and the completion handler simply redraws the grid from the previous searchResults.
        /// </summary>
        private void newsSearchBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                busy = true;

                UpdateBusyStatus();

                if (freshSearch)
                {
                    // Both dates are sent as 14-digit yyyyMMddHHmmss strings. In the keyword,
                    // commas become '|' and plus signs '&', so "oil,gas+palm" is sent as
                    // "oil|gas&palm".
                    int[] result = WELSAVOGlobals.webService.initiateSearch(WELSAVOGlobals.session.SessionID, sourceID, categoryID,
                     searchFromDate.ToString("yyyyMMddHHmmss"), searchToDate.ToString("yyyyMMddHHmmss"),
                     searchStockCode, searchKeyword.Replace(',', '|').Replace('+', '&'));

                    newsSearchID = result[0];
                    searchResultsPageCount = result[1];

                    // The combo only gets its items here; UpdateSelectedPage selects the current
                    // item later, after the page has been drawn.
                    UpdateSearchResultsPageCount();

                    searchResultsCurrentPage = 1;

                    freshSearch = false;
                }

                // The page fetched goes to the completion, which compares it with the page chosen.
                e.Result = searchResultsCurrentPage;

                // Fetches exactly one page: the first-page and last-page arguments are both the
                // current page.
                searchResults = WELSAVOGlobals.webService.getSearchResults(WELSAVOGlobals.session.SessionID,
                    newsSearchID, searchResultsCurrentPage, searchResultsCurrentPage);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread once DoWork has returned. The worker already reports IsBusy false
        /// at this point, so it can be started again from here.
        /// </summary>
        private void newsSearchBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (!e.Cancelled)
                {
                    // Another page was chosen while this one loaded: that one is fetched now.
                    if (e.Result != null && (int)e.Result != searchResultsCurrentPage)
                    {
                        newsSearchBackgroundWorker.RunWorkerAsync();
                    }
                    else
                    {
                        UpdateSearchResults();
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            finally
            {
                busy = false;

                UpdateBusyStatus();
            }
        }

        /// <summary>
        /// Runs on a worker thread. A null reply becomes an empty story. An exception also leaves
        /// the text empty while e.Result already holds the id, so the completion handler shows a
        /// blank page for that story.
        /// </summary>
        private void detailedNewsDownloaderBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                busy = true;

                UpdateBusyStatus();

                // The id fetched goes to the completion, which compares it with the selection.
                string newsID = selectedNewsID;
                e.Result = newsID;

                // Uses the source and category of the selected headline.
                selectedNewsText = WELSAVOGlobals.webService.getDetailedNews(WELSAVOGlobals.session.SessionID, selectedNewsSourceID, selectedNewsCategoryID, newsID);

                if (selectedNewsText == null)
                {
                    selectedNewsText = "";
                }


                // Writing the text back into the cache lets a later selection of the same story
                // skip the web call. A story chosen meanwhile is not cached with this text.
                if (newsID == selectedNewsID)
                {
                    AddDetailedNewsToDataCache();
                }

            }
            catch (Exception ex)
            {
                selectedNewsText = "";

                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Stores the downloaded text as field 1013 of the story's instrument in the news segment,
        /// the field the recent-list loader looks for. A story with no instrument in that segment
        /// is not stored. Any failure clears selectedNewsText, so the story is then shown empty.
        /// </summary>
        private void AddDetailedNewsToDataCache()
        {
            try
            {
                if (FenneDor.Globals.WELSAVOGlobals.marketDataCache.NewsMarketSegment.Instruments.ContainsKey(selectedNewsID))
                {
                    FenneDor.Data.Market.Instrument ins = FenneDor.Globals.WELSAVOGlobals.marketDataCache.NewsMarketSegment.Instruments[selectedNewsID];
                    if (ins != null)
                    {
                        ins.Fields[1013] = selectedNewsText;
                    }
                }

            }
            catch (Exception ex)
            {
                selectedNewsText = "";

                WELSAVOExceptions.LogToConsole(ex);
            }

        }
        /// <summary>
        /// Runs on the UI thread. When the fetched id still matches the selection, the text is
        /// rendered; otherwise the worker is started again, which works here because IsBusy is
        /// already false when this event is raised.
        /// </summary>
        private void detailedNewsDownloaderBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (!e.Cancelled)
                {
                    // Another story was chosen while this one downloaded: that one is fetched now.
                    if ((string)e.Result != selectedNewsID)
                    {
                        detailedNewsDownloaderBackgroundWorker.RunWorkerAsync();
                    }
                    else
                    {
                        UpdateDetailedNews();
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            finally
            {
                busy = false;

                UpdateBusyStatus();
            }
        }

        /// <summary>
        /// Copies busy to the container's Busy flag on the UI thread, queueing itself with
        /// BeginInvoke when called from a worker.
        /// </summary>
        private void UpdateBusyStatus()
        {
            try
            {
                if (worksheetViewContainer.InvokeRequired)
                {
                    worksheetViewContainer.BeginInvoke(
                        new MethodInvoker(UpdateBusyStatus)
                        );
                }
                else
                {
                    worksheetViewContainer.Busy = busy;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Rebuilds the page combo with one item per page, labelled "i of n". For 3 pages the items
        /// are "1 of 3", "2 of 3" and "3 of 3", so item index = page - 1. A SelectedIndexChanged
        /// raised with index -1 while the items are cleared is skipped by the handler's check.
        /// </summary>
        private void UpdateSearchResultsPageCount()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(
                        new MethodInvoker(UpdateSearchResultsPageCount)
                        );
                }
                else
                {
                    pageToolStripComboBox.Items.Clear();
                    for (int i = 1; i <= searchResultsPageCount; i++)
                    {
                        pageToolStripComboBox.Items.Add(i + " of " + searchResultsPageCount);
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Moves the combo to the current page without requesting that page again. Page 0 (no
        /// search yet) or a page above the count leaves the combo as it is.
        /// </summary>
        private void UpdateSelectedPage()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(
                        new MethodInvoker(UpdateSelectedPage)
                        );
                }
                else
                {
                    if (searchResultsCurrentPage > 0 && searchResultsCurrentPage <= searchResultsPageCount)
                    {
                        disablePageToolStripComboBoxEvents = true;

                        pageToolStripComboBox.SelectedIndex = searchResultsCurrentPage - 1;

                        disablePageToolStripComboBoxEvents = false;
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        /// <summary>
        /// Redraws the search grid from searchResults on the UI thread. The rows are always
        /// cleared, refilled only when the page has headlines, and the combo is then moved to the
        /// current page.
        /// </summary>
        private void UpdateSearchResults()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(
                        new MethodInvoker(UpdateSearchResults)
                        );
                }
                else
                {
                    searchResultsGridView.Rows.Clear();

                    if (searchResults != null && searchResults.Length > 0)
                    {
                      
                        // Same test ApplyNewsCategorySpecificPatches applies in the constructor,
                        // so in these two branches the grid has the two extra columns that receive
                        // the ninth and tenth values of each Rows.Add.
                        if (sourceID == 1 && categoryID[0] == 31)
                        {
                            foreach (HeadLine headline in searchResults)
                            {
                                string year = "";
                                string quarter = "";

                                if (headline.headLine != null && headline.headLine.ToString().Trim() != "")
                                {
                                    // Finds a [Year:…] tag followed later by a [Quarter:…] tag,
                                    // allowing spaces inside the brackets; the quarter is a single
                                    // digit. For "Profit up [Year:99] see [ Quarter : 3 ] text",
                                    // group 1 is "[Year:99] see [ Quarter : 3 ]", the year is
                                    // "99", the quarter "3", and the headline becomes "Profit up
                                    // text".
                                    Regex regex = new Regex(@".*(\[[\s]*Year[\s]*:[\s]*([0-9]*)[\s]*\].*\[[\s]*Quarter[\s]*:[\s]*([0-9])[\s]*\]).*");
                                    string headlineText = headline.headLine.ToString();
                                    Match m = regex.Match(headlineText);
                                    if (m.Groups.Count == 4)
                                    {
                                        year = m.Groups[2].Value;
                                        quarter = m.Groups[3].Value;
                                        // Cutting the tags changes the HeadLine object in
                                        // searchResults itself, not only the text shown in the
                                        // grid.
                                        headline.headLine = headlineText.Replace(m.Groups[1].Value, "");
                                    }
                                }

                                searchResultsGridView.Rows.Add(
                                    GetSourceName(headline.sourceId),
                                    GetDateTime(headline.dateTime),
                                    headline.stockCode,
                                    headline.stockShortName,
                                    headline.headLine,
                                    headline.newsID,
                                    headline.sourceId,
                                    headline.messageTypeId,
                                    year,
                                    quarter

                                    );
                            }


                        }
                        else if (sourceID == 1 && categoryID[0] == 32)
                        {
                            foreach (HeadLine headline in searchResults)
                            {
                                string ent_type = "";
                                string ent_ind = "";

                                if (headline.headLine != null && headline.headLine.ToString().Trim() != "")
                                {
                                    // Same scheme for ENT_TYPE and ENT_IND tags, whose values are
                                    // any run of non-space characters; ENT_IND must be followed
                                    // directly by its colon. For "Notice [ENT_TYPE: ABC] x
                                    // [ENT_IND:Y]" the values are "ABC" and "Y" and the headline
                                    // becomes "Notice ".
                                    Regex regex = new Regex(@".*(\[[\s]*ENT_TYPE[\s]*:[\s]*(\S*)[\s]*\].*\[[\s]*ENT_IND:[\s]*(\S*)[\s]*\]).*");
                                    string headlineText = headline.headLine.ToString();
                                    Match m = regex.Match(headlineText);

                                    if (m.Groups.Count == 4)
                                    {
                                        ent_type = m.Groups[2].Value;
                                        ent_ind = m.Groups[3].Value;
                                        headline.headLine = headlineText.Replace(m.Groups[1].Value, "");
                                    }
                                }

                                searchResultsGridView.Rows.Add(
                                    GetSourceName(headline.sourceId),
                                    GetDateTime(headline.dateTime),
                                    headline.stockCode,
                                    headline.stockShortName,
                                    headline.headLine,
                                    headline.newsID,
                                    headline.sourceId,
                                    headline.messageTypeId,
                                    ent_type,
                                    ent_ind
                                    );
                            }
                        }
                        else
                        {
                            // Any other source or category gets the eight standard values,
                            // matching the eight columns the constructor creates.
                            foreach (HeadLine headline in searchResults)
                            {
                                searchResultsGridView.Rows.Add(
                                    GetSourceName(headline.sourceId),
                                    GetDateTime(headline.dateTime),
                                    headline.stockCode,
                                    headline.stockShortName,
                                    headline.headLine,
                                    headline.newsID,
                                    headline.sourceId,
                                    headline.messageTypeId);
                            }
                        }
                    }

                    // Already on the UI thread here, so UpdateSelectedPage selects the combo item
                    // at once.
                    UpdateSelectedPage();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            finally
            {
                // Cleared in finally, so even a failed redraw lets the search tab open the dialog
                // again when it is empty.
                searching = false;
            }
        }

        /// <summary>
        /// Renders selectedNewsText on the UI thread and keeps the HTML in newsDetailsText for Save
        /// News. With a non-blank search keyword the text first goes through HighlightKewords, so
        /// once any search has been made, stories opened from the recent list are highlighted too.
        /// </summary>
        private void UpdateDetailedNews()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(
                        new MethodInvoker(UpdateDetailedNews)
                        );
                }
                else
                {
                    if (searchKeyword != null && searchKeyword.Trim() != "")
                    {
                        newsDetailsWebBrowser.DocumentText = newsDetailsText = WELSAVODataRenderingUtils.HighlightKewords(selectedNewsText, searchKeyword);
                    }
                    else
                    {
                        newsDetailsWebBrowser.DocumentText = newsDetailsText = selectedNewsText;
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        /// <summary>
        /// Turns the service's yyyyMMddHHmmss stamp into a DateTime; the null provider means the
        /// current culture is used. A malformed or null value is logged and null is returned, which
        /// the grid shows as an empty cell; the object return type is what allows that null.
        /// </summary>
        private object GetDateTime(string strDateTime)
        {
            try
            {
                return DateTime.ParseExact(strDateTime, "yyyyMMddHHmmss", null);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Maps a source id to a display label; any id not listed gives an empty string. Callers
        /// pass HeadLine.sourceId, whatever the parameter's name.
        /// </summary>
        public static string GetSourceName(int newsID)
        {
            switch (newsID)
            {
                case 1:
                    return "BURSA";

                case 6:
                    return "BNMBond";

                case 9:
                    return "AFX";

                case 10:
                    return "DJVegOil";

                case 11:
                    return "BERNAMA";

                case 12:
                    return "DJFinancial";
            }

            return "";
        }

        private void recentHeadlinesGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                // In virtual mode the grid stores no cell values. Each cell asks the shared
                // provider for the value of this view, row and column field. Every column must be
                // a WELSAVODataGridViewTextBoxColumn, or the cast throws and the cell stays
                // empty.
                e.Value = WELSAVOGlobals.newsRecentHeadlinesGridViewDataProvider.GetCellValue(this, e.RowIndex, ((WELSAVODataGridViewTextBoxColumn)recentHeadlinesGridView.Columns[e.ColumnIndex]).FieldInfo);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Cycles the sort on each header click. Clicking the sorted column flips its direction;
        /// clicking another column clears the old glyph and starts the new one descending. Example:
        /// on column 2, a first click gives descending, a second ascending, a third descending
        /// again. SortRecentHeadlinesGridView then passes the result to the provider.
        /// </summary>
        private void recentHeadlinesGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (recentHeadlinesGridViewSortByColumn == e.ColumnIndex)
                {
                    if (recentHeadlinesGridViewSortOrder == SortOrder.Ascending)
                    {
                        recentHeadlinesGridViewSortOrder =
                            recentHeadlinesGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                    else if (recentHeadlinesGridViewSortOrder == SortOrder.Descending)
                    {
                        recentHeadlinesGridViewSortOrder =
                            recentHeadlinesGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                }
                else
                {
                    // -1 means no header has been clicked yet, so there is no glyph to clear.
                    if (recentHeadlinesGridViewSortByColumn != -1)
                    {
                        recentHeadlinesGridView.Columns[recentHeadlinesGridViewSortByColumn].HeaderCell.SortGlyphDirection = SortOrder.None;
                    }

                    recentHeadlinesGridViewSortOrder =
                        recentHeadlinesGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }
                recentHeadlinesGridViewSortByColumn = e.ColumnIndex;

                SortRecentHeadlinesGridView();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }         
        }

        /// <summary>
        /// Looks up the FieldInfo of the sort column, asks the provider to re-sort this view, and
        /// repaints so the virtual cells are read again in the new order. Called before any header
        /// click (index -1), the column lookup throws and is only logged, and the sort field stays
        /// as it was.
        /// </summary>
        public void SortRecentHeadlinesGridView()
        {
            try
            {
                recentHeadlinesGridViewSortByField = ((WELSAVODataGridViewTextBoxColumn)recentHeadlinesGridView.Columns[recentHeadlinesGridViewSortByColumn]).FieldInfo;
                WELSAVOGlobals.newsRecentHeadlinesGridViewDataProvider.UserSort(this);
                recentHeadlinesGridView.Refresh();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Builds the grids through the protected constructor, then takes the container and its
        /// base panel, reads the ids and the stock filter from the uri, adds the category columns
        /// and registers with the data provider. The ids must be read before
        /// ApplyNewsCategorySpecificPatches, which branches on them.
        /// </summary>
        public WELSAVONewsView2(string uri, string title, WELSAVOWorksheetViewContainer vc)
            :
            this()
        {
            this.uri = uri;
            this.title = title;            
            this.worksheetViewContainer = vc;
            this.worksheetBasePanel = vc.WorksheetBasePanel;

            this.sourceID = FenneDor.Utils.UriUtil.GetNewsSourceID(uri);
            this.categoryID = FenneDor.Utils.UriUtil.GetNewsCategoryID(uri);            
            filterInstrument = FenneDor.Utils.UriUtil.GetNewsStockInstrument(uri);

            this.ApplyNewsCategorySpecificPatches();

            // Registration comes last, once the column set and the filter stock are final.
            WELSAVOGlobals.newsRecentHeadlinesGridViewDataProvider.RegisterNewsView(this, filterInstrument);            
        }

        /// <summary>
        /// Setting it also passes the new stock to the data provider for this view.
        /// </summary>
        public Data.Market.Instrument FilterInstrument
        {
            get
            {
                return filterInstrument;
            }

            set
            {
                filterInstrument = value;

                WELSAVOGlobals.newsRecentHeadlinesGridViewDataProvider.SetFilterInstrument(this, filterInstrument);
            }
        }

        /// <summary>
        /// Adds Year and Quarter for source 1 with first category 31, or Ent.Type and Ent.Ind with
        /// first category 32. Any other combination keeps the eight standard columns. It runs once,
        /// from the public constructor.
        /// </summary>
        private void ApplyNewsCategorySpecificPatches()
        {
            if (sourceID == 1 && categoryID[0] == 31)
            {                
                ApplyYearAndQuarterPatch1();
            }
            else if (sourceID == 1 && categoryID[0] == 32)
            {
                ApplyEntTypeAndIndPatch1();
            }
        }

        /// <summary>
        /// The new columns get display positions 4 and 5 in both grids, while their column indices
        /// are 8 and 9. In the search grid those are the cells UpdateSearchResults fills with the
        /// parsed year and quarter.
        /// </summary>
        private void ApplyYearAndQuarterPatch1()
        {
            WELSAVODataGridViewTextBoxColumn column = null;

            column = new WELSAVODataGridViewTextBoxColumn(0, 504);
            column.HeaderText = "Year";
            column.DisplayIndex = 4;
            recentHeadlinesGridView.Columns.Add(column);

            column = new WELSAVODataGridViewTextBoxColumn(0, 302);
            column.HeaderText = "Quarter";
            column.DisplayIndex = 5;
            recentHeadlinesGridView.Columns.Add(column);

            searchResultsGridView.Columns.Add("year", "Year");
            searchResultsGridView.Columns.Add("quarter", "Quarter");
            searchResultsGridView.Columns["year"].DisplayIndex = 4;
            searchResultsGridView.Columns["quarter"].DisplayIndex = 5;

        }

        /// <summary>
        /// Same layout as the year and quarter columns, for the ENT_TYPE and ENT_IND values parsed
        /// from search headlines.
        /// </summary>
        private void ApplyEntTypeAndIndPatch1()
        {
            WELSAVODataGridViewTextBoxColumn column = null;

            column = new WELSAVODataGridViewTextBoxColumn(0, 775);
            column.HeaderText = "Ent.Type";
            column.DisplayIndex = 4;
            recentHeadlinesGridView.Columns.Add(column);

            column = new WELSAVODataGridViewTextBoxColumn(0, 777);
            column.HeaderText = "Ent.Ind";
            column.DisplayIndex = 5;
            recentHeadlinesGridView.Columns.Add(column);

            searchResultsGridView.Columns.Add("ent_type", "Ent.Type");
            searchResultsGridView.Columns.Add("ent_ind", "Ent.Ind");
            searchResultsGridView.Columns["ent_type"].DisplayIndex = 4;
            searchResultsGridView.Columns["ent_ind"].DisplayIndex = 5;
        }

        /// <summary>
        /// False while both panels show, true while only the story text shows.
        /// </summary>
        bool enlarged = false;
        /// <summary>
        /// Switches between the split layout and text only by collapsing the headlines panel. The
        /// icon and tooltip are swapped to offer the other layout.
        /// </summary>
        private void enlargeShrinkToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (enlarged)
                {
                    mainSplitContainer.Panel1Collapsed = false;
                    enlargeShrinkToolStripButton.Image = FenneDor.Properties.Resources.view_text;
                    enlargeShrinkToolStripButton.ToolTipText = "Show News Text only";
                    enlarged = false;
                }
                else
                {
                    mainSplitContainer.Panel1Collapsed = true;
                    enlargeShrinkToolStripButton.Image = FenneDor.Properties.Resources.view_top_bottom;
                    enlargeShrinkToolStripButton.ToolTipText = "Show Headlines and News Text";
                    enlarged = true;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// A cancelled dialog writes nothing. StreamWriter with a path creates or overwrites the
        /// file and writes UTF-8.
        /// </summary>
        private void saveNewsToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {

                SaveFileDialog s = new SaveFileDialog();
                s.Filter = "HTML files (*.htm)|*.htm";
                s.FileName = "news.htm";

                if (s.ShowDialog() == DialogResult.OK && s.FileName != "")
                {
                    // The file holds the HTML shown, including any keyword highlighting.
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(s.FileName);
                    sw.Write(newsDetailsText);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Opens the browser's print dialog for the story currently shown.
        /// </summary>
        private void printNewsToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                newsDetailsWebBrowser.ShowPrintDialog();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void findTextToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void toolStripContainer1_ContentPanel_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps viewMode in step with the tab. The dialog opens by itself only when the search tab
        /// is empty and no search is running; the toolbar button opens it at any time.
        /// </summary>
        private void headlinesTabControl_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == recentHeadlinesTabPage)
            {
                viewMode = NewsViewMode.RecentHeadlines;
            }
            else if (e.TabPage == newsSearchTabPage)
            {
                viewMode = NewsViewMode.NewsSearch;
                if (!searching && searchResultsGridView.Rows.Count == 0)
                {
                    ShowSearchDialog();
                }
            }
        }

        private WELSAVOWorksheetBasePanel worksheetBasePanel;

        public string Uri
        {
            get
            {
                return uri;
            }
        }

        #region IFISWorksheetView Members


        public WELSAVOWorksheetBasePanel WorksheetBasePanel
        {
            get
            {
                return worksheetBasePanel;
            }

            set
            {
                worksheetBasePanel = value;
            }
        }

        /// <summary>
        /// The container this view runs in; UpdateBusyStatus sets its Busy flag.
        /// </summary>
        private WELSAVOWorksheetViewContainer worksheetViewContainer;

        public WELSAVOWorksheetViewContainer WorksheetViewContainer
        {
            get
            {
                return worksheetViewContainer;
            }

            set
            {
                worksheetViewContainer = value;
            }
        }

        public Dictionary<string, string> SaveParams
        {
            get
            {
                return new Dictionary<string, string>();
            }
            set
            {
                Dictionary<string, string> newView2SaveParams = value;
            }
        }

        public void Save(string fileName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Load(string fileName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ZoomIn()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ZoomOut()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ResetZoom()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Color BackColor2
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Color GridColor
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public Color SelectionColor
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public WELSAVOViewStyle WELSAVOViewStyle
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion

        private void searchNewsToolStripButton_Click(object sender, EventArgs e)
        {
            ShowSearchDialog();
        }

        /// <summary>
        /// Builds a new search control prefilled with the last criteria and shows it in a modal
        /// dialog. ShowDialog blocks until the dialog closes, and the control's Search event runs
        /// newsSearch_Search while it is still open.
        /// </summary>
        public void ShowSearchDialog()
        {
            try
            {
                newsSearch = new WELSAVONewsSearch2();
                newsSearch.StockCode = searchStockCode;
                newsSearch.Keyword = searchKeyword;
                newsSearch.FromDate = searchFromDate;
                newsSearch.ToDate = searchToDate;
                newsSearch.Search += new EventHandler(newsSearch_Search);

                WELSAVODialog dialog = new WELSAVODialog(newsSearch, "Search News");

                dialog.ShowDialog();


            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Copies the criteria from the dialog, disposes the control's parent to close it, and
        /// marks the search fresh. A new run starts only when the worker is idle; when a run is
        /// active it is flagged with CancelAsync, and this handler starts no run. The guard at the
        /// top ignores a Search raised after the control has been disposed.
        /// </summary>
        private void newsSearch_Search(object sender, EventArgs e)
        {
            try
            {
                if (newsSearch == null || newsSearch.IsDisposed || newsSearch.Disposing) return;

                searchStockCode = newsSearch.StockCode;
                searchKeyword = newsSearch.Keyword;

                searchFromDate = newsSearch.FromDate;
                searchToDate = newsSearch.ToDate;
                
                newsSearch.Parent.Dispose();

                freshSearch = true;

                if (newsSearchBackgroundWorker.IsBusy)
                {
                    newsSearchBackgroundWorker.CancelAsync();
                }

                if (!newsSearchBackgroundWorker.IsBusy && !newsSearchBackgroundWorker.CancellationPending)
                {
                    newsSearchBackgroundWorker.RunWorkerAsync();

                    searching = true;
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Requests the current page without a new search. A page above the count is ignored.
        /// </summary>
        private void LoadSearchResultsPage()
        {
            try
            {
                if (searchResultsCurrentPage > searchResultsPageCount)
                {
                    return;
                }

                freshSearch = false;

                // CancelAsync only sets CancellationPending, which DoWork never checks. The
                // running fetch ends, and its completion then fetches the page chosen last.
                if (newsSearchBackgroundWorker.IsBusy)
                {
                    newsSearchBackgroundWorker.CancelAsync();
                    return;
                }

                newsSearchBackgroundWorker.RunWorkerAsync();

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        /// <summary>
        /// Moves one page forward and loads it. On the last page, or before any search (count 0),
        /// nothing happens.
        /// </summary>
        private void nextPageToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (searchResultsCurrentPage < searchResultsPageCount)
                {
                    searchResultsCurrentPage++;

                    LoadSearchResultsPage();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        /// <summary>
        /// Moves one page back and loads it, stopping at page 1.
        /// </summary>
        private void prevPageToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (searchResultsCurrentPage > 1)
                {
                    searchResultsCurrentPage--;

                    LoadSearchResultsPage();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void pageToolStripComboBox_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps the combo item to a page, so index 1 is page 2. Skipped while UpdateSelectedPage
        /// sets the index and for index -1.
        /// </summary>
        private void pageToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!disablePageToolStripComboBoxEvents && pageToolStripComboBox.SelectedIndex >= 0)
                {
                    searchResultsCurrentPage = pageToolStripComboBox.SelectedIndex + 1;

                    LoadSearchResultsPage();
                }
               
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Moves the selection up one row in the grid of the active tab; at the first row nothing
        /// changes. With no row selected, row 0 is selected, which raises SelectionChanged and
        /// loads that story.
        /// </summary>
        private void prevNewsToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (viewMode == NewsViewMode.RecentHeadlines)
                {
                    if (recentHeadlinesGridView.RowCount == 0)
                    {
                        return;
                    }

                    if (recentHeadlinesGridView.SelectedRows.Count > 0)
                    {
                        int iCurRow = recentHeadlinesGridView.SelectedRows[0].Index;

                        if (iCurRow > 0)
                        {
                            iCurRow--;

                            // Moving the current cell selects only this row (setting Selected
                            // keeps the old row selected on some platforms) and raises
                            // SelectionChanged. That event loads the story.
                            recentHeadlinesGridView.CurrentCell = recentHeadlinesGridView.Rows[iCurRow].Cells[0];
                        }
                    }
                    else
                    {
                        recentHeadlinesGridView.Rows[0].Selected = true;
                    }

                }
                else if (viewMode == NewsViewMode.NewsSearch)
                {
                    if (searchResultsGridView.RowCount == 0)
                    {
                        return;
                    }

                    if (searchResultsGridView.SelectedRows.Count > 0)
                    {
                        int iCurRow = searchResultsGridView.SelectedRows[0].Index;

                        if (iCurRow > 0)
                        {
                            iCurRow--;

                            searchResultsGridView.CurrentCell = searchResultsGridView.Rows[iCurRow].Cells[0];
                        }
                    }
                    else
                    {
                        searchResultsGridView.Rows[0].Selected = true;
                    }

                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Does what the Prev handler does, moving down instead and stopping at the last row.
        /// </summary>
        private void nextNewsToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (viewMode == NewsViewMode.RecentHeadlines)
                {
                    if (recentHeadlinesGridView.RowCount == 0)
                    {
                        return;
                    }

                    if (recentHeadlinesGridView.SelectedRows.Count > 0)
                    {
                        int iCurRow = recentHeadlinesGridView.SelectedRows[0].Index;

                        if (iCurRow < recentHeadlinesGridView.RowCount - 1)
                        {
                            iCurRow++;

                            recentHeadlinesGridView.CurrentCell = recentHeadlinesGridView.Rows[iCurRow].Cells[0];
                        }
                    }
                    else
                    {
                        recentHeadlinesGridView.Rows[0].Selected = true;
                    }

                }
                else if (viewMode == NewsViewMode.NewsSearch)
                {
                    if (searchResultsGridView.RowCount == 0)
                    {
                        return;
                    }

                    if (searchResultsGridView.SelectedRows.Count > 0)
                    {
                        int iCurRow = searchResultsGridView.SelectedRows[0].Index;

                        if (iCurRow < searchResultsGridView.RowCount - 1)
                        {
                            iCurRow++;

                            searchResultsGridView.CurrentCell = searchResultsGridView.Rows[iCurRow].Cells[0];
                        }
                    }
                    else
                    {
                        searchResultsGridView.Rows[0].Selected = true;
                    }

                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Repaints the recent list so the virtual cells are read again from the provider, then
        /// scrolls back to the first row. Marshals itself to the UI thread, and any exception is
        /// dropped without logging.
        /// </summary>
        public void RefreshRecentHeadlines()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(RefreshRecentHeadlines));
                    return;
                }

                recentHeadlinesGridView.Refresh();

                if (recentHeadlinesGridView.RowCount > 0 &&
                    recentHeadlinesGridView.FirstDisplayedCell != recentHeadlinesGridView.Rows[0].Cells[0])
                {
                    recentHeadlinesGridView.FirstDisplayedCell = recentHeadlinesGridView.Rows[0].Cells[0];
                }
            }
            catch (Exception)
            {
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private SplitContainer mainSplitContainer;
        private TabControl headlinesTabControl;
        private TabPage recentHeadlinesTabPage;
        private TabPage newsSearchTabPage;
        private ToolStripContainer newsDetailsToolStripContainer;
        private ToolStrip newsDetailsToolStrip;
        private ToolStripButton enlargeShrinkToolStripButton;
        private ToolStripButton saveNewsToolStripButton;
        private ToolStripButton printNewsToolStripButton;
        private ToolStripButton findTextToolStripButton;
        private WebBrowser newsDetailsWebBrowser;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStrip searchNewsToolStrip;
        private ToolStripButton searchNewsToolStripButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton prevPageToolStripButton;
        private ToolStripButton nextPageToolStripButton;
        private ToolStripComboBox pageToolStripComboBox;
        private ToolStripLabel pageToolStripLabel;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripPanel BottomToolStripPanel;
        private ToolStripPanel TopToolStripPanel;
        private ToolStripPanel RightToolStripPanel;
        private ToolStripPanel LeftToolStripPanel;
        private ToolStripContentPanel ContentPanel;
        private ToolStripContainer newsSearchToolStripContainer;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton prevNewsToolStripButton;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton nextNewsToolStripButton;
        private ToolStripSeparator toolStripSeparator6;

        /// <summary>
        /// Disposes the designer components; base.Dispose disposes child controls, including the
        /// two grids added by the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a horizontal split with the tabbed headline area on top (splitter at
        /// 180) and the story browser with its tool strip below. The two grids are not part of it;
        /// the constructor adds them to the tab page and the search container after this has run.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.headlinesTabControl = new System.Windows.Forms.TabControl();
            this.recentHeadlinesTabPage = new System.Windows.Forms.TabPage();
            this.newsSearchTabPage = new System.Windows.Forms.TabPage();
            this.newsSearchToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.searchNewsToolStrip = new System.Windows.Forms.ToolStrip();
            this.searchNewsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.prevPageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.nextPageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.pageToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.pageToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.newsDetailsToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.newsDetailsWebBrowser = new System.Windows.Forms.WebBrowser();
            this.newsDetailsToolStrip = new System.Windows.Forms.ToolStrip();
            this.enlargeShrinkToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveNewsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.printNewsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.prevNewsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.nextNewsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.findTextToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.headlinesTabControl.SuspendLayout();
            this.newsSearchTabPage.SuspendLayout();
            this.newsSearchToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.newsSearchToolStripContainer.SuspendLayout();
            this.searchNewsToolStrip.SuspendLayout();
            this.newsDetailsToolStripContainer.ContentPanel.SuspendLayout();
            this.newsDetailsToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.newsDetailsToolStripContainer.SuspendLayout();
            this.newsDetailsToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.mainSplitContainer.Name = "mainSplitContainer";
            this.mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.mainSplitContainer.Panel1.Controls.Add(this.headlinesTabControl);
            this.mainSplitContainer.Panel2.Controls.Add(this.newsDetailsToolStripContainer);
            this.mainSplitContainer.Size = new System.Drawing.Size(542, 472);
            this.mainSplitContainer.SplitterDistance = 180;
            this.mainSplitContainer.TabIndex = 0;
            // 
            // headlinesTabControl
            // 
            this.headlinesTabControl.Controls.Add(this.recentHeadlinesTabPage);
            this.headlinesTabControl.Controls.Add(this.newsSearchTabPage);
            this.headlinesTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headlinesTabControl.Location = new System.Drawing.Point(0, 0);
            this.headlinesTabControl.Name = "headlinesTabControl";
            this.headlinesTabControl.SelectedIndex = 0;
            this.headlinesTabControl.Size = new System.Drawing.Size(542, 180);
            this.headlinesTabControl.TabIndex = 0;
            this.headlinesTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.headlinesTabControl_Selected);
            // 
            // recentHeadlinesTabPage
            // 
            this.recentHeadlinesTabPage.Location = new System.Drawing.Point(4, 22);
            this.recentHeadlinesTabPage.Name = "recentHeadlinesTabPage";
            this.recentHeadlinesTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.recentHeadlinesTabPage.Size = new System.Drawing.Size(534, 154);
            this.recentHeadlinesTabPage.TabIndex = 0;
            this.recentHeadlinesTabPage.Text = "Recent Headlines";
            this.recentHeadlinesTabPage.UseVisualStyleBackColor = true;
            // 
            // newsSearchTabPage
            // 
            this.newsSearchTabPage.Controls.Add(this.newsSearchToolStripContainer);
            this.newsSearchTabPage.Location = new System.Drawing.Point(4, 22);
            this.newsSearchTabPage.Name = "newsSearchTabPage";
            this.newsSearchTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.newsSearchTabPage.Size = new System.Drawing.Size(534, 154);
            this.newsSearchTabPage.TabIndex = 1;
            this.newsSearchTabPage.Text = "News Search";
            this.newsSearchTabPage.UseVisualStyleBackColor = true;
            // 
            // newsSearchToolStripContainer
            // 
            this.newsSearchToolStripContainer.BottomToolStripPanelVisible = false;
            this.newsSearchToolStripContainer.ContentPanel.Size = new System.Drawing.Size(528, 123);
            this.newsSearchToolStripContainer.ContentPanel.Load += new System.EventHandler(this.toolStripContainer1_ContentPanel_Load);
            this.newsSearchToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsSearchToolStripContainer.LeftToolStripPanelVisible = false;
            this.newsSearchToolStripContainer.Location = new System.Drawing.Point(3, 3);
            this.newsSearchToolStripContainer.Name = "newsSearchToolStripContainer";
            this.newsSearchToolStripContainer.RightToolStripPanelVisible = false;
            this.newsSearchToolStripContainer.Size = new System.Drawing.Size(528, 148);
            this.newsSearchToolStripContainer.TabIndex = 0;
            this.newsSearchToolStripContainer.Text = "toolStripContainer1";
            this.newsSearchToolStripContainer.TopToolStripPanel.Controls.Add(this.searchNewsToolStrip);
            this.newsSearchToolStripContainer.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // searchNewsToolStrip
            // 
            this.searchNewsToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.searchNewsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.searchNewsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchNewsToolStripButton,
            this.toolStripSeparator3,
            this.prevPageToolStripButton,
            this.toolStripSeparator5,
            this.nextPageToolStripButton,
            this.toolStripSeparator4,
            this.pageToolStripLabel,
            this.pageToolStripComboBox});
            this.searchNewsToolStrip.Location = new System.Drawing.Point(3, 0);
            this.searchNewsToolStrip.Name = "searchNewsToolStrip";
            this.searchNewsToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.searchNewsToolStrip.Size = new System.Drawing.Size(251, 25);
            this.searchNewsToolStrip.TabIndex = 0;
            // 
            // searchNewsToolStripButton
            // 
            this.searchNewsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.searchNewsToolStripButton.Image = FenneDor.Properties.Resources.filefind;
            this.searchNewsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.searchNewsToolStripButton.Name = "searchNewsToolStripButton";
            this.searchNewsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.searchNewsToolStripButton.Text = "Search News";
            this.searchNewsToolStripButton.Click += new System.EventHandler(this.searchNewsToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // prevPageToolStripButton
            // 
            this.prevPageToolStripButton.Image = FenneDor.Properties.Resources.twoleftarrow;
            this.prevPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.prevPageToolStripButton.Name = "prevPageToolStripButton";
            this.prevPageToolStripButton.Size = new System.Drawing.Size(49, 22);
            this.prevPageToolStripButton.Text = "Prev";
            this.prevPageToolStripButton.ToolTipText = "Previous Page";
            this.prevPageToolStripButton.Click += new System.EventHandler(this.prevPageToolStripButton_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // nextPageToolStripButton
            // 
            this.nextPageToolStripButton.Image = FenneDor.Properties.Resources.tworightarrow;
            this.nextPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nextPageToolStripButton.Name = "nextPageToolStripButton";
            this.nextPageToolStripButton.Size = new System.Drawing.Size(50, 22);
            this.nextPageToolStripButton.Text = "Next";
            this.nextPageToolStripButton.ToolTipText = "Next Page";
            this.nextPageToolStripButton.Click += new System.EventHandler(this.nextPageToolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // pageToolStripLabel
            // 
            this.pageToolStripLabel.Name = "pageToolStripLabel";
            this.pageToolStripLabel.Size = new System.Drawing.Size(31, 22);
            this.pageToolStripLabel.Text = "Page";
            // 
            // pageToolStripComboBox
            // 
            this.pageToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pageToolStripComboBox.Name = "pageToolStripComboBox";
            this.pageToolStripComboBox.Size = new System.Drawing.Size(75, 25);
            this.pageToolStripComboBox.ToolTipText = "Goto Page";
            this.pageToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.pageToolStripComboBox_SelectedIndexChanged);
            this.pageToolStripComboBox.Click += new System.EventHandler(this.pageToolStripComboBox_Click);
            // 
            // newsDetailsToolStripContainer
            // 
            this.newsDetailsToolStripContainer.BottomToolStripPanelVisible = false;
            this.newsDetailsToolStripContainer.ContentPanel.Controls.Add(this.newsDetailsWebBrowser);
            this.newsDetailsToolStripContainer.ContentPanel.Size = new System.Drawing.Size(542, 263);
            this.newsDetailsToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsDetailsToolStripContainer.LeftToolStripPanelVisible = false;
            this.newsDetailsToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.newsDetailsToolStripContainer.Name = "newsDetailsToolStripContainer";
            this.newsDetailsToolStripContainer.RightToolStripPanelVisible = false;
            this.newsDetailsToolStripContainer.Size = new System.Drawing.Size(542, 288);
            this.newsDetailsToolStripContainer.TabIndex = 0;
            this.newsDetailsToolStripContainer.Text = "toolStripContainer1";
            this.newsDetailsToolStripContainer.TopToolStripPanel.Controls.Add(this.newsDetailsToolStrip);
            this.newsDetailsToolStripContainer.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // newsDetailsWebBrowser
            // 
            this.newsDetailsWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsDetailsWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.newsDetailsWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.newsDetailsWebBrowser.Name = "newsDetailsWebBrowser";
            this.newsDetailsWebBrowser.ScriptErrorsSuppressed = true;
            this.newsDetailsWebBrowser.Size = new System.Drawing.Size(542, 263);
            this.newsDetailsWebBrowser.TabIndex = 0;
            this.newsDetailsWebBrowser.Url = new System.Uri("", System.UriKind.Relative);
            this.newsDetailsWebBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // newsDetailsToolStrip
            // 
            this.newsDetailsToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.newsDetailsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.newsDetailsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enlargeShrinkToolStripButton,
            this.toolStripSeparator2,
            this.saveNewsToolStripButton,
            this.toolStripSeparator8,
            this.printNewsToolStripButton,
            this.toolStripSeparator1,
            this.prevNewsToolStripButton,
            this.toolStripSeparator7,
            this.nextNewsToolStripButton,
            this.toolStripSeparator6,
            this.findTextToolStripButton});
            this.newsDetailsToolStrip.Location = new System.Drawing.Point(3, 0);
            this.newsDetailsToolStrip.Name = "newsDetailsToolStrip";
            this.newsDetailsToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.newsDetailsToolStrip.Size = new System.Drawing.Size(201, 25);
            this.newsDetailsToolStrip.TabIndex = 0;
            // 
            // enlargeShrinkToolStripButton
            // 
            this.enlargeShrinkToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.enlargeShrinkToolStripButton.Image = FenneDor.Properties.Resources.view_text;
            this.enlargeShrinkToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.enlargeShrinkToolStripButton.Name = "enlargeShrinkToolStripButton";
            this.enlargeShrinkToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.enlargeShrinkToolStripButton.Text = "Show News Text only";
            this.enlargeShrinkToolStripButton.ToolTipText = "Show News Text Only";
            this.enlargeShrinkToolStripButton.Click += new System.EventHandler(this.enlargeShrinkToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // saveNewsToolStripButton
            // 
            this.saveNewsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveNewsToolStripButton.Image = FenneDor.Properties.Resources.filesave;
            this.saveNewsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveNewsToolStripButton.Name = "saveNewsToolStripButton";
            this.saveNewsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveNewsToolStripButton.Text = "Save News";
            this.saveNewsToolStripButton.Click += new System.EventHandler(this.saveNewsToolStripButton_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // printNewsToolStripButton
            // 
            this.printNewsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printNewsToolStripButton.Image = FenneDor.Properties.Resources.fileprint;
            this.printNewsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printNewsToolStripButton.Name = "printNewsToolStripButton";
            this.printNewsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.printNewsToolStripButton.Text = "Print News";
            this.printNewsToolStripButton.Click += new System.EventHandler(this.printNewsToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // prevNewsToolStripButton
            // 
            this.prevNewsToolStripButton.Image = FenneDor.Properties.Resources.oneleftarrow;
            this.prevNewsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.prevNewsToolStripButton.Name = "prevNewsToolStripButton";
            this.prevNewsToolStripButton.Size = new System.Drawing.Size(49, 22);
            this.prevNewsToolStripButton.Text = "Prev";
            this.prevNewsToolStripButton.ToolTipText = "Previous News";
            this.prevNewsToolStripButton.Click += new System.EventHandler(this.prevNewsToolStripButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // nextNewsToolStripButton
            // 
            this.nextNewsToolStripButton.Image = FenneDor.Properties.Resources.onerightarrow;
            this.nextNewsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nextNewsToolStripButton.Name = "nextNewsToolStripButton";
            this.nextNewsToolStripButton.Size = new System.Drawing.Size(50, 22);
            this.nextNewsToolStripButton.Text = "Next";
            this.nextNewsToolStripButton.ToolTipText = "Next News";
            this.nextNewsToolStripButton.Click += new System.EventHandler(this.nextNewsToolStripButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // findTextToolStripButton
            // 
            this.findTextToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.findTextToolStripButton.Image = FenneDor.Properties.Resources.filefind;
            this.findTextToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.findTextToolStripButton.Name = "findTextToolStripButton";
            this.findTextToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.findTextToolStripButton.Text = "Find Text";
            this.findTextToolStripButton.Visible = false;
            // 
            // BottomToolStripPanel
            // 
            this.BottomToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.BottomToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // TopToolStripPanel
            // 
            this.TopToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.TopToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // RightToolStripPanel
            // 
            this.RightToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.RightToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.RightToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // LeftToolStripPanel
            // 
            this.LeftToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.LeftToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Size = new System.Drawing.Size(528, 148);
            // 
            // WELSAVONewsView2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainSplitContainer);
            this.Name = "WELSAVONewsView2";
            this.Size = new System.Drawing.Size(542, 472);
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            this.mainSplitContainer.ResumeLayout(false);
            this.headlinesTabControl.ResumeLayout(false);
            this.newsSearchTabPage.ResumeLayout(false);
            this.newsSearchToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.newsSearchToolStripContainer.TopToolStripPanel.PerformLayout();
            this.newsSearchToolStripContainer.ResumeLayout(false);
            this.newsSearchToolStripContainer.PerformLayout();
            this.searchNewsToolStrip.ResumeLayout(false);
            this.searchNewsToolStrip.PerformLayout();
            this.newsDetailsToolStripContainer.ContentPanel.ResumeLayout(false);
            this.newsDetailsToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.newsDetailsToolStripContainer.TopToolStripPanel.PerformLayout();
            this.newsDetailsToolStripContainer.ResumeLayout(false);
            this.newsDetailsToolStripContainer.PerformLayout();
            this.newsDetailsToolStrip.ResumeLayout(false);
            this.newsDetailsToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
