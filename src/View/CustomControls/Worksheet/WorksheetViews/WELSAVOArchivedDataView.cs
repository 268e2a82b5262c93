/*
 * Shows archived or upcoming listing records (entitlements, suspensions, stock changes,
 * delistings, new listings, warrants, loan stocks and daily price history) in a grid, with the
 * kind of record taken from the URI given to the constructor. The constructor turns the URI into
 * an ArchivedDataViewType, adds typed columns for that type and starts a BackgroundWorker that
 * fetches all rows from WELSAVOGlobals.webService as one delimited string. The completion handler
 * splits that string into rows and converts each field by its column's ValueType. The filter
 * button gathers a stock code and date range that later loads send instead of the fixed defaults,
 * and reloadPending queues a load asked for while one is running. The other public members pass
 * worksheet operations such as zoom, colors and saving through to the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.View.CustomControls.Dialog;

using System.Globalization;

using FenneDor.Data.Ui;

namespace FenneDor.View.CustomControls.Worksheet.WorksheetViews
{
    /// <summary>
    /// class to show the archived data
    /// </summary>
    public class WELSAVOArchivedDataView : UserControl, IFISWorksheetView
    {
        /// <summary>
        /// Holds the toolbar in its left panel and, once the constructor adds it, the data grid in
        /// its content panel.
        /// </summary>
        private ToolStripContainer mainToolStripContainer;
        private ToolStrip toolStrip1;
        private ToolStripButton reloadStriptButton;
        private ToolStripButton biqFilterButton;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, and added to the content
        /// panel only after its columns are set up.
        /// </summary>
        private WELSAVODataGridView welsavoDataGridView;
        private WELSAVOWorksheetViewContainer worksheetViewContainer;
        private WELSAVOWorksheetBasePanel worksheetBasePanel;
        /// <summary>
        /// The URI this view was opened with; GetViewType reads it once in the constructor, and the
        /// Uri property exposes it.
        /// </summary>
        private string uri;
        /// <summary>
        /// The reply text of the most recent load, kept after the completion handler has parsed it
        /// into rows.
        /// </summary>
        private string resAsCSV;

        /// <summary>
        /// Nothing in this class assigns a container here, so Dispose normally only runs the base
        /// disposal.
        /// </summary>
        private IContainer components = null;

        // for the search criteria in achieved data
        private string stockCode = null;
        /// <summary>
        /// fromDate and toDate come from the search form and go to the service unchanged, in
        /// whatever text format the form supplies; they are used only once
        /// loadArchivedDataByDefault is false.
        /// </summary>
        private string fromDate = null;
        private string toDate = null;

        /// <summary>
        /// Set by a double-click on an entitlement row to the hidden News ID cell. It keeps the
        /// last value read, even after the announcement window is shown.
        /// </summary>
        public string newsID = "";

        /// <summary>
        /// Standard Windows Forms disposal: the components container is disposed only on an
        /// explicit Dispose, then the base class releases the control itself.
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
        /// Designer-style layout: it creates the tool strip container and the two image-only
        /// buttons, and wires each button's Click handler. The grid is not created here.
        /// SuspendLayout and ResumeLayout bracket the changes so layout runs once, at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainToolStripContainer = new ToolStripContainer();
            this.toolStrip1 = new ToolStrip();
            this.reloadStriptButton = new ToolStripButton();
            this.biqFilterButton = new ToolStripButton();
            this.mainToolStripContainer.LeftToolStripPanel.SuspendLayout();
            this.mainToolStripContainer.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainToolStripContainer
            // 
            this.mainToolStripContainer.ContentPanel.Size = new Size(598, 612);
            this.mainToolStripContainer.Dock = DockStyle.Fill;
            this.mainToolStripContainer.LeftToolStripPanel.Controls.Add(this.toolStrip1);
            this.mainToolStripContainer.LeftToolStripPanel.RenderMode = ToolStripRenderMode.System;
            this.mainToolStripContainer.Location = new Point(0, 0);
            this.mainToolStripContainer.Name = "mainToolStripContainer";
            this.mainToolStripContainer.Size = new Size(630, 637);
            this.mainToolStripContainer.TabIndex = 2;
            this.mainToolStripContainer.Text = "toolStripContainer1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.reloadStriptButton,
                this.biqFilterButton});
            this.toolStrip1.Location = new Point(0, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.System;
            this.toolStrip1.Size = new Size(32, 67);
            this.toolStrip1.TabIndex = 0;
            // 
            // reloadStriptButton
            // 
            this.reloadStriptButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.reloadStriptButton.Image = global::FenneDor.Properties.Resources.reload;
            this.reloadStriptButton.ImageTransparentColor = Color.Magenta;
            this.reloadStriptButton.Name = "reloadStriptButton";
            this.reloadStriptButton.Size = new Size(22, 20);
            this.reloadStriptButton.Text = "toolStripButton1";
            this.reloadStriptButton.Click += new EventHandler(this.reloadStriptButton_Click);
            // 
            // biqFilterButton
            // 
            this.biqFilterButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.biqFilterButton.Image = global::FenneDor.Properties.Resources.filefind;
            this.biqFilterButton.ImageTransparentColor = Color.Magenta;
            this.biqFilterButton.Name = "biqFilterButton";
            this.biqFilterButton.Size = new Size(30, 20);
            this.biqFilterButton.Text = "toolStripButton1";
            this.biqFilterButton.Click += new EventHandler(this.biqFilterButton_Click);
            // 
            // WELSAVOArchivedDataView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mainToolStripContainer);
            this.Name = "FISBIQView";
            this.Size = new Size(630, 637);
            this.mainToolStripContainer.LeftToolStripPanel.ResumeLayout(false);
            this.mainToolStripContainer.LeftToolStripPanel.PerformLayout();
            this.mainToolStripContainer.ResumeLayout(false);
            this.mainToolStripContainer.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #region ArchivedDataViewType

        /// <summary>
        /// Enumeration to define how to view the archived data
        /// </summary>
        public enum ArchivedDataViewType
        {
            /// <summary>
            /// GetViewType can return each of the first seventeen members from some URI. Each pair
            /// of Historical and ForthComing members shares one branch of InitWELSAVODataGridView,
            /// and in DoWork they differ only in the period argument sent to the service.
            /// </summary>
            HistoricalEntitlement,
            ForthComingEntitlement,
            HistoricalSuspension,
            ForthComingSuspension,
            HistoricalChangeStock,
            ForthComingChangeStock,
            HistoricalDelisted,
            ForthComingDelisting,
            Fundamental,
            Updates,
            HistoricalNewlisted,
            ForthComingNewlisting,
            HistoricalWarrantTSR,
            ForthComingWarrantTSR,
            HistoricalLoanStocks,
            ForthComingLoanStocks,
            /// <summary>
            /// There is no forthcoming counterpart: "historicalOHLCV" is matched only under the
            /// "historical" segment, and the same word under "forthcoming" gives Unknown.
            /// </summary>
            HistoricalOHLCV,
            /// <summary>
            /// Returned for URIs that have the right prefix but do not match.
            /// InitWELSAVODataGridView and DoWork also write it back into viewType when they reach
            /// their default branch.
            /// </summary>
            Unknown,
            Error
        }

        public static string[] stockCodesArray = null;

        /// <summary>
        /// These arrays are static, so every instance of this view shares them. They hold the split
        /// reply only while the completion handler fills the grid.
        /// </summary>
        static string[] strArray = null;
        static string[] strDataArray = null;

        //assign the values
        static int ENTITLEMENT_INFO_VIEW = 1;
        /// <summary>
        /// These codes, 1 through 7, fill the view-kind argument of getWELSAVOEditorView, one code
        /// per record kind in DoWork.
        /// </summary>
        static int SUSPENDED_INFO_VIEW = 2;
        static int CHANGE_STOCK_INFO_VIEW = 3;
        static int DELIST_INFO_VIEW = 4;
        static int NEWLIST_INFO_VIEW = 5;
        static int WARRANTandTSR_INFO_VIEW = 6;
        static int LOAN_STOCKS_VIEW = 7;
        /// <summary>
        /// These two fill the period argument. ENTITLEMENT_INFO_VIEW and FORTHCOMING_INFO_VIEW are
        /// both 1 without clashing, because they go into different arguments of the same call.
        /// </summary>
        static int HISTORICAL_INFO_VIEW = 0;
        static int FORTHCOMING_INFO_VIEW = 1;


        #endregion

        #region ArchivedDataView
        /// <summary>
        /// The order of steps matters. viewType must be set before InitWELSAVODataGridView switches
        /// on it, and the grid must exist before columns are added to it. GetViewType also sets
        /// loadArchivedDataByDefault, which makes the first load use the default criteria. vc must
        /// not be null, because its WorksheetBasePanel is read at once.
        /// </summary>
        public WELSAVOArchivedDataView(WELSAVOWorksheetViewContainer vc, string uri)
        {
            worksheetViewContainer = vc;
            worksheetBasePanel = vc.WorksheetBasePanel;
            this.uri = uri;
            InitializeComponent();
            // The worker handlers are wired before InitWELSAVODataGridView, which starts the first
            // load.
            InitializebackgroundWorker();

            // VirtualMode is turned off so the grid keeps its own rows; the completion handler
            // depends on this when it calls Rows.Add and Rows.Clear.
            welsavoDataGridView = new WELSAVODataGridView(uri, vc);
            welsavoDataGridView.VirtualMode = false;

            viewType = GetViewType(uri);

            // This only starts the first load. In a Windows Forms app, RunWorkerCompleted is
            // raised through the UI thread's message loop, so rows appear after the constructor
            // has returned.
            InitWELSAVODataGridView();
            welsavoDataGridView.Dock = DockStyle.Fill;

            mainToolStripContainer.ContentPanel.Controls.Add(welsavoDataGridView);
            // The handler acts only for the two entitlement types, whose grids have the hidden
            // News ID column.
            welsavoDataGridView.CellDoubleClick += new DataGridViewCellEventHandler(welsavoDataGridView_CellDoubleClick);
        }

        /// <summary>
        /// DoWork reads this on the worker thread, and its default branch may rewrite it to
        /// Unknown.
        /// </summary>
        private ArchivedDataViewType viewType;

        /// <summary>
        /// Setting this after construction does not rebuild the columns. The next load then sends
        /// the request for the new type but still parses the reply against the old columns.
        /// </summary>
        public ArchivedDataViewType ViewType
        {
            get { return viewType; }
            set { viewType = value; }
        }

        /// <summary>
        /// The title is shown by the surrounding worksheet container, not by this control.
        /// </summary>
        private void setWELSAVODataGridViewTitle(string title)
        {
            worksheetViewContainer.Title = title;
        }

        /// <summary>
        /// Init the columns of archived data
        /// </summary>
        private void InitWELSAVODataGridView()
        {


            // Each Columns[n] just after an Add assumes the grid started with no columns, so n
            // always equals the number of earlier Add calls in the same branch. Called once, from
            // the constructor.
            switch (viewType)
            {
                case ArchivedDataViewType.HistoricalEntitlement:
                case ArchivedDataViewType.ForthComingEntitlement:

                    if (viewType == ArchivedDataViewType.HistoricalEntitlement)
                        setWELSAVODataGridViewTitle("Historical Entitlement Information");
                    else if (viewType == ArchivedDataViewType.ForthComingEntitlement)
                        setWELSAVODataGridViewTitle("Forthcoming Entitlement Information");

                    welsavoDataGridView.Columns.Add("stockCode", "Code");
                    // The completion handler compares ValueType with the same Type.GetType results
                    // to decide how to convert each field. A column left without a ValueType is
                    // never filled.
                    welsavoDataGridView.Columns[0].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("shortName", "Symbol");
                    welsavoDataGridView.Columns[1].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("addDate", "Date");
                    welsavoDataGridView.Columns[2].ValueType = Type.GetType("System.DateTime");
                    // This format only changes how the date is displayed; parsing in the
                    // completion handler uses its own fixed pattern.
                    welsavoDataGridView.Columns[2].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("entitDesc", "Entit Desc");
                    welsavoDataGridView.Columns[3].ValueType = Type.GetType("System.String");
                    // Only the description column is widened; the rest keep the grid's default
                    // width.
                    welsavoDataGridView.Columns[3].Width = 350;

                    welsavoDataGridView.Columns.Add("entitExpDate", "Entit Exp Date");
                    welsavoDataGridView.Columns[4].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[4].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("entitLodgeDate", "Entit Lodge Date");
                    welsavoDataGridView.Columns[5].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[5].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("entitPayDate", "Entit Pay Date");
                    welsavoDataGridView.Columns[6].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[6].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("ICULSConvPrice", "ICULSConvPrice");
                    welsavoDataGridView.Columns[7].ValueType = Type.GetType("System.Double");

                    welsavoDataGridView.Columns.Add("ICULSMaturity", "ICULSMaturity");
                    welsavoDataGridView.Columns[8].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[8].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("ExercisePrice", "Ex. Price");
                    welsavoDataGridView.Columns[9].ValueType = Type.GetType("System.Double");

                    welsavoDataGridView.Columns.Add("WarrMaturity", "Warrt. Maturity");
                    welsavoDataGridView.Columns[10].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[10].DefaultCellStyle.Format = "dd-MM-yyyy";

                    // This must stay at index 11, because welsavoDataGridView_CellDoubleClick
                    // reads Cells[11] for the announcement lookup.
                    welsavoDataGridView.Columns.Add("newsId", "News ID");
                    welsavoDataGridView.Columns[11].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[11].Visible = false;

                    // Every branch from here down to HistoricalOHLCV starts a load. Fundamental
                    // and Updates only add columns.
                    LoadArchivedData();

                    break;
                case ArchivedDataViewType.HistoricalSuspension:
                case ArchivedDataViewType.ForthComingSuspension:
                     
                    if (viewType == ArchivedDataViewType.HistoricalSuspension)
                        setWELSAVODataGridViewTitle("Historical Suspension Details Information");
                    else if (viewType == ArchivedDataViewType.ForthComingSuspension)
                        setWELSAVODataGridViewTitle("Forthcoming Suspension Details Information");

                    welsavoDataGridView.Columns.Add("stockCode", "Code");
                    welsavoDataGridView.Columns[0].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("shortName", "Symbol");
                    welsavoDataGridView.Columns[1].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("longName", "Long Name");
                    welsavoDataGridView.Columns[2].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[2].Width = 300;

                    welsavoDataGridView.Columns.Add("suspendDate", "Susp Date");
                    welsavoDataGridView.Columns[3].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[3].DefaultCellStyle.Format = "dd-MM-yyyy";

                    // The times are typed as strings, so they are shown exactly as the service
                    // sends them.
                    welsavoDataGridView.Columns.Add("suspendTime", "Susp Time");
                    welsavoDataGridView.Columns[4].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("suspendReason", "Susp Reason");
                    welsavoDataGridView.Columns[5].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[5].Width = 300;
                    
                    welsavoDataGridView.Columns.Add("reqDate", "Reqt Date");
                    welsavoDataGridView.Columns[6].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[6].DefaultCellStyle.Format = "dd-MM-yyyy";
                    
                    welsavoDataGridView.Columns.Add("reqTime", "Reqt Time");
                    welsavoDataGridView.Columns[7].ValueType = Type.GetType("System.String");

                    LoadArchivedData();
                    
                    break;
                case ArchivedDataViewType.HistoricalNewlisted:
                case ArchivedDataViewType.ForthComingNewlisting:

                    if (viewType == ArchivedDataViewType.HistoricalNewlisted)
                        setWELSAVODataGridViewTitle("Historical Newlisted Information");
                    else if (viewType == ArchivedDataViewType.ForthComingNewlisting)
                        setWELSAVODataGridViewTitle("Forthcoming Newlisting Information");

                    welsavoDataGridView.Columns.Add("stockCode", "Code");
                    welsavoDataGridView.Columns[0].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("shortName", "Symbol");
                    welsavoDataGridView.Columns[1].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("longName", "Long Name");
                    welsavoDataGridView.Columns[2].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[2].Width = 300;

                    // The column name stays listDate in both cases; only the header text changes
                    // between past and upcoming listings.
                    if (viewType == ArchivedDataViewType.HistoricalNewlisted)
                        welsavoDataGridView.Columns.Add("listDate", "Listed Date");
                    else if (viewType == ArchivedDataViewType.ForthComingNewlisting)
                        welsavoDataGridView.Columns.Add("listDate", "Listing Date");
                    welsavoDataGridView.Columns[3].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[3].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("sectorDesc", "Sector Desc");
                    welsavoDataGridView.Columns[4].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[4].Width = 130;

                    welsavoDataGridView.Columns.Add("boardDesc", "Board Desc");
                    welsavoDataGridView.Columns[5].ValueType = Type.GetType("System.String");

                    // With these two extra columns the historical grid has eight columns and the
                    // forthcoming grid has six.
                    if (viewType == ArchivedDataViewType.HistoricalNewlisted)
                    {
                        welsavoDataGridView.Columns.Add("syariah", "Syariah");
                        welsavoDataGridView.Columns[6].ValueType = Type.GetType("System.String");

                        welsavoDataGridView.Columns.Add("ftse", "FTSE");
                        // An Int32 column turns "--" into 0 rather than an empty cell.
                        welsavoDataGridView.Columns[7].ValueType = Type.GetType("System.Int32");
                    }

                    LoadArchivedData();
                    
                    break;
                case ArchivedDataViewType.HistoricalDelisted:
                case ArchivedDataViewType.ForthComingDelisting:
                    
                    welsavoDataGridView.Columns.Add("stockCode", "Code");
                    welsavoDataGridView.Columns[0].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("shortName", "Symbol");
                    welsavoDataGridView.Columns[1].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("longName", "Long Name");
                    welsavoDataGridView.Columns[2].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[2].Width = 300;

                    // For the two delisting types the title is set inside each branch. Historical
                    // gets nine columns, including a listed date; forthcoming gets six and no
                    // listDate.
                    if (viewType == ArchivedDataViewType.HistoricalDelisted)
                    {
                        setWELSAVODataGridViewTitle("Historical Delisted Information");

                        welsavoDataGridView.Columns.Add("listDate", "Listed Date");
                        welsavoDataGridView.Columns[3].ValueType = Type.GetType("System.DateTime");
                        welsavoDataGridView.Columns[3].DefaultCellStyle.Format = "dd-MM-yyyy";

                        welsavoDataGridView.Columns.Add("delistDate", "Delisted Date");
                        welsavoDataGridView.Columns[4].ValueType = Type.GetType("System.DateTime");
                        welsavoDataGridView.Columns[4].DefaultCellStyle.Format = "dd-MM-yyyy";

                        welsavoDataGridView.Columns.Add("sectorDesc", "Sector Desc");
                        welsavoDataGridView.Columns[5].ValueType = Type.GetType("System.String");
                        welsavoDataGridView.Columns[5].Width = 125;

                        welsavoDataGridView.Columns.Add("boardDesc", "Board Desc");
                        welsavoDataGridView.Columns[6].ValueType = Type.GetType("System.String");

                        welsavoDataGridView.Columns.Add("syariah", "Syariah");
                        welsavoDataGridView.Columns[7].ValueType = Type.GetType("System.String");

                        welsavoDataGridView.Columns.Add("ftse", "FTSE");
                        welsavoDataGridView.Columns[8].ValueType = Type.GetType("System.Int32");
                    }
                    else if (viewType == ArchivedDataViewType.ForthComingDelisting)
                    {
                        setWELSAVODataGridViewTitle("Forthcoming Delisting Information");
                        
                        welsavoDataGridView.Columns.Add("delistDate", "Delisting Date");
                        welsavoDataGridView.Columns[3].ValueType = Type.GetType("System.DateTime");
                        welsavoDataGridView.Columns[3].DefaultCellStyle.Format = "dd-MM-yyyy";

                        welsavoDataGridView.Columns.Add("sectorDesc", "Sector Desc");
                        welsavoDataGridView.Columns[4].ValueType = Type.GetType("System.String");
                        welsavoDataGridView.Columns[4].Width = 140;

                        welsavoDataGridView.Columns.Add("boardDesc", "Board Desc");
                        welsavoDataGridView.Columns[5].ValueType = Type.GetType("System.String");
                    }
                    
                    LoadArchivedData();

                    break;
                // This gives thirteen columns, arranged as old/new pairs after the code, symbol
                // and effective date.
                case ArchivedDataViewType.HistoricalChangeStock:
                    setWELSAVODataGridViewTitle("Historical Change Stock Information");
                    
                    welsavoDataGridView.Columns.Add("stockCode", "Code");
                    welsavoDataGridView.Columns[0].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("stshort_new", "Symbol");
                    welsavoDataGridView.Columns[1].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("effectiveDate", "Effective Date");
                    welsavoDataGridView.Columns[2].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[2].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("stshort_old", "Symbol Old");
                    welsavoDataGridView.Columns[3].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("stshort_new", "Symbol New");
                    welsavoDataGridView.Columns[4].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("stlong_old", "Long Name Old");
                    welsavoDataGridView.Columns[5].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[5].Width = 300;

                    welsavoDataGridView.Columns.Add("stlong_new", "Long Name New");
                    welsavoDataGridView.Columns[6].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[6].Width = 300;

                    welsavoDataGridView.Columns.Add("sector_old", "Sector Old");
                    welsavoDataGridView.Columns[7].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("sector_new", "Sector New");
                    welsavoDataGridView.Columns[8].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("board_old", "Board Old");
                    welsavoDataGridView.Columns[9].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("board_new", "Board New");
                    welsavoDataGridView.Columns[10].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("fye_old", "FYE Old");
                    welsavoDataGridView.Columns[11].ValueType = Type.GetType("System.String");
                    
                    welsavoDataGridView.Columns.Add("fye_new", "FYE New");
                    welsavoDataGridView.Columns[12].ValueType = Type.GetType("System.String");

                    LoadArchivedData();
                    
                    break;
                case ArchivedDataViewType.ForthComingChangeStock:
                    setWELSAVODataGridViewTitle("Forthcoming Change Stock Information");
                    
                    welsavoDataGridView.Columns.Add("stockCode", "Code");
                    welsavoDataGridView.Columns[0].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("stshort_new", "Symbol New");
                    welsavoDataGridView.Columns[1].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("effectiveDate", "Effective Date");
                    welsavoDataGridView.Columns[2].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[2].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("stshort_old", "Symbol Old");
                    welsavoDataGridView.Columns[3].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("stshort_new", "Symbol New");
                    welsavoDataGridView.Columns[4].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("stlong_old", "Long Name Old");
                    welsavoDataGridView.Columns[5].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[5].Width = 300;

                    welsavoDataGridView.Columns.Add("stlong_new", "Long Name New");
                    welsavoDataGridView.Columns[6].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[6].Width = 300;

                    welsavoDataGridView.Columns.Add("sector_old", "Sector Old");
                    welsavoDataGridView.Columns[7].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("sector_new", "Sector New");
                    welsavoDataGridView.Columns[8].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("board_old", "Board Old");
                    welsavoDataGridView.Columns[9].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("board_new", "Board New");
                    welsavoDataGridView.Columns[10].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("fye_old", "FYE Old");
                    // Unlike the historical grid, the FYE columns here are DateTime with no
                    // display format, so "--" becomes an empty cell and other values are shown in
                    // the grid's default date format.
                    welsavoDataGridView.Columns[11].ValueType = Type.GetType("System.DateTime");

                    welsavoDataGridView.Columns.Add("fye_new", "FYE New");
                    welsavoDataGridView.Columns[12].ValueType = Type.GetType("System.DateTime");

                    LoadArchivedData();
                    
                    break;
                case ArchivedDataViewType.HistoricalWarrantTSR:
                case ArchivedDataViewType.ForthComingWarrantTSR:
                    
                    if (viewType == ArchivedDataViewType.HistoricalWarrantTSR)
                        setWELSAVODataGridViewTitle("Historical Warrants");
                    else if (viewType == ArchivedDataViewType.ForthComingWarrantTSR)
                        setWELSAVODataGridViewTitle("Forthcoming Warrants");

                    welsavoDataGridView.Columns.Add("stockCode", "Code");
                    welsavoDataGridView.Columns[0].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("shortName", "Symbol");
                    welsavoDataGridView.Columns[1].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("exercisePrice", "Exercise Price");
                    welsavoDataGridView.Columns[2].ValueType = Type.GetType("System.Double");

                    if (viewType == ArchivedDataViewType.HistoricalWarrantTSR)
                        welsavoDataGridView.Columns.Add("listedDate", "Listed Date");
                    else if (viewType == ArchivedDataViewType.ForthComingWarrantTSR)
                        welsavoDataGridView.Columns.Add("listedDate", "Listing Date");
                    welsavoDataGridView.Columns[3].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[3].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("maturityDate", "Maturity Date");
                    welsavoDataGridView.Columns[4].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[4].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("sectorDesc", "Sector Desc");
                    welsavoDataGridView.Columns[5].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[5].Width = 140;

                    welsavoDataGridView.Columns.Add("boardDesc", "Board Desc");
                    welsavoDataGridView.Columns[6].ValueType = Type.GetType("System.String");

                    LoadArchivedData();
                    
                    break;
                case ArchivedDataViewType.HistoricalLoanStocks:
                case ArchivedDataViewType.ForthComingLoanStocks:
                    if (viewType == ArchivedDataViewType.HistoricalLoanStocks)
                        setWELSAVODataGridViewTitle("Historical Loan Stocks");
                    else if (viewType == ArchivedDataViewType.ForthComingLoanStocks)
                        setWELSAVODataGridViewTitle("Forthcoming Loan Stocks");
                    
                    welsavoDataGridView.Columns.Add("stockCode", "Code");
                    welsavoDataGridView.Columns[0].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("shortName", "Symbol");
                    welsavoDataGridView.Columns[1].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("ICULSConvPrice", "ICULSConvPrice");
                    welsavoDataGridView.Columns[2].ValueType = Type.GetType("System.Double");

                    if (viewType == ArchivedDataViewType.HistoricalLoanStocks)
                        welsavoDataGridView.Columns.Add("listedDate", "Listed Date");
                    else if (viewType == ArchivedDataViewType.ForthComingLoanStocks)
                        welsavoDataGridView.Columns.Add("listedDate", "Listing Date");
                    welsavoDataGridView.Columns[3].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[3].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("ICULSMaturity", "ICULSMaturity");
                    welsavoDataGridView.Columns[4].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[4].DefaultCellStyle.Format = "dd-MM-yyyy";
                    
                    welsavoDataGridView.Columns.Add("sectorDesc", "Sector Desc");
                    welsavoDataGridView.Columns[5].ValueType = Type.GetType("System.String");
                    welsavoDataGridView.Columns[5].Width = 140;

                    welsavoDataGridView.Columns.Add("boardDesc", "Board Desc");
                    welsavoDataGridView.Columns[6].ValueType = Type.GetType("System.String");

                    LoadArchivedData();
                    break;
                // No title is set for this type. dayVolume is Int32, so a volume above
                // Int32.MaxValue makes Int32.Parse throw, and the outer catch in the completion
                // handler ends the fill.
                case ArchivedDataViewType.HistoricalOHLCV:
                    welsavoDataGridView.Columns.Add("stockCode", "Code");
                    welsavoDataGridView.Columns[0].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("shortName", "Symbol");
                    welsavoDataGridView.Columns[1].ValueType = Type.GetType("System.String");

                    welsavoDataGridView.Columns.Add("historyDate", "Date");
                    welsavoDataGridView.Columns[2].ValueType = Type.GetType("System.DateTime");
                    welsavoDataGridView.Columns[2].DefaultCellStyle.Format = "dd-MM-yyyy";

                    welsavoDataGridView.Columns.Add("openPrice", "Open Price");
                    welsavoDataGridView.Columns[3].ValueType = Type.GetType("System.Double");

                    welsavoDataGridView.Columns.Add("highPrice", "High Price");
                    welsavoDataGridView.Columns[4].ValueType = Type.GetType("System.Double");

                    welsavoDataGridView.Columns.Add("lowPrice", "Low Price");
                    welsavoDataGridView.Columns[5].ValueType = Type.GetType("System.Double");

                    welsavoDataGridView.Columns.Add("closePrice", "Close Price");
                    welsavoDataGridView.Columns[6].ValueType = Type.GetType("System.Double");

                    welsavoDataGridView.Columns.Add("dayVolume", "Day Volume");
                    welsavoDataGridView.Columns[7].ValueType = Type.GetType("System.Int32");

                    LoadArchivedData();
                    break;
                // Only Columns[8], "Y High"/"Y Low" at the last position, gets a ValueType. The
                // parsing loop skips untyped columns, so the other cells would stay null, and this
                // branch does not start a load.
                case ArchivedDataViewType.Fundamental:

                    welsavoDataGridView.Columns.Add("shortName", "Symbol");
                    welsavoDataGridView.Columns.Add("stockCode", "Code");
                    welsavoDataGridView.Columns.Add("gdiv", "Gross Div");
                    welsavoDataGridView.Columns.Add("netErn", "Net Ern");
                    welsavoDataGridView.Columns.Add("netAs", "Net As");
                    welsavoDataGridView.Columns.Add("fYeard", "F Yeard");
                    welsavoDataGridView.Columns.Add("stParv", "St Parv");
                    welsavoDataGridView.Columns.Add("yHigh", "Y High");
                    welsavoDataGridView.Columns.Add("yLow", "Y Low");
         
                    welsavoDataGridView.Columns[8].ValueType = Type.GetType("System.Double");
                    break;
                // Five columns with no ValueType, and no load. A reload here reaches the default
                // branch in DoWork.
                case ArchivedDataViewType.Updates:
                  
                    welsavoDataGridView.Columns.Add("newsId", "News Id");
                    welsavoDataGridView.Columns.Add("newsDesc", "News Desc");
                    welsavoDataGridView.Columns.Add("createdDate", "Created Date");
                    welsavoDataGridView.Columns.Add("headLine", "Headline");
                    welsavoDataGridView.Columns.Add("newsText", "News Text");

                    break;
                // Reached for Unknown and Error. No columns are added and no title is set, so the
                // grid stays empty.
                default:
                    viewType = ArchivedDataViewType.Unknown;
                    break;                  
            }
            
        }
        #endregion

        /// <summary>
        /// The worker is created by its field initializer, which runs before the constructor body,
        /// so it already exists here. Each call adds the handlers again, so this runs once per
        /// instance.
        /// </summary>
        private void InitializebackgroundWorker()
        {
            archivedDataDownloaderBGWorker.DoWork +=
                new DoWorkEventHandler(archivedDataDownloaderBGWorker_DoWork);
            archivedDataDownloaderBGWorker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(archivedDataDownloaderBGWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// convert the uri to viewType.
        /// Initialise search criteria to default values for loading
        /// the data with the default criteria.
        /// </summary>
        /// <param name="uri">Uri for the Archived data worksheet</param>
        /// <returns>the viewType</returns>
        public ArchivedDataViewType GetViewType(string uri)
        {
            if (!uri.StartsWith("fisview:///"))
            {
                return ArchivedDataViewType.Error;
            }
            string[] s = uri.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            if (s.Length >= 4)
            {
                //loadArchivedDataByDefault used to load archived data 
                //for the first time with the default values
                loadArchivedDataByDefault = true;
                

                // The segment checks are case-sensitive, so "Historical" falls through to Unknown.
                if (s[2] == "historical")
                {
                    switch (s[3])
                    {
                        case "entitlement":
                            return ArchivedDataViewType.HistoricalEntitlement;
                        case "suspension":
                            return ArchivedDataViewType.HistoricalSuspension;
                        case "changestock":
                            return ArchivedDataViewType.HistoricalChangeStock;
                        case "delisted":
                            return ArchivedDataViewType.HistoricalDelisted;
                        case "warrantTSR":
                            return ArchivedDataViewType.HistoricalWarrantTSR;
                        case "loanstocks":
                            return ArchivedDataViewType.HistoricalLoanStocks;
                        case "historicalOHLCV":
                            return ArchivedDataViewType.HistoricalOHLCV;
                        case "newlisted":
                            return ArchivedDataViewType.HistoricalNewlisted;
                        case "fundamental":
                            return ArchivedDataViewType.Fundamental;
                        case "updates":
                            return ArchivedDataViewType.Updates;
                        default:
                            return ArchivedDataViewType.Unknown;
                    }

                }
                else if (s[2] == "forthcoming")
                {
                    switch (s[3])
                    {
                        case "entitlement":
                            return ArchivedDataViewType.ForthComingEntitlement;
                        case "suspension":
                            return ArchivedDataViewType.ForthComingSuspension;
                        case "changestock":
                            return ArchivedDataViewType.ForthComingChangeStock;
                        // The URI word is "delisted" under both segments, but the forthcoming enum
                        // member is ForthComingDelisting.
                        case "delisted":
                            return ArchivedDataViewType.ForthComingDelisting;
                        case "warrantTSR":
                            return ArchivedDataViewType.ForthComingWarrantTSR;
                        case "loanstocks":
                            return ArchivedDataViewType.ForthComingLoanStocks;
                        case "newlisted":
                            return ArchivedDataViewType.ForthComingNewlisting;
                        case "fundamental":
                            return ArchivedDataViewType.Fundamental;
                        case "updates":
                            return ArchivedDataViewType.Updates;
                        default:
                            return ArchivedDataViewType.Unknown;
                    }
                }

            }
            return ArchivedDataViewType.Unknown;
        }

        /// <summary>
        /// Read-only; changing the view kind after construction is not supported through this
        /// property.
        /// </summary>
        public string Uri
        {
            get { return uri; }
        }

        /// <summary>
        /// Get and Set function for the Worksheet Base Panel
        /// </summary>
        public WELSAVOWorksheetBasePanel WorksheetBasePanel
        {
            // The grid was given the container at construction, so replacing the base panel here
            // does not reach the grid.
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
        /// Get and Set function for the Worksheet View Container
        /// </summary>
        public WELSAVOWorksheetViewContainer WorksheetViewContainer
        {
            get
            {
                return worksheetViewContainer;
            }
            // Replacing the container redirects later title and Busy updates; the grid keeps the
            // container it was built with.
            set
            {
                worksheetViewContainer = value;
            }
        }

        /// <summary>
        /// Get and Set function for the save parameters
        /// </summary>
        public Dictionary<string, string> SaveParams
        {
            // Both directions pass straight through to the grid; this view keeps no state of its
            // own for saving.
            get
            {
                Dictionary<string, string> dic = welsavoDataGridView.SaveParams;
   
                return dic;
            }
            set
            {
                Dictionary<string, string> dic = value;
                welsavoDataGridView.SaveParams = dic;
            }
        }

        public void Save(string fileName)
        {
            // Saving is delegated entirely to the grid, so what gets written depends on its
            // current rows and columns.
            welsavoDataGridView.Save(fileName);
        }

        public void Load(string fileName)
        {
        }

        /// <summary>
        /// the ZoomIn function provided be DataGridView
        /// </summary>
        public void ZoomIn()
        {
            // Zooming and the color and style properties below only forward to the grid and do not
            // change the loaded data.
            welsavoDataGridView.ZoomIn();
        }

        /// <summary>
        /// the ZoomOut function provided by the DataGridView
        /// </summary>
        public void ZoomOut()
        {
            welsavoDataGridView.ZoomOut();
        }

        /// <summary>
        /// the ResetZoom function provided by the DataGridView
        /// </summary>
        public void ResetZoom()
        {
            welsavoDataGridView.ResetZoom();
        }

        public Color BackColor2
        {
            get
            {
                return welsavoDataGridView.BackColor2;
            }
            set
            {
                welsavoDataGridView.BackColor2 = value;
            }
        }
        public Color GridColor
        {
            get
            {

                return welsavoDataGridView.GridColor;

            }
            set
            {
                welsavoDataGridView.GridColor = value;
            }
        }

        public Color SelectionColor
        {
            get
            {
                return welsavoDataGridView.SelectionColor;
            }
            set
            {
                welsavoDataGridView.SelectionColor = value;
            }
        }

        /// <summary>
        /// the WELSAVOViewStyle.
        /// WELSAVOViewStyle contains foreground color, background color, and font style.
        /// </summary>
        public WELSAVOViewStyle WELSAVOViewStyle
        {
            get
            {
                return welsavoDataGridView.WELSAVOViewStyle;
            }
            set
            {
                welsavoDataGridView.WELSAVOViewStyle = value;
            }
        }

        /// <summary>
        /// Load ArchivedData to WELSAVODataGridView
        /// </summary>
        public void LoadArchivedData()
        {
            // While a load is still running, its completion starts this one.
            if (archivedDataDownloaderBGWorker.IsBusy)
            {
                // Any number of calls while busy collapse into one follow-up load. For example,
                // three reload clicks during a fetch give exactly one more fetch, which the
                // completion handler's finally block starts.
                reloadPending = true;
                return;
            }
            try
            {
                // IsBusy was checked just above, so starting the worker here should not hit the
                // already-running case.
                archivedDataDownloaderBGWorker.RunWorkerAsync();
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            finally
            {
                // Runs whether or not the worker started. Only the completion handler's finally
                // block sets Busy back to false.
                WorksheetViewContainer.Busy = true;
            }
        }

        /*For getting the filter criteria from the search form*/
        /// <summary>
        /// Search input from ArchivedDataSearch
        /// </summary>
        private void archivedDataSearch_search(object sender, EventArgs e)
        {
            // The sender must be a WELSAVOArchivedDataSearch, or the cast throws.
            WELSAVOArchivedDataSearch ads = (WELSAVOArchivedDataSearch)sender;
            // Only stores the criteria; nothing is loaded here. The dialog handler starts the load
            // after the dialog closes.
            this.fromDate = ads.FrmDate;
            this.toDate = ads.Todate;
            this.stockCode = ads.StockCode;
        }

        private void ArchivedDataFilterButtonEventHandler(object sender, EventArgs e)
        {
            // A new search form is built for each click, using the current viewType so it can
            // offer fields that fit the record kind.
            WELSAVOArchivedDataSearch savedSearchForm = new WELSAVOArchivedDataSearch(viewType);
            savedSearchForm.search += new EventHandler(archivedDataSearch_search);

            WELSAVODialog searchdialog = new WELSAVODialog(savedSearchForm, "Archived Data");

            // ShowDialog blocks until the user closes the dialog, and the search event fires while
            // it is open. Any result other than Cancel leads to a load with whatever criteria were
            // stored, including null ones if search never fired.
            DialogResult result = searchdialog.ShowDialog();
            //Doing nothing when the search dialog box is closed by the user directly using the X button 
            if (result == DialogResult.Cancel)
                return;
            // Nothing sets the flag back to true afterwards, so the reload button keeps reusing
            // the filter criteria from then on.
            loadArchivedDataByDefault = false;
            LoadArchivedData();
        }

        /// <summary>
        /// Function to download thearchived data and put the values
        /// to DataGridView.
        /// Used for load the archived data for the first time with 
        /// the default criteria when no criteria was filled
        /// and reload button is clicked
        /// </summary>
        private Boolean loadArchivedDataByDefault = false;
        /// <summary>
        /// Only read and written on the UI thread, by LoadArchivedData and the completion handler.
        /// </summary>
        private bool reloadPending = false;

        /// <summary>
        /// One worker is reused for every load of this view; IsBusy in LoadArchivedData keeps loads
        /// from overlapping.
        /// </summary>
        private BackgroundWorker archivedDataDownloaderBGWorker = new BackgroundWorker();
        /// <summary>
        /// Runs on a thread-pool thread. It reads viewType, the default flag and the search fields,
        /// makes one blocking web-service call and puts the reply string into e.Result for the
        /// completion handler. Grid columns are not touched here.
        /// </summary>
        private void archivedDataDownloaderBGWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                DateTime today = DateTime.Now;

                // The previous weekday: on Monday the day before is Sunday, so three days are
                // subtracted and Friday is used; on Sunday, Saturday is found and two days are
                // subtracted, also giving Friday; on Tuesday it is Monday.
                DateTime yesterday_dt = today.Subtract(new TimeSpan(1, 0, 0, 0));
                if (yesterday_dt.DayOfWeek == DayOfWeek.Saturday)
                    yesterday_dt = today.Subtract(new TimeSpan(2, 0, 0, 0));
                else if (yesterday_dt.DayOfWeek == DayOfWeek.Sunday)
                    yesterday_dt = today.Subtract(new TimeSpan(3, 0, 0, 0));

                // Default loads send this fixed date string for both the from and to dates instead
                // of the search fields.
                String dateblank = "00-00-0000";
                switch (viewType)
                {
                    //string sessionID, string stockCode, string SQL, string FromDate, string ToDate, int viewC, int view  
                    case ArchivedDataViewType.HistoricalSuspension:
                        // The default flag picks only the date arguments; stockCode is sent in
                        // both cases and stays null until a search form has set it.
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, SUSPENDED_INFO_VIEW, HISTORICAL_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, SUSPENDED_INFO_VIEW, HISTORICAL_INFO_VIEW);
                        
                       

                        break;
                    case ArchivedDataViewType.HistoricalEntitlement:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, ENTITLEMENT_INFO_VIEW, HISTORICAL_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, ENTITLEMENT_INFO_VIEW, HISTORICAL_INFO_VIEW);

                       
                        break;
                    case ArchivedDataViewType.HistoricalChangeStock:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, CHANGE_STOCK_INFO_VIEW, HISTORICAL_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, CHANGE_STOCK_INFO_VIEW, HISTORICAL_INFO_VIEW);

                       
                        break;
                    case ArchivedDataViewType.HistoricalDelisted:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, DELIST_INFO_VIEW, HISTORICAL_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, DELIST_INFO_VIEW, HISTORICAL_INFO_VIEW);
                       
                        break;
                    case ArchivedDataViewType.HistoricalWarrantTSR:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                               dateblank, dateblank, WARRANTandTSR_INFO_VIEW, HISTORICAL_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                              fromDate, toDate, WARRANTandTSR_INFO_VIEW, HISTORICAL_INFO_VIEW);
                        

                        break;
                    case ArchivedDataViewType.HistoricalLoanStocks:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, LOAN_STOCKS_VIEW, HISTORICAL_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, LOAN_STOCKS_VIEW, HISTORICAL_INFO_VIEW);
                        break;
                    case ArchivedDataViewType.HistoricalOHLCV:
                        // Price history uses a different service method. Its default range runs
                        // from the previous weekday, as computed above, to today, both formatted
                        // as dd-MM-yyyy without the time.
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getHistoricalOHLCVAsCSV(WELSAVOGlobals.session.SessionID, 1, 1, stockCode, null, yesterday_dt.ToString("dd-MM-yyyy"), today.ToString("dd-MM-yyyy"));
                        else
                            e.Result = WELSAVOGlobals.webService.getHistoricalOHLCVAsCSV(WELSAVOGlobals.session.SessionID, 1, 1, stockCode, null, fromDate, toDate);
                        break;
                    case ArchivedDataViewType.HistoricalNewlisted:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                               dateblank, dateblank, NEWLIST_INFO_VIEW, HISTORICAL_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                              fromDate, toDate, NEWLIST_INFO_VIEW, HISTORICAL_INFO_VIEW);
                        
                        break;
                    case ArchivedDataViewType.ForthComingSuspension:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, SUSPENDED_INFO_VIEW, FORTHCOMING_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, SUSPENDED_INFO_VIEW, FORTHCOMING_INFO_VIEW);

                        break;
                    case ArchivedDataViewType.ForthComingEntitlement:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, ENTITLEMENT_INFO_VIEW, FORTHCOMING_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, ENTITLEMENT_INFO_VIEW, FORTHCOMING_INFO_VIEW);

                        break;
                    case ArchivedDataViewType.ForthComingChangeStock:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, CHANGE_STOCK_INFO_VIEW, FORTHCOMING_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, CHANGE_STOCK_INFO_VIEW, FORTHCOMING_INFO_VIEW);
                        // Writes the whole reply for this one type to the console.
                        Console.WriteLine("Forth Change Stock Info : " + e.Result);
                        break;
                    case ArchivedDataViewType.ForthComingDelisting:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, DELIST_INFO_VIEW, FORTHCOMING_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, DELIST_INFO_VIEW, FORTHCOMING_INFO_VIEW);
                        
                        break;
                    case ArchivedDataViewType.ForthComingWarrantTSR:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, WARRANTandTSR_INFO_VIEW, FORTHCOMING_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, WARRANTandTSR_INFO_VIEW, FORTHCOMING_INFO_VIEW);
                        
                        break;
                    case ArchivedDataViewType.ForthComingLoanStocks:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, LOAN_STOCKS_VIEW, FORTHCOMING_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, LOAN_STOCKS_VIEW, FORTHCOMING_INFO_VIEW);
                        break;
                    case ArchivedDataViewType.ForthComingNewlisting:
                        if (loadArchivedDataByDefault)
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                dateblank, dateblank, NEWLIST_INFO_VIEW, FORTHCOMING_INFO_VIEW);
                        else
                            e.Result = WELSAVOGlobals.webService.getWELSAVOEditorView(WELSAVOGlobals.session.SessionID, stockCode, null,
                                fromDate, toDate, NEWLIST_INFO_VIEW, FORTHCOMING_INFO_VIEW);
                        
                        break;
                    default:
                        // Fundamental, Updates, Unknown and Error land here and leave e.Result
                        // null. Because viewType becomes Unknown, a later filter form is built for
                        // Unknown.
                        viewType = ArchivedDataViewType.Unknown;
                        break;
                }

            }
            catch (Exception exp)
            {
                WELSAVOExceptions.LogToConsole(exp);
                // Rethrowing makes the worker report the exception in e.Error, so the completion
                // handler shows its message.
                throw;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends. It replaces all grid rows with the parsed
        /// reply. Whatever happens, its finally block clears Busy and starts a queued reload.
        /// </summary>
        private void archivedDataDownloaderBGWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // On a failed fetch, only the message is shown and the grid keeps its previous
                // rows; the finally block still runs.
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message);
                    return;
                }
                // When DoWork hit the default case, e.Result is null, Length throws, and the catch
                // block logs it; the grid keeps its old rows and only Busy is cleared in finally.
                resAsCSV = (String)e.Result;
                

                // An empty reply counts as "no rows": the grid is cleared and the method returns
                // before the cancel check.
                if (resAsCSV.Length == 0)
                {
                    welsavoDataGridView.Rows.Clear();
                    welsavoDataGridView.Refresh();
                    return;
                }

                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message);
                }    
                else if (!e.Cancelled)
                {
                    // e.Result will hold whole archieved data in cvs format
                    welsavoDataGridView.Rows.Clear();
                    welsavoDataGridView.Refresh();

                    // A reply ending in a newline gives an empty last element, which becomes a
                    // zero-length field array and is skipped below.
                    strArray = resAsCSV.Split(new char[] { '\n' });
                    for (int i = 0; i < strArray.Length; i++)
                    {

                        // Empty fields are dropped, not kept, so later fields move left:
                        // "1234@#@#ABC" gives two fields, and "ABC" lands in column 1.
                        strDataArray = strArray[i].Split(new string[] { "@#" }, StringSplitOptions.RemoveEmptyEntries);

                        // Field j goes into column j, so the field order from the service must
                        // match the column order set up in InitWELSAVODataGridView; a row with more
                        // fields than the grid has columns makes Columns[j] throw.
                        Object[] dataObjectArray = new Object[strDataArray.Length];
                        for (int j = 0; j < strDataArray.Length; j++)
                        {
                            // Each field is converted by the type of the column with the same
                            // index. A field in a column with no ValueType leaves its slot null.
                            if (welsavoDataGridView.Columns[j].ValueType == Type.GetType("System.DateTime"))
                            {
                                IFormatProvider providerDateTime = DateTimeFormatInfo.InvariantInfo;
                                const string specifieDateTimeFormat = "dd-MM-yyyy";  
                                // "--" marks a missing value: it becomes null for DateTime
                                // columns, 0 for Int32 and 0.0 for Double, while String columns
                                // keep the literal "--".
                                if (strDataArray[j] != "--")
                                {
                                    // The text must match dd-MM-yyyy exactly; any other shape
                                    // throws FormatException, and the outer catch ends the whole
                                    // fill.
                                    DateTime dt =
                                        DateTime.ParseExact(strDataArray[j], specifieDateTimeFormat, providerDateTime);
                                    dataObjectArray[j] = dt;
                                }
                                else
                                    dataObjectArray[j] = null;
                            }
                            else if (welsavoDataGridView.Columns[j].ValueType == Type.GetType("System.Int32"))
                            {
                                if (strDataArray[j] != "--")
                                {
                                    // Int32.Parse uses the current culture, so a number's
                                    // separators depend on the machine's regional settings.
                                    dataObjectArray[j] = Int32.Parse(strDataArray[j]);
                                }
                                else
                                    dataObjectArray[j] = 0;
                            }
                            else if (welsavoDataGridView.Columns[j].ValueType == Type.GetType("System.Double"))
                            {
                                if (strDataArray[j] != "--")
                                {
                                    // Uses the invariant culture, so "1.25" is read as 1.25
                                    // whatever the machine's regional settings are.
                                    dataObjectArray[j] = Double.Parse(strDataArray[j], CultureInfo.InvariantCulture);
                                }
                                else
                                    dataObjectArray[j] = 0.0;
                            }
                            else if (welsavoDataGridView.Columns[j].ValueType == Type.GetType("System.String"))
                            {
                                dataObjectArray[j] = strDataArray[j];
                            }
                        }

                        // Skips lines that had no fields, such as the empty element after a
                        // trailing newline.
                        if (!dataObjectArray.Equals("") && dataObjectArray.Length > 0)
                            welsavoDataGridView.Rows.Add(dataObjectArray);
                    }
                    welsavoDataGridView.Refresh();
                }
            }

            catch (Exception exp)
            {
                // An error part-way through leaves the rows added before it in the grid; the
                // remaining lines are not read.
                WELSAVOExceptions.LogToConsole(exp);
            }
            finally
            {
               
                // Runs on every path, including the early return for an empty reply and the
                // e.Error path.
                worksheetViewContainer.Busy = false;
                // A load asked for meanwhile (the filter, reload) follows this one.
                if (reloadPending)
                {
                    reloadPending = false;
                    // LoadArchivedData sets Busy to true again, so the container goes straight
                    // back to busy while the follow-up load runs.
                    LoadArchivedData();
                }
            }
        }

        /// <summary>
        /// Opens the announcement for an entitlement row in a browser window; double-clicks in
        /// other views do nothing.
        /// </summary>
        private void welsavoDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (viewType == ArchivedDataViewType.HistoricalEntitlement ||
                    viewType == ArchivedDataViewType.ForthComingEntitlement)
                {
                    // A negative RowIndex means the header row was clicked, which has no data to
                    // look up.
                    if (e.RowIndex < 0)
                        return;
                    // If the hidden cell is empty, Value is null and ToString throws; the catch
                    // below only logs this.
                    newsID = welsavoDataGridView.Rows[e.RowIndex].Cells[11].Value.ToString();
                    if (newsID != "")
                    {
                        WELSAVODataBrowser dataBrowser = new WELSAVODataBrowser();
                        dataBrowser.StartPosition = FormStartPosition.CenterScreen;
                        // The web-service call runs synchronously on the UI thread, so the window
                        // stays unresponsive until the announcement text arrives.
                        dataBrowser.DocumentText = WELSAVOGlobals.webService.getKLSEEntitlementAnnouncementFromBIQ(WELSAVOGlobals.session.SessionID, newsID);
                        dataBrowser.Show();
                    }
                    
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void biqFilterButton_Click(object sender, EventArgs e)
        {
            // Opens the search dialog; a non-cancelled close switches this view from the default
            // criteria to the filter criteria and loads.
            ArchivedDataFilterButtonEventHandler(sender, e);
        }

        private void reloadStriptButton_Click(object sender, EventArgs e)
        {
            // Reloads with the current criteria: the defaults until a search has been made, and
            // the last search after that.
            LoadArchivedData();
        }

    }
}
