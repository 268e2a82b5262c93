/*
 * Fetches open/high/low/close/volume bars for one instrument from the web service and draws them
 * in a StockChartX control, with menus and a toolbar for drawings, indicators, zoom, scale,
 * colours and chart files. A load runs in two halves. LoadDefaultInstrumentChart starts a
 * BackgroundWorker whose DoWork calls LoadData to parse the CSV reply into barData.
 * RunWorkerCompleted then calls LoadChart on the UI thread to rebuild panels and series from
 * barData, sets the title and clears Busy. The instrument comes from the symbol dialog, a dropped
 * Instrument, the global selected instrument at Load, or restored SaveParams, and F5 reloads it.
 * LoadChart does nothing until the Load event has set userControlLoaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FenneDor.Data.Market;
using FenneDor.Data.Ui;
using FenneDor.Utils;
using FenneDor.Globals;
using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dialog;
using FenneDor.Commons.Exceptions;
using STOCKCHARTXLib;
namespace FenneDor.View.CustomControls.Worksheet.WorksheetViews
{
    /// <summary>
    /// The view is both the chart host and the IFISWorksheetView the worksheet container works
    /// with; SaveParams and the Busy setter are the points where that container reads or drives the
    /// view.
    /// </summary>
    public class WELSAVOHistoricalChartView : UserControl, IFISWorksheetView
    {
        /// <summary>
        /// Chosen from the Style menu and saved by name in SaveParams. LoadChart turns it into a
        /// StockChartX series type: LineChart gives Element, BarChart gives OHLC, and both
        /// candlestick values give CandleStick, told apart only by ThreeDStyle.
        /// </summary>
        public enum ChartBarStyle
        {
            Unknown = 0,
            BarChart = 1,
            CandleStick2D = 2,
            CandleStick3D = 3,
            LineChart = 4,
        };
        /// <summary>
        /// Kept in dataRangeType and written to and read back from SaveParams by its name; nothing
        /// in this class uses it to compute fromDate or toDate.
        /// </summary>
        public enum ChartDataRangeType
        {
            Unknown = 0,
            Past30Days = 1,
            Past52Weeks = 2,
            DateRange = 3,
        }
        /// <summary>
        /// One parsed CSV row. LoadData fills it and LoadChart appends it to the chart series;
        /// being a struct, each Add to barData stores its own copy.
        /// </summary>
        protected struct BarData
        {
            /// <summary>
            /// Trade date text as it came from the CSV; GetJDate parses it with the "dd-MM-yyyy"
            /// pattern, so other layouts come back as -1.
            /// </summary>
            public string Date;
            public DateTime DateTime;
            public double OpenPrice;
            public double HighPrice;
            public double LowPrice;
            public double ClosePrice;
            /// <summary>
            /// Stored in thousands: LoadData divides the parsed value by 1000, so 250000 becomes
            /// 250.
            /// </summary>
            public double Volume;
        }
        private System.ComponentModel.IContainer components = null;
        private System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WELSAVOHistoricalChartView));
        private Instrument defaultInstrument = null;
        /// <summary>
        /// fromDate and toDate are sent to getOHLCVDataAsCSV as strings. The constructor writes
        /// them as "dd-MM-yyyy", 90 days apart; their setters take any text unchecked.
        /// </summary>
        protected string fromDate = null;
        protected string toDate = null;
        /// <summary>
        /// Interval code sent to the service and read by SetTitle: "1" gives Daily, "7" Weekly and
        /// "30" Monthly, and any other code adds no suffix to the title.
        /// </summary>
        protected string intervalType = "1";
        protected ChartBarStyle barStyle = ChartBarStyle.CandleStick3D;
        protected ChartDataRangeType dataRangeType = ChartDataRangeType.DateRange;
        protected System.ComponentModel.BackgroundWorker backgroundWorker = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// Panel indexes returned by AddChartPanel in LoadChart; pricePanel stays -1 until a chart
        /// with an instrument has been built, and the Y-scale and price-overlay indicator handlers
        /// pass it straight to the chart.
        /// </summary>
        protected int pricePanel = -1;
        protected int volumePanel = -1;
        private string selectedObject = null;
        /// <summary>
        /// Set only at the end of the Load handler's setup. Until then LoadChart returns at once,
        /// and BackColor and ForeColor report the UserControl's own colours instead of the chart's.
        /// </summary>
        protected bool userControlLoaded = false;
        /// <summary>
        /// Written on the worker thread by LoadData and read on the UI thread by LoadChart; the
        /// reloadPending handshake keeps a second load from starting while the worker fills it.
        /// </summary>
        protected List<BarData> barData = new List<BarData>();
        /// <summary>
        /// Visible-record count captured on each Zoom event; hScrollBar1_Scroll adds it to the
        /// scroll value to get the last visible record.
        /// </summary>
        private int tempVisibleRecords = 0;
        /// <summary>
        /// Suffix counter for indicator names, shared by all indicator kinds, so the names differ:
        /// "Simple Moving Average 1" and then "MACD 2".
        /// </summary>
        private int techIndCount = 1;
        /// <summary>
        /// Set when a load is asked for while the worker is busy; RunWorkerCompleted clears it and
        /// starts a fresh load in place of drawing the stale result.
        /// </summary>
        private bool reloadPending = false;

        private System.Windows.Forms.MenuStrip chartMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem drawingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        private System.Windows.Forms.ToolStripContainer chartViewToolStripContainer;
        private System.Windows.Forms.ToolStrip lineStudyToolStrip;
        private System.Windows.Forms.ToolStripButton lineToolStripButton;
        private System.Windows.Forms.ToolStripButton ellipseToolStripButton;
        private System.Windows.Forms.ToolStripButton rectangleToolStripButton;
        private System.Windows.Forms.ToolStripButton fibonacciFanToolStripButton;
        private System.Windows.Forms.ToolStripButton fibonacciArcsTtoolStripButton;
        private System.Windows.Forms.ToolStripButton fibonacciRetracementToolStripButton;
        private System.Windows.Forms.ToolStripButton fibonacciTimeZoneToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton clearAllDrawingsToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem scaleTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scaleAlignmentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gridsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightDrawingSpaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayTitlesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableLeftClickBoxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setYScaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem showCrossToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addLineStudyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem linearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem semiLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showXGridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showYGridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadSymbolToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem trendLineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ellipseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rectangleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem speedLinesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gannFanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fibonacciArcsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fibonacciFanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fibonacciRetracementsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fibonacciTimeZonesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem drawSolidRectangleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addTextToolStripMenuItem;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetZoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem zoomIconToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsBitmapToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem barStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem barChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem candlestick2DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem candlestick3DToolStripMenuItem;
        protected System.Windows.Forms.ToolStripButton quadrantLinesToolStripButton;
        protected System.Windows.Forms.ToolStripButton raffRegressionToolStripButton;
        protected System.Windows.Forms.ToolStripMenuItem quadrantLinesToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem raffRegressionToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip drawingObjectContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteObjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem foreColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gridColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addTechnicalIndicatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simpleMovingAverageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relativeStrengthIndicatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem accumulationDistributionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mACDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem historicalVolatilityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem momentumOscillatorToolStripMenuItem;
        protected AxSTOCKCHARTXLib.AxStockChartX stockChartX;
        private System.Windows.Forms.ToolStripMenuItem bollingerBandsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem williamRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parabolicToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem movingAverageEnvelopsToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip seriesContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteSeriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton findToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton textToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem lineChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stochasticOscillatorToolStripMenuItem;

        protected WELSAVOWorksheetBasePanel worksheetBasePanel;
        protected WELSAVOWorksheetViewContainer worksheetViewContainer;
        private WELSAVODialog selectInstrumentDialog;
        private InputSymbol selectInstrumentUserControl;
        /// <summary>
        /// Set only when a drawing object is right-clicked, and passed to RemoveObject by Delete
        /// Object together with selectedObject.
        /// </summary>
        private ObjectType selectedObjectType;
        /// <summary>
        /// Fixed identifier returned by the Uri property of IFISWorksheetView.
        /// </summary>
        protected string uri;

        /// <summary>
        /// Needs vc with its WorksheetBasePanel already set, since key presses are forwarded there.
        /// The drag handlers on the container and base panel are added in the Load handler rather
        /// than here, and the Disposed handler removes them. Any exception is logged and the view
        /// is left partly wired.
        /// </summary>
        public WELSAVOHistoricalChartView(WELSAVOWorksheetViewContainer vc)
        {
            try
            {
                worksheetViewContainer = vc;
                worksheetBasePanel = vc.WorksheetBasePanel;
                uri = "fisview:///chart/historical";

                // The 90-day default range, in the same "dd-MM-yyyy" layout the service receives
                // and SaveParams stores.
                toDate = DateTime.Now.ToString("dd-MM-yyyy");
                fromDate = DateTime.Now.Subtract(new TimeSpan(90, 0, 0, 0)).ToString("dd-MM-yyyy");


                InitializeComponent();
                base.Load += new System.EventHandler(WELSAVOChartView_Load);
                
                stockChartX.PreviewKeyDown += new PreviewKeyDownEventHandler(stockChartX_PreviewKeyDown);
                stockChartX.UserDrawingComplete += new AxSTOCKCHARTXLib._DStockChartXEvents_UserDrawingCompleteEventHandler(stockChartX_UserDrawingComplete);
                
                this.Disposed += new EventHandler(WELSAVOHistoricalChartView_Disposed);

                // Drag handlers are attached to the tool strip container, its content panel and
                // the view itself, so an Instrument dropped on any of these surfaces is accepted.
                chartViewToolStripContainer.DragEnter += new DragEventHandler(WELSAVOHistoricalChartView_DragEnter);
                chartViewToolStripContainer.DragDrop += new DragEventHandler(WELSAVOHistoricalChartView_DragDrop);
                stockChartX.ItemRightClick += new AxSTOCKCHARTXLib._DStockChartXEvents_ItemRightClickEventHandler(stockChartX_ItemRightClick);
                
                this.AllowDrop = true;
                chartViewToolStripContainer.AllowDrop = true;

                this.DragEnter += new DragEventHandler(WELSAVOHistoricalChartView_DragEnter);
                this.DragDrop += new DragEventHandler(WELSAVOHistoricalChartView_DragDrop);
                chartViewToolStripContainer.ContentPanel.DragEnter += new DragEventHandler(WELSAVOHistoricalChartView_DragEnter);
                chartViewToolStripContainer.ContentPanel.DragDrop += new DragEventHandler(WELSAVOHistoricalChartView_DragDrop);
                stockChartX.Zoom += new EventHandler(stockChartX_Zoom);

                stockChartX.ChartBackColor = Color.Black;
                stockChartX.ScalePrecision = 3;

                // Cancellation is enabled so Dispose and the Disposed handler can call CancelAsync
                // on a running load.
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker_DoWork);
                backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);

                this.KeyPress += new KeyPressEventHandler(WELSAVOHistoricalChartView_KeyPress);
                this.chartViewToolStripContainer.KeyPress +=new KeyPressEventHandler(WELSAVOHistoricalChartView_KeyPress);
                // The chart holds the focus, so its keys are forwarded as well.
                this.stockChartX.KeyPress += new KeyPressEventHandler(WELSAVOHistoricalChartView_KeyPress);

                // One symbol dialog is built here and reused by FindSymbol and the Quick Load
                // button; its Accept event is what starts the load of the picked instrument.
                selectInstrumentUserControl = new InputSymbol();
                selectInstrumentDialog = new WELSAVODialog(selectInstrumentUserControl, "Select Instrument");
                selectInstrumentUserControl.Owner = this;
                selectInstrumentUserControl.Accept += new EventHandler(selectInstrumentUserControl_Accept);


            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Asks a running load to cancel before the designer components are disposed; base.Dispose
        /// then runs even when there are no components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    // CancelAsync only sets CancellationPending; LoadData is not interrupted and
                    // finishes its network call.
                    if (backgroundWorker.IsBusy)
                    {
                        backgroundWorker.CancelAsync();
                    }
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Designer layout: builds the File, View, Drawing and Style menus, the vertical line-study
        /// tool strip, both context menus and the chart with its scroll bar docked above it, and
        /// restores the ActiveX control's state from the resource "stockChartX.OcxState". Each menu
        /// item's Click is wired to a handler below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WELSAVOHistoricalChartView));
            this.chartMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadSymbolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsBitmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scaleTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.semiLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scaleAlignmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showXGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showYGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightDrawingSpaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayTitlesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableLeftClickBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setYScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.showCrossToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drawingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLineStudyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trendLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ellipseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.speedLinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gannFanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fibonacciArcsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fibonacciFanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fibonacciRetracementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fibonacciTimeZonesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quadrantLinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.raffRegressionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.drawSolidRectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addTechnicalIndicatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simpleMovingAverageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relativeStrengthIndicatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.accumulationDistributionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mACDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.historicalVolatilityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.momentumOscillatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bollingerBandsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.williamRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parabolicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.movingAverageEnvelopsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.barStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.barChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.candlestick2DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.candlestick3DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.lineChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.foreColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.chartViewToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.stockChartX = new AxSTOCKCHARTXLib.AxStockChartX();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.lineStudyToolStrip = new System.Windows.Forms.ToolStrip();
            this.findToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.lineToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ellipseToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.rectangleToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.fibonacciFanToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.fibonacciArcsTtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.fibonacciRetracementToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.fibonacciTimeZoneToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.quadrantLinesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.raffRegressionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.textToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.clearAllDrawingsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.drawingObjectContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteObjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.seriesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteSeriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stochasticOscillatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartMenuStrip.SuspendLayout();
            this.chartViewToolStripContainer.ContentPanel.SuspendLayout();
            this.chartViewToolStripContainer.LeftToolStripPanel.SuspendLayout();
            this.chartViewToolStripContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stockChartX)).BeginInit();
            this.lineStudyToolStrip.SuspendLayout();
            this.drawingObjectContextMenuStrip.SuspendLayout();
            this.seriesContextMenuStrip.SuspendLayout();
            this.SuspendLayout();

            this.chartMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.drawingToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.toolStripMenuItem1});
            this.chartMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.chartMenuStrip.Name = "chartMenuStrip";
            this.chartMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.chartMenuStrip.Size = new System.Drawing.Size(529, 24);
            this.chartMenuStrip.TabIndex = 0;
            this.chartMenuStrip.Text = "menuStrip1";
            this.chartMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.chartMenuStrip_ItemClicked);

            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadSymbolToolStripMenuItem,
            this.toolStripSeparator3,
            this.loadToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsBitmapToolStripMenuItem,
            this.toolStripSeparator6,
            this.printToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";

            this.loadSymbolToolStripMenuItem.Name = "loadSymbolToolStripMenuItem";
            this.loadSymbolToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.loadSymbolToolStripMenuItem.Text = "Load Symbol";
            this.loadSymbolToolStripMenuItem.Click += new System.EventHandler(this.loadSymbolToolStripMenuItem_Click);

            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(155, 6);

            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.loadToolStripMenuItem.Text = "Load Chart";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);

            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.saveToolStripMenuItem.Text = "Save Chart";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);

            this.saveAsBitmapToolStripMenuItem.Name = "saveAsBitmapToolStripMenuItem";
            this.saveAsBitmapToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.saveAsBitmapToolStripMenuItem.Text = "Save as Bitmap";
            this.saveAsBitmapToolStripMenuItem.Click += new System.EventHandler(this.saveAsBitmapToolStripMenuItem_Click);

            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(155, 6);

            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.printToolStripMenuItem.Text = "Print Chart";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);

            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scaleTypeToolStripMenuItem,
            this.scaleAlignmentToolStripMenuItem,
            this.gridsToolStripMenuItem,
            this.zoomToolStripMenuItem,
            this.rightDrawingSpaceToolStripMenuItem,
            this.displayTitlesToolStripMenuItem,
            this.enableLeftClickBoxToolStripMenuItem,
            this.setYScaleToolStripMenuItem,
            this.toolStripSeparator1,
            this.showCrossToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.viewToolStripMenuItem.Text = "View";

            this.scaleTypeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.linearToolStripMenuItem,
            this.semiLogToolStripMenuItem});
            this.scaleTypeToolStripMenuItem.Name = "scaleTypeToolStripMenuItem";
            this.scaleTypeToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.scaleTypeToolStripMenuItem.Text = "Scale Type";

            this.linearToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.linearToolStripMenuItem.Name = "linearToolStripMenuItem";
            this.linearToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.linearToolStripMenuItem.Text = "Linear";
            this.linearToolStripMenuItem.Click += new System.EventHandler(this.linearToolStripMenuItem_Click);

            this.semiLogToolStripMenuItem.Name = "semiLogToolStripMenuItem";
            this.semiLogToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.semiLogToolStripMenuItem.Text = "Semi-Log";
            this.semiLogToolStripMenuItem.Click += new System.EventHandler(this.semiLogToolStripMenuItem_Click);

            this.scaleAlignmentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.alignRightToolStripMenuItem,
            this.alignLeftToolStripMenuItem});
            this.scaleAlignmentToolStripMenuItem.Name = "scaleAlignmentToolStripMenuItem";
            this.scaleAlignmentToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.scaleAlignmentToolStripMenuItem.Text = "Scale Alignment";

            this.alignRightToolStripMenuItem.Name = "alignRightToolStripMenuItem";
            this.alignRightToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.alignRightToolStripMenuItem.Text = "Align Right";
            this.alignRightToolStripMenuItem.Click += new System.EventHandler(this.alignRightToolStripMenuItem_Click);

            this.alignLeftToolStripMenuItem.Name = "alignLeftToolStripMenuItem";
            this.alignLeftToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.alignLeftToolStripMenuItem.Text = "Align Left";
            this.alignLeftToolStripMenuItem.Click += new System.EventHandler(this.alignLeftToolStripMenuItem_Click);

            this.gridsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showXGridToolStripMenuItem,
            this.showYGridToolStripMenuItem});
            this.gridsToolStripMenuItem.Name = "gridsToolStripMenuItem";
            this.gridsToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.gridsToolStripMenuItem.Text = "Grids";

            this.showXGridToolStripMenuItem.CheckOnClick = true;
            this.showXGridToolStripMenuItem.Name = "showXGridToolStripMenuItem";
            this.showXGridToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.showXGridToolStripMenuItem.Text = "Show X Grid";
            this.showXGridToolStripMenuItem.Click += new System.EventHandler(this.showXGridToolStripMenuItem_Click);

            this.showYGridToolStripMenuItem.CheckOnClick = true;
            this.showYGridToolStripMenuItem.Name = "showYGridToolStripMenuItem";
            this.showYGridToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.showYGridToolStripMenuItem.Text = "Show Y Grid";
            this.showYGridToolStripMenuItem.Click += new System.EventHandler(this.showYGridToolStripMenuItem_Click);

            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInToolStripMenuItem,
            this.zoomOutToolStripMenuItem,
            this.resetZoomToolStripMenuItem,
            this.toolStripSeparator5,
            this.zoomIconToolStripMenuItem});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.zoomToolStripMenuItem.Text = "Zoom";

            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.zoomInToolStripMenuItem.Text = "Zoom In";
            this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.zoomInToolStripMenuItem_Click);

            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.zoomOutToolStripMenuItem.Text = "Zoom Out";
            this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.zoomOutToolStripMenuItem_Click);

            this.resetZoomToolStripMenuItem.Name = "resetZoomToolStripMenuItem";
            this.resetZoomToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.resetZoomToolStripMenuItem.Text = "Reset Zoom";
            this.resetZoomToolStripMenuItem.Click += new System.EventHandler(this.resetZoomToolStripMenuItem_Click);

            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(139, 6);

            this.zoomIconToolStripMenuItem.Name = "zoomIconToolStripMenuItem";
            this.zoomIconToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.zoomIconToolStripMenuItem.Text = "Zoom Icon";
            this.zoomIconToolStripMenuItem.Click += new System.EventHandler(this.zoomIconToolStripMenuItem_Click);

            this.rightDrawingSpaceToolStripMenuItem.Name = "rightDrawingSpaceToolStripMenuItem";
            this.rightDrawingSpaceToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.rightDrawingSpaceToolStripMenuItem.Text = "Right Drawing Space";
            this.rightDrawingSpaceToolStripMenuItem.Click += new System.EventHandler(this.rightDrawingSpaceToolStripMenuItem_Click);

            this.displayTitlesToolStripMenuItem.CheckOnClick = true;
            this.displayTitlesToolStripMenuItem.Name = "displayTitlesToolStripMenuItem";
            this.displayTitlesToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.displayTitlesToolStripMenuItem.Text = "Display Titles";
            this.displayTitlesToolStripMenuItem.Click += new System.EventHandler(this.displayTitlesToolStripMenuItem_Click);

            this.enableLeftClickBoxToolStripMenuItem.CheckOnClick = true;
            this.enableLeftClickBoxToolStripMenuItem.Name = "enableLeftClickBoxToolStripMenuItem";
            this.enableLeftClickBoxToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.enableLeftClickBoxToolStripMenuItem.Text = "Enable Left Click Box";
            this.enableLeftClickBoxToolStripMenuItem.Click += new System.EventHandler(this.enableLeftClickBoxToolStripMenuItem_Click);

            this.setYScaleToolStripMenuItem.Name = "setYScaleToolStripMenuItem";
            this.setYScaleToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.setYScaleToolStripMenuItem.Text = "Set Y Scale";
            this.setYScaleToolStripMenuItem.Click += new System.EventHandler(this.setYScaleToolStripMenuItem_Click);

            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(181, 6);

            this.showCrossToolStripMenuItem.Name = "showCrossToolStripMenuItem";
            this.showCrossToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.showCrossToolStripMenuItem.Text = "Show Crosshairs";
            this.showCrossToolStripMenuItem.Click += new System.EventHandler(this.showCrossToolStripMenuItem_Click);

            this.drawingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addLineStudyToolStripMenuItem,
            this.addTextToolStripMenuItem,
            this.addTechnicalIndicatorToolStripMenuItem});
            this.drawingToolStripMenuItem.Name = "drawingToolStripMenuItem";
            this.drawingToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.drawingToolStripMenuItem.Text = "Drawing";

            this.addLineStudyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trendLineToolStripMenuItem,
            this.ellipseToolStripMenuItem,
            this.rectangleToolStripMenuItem,
            this.speedLinesToolStripMenuItem,
            this.gannFanToolStripMenuItem,
            this.fibonacciArcsToolStripMenuItem,
            this.fibonacciFanToolStripMenuItem,
            this.fibonacciRetracementsToolStripMenuItem,
            this.fibonacciTimeZonesToolStripMenuItem,
            this.quadrantLinesToolStripMenuItem,
            this.raffRegressionToolStripMenuItem,
            this.toolStripSeparator4,
            this.drawSolidRectangleToolStripMenuItem});
            this.addLineStudyToolStripMenuItem.Name = "addLineStudyToolStripMenuItem";
            this.addLineStudyToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.addLineStudyToolStripMenuItem.Text = "Add Line Study";

            this.trendLineToolStripMenuItem.Name = "trendLineToolStripMenuItem";
            this.trendLineToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.trendLineToolStripMenuItem.Text = "Trend Line";
            this.trendLineToolStripMenuItem.Click += new System.EventHandler(this.trendLineToolStripMenuItem_Click);

            this.ellipseToolStripMenuItem.Name = "ellipseToolStripMenuItem";
            this.ellipseToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.ellipseToolStripMenuItem.Text = "Ellipse";
            this.ellipseToolStripMenuItem.Click += new System.EventHandler(this.ellipseToolStripMenuItem_Click);

            this.rectangleToolStripMenuItem.Name = "rectangleToolStripMenuItem";
            this.rectangleToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.rectangleToolStripMenuItem.Text = "Rectangle";
            this.rectangleToolStripMenuItem.Click += new System.EventHandler(this.rectangleToolStripMenuItem_Click);

            this.speedLinesToolStripMenuItem.Name = "speedLinesToolStripMenuItem";
            this.speedLinesToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.speedLinesToolStripMenuItem.Text = "Speed Lines";
            this.speedLinesToolStripMenuItem.Click += new System.EventHandler(this.speedLinesToolStripMenuItem_Click);

            this.gannFanToolStripMenuItem.Name = "gannFanToolStripMenuItem";
            this.gannFanToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.gannFanToolStripMenuItem.Text = "Gann Fan";
            this.gannFanToolStripMenuItem.Click += new System.EventHandler(this.gannFanToolStripMenuItem_Click);

            this.fibonacciArcsToolStripMenuItem.Name = "fibonacciArcsToolStripMenuItem";
            this.fibonacciArcsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.fibonacciArcsToolStripMenuItem.Text = "Fibonacci Arcs";
            this.fibonacciArcsToolStripMenuItem.Click += new System.EventHandler(this.fibonacciArcsToolStripMenuItem_Click);

            this.fibonacciFanToolStripMenuItem.Name = "fibonacciFanToolStripMenuItem";
            this.fibonacciFanToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.fibonacciFanToolStripMenuItem.Text = "Fibonacci Fan";
            this.fibonacciFanToolStripMenuItem.Click += new System.EventHandler(this.fibonacciFanToolStripMenuItem_Click);

            this.fibonacciRetracementsToolStripMenuItem.Name = "fibonacciRetracementsToolStripMenuItem";
            this.fibonacciRetracementsToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.fibonacciRetracementsToolStripMenuItem.Text = "Fibonacci Retracements";
            this.fibonacciRetracementsToolStripMenuItem.Click += new System.EventHandler(this.fibonacciRetracementsToolStripMenuItem_Click);

            this.fibonacciTimeZonesToolStripMenuItem.Name = "fibonacciTimeZonesToolStripMenuItem";
            this.fibonacciTimeZonesToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.fibonacciTimeZonesToolStripMenuItem.Text = "Fibonacci Time Zones";
            this.fibonacciTimeZonesToolStripMenuItem.Click += new System.EventHandler(this.fibonacciTimeZonesToolStripMenuItem_Click);

            this.quadrantLinesToolStripMenuItem.Name = "quadrantLinesToolStripMenuItem";
            this.quadrantLinesToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.quadrantLinesToolStripMenuItem.Text = "Quadrant Lines";
            this.quadrantLinesToolStripMenuItem.Click += new System.EventHandler(this.quadrantLinesToolStripMenuItem_Click);

            this.raffRegressionToolStripMenuItem.Name = "raffRegressionToolStripMenuItem";
            this.raffRegressionToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.raffRegressionToolStripMenuItem.Text = "Raff Regression";
            this.raffRegressionToolStripMenuItem.Click += new System.EventHandler(this.raffRegressionToolStripMenuItem_Click);

            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(196, 6);

            this.drawSolidRectangleToolStripMenuItem.Name = "drawSolidRectangleToolStripMenuItem";
            this.drawSolidRectangleToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.drawSolidRectangleToolStripMenuItem.Text = "Draw Solid Rectangle";
            this.drawSolidRectangleToolStripMenuItem.Click += new System.EventHandler(this.drawSolidRectangleToolStripMenuItem_Click);

            this.addTextToolStripMenuItem.Name = "addTextToolStripMenuItem";
            this.addTextToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.addTextToolStripMenuItem.Text = "Add Text";
            this.addTextToolStripMenuItem.Click += new System.EventHandler(this.addTextToolStripMenuItem_Click);

            this.addTechnicalIndicatorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.simpleMovingAverageToolStripMenuItem,
            this.relativeStrengthIndicatorToolStripMenuItem,
            this.accumulationDistributionToolStripMenuItem,
            this.mACDToolStripMenuItem,
            this.historicalVolatilityToolStripMenuItem,
            this.momentumOscillatorToolStripMenuItem,
            this.bollingerBandsToolStripMenuItem,
            this.williamRToolStripMenuItem,
            this.parabolicToolStripMenuItem,
            this.movingAverageEnvelopsToolStripMenuItem,
            this.stochasticOscillatorToolStripMenuItem});
            this.addTechnicalIndicatorToolStripMenuItem.Name = "addTechnicalIndicatorToolStripMenuItem";
            this.addTechnicalIndicatorToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.addTechnicalIndicatorToolStripMenuItem.Text = "Add Technical Indicator";

            this.simpleMovingAverageToolStripMenuItem.Name = "simpleMovingAverageToolStripMenuItem";
            this.simpleMovingAverageToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.simpleMovingAverageToolStripMenuItem.Text = "Simple Moving Average";
            this.simpleMovingAverageToolStripMenuItem.Click += new System.EventHandler(this.simpleMovingAverageToolStripMenuItem_Click);

            this.relativeStrengthIndicatorToolStripMenuItem.Name = "relativeStrengthIndicatorToolStripMenuItem";
            this.relativeStrengthIndicatorToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.relativeStrengthIndicatorToolStripMenuItem.Text = "Relative Strength Indicator";
            this.relativeStrengthIndicatorToolStripMenuItem.Click += new System.EventHandler(this.relativeStrengthIndicatorToolStripMenuItem_Click);

            this.accumulationDistributionToolStripMenuItem.Name = "accumulationDistributionToolStripMenuItem";
            this.accumulationDistributionToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.accumulationDistributionToolStripMenuItem.Text = "Accumulation / Distribution";
            this.accumulationDistributionToolStripMenuItem.Click += new System.EventHandler(this.accumulationDistributionToolStripMenuItem_Click);

            this.mACDToolStripMenuItem.Name = "mACDToolStripMenuItem";
            this.mACDToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.mACDToolStripMenuItem.Text = "MACD ";
            this.mACDToolStripMenuItem.Click += new System.EventHandler(this.mACDToolStripMenuItem_Click);

            this.historicalVolatilityToolStripMenuItem.Name = "historicalVolatilityToolStripMenuItem";
            this.historicalVolatilityToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.historicalVolatilityToolStripMenuItem.Text = "Historical Volatility";
            this.historicalVolatilityToolStripMenuItem.Click += new System.EventHandler(this.historicalVolatilityToolStripMenuItem_Click);

            this.momentumOscillatorToolStripMenuItem.Name = "momentumOscillatorToolStripMenuItem";
            this.momentumOscillatorToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.momentumOscillatorToolStripMenuItem.Text = "Momentum Oscillator";
            this.momentumOscillatorToolStripMenuItem.Click += new System.EventHandler(this.momentumOscillatorToolStripMenuItem_Click);

            this.bollingerBandsToolStripMenuItem.Name = "bollingerBandsToolStripMenuItem";
            this.bollingerBandsToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.bollingerBandsToolStripMenuItem.Text = "Bollinger Bands";
            this.bollingerBandsToolStripMenuItem.Click += new System.EventHandler(this.bollingerBandsToolStripMenuItem_Click);

            this.williamRToolStripMenuItem.Name = "williamRToolStripMenuItem";
            this.williamRToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.williamRToolStripMenuItem.Text = "Williams %R";
            this.williamRToolStripMenuItem.Click += new System.EventHandler(this.williamRToolStripMenuItem_Click);

            this.parabolicToolStripMenuItem.Name = "parabolicToolStripMenuItem";
            this.parabolicToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.parabolicToolStripMenuItem.Text = "Parabolic SAR";
            this.parabolicToolStripMenuItem.Click += new System.EventHandler(this.parabolicToolStripMenuItem_Click);

            this.movingAverageEnvelopsToolStripMenuItem.Name = "movingAverageEnvelopsToolStripMenuItem";
            this.movingAverageEnvelopsToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.movingAverageEnvelopsToolStripMenuItem.Text = "Moving Average Envelop";
            this.movingAverageEnvelopsToolStripMenuItem.Click += new System.EventHandler(this.movingAverageEnvelopsToolStripMenuItem_Click);

            this.styleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.barStyleToolStripMenuItem,
            this.foreColorToolStripMenuItem,
            this.backColorToolStripMenuItem,
            this.gridColorToolStripMenuItem});
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.styleToolStripMenuItem.Text = "Style";

            this.barStyleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.barChartToolStripMenuItem,
            this.candlestick2DToolStripMenuItem,
            this.candlestick3DToolStripMenuItem,
            this.toolStripSeparator8,
            this.lineChartToolStripMenuItem});
            this.barStyleToolStripMenuItem.Name = "barStyleToolStripMenuItem";
            this.barStyleToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.barStyleToolStripMenuItem.Text = "Chart Style";

            this.barChartToolStripMenuItem.Name = "barChartToolStripMenuItem";
            this.barChartToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.barChartToolStripMenuItem.Text = "Bar Chart";
            this.barChartToolStripMenuItem.Click += new System.EventHandler(this.barChartToolStripMenuItem_Click);

            this.candlestick2DToolStripMenuItem.Name = "candlestick2DToolStripMenuItem";
            this.candlestick2DToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.candlestick2DToolStripMenuItem.Text = "Candlestick 2D";
            this.candlestick2DToolStripMenuItem.Click += new System.EventHandler(this.candlestick2DToolStripMenuItem_Click);

            this.candlestick3DToolStripMenuItem.Name = "candlestick3DToolStripMenuItem";
            this.candlestick3DToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.candlestick3DToolStripMenuItem.Text = "Candlestick 3D";
            this.candlestick3DToolStripMenuItem.Click += new System.EventHandler(this.candlestick3DToolStripMenuItem_Click);

            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(152, 6);

            this.lineChartToolStripMenuItem.Name = "lineChartToolStripMenuItem";
            this.lineChartToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.lineChartToolStripMenuItem.Text = "Line Chart";
            this.lineChartToolStripMenuItem.Click += new System.EventHandler(this.lineChartToolStripMenuItem_Click);

            this.foreColorToolStripMenuItem.Name = "foreColorToolStripMenuItem";
            this.foreColorToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.foreColorToolStripMenuItem.Text = "Fore Color";
            this.foreColorToolStripMenuItem.Click += new System.EventHandler(this.foreColorToolStripMenuItem_Click);

            this.backColorToolStripMenuItem.Name = "backColorToolStripMenuItem";
            this.backColorToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.backColorToolStripMenuItem.Text = "Back Color";
            this.backColorToolStripMenuItem.Click += new System.EventHandler(this.backColorToolStripMenuItem_Click);

            this.gridColorToolStripMenuItem.Name = "gridColorToolStripMenuItem";
            this.gridColorToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.gridColorToolStripMenuItem.Text = "Grid Color";
            this.gridColorToolStripMenuItem.Click += new System.EventHandler(this.gridColorToolStripMenuItem_Click);

            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(12, 20);

            this.chartViewToolStripContainer.BottomToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.chartViewToolStripContainer.ContentPanel.Controls.Add(this.stockChartX);
            this.chartViewToolStripContainer.ContentPanel.Controls.Add(this.hScrollBar1);
            this.chartViewToolStripContainer.ContentPanel.Size = new System.Drawing.Size(505, 364);
            this.chartViewToolStripContainer.ContentPanel.Load += new System.EventHandler(this.chartViewToolStripContainer_ContentPanel_Load);
            this.chartViewToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartViewToolStripContainer.LeftToolStripPanel.Controls.Add(this.lineStudyToolStrip);
            this.chartViewToolStripContainer.LeftToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.chartViewToolStripContainer.Location = new System.Drawing.Point(0, 24);
            this.chartViewToolStripContainer.Name = "chartViewToolStripContainer";
            this.chartViewToolStripContainer.RightToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.chartViewToolStripContainer.Size = new System.Drawing.Size(529, 389);
            this.chartViewToolStripContainer.TabIndex = 1;
            this.chartViewToolStripContainer.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;

            this.stockChartX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stockChartX.Enabled = true;
            this.stockChartX.Location = new System.Drawing.Point(0, 19);
            this.stockChartX.Name = "stockChartX";
            this.stockChartX.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("stockChartX.OcxState")));
            this.stockChartX.Size = new System.Drawing.Size(505, 345);
            this.stockChartX.TabIndex = 1;
            this.stockChartX.SelectSeries += new AxSTOCKCHARTXLib._DStockChartXEvents_SelectSeriesEventHandler(this.stockChartX_SelectSeries_1);

            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 0);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(505, 19);
            this.hScrollBar1.TabIndex = 0;
            this.hScrollBar1.Value = 2;
            this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);

            this.lineStudyToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            // Mono lays a strip out horizontally once its Dock is set, even in the left panel.
            this.lineStudyToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.lineStudyToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.lineStudyToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.findToolStripButton,
            this.toolStripSeparator7,
            this.lineToolStripButton,
            this.ellipseToolStripButton,
            this.rectangleToolStripButton,
            this.fibonacciFanToolStripButton,
            this.fibonacciArcsTtoolStripButton,
            this.fibonacciRetracementToolStripButton,
            this.fibonacciTimeZoneToolStripButton,
            this.quadrantLinesToolStripButton,
            this.raffRegressionToolStripButton,
            this.textToolStripButton,
            this.toolStripSeparator2,
            this.clearAllDrawingsToolStripButton});
            this.lineStudyToolStrip.Location = new System.Drawing.Point(0, 3);
            this.lineStudyToolStrip.Name = "lineStudyToolStrip";
            this.lineStudyToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.lineStudyToolStrip.Size = new System.Drawing.Size(24, 290);
            this.lineStudyToolStrip.TabIndex = 0;

            this.findToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.findToolStripButton.Image = global::FenneDor.Properties.Resources.filefind;
            this.findToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.findToolStripButton.Name = "findToolStripButton";
            this.findToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.findToolStripButton.ToolTipText = "Quick Load";
            this.findToolStripButton.Click += new System.EventHandler(this.findToolStripButton_Click);

            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(22, 6);

            this.lineToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lineToolStripButton.Image = global::FenneDor.Properties.Resources.chart_line;
            this.lineToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lineToolStripButton.Name = "lineToolStripButton";
            this.lineToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.lineToolStripButton.Text = "Trend Line";
            this.lineToolStripButton.Click += new System.EventHandler(this.lineToolStripButton_Click);

            this.ellipseToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ellipseToolStripButton.Image = global::FenneDor.Properties.Resources.chart_ellipse;
            this.ellipseToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ellipseToolStripButton.Name = "ellipseToolStripButton";
            this.ellipseToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.ellipseToolStripButton.Text = "Ellipse";
            this.ellipseToolStripButton.Click += new System.EventHandler(this.ellipseToolStripButton_Click);

            this.rectangleToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rectangleToolStripButton.Image = global::FenneDor.Properties.Resources.chart_rectangle;
            this.rectangleToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rectangleToolStripButton.Name = "rectangleToolStripButton";
            this.rectangleToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.rectangleToolStripButton.Text = "Rectangle";
            this.rectangleToolStripButton.Click += new System.EventHandler(this.rectangleToolStripButton_Click);

            this.fibonacciFanToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fibonacciFanToolStripButton.Image = global::FenneDor.Properties.Resources.chart_fib_fan;
            this.fibonacciFanToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fibonacciFanToolStripButton.Name = "fibonacciFanToolStripButton";
            this.fibonacciFanToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.fibonacciFanToolStripButton.Text = "Fibonacci Fan";
            this.fibonacciFanToolStripButton.Click += new System.EventHandler(this.fibonacciFanToolStripButton_Click);

            this.fibonacciArcsTtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fibonacciArcsTtoolStripButton.Image = global::FenneDor.Properties.Resources.chart_fib_arcs;
            this.fibonacciArcsTtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fibonacciArcsTtoolStripButton.Name = "fibonacciArcsTtoolStripButton";
            this.fibonacciArcsTtoolStripButton.Size = new System.Drawing.Size(22, 20);
            this.fibonacciArcsTtoolStripButton.Text = "Fibonacci Arcs";
            this.fibonacciArcsTtoolStripButton.Click += new System.EventHandler(this.fibonacciArcsTtoolStripButton_Click);

            this.fibonacciRetracementToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fibonacciRetracementToolStripButton.Image = global::FenneDor.Properties.Resources.chart_fib_retr;
            this.fibonacciRetracementToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fibonacciRetracementToolStripButton.Name = "fibonacciRetracementToolStripButton";
            this.fibonacciRetracementToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.fibonacciRetracementToolStripButton.Text = "Fibonacci Retracements";
            this.fibonacciRetracementToolStripButton.Click += new System.EventHandler(this.fibonacciRetracementToolStripButton_Click);

            this.fibonacciTimeZoneToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fibonacciTimeZoneToolStripButton.Image = global::FenneDor.Properties.Resources.chart_fib_time_zone;
            this.fibonacciTimeZoneToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fibonacciTimeZoneToolStripButton.Name = "fibonacciTimeZoneToolStripButton";
            this.fibonacciTimeZoneToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.fibonacciTimeZoneToolStripButton.Text = "Fibonacci Time Zone";
            this.fibonacciTimeZoneToolStripButton.Click += new System.EventHandler(this.fibonacciTimeZoneToolStripButton_Click);

            this.quadrantLinesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.quadrantLinesToolStripButton.Image = global::FenneDor.Properties.Resources.chart_quadrant_lines;
            this.quadrantLinesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.quadrantLinesToolStripButton.Name = "quadrantLinesToolStripButton";
            this.quadrantLinesToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.quadrantLinesToolStripButton.Text = "Quadrant Lines";
            this.quadrantLinesToolStripButton.Click += new System.EventHandler(this.quadrantLinesToolStripButton_Click);

            this.raffRegressionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.raffRegressionToolStripButton.Image = global::FenneDor.Properties.Resources.chart_raff_regression;
            this.raffRegressionToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.raffRegressionToolStripButton.Name = "raffRegressionToolStripButton";
            this.raffRegressionToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.raffRegressionToolStripButton.Text = "Raff Regression";
            this.raffRegressionToolStripButton.Click += new System.EventHandler(this.raffRegressionToolStripButton_Click);

            this.textToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.textToolStripButton.Image = global::FenneDor.Properties.Resources.chart_text;
            this.textToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textToolStripButton.Name = "textToolStripButton";
            this.textToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.textToolStripButton.ToolTipText = "Text";
            this.textToolStripButton.Click += new System.EventHandler(this.textToolStripButton_Click);

            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(22, 6);

            this.clearAllDrawingsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.clearAllDrawingsToolStripButton.Image = global::FenneDor.Properties.Resources.clear_left;
            this.clearAllDrawingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.clearAllDrawingsToolStripButton.Name = "clearAllDrawingsToolStripButton";
            this.clearAllDrawingsToolStripButton.Size = new System.Drawing.Size(22, 20);
            this.clearAllDrawingsToolStripButton.Text = "Clear All Drawings";
            this.clearAllDrawingsToolStripButton.Click += new System.EventHandler(this.clearAllDrawingsToolStripButton_Click);

            this.drawingObjectContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteObjectToolStripMenuItem});
            this.drawingObjectContextMenuStrip.Name = "drawingObjectContextMenuStrip";
            this.drawingObjectContextMenuStrip.Size = new System.Drawing.Size(152, 26);

            this.deleteObjectToolStripMenuItem.Name = "deleteObjectToolStripMenuItem";
            this.deleteObjectToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.deleteObjectToolStripMenuItem.Text = "Delete Object";
            this.deleteObjectToolStripMenuItem.Click += new System.EventHandler(this.deleteObjectToolStripMenuItem_Click);

            this.seriesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteSeriesToolStripMenuItem});
            this.seriesContextMenuStrip.Name = "seriesContextMenuStrip";
            this.seriesContextMenuStrip.Size = new System.Drawing.Size(163, 26);

            this.deleteSeriesToolStripMenuItem.Name = "deleteSeriesToolStripMenuItem";
            this.deleteSeriesToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.deleteSeriesToolStripMenuItem.Text = "Delete Indicator";
            this.deleteSeriesToolStripMenuItem.Click += new System.EventHandler(this.deleteSeriesToolStripMenuItem_Click);

            this.stochasticOscillatorToolStripMenuItem.Name = "stochasticOscillatorToolStripMenuItem";
            this.stochasticOscillatorToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.stochasticOscillatorToolStripMenuItem.Text = "Stochastic Oscillator";
            this.stochasticOscillatorToolStripMenuItem.Click += new System.EventHandler(this.stochasticOscillatorToolStripMenuItem_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartViewToolStripContainer);
            this.Controls.Add(this.chartMenuStrip);
            this.Name = "WELSAVOHistoricalChartView";
            this.Size = new System.Drawing.Size(529, 413);
            this.chartMenuStrip.ResumeLayout(false);
            this.chartMenuStrip.PerformLayout();
            this.chartViewToolStripContainer.ContentPanel.ResumeLayout(false);
            this.chartViewToolStripContainer.LeftToolStripPanel.ResumeLayout(false);
            this.chartViewToolStripContainer.LeftToolStripPanel.PerformLayout();
            this.chartViewToolStripContainer.ResumeLayout(false);
            this.chartViewToolStripContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stockChartX)).EndInit();
            this.lineStudyToolStrip.ResumeLayout(false);
            this.lineStudyToolStrip.PerformLayout();
            this.drawingObjectContextMenuStrip.ResumeLayout(false);
            this.seriesContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Runs when the user finishes drawing on the chart. For a Fibonacci fan it sets line-study
        /// parameters 1 to 5 to 0.236, 0.382, 0.5, 0.618 and 1.0; other study types keep their
        /// defaults.
        /// </summary>
        private void stockChartX_UserDrawingComplete(object sender, AxSTOCKCHARTXLib._DStockChartXEvents_UserDrawingCompleteEvent e)
        {
            if (e.studyType == StudyType.byFibonacciFan)
            {
                stockChartX.set_LineStudyParam(e.name, 1, 0.236);
                stockChartX.set_LineStudyParam(e.name, 2, 0.382);
                stockChartX.set_LineStudyParam(e.name, 3, 0.500);
                stockChartX.set_LineStudyParam(e.name, 4, 0.618);
                stockChartX.set_LineStudyParam(e.name, 5, 1.000);
            }
        }
        /// <summary>
        /// Runs when the symbol dialog accepts: stores the chosen instrument, starts the background
        /// load and gives the chart focus so its F4/F5 keys reach stockChartX_PreviewKeyDown.
        /// </summary>
        private void selectInstrumentUserControl_Accept(object sender, EventArgs e)
        {
            try
            {
                this.DefaultInstrument = selectInstrumentUserControl.SelectedInstrument;
                this.LoadDefaultInstrumentChart();
                stockChartX.Select();
                stockChartX.Focus();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Opens the symbol dialog modally with the current instrument preselected. Picking a
        /// symbol triggers selectInstrumentUserControl_Accept, which starts the load; afterwards
        /// the view is enabled and the chart made the active control.
        /// </summary>
        public void FindSymbol ()
        {
            selectInstrumentUserControl.SelectedInstrument = this.DefaultInstrument;
            selectInstrumentDialog.ShowDialog();
            this.Enabled = true;
            this.Select ();
            this.ActiveControl = stockChartX;
        }
        /// <summary>
        /// F4 opens the symbol dialog and F5 reloads the current instrument; both require Alt to be
        /// up, so Alt+F4 is left to the window.
        /// </summary>
        private void stockChartX_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.F4 && e.Alt == false)
            {
                this.FindSymbol();
            }
            else if (e.KeyCode == Keys.F5 && e.Alt == false)
            {
                this.LoadDefaultInstrumentChart();
                this.Enabled = true;
                this.Select();
                this.ActiveControl = stockChartX;
            }
        }

        /// <summary>
        /// Gives the chart keyboard focus so key events go to the chart's handlers.
        /// </summary>
        private void stockChartX_ClickEvent(object sender, EventArgs e)
        {
            stockChartX.Focus();
        }
        /// <summary>
        /// Passes every key press from the view, the container or the chart to the worksheet base
        /// panel, so worksheet shortcuts work while the chart has focus.
        /// </summary>
        private void WELSAVOHistoricalChartView_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                worksheetBasePanel.WELSAVOWorksheetBasePanel_KeyPress(sender, e);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Completion half of a load, raised on the UI thread. The result of LoadData is not
        /// checked: LoadChart draws whatever barData holds, so a failed fetch gives empty price and
        /// volume panels with the title still set.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // A load asked for meanwhile (a restored worksheet's parameters, a dialog) replaces
                // this one.
                if (reloadPending)
                {
                    reloadPending = false;
                    this.Busy = false;
                    this.LoadDefaultInstrumentChart();
                    return;
                }
                // e.Cancelled is false here whenever DoWork did not set e.Cancel, which it does
                // not do, so a CancelAsync call still leads to a draw.
                if (e.Cancelled == false)
                {
                    LoadChart(defaultInstrument);
                    string symbol = defaultInstrument.ToString();
                    // Instruments with MarketID 5 are titled with the ELVENIXBandInstrumentWrapper
                    // string, the same name LoadData sends to the service, but without the
                    // dot-to-underscore change LoadChart makes for series names.
                    if (defaultInstrument.MarketID == 5)
                    {
                        symbol = new ELVENIXBandInstrumentWrapper (defaultInstrument).ToString ();
                    }
                    this.SetTitle(symbol);
                    // A fresh chart shows the whole range, so the scroll bar is hidden until a
                    // Zoom event shows a partial range.
                    hScrollBar1.Visible = false;
                }
                this.Busy = false;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Write-only: true disables the view, marks the worksheet container busy and shows the
        /// wait cursor; false reverses all three.
        /// </summary>
        public bool Busy
        {
            set
            {
                try
                {
                    this.Enabled = !value;
                    this.worksheetViewContainer.Busy = value;
                    this.UseWaitCursor = value;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }
        /// <summary>
        /// Worker-thread half of a load; e.Argument is the instrument passed to RunWorkerAsync.
        /// Exceptions are logged here, so RunWorkerCompleted gets no e.Error.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                LoadData((Instrument)e.Argument);
            }
            catch (Exception ex) { WELSAVOExceptions.LogToConsole(ex); }
        }

        /// <summary>
        /// Shows the series or drawing context menu for the clicked chart item and remembers its
        /// name in selectedObject for the Delete handlers; for other object types selectedObject is
        /// cleared.
        /// </summary>
        private void stockChartX_ItemRightClick(object sender, AxSTOCKCHARTXLib._DStockChartXEvents_ItemRightClickEvent e)
        {            
            try
            {
                // e.x and e.y are chart coordinates; adding the chart's Left and Top turns them
                // into coordinates of this view, where the menus are shown.
                Point location = new Point(e.x + stockChartX.Left, e.y + stockChartX.Top);
                selectedObject = e.name;
                // The base price series named with ".close", ".high" or ".low" get no menu, so they
                // cannot be removed from here.
                if (selectedObject.Contains(".close") || selectedObject.Contains(".high") || selectedObject.Contains(".low"))
                {
                    selectedObject = null;
                    return;
                }
                // Series (indicators and the remaining price series) get the Delete Indicator
                // menu; Gann, Fibonacci, line-study and URL line-study objects get Delete Object
                // and have their type recorded for RemoveObject.
                if (e.objectType == ObjectType.ChartSeries || e.objectType == ObjectType.byChartSeries)
                {
                    seriesContextMenuStrip.Show(this, location);
                    stockChartX.Update();
                }
                else if (e.objectType == ObjectType.Gann || e.objectType == ObjectType.Fibonacci || e.objectType == ObjectType.LineStudy || e.objectType == ObjectType.URLLineStudy)
                {
                    selectedObject = e.name;
                    this.selectedObjectType = e.objectType;
                    drawingObjectContextMenuStrip.Show(this, location);
                    stockChartX.Update();
                }
                else
                {
                    selectedObject = null;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Undoes the drag subscriptions the Load handler put on the container and base panel,
        /// which outlive this view; removing a new delegate works because delegates with the same
        /// target and method compare equal.
        /// </summary>
        private void WELSAVOHistoricalChartView_Disposed(object sender, EventArgs e)
        {
            try
            {
                if (worksheetViewContainer != null)
                {
                    worksheetViewContainer.DragEnter -= new DragEventHandler(WELSAVOHistoricalChartView_DragEnter);
                    worksheetViewContainer.DragDrop -= new DragEventHandler(WELSAVOHistoricalChartView_DragDrop);
                }
                if (worksheetBasePanel != null)
                {
                    worksheetBasePanel.DragEnter -= new DragEventHandler(WELSAVOHistoricalChartView_DragEnter);
                    worksheetBasePanel.DragDrop -= new DragEventHandler(WELSAVOHistoricalChartView_DragDrop);
                }
                if (backgroundWorker.IsBusy)
                {
                    backgroundWorker.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Accepts a drag only when it carries an Instrument, offering Copy; any other payload is
        /// refused.
        /// </summary>
        private void WELSAVOHistoricalChartView_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(typeof(Instrument)))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Loads a dropped Instrument as the view's instrument, then re-enables the view and makes
        /// the chart active.
        /// </summary>
        private void WELSAVOHistoricalChartView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(typeof(Instrument)))
                {
                    Instrument instr = (Instrument)e.Data.GetData(typeof(Instrument));
                    this.DefaultInstrument = instr;
                    this.LoadDefaultInstrumentChart();
                    this.Enabled = true;
                    this.Select();
                    this.ActiveControl = stockChartX;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Turns a CSV date into the chart's Julian date at the market close time of the current
        /// instrument. It returns -1 when the text does not match "dd-MM-yyyy" and 0 when any later
        /// step throws.
        /// </summary>
        public double GetJDate(string szDate)
        {
            int nHour = 0;
            int nMin = 0;
            int nSec = 0;
            double julianDate;
            DateTime dt;
            string endTimeStr;
            try
            {
                try
                {
                    dt = DateTime.ParseExact(szDate, "dd-MM-yyyy", null);
                }
                catch
                {
                    return -1;
                }
                endTimeStr = "1700";
                // The close time from GetMarketCloseTime must be at least two characters, hours
                // first: "1530" gives hour 15 and minute 30, and seconds stay 0.
                endTimeStr = WELSAVODataUtils.GetMarketCloseTime(this.defaultInstrument);

                nHour = Int32.Parse(endTimeStr.Substring(0, 2));
                nMin = Int32.Parse(endTimeStr.Substring(2));
                // The chart's Julian value is turned to text and parsed back into a double.
                szDate = stockChartX.ToJulianDate(dt.Year, dt.Month, dt.Day, nHour, nMin, nSec).ToString();
                julianDate = Double.Parse(szDate);
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
                return 0;
            }
            return julianDate;
        }
        /// <summary>
        /// Finishes setup once the control is shown: adds the drag handlers to the surrounding
        /// panels and sets the menu checks to match the chart defaults.
        /// </summary>
        private void WELSAVOChartView_Load(object sender, EventArgs e)
        {
            try
            {
                this.worksheetViewContainer.DragEnter += new DragEventHandler(WELSAVOHistoricalChartView_DragEnter);
                this.worksheetViewContainer.DragDrop += new DragEventHandler(WELSAVOHistoricalChartView_DragDrop);
                this.worksheetBasePanel.DragEnter += new DragEventHandler(WELSAVOHistoricalChartView_DragEnter);
                this.worksheetBasePanel.DragDrop += new DragEventHandler(WELSAVOHistoricalChartView_DragDrop);

                hScrollBar1.Visible = false;

                // Only the check marks are set here; the chart settings behind Display Titles,
                // Align Right and the grids are not reapplied.
                alignRightToolStripMenuItem.Checked = true;
                displayTitlesToolStripMenuItem.Checked = true;
                linearToolStripMenuItem.Checked = true;
                showYGridToolStripMenuItem.Checked = true;
                showXGridToolStripMenuItem.Checked = true;

                enableLeftClickBoxToolStripMenuItem.Checked = true;
      
                
                // Must be set before the loads below, because LoadChart returns at once while it
                // is false.
                userControlLoaded = true;

                // Loads an instrument set before Load, for example by SaveParams, or otherwise
                // falls back to the globally selected instrument. A load started before Load has
                // drawn nothing because of the userControlLoaded check; if it is still running,
                // this call sets reloadPending and the chart is drawn once it ends.
                if (this.defaultInstrument == null)
                {
                    if (WELSAVOGlobals.userDataCache.SelectedInstrument != null)
                    {
                        this.DefaultInstrument = WELSAVOGlobals.userDataCache.SelectedInstrument;
                        this.LoadDefaultInstrumentChart();
                    }
                }
                else
                {
                    this.LoadDefaultInstrumentChart();
                }
            }           
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Rebuilds the chart from barData without fetching anything. It removes all series, which
        /// drops indicators and overlays too, then adds the price panel and series for barStyle, an
        /// optional volume panel, and appends each bar. Finally it rescales Y to the visible data.
        /// </summary>
        protected virtual void LoadChart(Instrument instr)
        {
            try
            {
                // Skipped before Load and while the main window is closing, so a late worker
                // completion does not touch a chart being torn down.
                if (userControlLoaded == false ||
                    WELSAVOGlobals.mainWindow.Disposing ||
                    WELSAVOGlobals.mainWindow.IsDisposed)
                {
                    return;
                }
                this.ResetChart();

                // With no instrument the chart gets one empty panel and pricePanel keeps its old
                // value.
                if (instr == null)
                {
                    stockChartX.AddChartPanel();
                    return;
                }
                string symbol = instr.ToString();

                // Series names for MarketID 5 use the wrapper string with dots replaced by
                // underscores, e.g. "A.B" becomes "A_B"; ReadjustYScale builds the same name so it
                // finds these series.
                if (instr.MarketID == 5)
                {
                    symbol = new ELVENIXBandInstrumentWrapper (instr).ToString ();

                    if (symbol != null)
                    {
                        symbol = symbol.Replace(".", "_");
                    }
                }
                if (symbol == null || symbol.Trim() == "")
                {
                    return;
                }
                stockChartX.Symbol = symbol;
                pricePanel = stockChartX.AddChartPanel();

                // Each price series is named symbol plus ".open", ".high", ".low" or ".close"; the
                // style handlers and ReadjustYScale look them up by these suffixes.
                SeriesType seriesType;
                if (barStyle == ChartBarStyle.LineChart)
                {
                    seriesType = SeriesType.Element;
                }
                else if (barStyle == ChartBarStyle.BarChart)
                {
                    seriesType = SeriesType.OHLC;
                }
                else
                {
                    seriesType = SeriesType.CandleStick;
                }
                // A line chart has only the close series, drawn at weight 3; the other styles add
                // open, high and low with the same series type.
                if (barStyle != ChartBarStyle.LineChart)
                {
                    stockChartX.AddSeries(symbol + ".open", seriesType, pricePanel);
                    stockChartX.AddSeries(symbol + ".high", seriesType, pricePanel);
                    stockChartX.AddSeries(symbol + ".low", seriesType, pricePanel);
                }
                stockChartX.AddSeries(symbol + ".close", seriesType, pricePanel);

                if (barStyle == ChartBarStyle.LineChart)
                {
                    stockChartX.set_SeriesWeight(symbol + ".close", 3);
                }

                stockChartX.set_SeriesColor(symbol + ".close", ColorTranslator.ToOle(Color.Lime));


                // The volume panel and series exist only when the segment ID is not 2; the append
                // loop applies the same test before adding volume.
                if (instr.MarketSegment.MarketSegmentID != 2)
                {
                    volumePanel = stockChartX.AddChartPanel();
                    stockChartX.AddSeries(symbol + ".volume", SeriesType.Bar, volumePanel);
                    stockChartX.set_SeriesColor(symbol + ".volume", ColorTranslator.ToOle(Color.Blue));
                    stockChartX.set_SeriesWeight(symbol + ".volume", 3);
                    // Puts the top of the volume panel at 65% of the view height: for a height of
                    // 413 pixels that is 268.
                    stockChartX.set_PanelY1(volumePanel, (int)((double)(this.Height) * 0.65));
                }

                // x values come from GetJDate, so a bar whose date fails to parse is appended at
                // -1 or 0.
                double jDate;
                foreach (BarData barDetails in barData)
                {
                    jDate = GetJDate(barDetails.Date);

                    stockChartX.AppendValue(symbol + ".open", jDate, barDetails.OpenPrice);
                    stockChartX.AppendValue(symbol + ".high", jDate, barDetails.HighPrice);
                    stockChartX.AppendValue(symbol + ".low", jDate, barDetails.LowPrice);
                    stockChartX.AppendValue(symbol + ".close", jDate, barDetails.ClosePrice);
                    if (instr.MarketSegment.MarketSegmentID != 2)
                    {
                        stockChartX.AppendValue(symbol + ".volume", jDate, barDetails.Volume);
                    }
                }
                // ThreeDStyle is set true first and then corrected for the candlestick style; the
                // bar and line styles keep the 3-D setting.
                stockChartX.ThreeDStyle = true;

                stockChartX.UpColor = Color.Lime;
                stockChartX.DownColor = Color.Red;
                stockChartX.HorizontalSeparators = true;
                stockChartX.DisplayTitles = true;
                
                if (barStyle == ChartBarStyle.CandleStick2D)
                {
                    stockChartX.ThreeDStyle = false;
                }
                else if (barStyle == ChartBarStyle.CandleStick3D)
                {
                    stockChartX.ThreeDStyle = true;
                }

                if (showXGridToolStripMenuItem.Checked)
                {
                    stockChartX.XGrid = true;
                }
                else
                {
                    stockChartX.XGrid = false;
                }

                // The chart is updated before ReadjustYScale, since that method reads the visible
                // minimum and maximum of the new series.
                stockChartX.Update();
                this.ReadjustYScale();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Fetches CSV text for instr between fromDate and toDate at intervalType and fills
        /// barData; it returns false when the reply is empty, has no data rows, lacks a needed
        /// column, or throws.
        /// </summary>
        protected virtual bool LoadData(Instrument instr)
        {
            string ohlcvCsv = "";

            try
            {
                // MarketID 5 instruments are requested by their wrapper string; all others by
                // instr.Key.
                if (instr.MarketID == 5)
                {
                    String symbol = new ELVENIXBandInstrumentWrapper (instr).ToString ();
                    ohlcvCsv = WELSAVOGlobals.webService.getOHLCVDataAsCSV (WELSAVOGlobals.session.SessionID, instr.MarketID, instr.MarketSegment.MarketSegmentID, symbol, this.fromDate, this.toDate, this.intervalType);
                }
                else
                {
                    ohlcvCsv = WELSAVOGlobals.webService.getOHLCVDataAsCSV(WELSAVOGlobals.session.SessionID, instr.MarketID, instr.MarketSegment.MarketSegmentID, instr.Key, this.fromDate, this.toDate, this.intervalType);
                }
                if (ohlcvCsv == null || ohlcvCsv.Trim() == "")
                {
                    return false;
                }

                // Blank lines are dropped, so a reply of just the header line counts as no data.
                String[] rows = ohlcvCsv.Trim().Split(new String[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (rows.Length <= 1)
                {
                    return false;
                }
                // The header row lists field IDs, not names, and this maps each ID to its column:
                // a header "403,4,5,6,7,204" maps 403 to 0 and 204 to 5. A repeated ID makes Add
                // throw, and the outer catch returns false.
                Dictionary<int, int> fieldIDIndexMap = new Dictionary<int, int>();

                String[] indexToFieldIDMap = rows[0].Split(new char[] { ',' });
                for (int i = 0; i < indexToFieldIDMap.Length; i++)
                {
                    fieldIDIndexMap.Add(Int32.Parse(indexToFieldIDMap[i]), i);
                }


                // Columns 403, 4, 5, 6, 7 and 204 are read below as date, open, high, low, close
                // and volume; if any is absent no bars are parsed.
                if (fieldIDIndexMap.ContainsKey(403) == false || 
                    fieldIDIndexMap.ContainsKey(4) == false || 
                    fieldIDIndexMap.ContainsKey(5) == false ||
                    fieldIDIndexMap.ContainsKey(6) == false ||
                    fieldIDIndexMap.ContainsKey(7) == false || 
                    fieldIDIndexMap.ContainsKey(204) == false)
                {
                    return false;
                }
                int rowStartIndex = 1;

                String[] record;
                String tradeDate;
                String openPriceStr;
                String highPriceStr;
                String lowPriceStr;
                String closePriceStr;
                String volumeStr;
                // One struct is reused across rows; every field except DateTime is overwritten on
                // each row before Add copies it.
                BarData barDetails = new BarData();
                // barData is cleared only once the header has passed, so a reply rejected above
                // leaves whatever LoadDefaultInstrumentChart left, which is an empty list.
                this.barData.Clear();
                try
                {

                    for (int rowNo = rowStartIndex; rowNo < rows.Length; rowNo++)
                    {
                        record = rows[rowNo].Split(new char[] { ',' });
   
                        // Each field is trimmed, which also strips a carriage return left at the
                        // end of a line by splitting on "\n" alone. A row with fewer columns than
                        // an index needs throws, and the inner catch then ends the parse with
                        // false after keeping the rows added so far.
                        tradeDate = record[fieldIDIndexMap[403]].Trim();
                        openPriceStr = record[fieldIDIndexMap[4]].Trim();
                        highPriceStr = record[fieldIDIndexMap[5]].Trim();
                        lowPriceStr = record[fieldIDIndexMap[6]].Trim();
                        closePriceStr = record[fieldIDIndexMap[7]].Trim();
                        volumeStr = record[fieldIDIndexMap[204]].Trim();
                        // Rows with no date are skipped.
                        if (tradeDate == "")
                        {
                            continue;
                        }
                        barDetails.Date = tradeDate;
                        try { barDetails.OpenPrice = Double.Parse(openPriceStr, System.Globalization.CultureInfo.InvariantCulture); }
                        catch (Exception e)
                        {
                            barDetails.OpenPrice = 0;
                        }
                        try { barDetails.HighPrice = Double.Parse(highPriceStr, System.Globalization.CultureInfo.InvariantCulture); }
                        catch (Exception e)
                        {
                            barDetails.HighPrice = 0;
                        }
                        try { barDetails.LowPrice = Double.Parse(lowPriceStr, System.Globalization.CultureInfo.InvariantCulture); }
                        catch (Exception e)
                        {
                            barDetails.LowPrice = 0;
                        }
                        try { barDetails.ClosePrice = Double.Parse(closePriceStr, System.Globalization.CultureInfo.InvariantCulture); }
                        catch (Exception e)
                        {
                            barDetails.ClosePrice = 0;
                        }
                        // Numbers are parsed with the invariant culture, so "12.5" reads the same
                        // under any locale; a value that fails to parse becomes 0.
                        try { barDetails.Volume = Double.Parse(volumeStr, System.Globalization.CultureInfo.InvariantCulture) / 1000.0; }
                        catch (Exception e)
                        {
                            barDetails.Volume = 0;
                        }
                        // A row with any price at 0, including one that failed to parse, is
                        // dropped; a volume of 0 is kept.
                        if (barDetails.OpenPrice == 0 || barDetails.HighPrice == 0 || barDetails.LowPrice == 0 || barDetails.ClosePrice == 0)
                        {
                            continue;
                        }
                        this.barData.Add(barDetails);
                    }
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                    return false;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets the price panel's Y range to the visible high-low span widened by a quarter of that
        /// span on both sides, with the bottom held at 0 or above.
        /// </summary>
        protected virtual void ReadjustYScale()
        {
            try
            {
                // Calls from the worker thread are re-posted to the UI thread with BeginInvoke and
                // run later.
                if (this.InvokeRequired == true)
                {
                    this.BeginInvoke(new MethodInvoker(ReadjustYScale));
                    return;
                }
                String symbol = this.DefaultInstrument.ToString();
                if (this.DefaultInstrument.MarketID == 5)
                {
                    symbol = new ELVENIXBandInstrumentWrapper (this.DefaultInstrument).ToString ();
                    if (symbol != null)
                    {
                        symbol = symbol.Replace(".", "_");
                    }
                }
                double maxPrice;
                double minPrice;
                // A line chart has no high or low series, so its span is taken from the close
                // series.
                if (barStyle == ChartBarStyle.LineChart)
                {
                    maxPrice = stockChartX.GetVisibleMaxValue(symbol + ".close");
                    minPrice = stockChartX.GetVisibleMinValue(symbol + ".close");
                }
                else
                {
                    maxPrice = stockChartX.GetVisibleMaxValue(symbol + ".high");
                    minPrice = stockChartX.GetVisibleMinValue(symbol + ".low");
                }
                // Example: high 120 and low 100 give a span of 20 and a range of 95 to 125. Equal
                // values give a span of 0.1, so 50 and 50 give 49.975 to 50.025.
                double yDiff = maxPrice - minPrice;
                if (yDiff == 0) yDiff = 0.1;
                double newMaxPrice = maxPrice + (yDiff)/4;
                double newMinPrice = minPrice - (yDiff)/4;

                // High 10 and low 1 give a span of 9 and a bottom of -1.25, which is raised to 0.
                if (newMinPrice < 0)
                {
                    newMinPrice = 0;
                }
                stockChartX.SetYScale(pricePanel, newMaxPrice, newMinPrice);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        #region IFISWorksheetView Members
        public string Uri
        {
            get
            {
                return uri;
            }
        }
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
        #endregion
        #region IFISSaveParams Members
        /// <summary>
        /// Worksheet persistence as string pairs: the instrument as "MarketID,MarketSegmentID,Key",
        /// the date range, interval, range type and bar style by name, and the three colours as
        /// ARGB integers.
        /// </summary>
        public virtual Dictionary<string, string> SaveParams
        {
            get
            {                
                Dictionary<string, string> saveParams = new Dictionary<string, string>();
                try
                {
                    if (defaultInstrument != null)
                    {
                        saveParams.Add("DefaultInstrument", defaultInstrument.MarketID + "," + defaultInstrument.MarketSegment.MarketSegmentID + "," + defaultInstrument.Key);
                    }

                    saveParams.Add("FromDate", this.fromDate);
                    saveParams.Add("ToDate", this.toDate);
                    saveParams.Add("IntervalType", this.intervalType);
                    saveParams.Add("DataRangeType", this.dataRangeType.ToString());
                    saveParams.Add("BarStyle", this.barStyle.ToString());
                    // BackColor and ForeColor read the chart colours once the view has loaded;
                    // Color.Black, for instance, is stored as "-16777216".
                    saveParams.Add("BackColor", this.BackColor.ToArgb().ToString());
                    saveParams.Add("ForeColor", this.ForeColor.ToArgb().ToString());
                    saveParams.Add("GridColor", this.GridColor.ToArgb().ToString());
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return saveParams;
            }
            // Restores the values written by the getter and then starts a load. A key missing from
            // the dictionary leaves that setting alone, except FromDate, ToDate and IntervalType,
            // which TryGetValue sets to null when absent. A parse error stops the restore at that
            // point and is logged.
            set
            {
                try
                {
                    Dictionary<string, string> loadParams = value;
                    if (value.ContainsKey("DefaultInstrument"))
                    {
                        // The instrument is looked up in the market data cache by its three parts;
                        // the third part is the instrument key.
                        String[] ids = loadParams["DefaultInstrument"].Split(new string[] { "," }, StringSplitOptions.None);
                        Int32 marketID = Int32.Parse(ids[0]);
                        Int32 marketSegmentID = Int32.Parse(ids[1]);
                        String instrumentKey = ids[2];
                        this.DefaultInstrument = WELSAVOGlobals.marketDataCache.GetInstrument(marketID, marketSegmentID, instrumentKey);
                    }
                    value.TryGetValue("FromDate", out fromDate);
                    value.TryGetValue("ToDate", out toDate);
                    value.TryGetValue("IntervalType", out intervalType);
                    string dataRangeTypeStr = null;
                    if (value.TryGetValue("DataRangeType", out dataRangeTypeStr))
                    {
                        this.dataRangeType = (ChartDataRangeType)Enum.Parse(typeof(ChartDataRangeType), dataRangeTypeStr);
                    }
                    string barStyleStr = null;
                    if (value.TryGetValue("BarStyle", out barStyleStr))
                    {
                        this.barStyle = (ChartBarStyle)Enum.Parse(typeof(ChartBarStyle), barStyleStr);
                    }
                    if (loadParams.ContainsKey("BackColor"))
                    {
                        this.BackColor = Color.FromArgb(Int32.Parse(loadParams["BackColor"]));
                    }
                    if (loadParams.ContainsKey("ForeColor"))
                    {
                        this.ForeColor = Color.FromArgb(Int32.Parse(loadParams["ForeColor"]));
                    }
                    if (loadParams.ContainsKey("GridColor"))
                    {
                        this.GridColor = Color.FromArgb(Int32.Parse(loadParams["GridColor"]));
                    }
                    // If a load is already running, this only sets reloadPending.
                    this.LoadDefaultInstrumentChart();
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }
        #endregion
        public void Save(string fileName)
        {

        }
        public void Load(string fileName)
        {

        }
        /// <summary>
        /// Zoom In and Zoom Out pass 2 to the chart; the Zoom event handler then resizes the scroll
        /// bar.
        /// </summary>
        public void ZoomIn()
        {
            try
            {
                this.stockChartX.ZoomIn(2);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        public void ZoomOut()
        {
            try
            {
                this.stockChartX.ZoomOut(2);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// After a reset the chart shows the whole range, so the scroll bar is hidden.
        /// </summary>
        public void ResetZoom()
        {
            try
            {
                this.stockChartX.ResetZoom();
                hScrollBar1.Visible = false;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Builds the container title from the interval and the given text: IntervalType "7" and
        /// title "ABC" give "Historical Chart - Weekly - ABC"; an unknown interval gives
        /// "Historical Chart - ABC".
        /// </summary>
        public virtual void SetTitle(string title)
        {
            try
            {
                string windowTitle = "Historical Chart";
                switch (IntervalType)
                {
                    case "1": windowTitle += " - Daily";
                        break;
                    case "7": windowTitle += " - Weekly";
                        break;
                    case "30": windowTitle += " - Monthly";
                        break;
                    default:
                        break;
                }
                windowTitle += " - " + title;
                this.worksheetViewContainer.Title = windowTitle;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Setting this does not load anything; callers follow it with LoadDefaultInstrumentChart.
        /// </summary>
        public virtual Instrument DefaultInstrument
        {
            get
            {
                return defaultInstrument;
            }
            set
            {
                defaultInstrument = value;
            }
        }
        /// <summary>
        /// Entry point for every load. It clears barData, marks the view busy and hands the current
        /// instrument to the worker; with no instrument it stops after clearing.
        /// </summary>
        public void LoadDefaultInstrumentChart()
        {
            try
            {
                // While a load runs, the worker is busy filling barData; the new load follows
                // when it completes.
                if (backgroundWorker.IsBusy)
                {
                    reloadPending = true;
                    return;
                }
                barData.Clear();
                if (defaultInstrument == null)
                {
                    return;
                }
                Busy = true;
                backgroundWorker.RunWorkerAsync(defaultInstrument);

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Removes every series from the chart.
        /// </summary>
        public virtual void ResetChart()
        {
            try
            {
                this.stockChartX.RemoveAllSeries();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Setting this only changes the style used by the next LoadChart; the Style menu handlers
        /// also change the drawn series.
        /// </summary>
        public ChartBarStyle BarStyle
        {
            get
            {
                return barStyle;
            }
            set
            {
                barStyle = value;
            }
        }
        /// <summary>
        /// Only stored and saved; the date range itself comes from FromDate and ToDate.
        /// </summary>
        public ChartDataRangeType DataRangeType
        {
            get 
            {
                return dataRangeType;
            }
            set
            {
                dataRangeType = value;
            }
        }
        /// <summary>
        /// FromDate and ToDate are used by the next load.
        /// </summary>
        public string FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
            }
        }
        public string ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
            }
        }
        /// <summary>
        /// The interval code used by the next load and by SetTitle.
        /// </summary>
        public string IntervalType
        {
            get
            {
                return intervalType;
            }
            set
            { 
                intervalType = value;
            }
        }
        /// <summary>
        /// Reads and writes the chart's grid colour directly; SaveParams stores it as an ARGB
        /// integer.
        /// </summary>
        public Color GridColor
        {
            get
            {
                return stockChartX.Gridcolor;
            }
            set
            {
                stockChartX.Gridcolor = value;
            }
        }
        /// <summary>
        /// Exchanges the chart's back, fore and grid colours with the worksheet style object; the
        /// font reported is the main window's, and the setter ignores a null style.
        /// </summary>
        public WELSAVOViewStyle WELSAVOViewStyle
        {
            get
            {
                WELSAVOViewStyle viewStyle = new WELSAVOViewStyle();
                try
                {
                    viewStyle.BackColor = stockChartX.ChartBackColor;
                    viewStyle.ForeColor = stockChartX.ChartForeColor;
                    viewStyle.GridColor = stockChartX.Gridcolor;
                    viewStyle.Font = WELSAVOGlobals.mainWindow.Font;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return viewStyle;
            }
            set
            {
                try
                {
                    WELSAVOViewStyle viewStyle = value;
                    if (value != null)
                    {
                        stockChartX.ChartBackColor = viewStyle.BackColor;
                        stockChartX.ChartForeColor = viewStyle.ForeColor;
                        stockChartX.Gridcolor = viewStyle.GridColor;
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }

        private void chartMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        private void chartViewToolStripContainer_ContentPanel_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The toolbar and menu drawing handlers use the current time's text as the new study's
        /// name.
        /// </summary>
        private void lineToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.AddUserTrendLine(System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// DrawLineStudy starts an interactive drawing of the chosen study type; a Fibonacci fan
        /// gets its levels in stockChartX_UserDrawingComplete when the drawing ends.
        /// </summary>
        private void ellipseToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.DrawLineStudy(StudyType.byEllipse, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void rectangleToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.DrawLineStudy(StudyType.byRectangle, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void fibonacciFanToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.DrawLineStudy(StudyType.byFibonacciFan, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void fibonacciArcsTtoolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.DrawLineStudy(StudyType.byFibonacciArcs, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void fibonacciRetracementToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.DrawLineStudy(StudyType.byFibonacciRetracement, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void fibonacciTimeZoneToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.DrawLineStudy(StudyType.byFibonacciTimeZones, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void quadrantLinesToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byQuadrantLines, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void raffRegressionToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byRaffRegression, DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Removes the user drawings from the chart; series and indicators stay.
        /// </summary>
        private void clearAllDrawingsToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.ClearDrawings();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Turns the crosshairs on; this handler does not turn them off.
        /// </summary>
        private void showCrossToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.CrossHairs = true;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Checkable items such as this one flip their Checked state before Click runs, so the
        /// handler copies the new state to the chart.
        /// </summary>
        private void enableLeftClickBoxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.DisplayInfoText = enableLeftClickBoxToolStripMenuItem.Checked;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void displayTitlesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.DisplayTitles = displayTitlesToolStripMenuItem.Checked;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// The Linear and Semi-Log handlers set the chart's scale type.
        /// </summary>
        private void linearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.ScaleType = ScaleType.Linear;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Zoom by one step, half of the step the Zoom menu uses.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.ZoomIn(1);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.ZoomOut(1);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Scrolls one record and moves the scroll bar to the chart's new first visible record so
        /// the two stay in step.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.ScrollLeft(1);
                hScrollBar1.Value = stockChartX.FirstVisibleRecord;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.ScrollRight(1);
                hScrollBar1.Value = stockChartX.FirstVisibleRecord;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Applies the item's new check state to the chart's X grid.
        /// </summary>
        private void showXGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.XGrid = showXGridToolStripMenuItem.Checked;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void showYGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.YGrid = showYGridToolStripMenuItem.Checked;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Moves the visible window so it starts at the scroll value and spans the count saved by
        /// the last Zoom event: value 20 with 50 visible records shows records 20 to 70.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                stockChartX.FirstVisibleRecord = hScrollBar1.Value;
                stockChartX.LastVisibleRecord = hScrollBar1.Value + tempVisibleRecords;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void hScrollBar1_ValueChanged(object sender, EventArgs e)
        {
        }
        private void loadSymbolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.LoadSymbol();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Opens the historical chart dialog modally with this view passed in.
        /// </summary>
        protected virtual void LoadSymbol()
        {
            try
            {
                WELSAVOHistoricalChartDialog dialogControl = new WELSAVOHistoricalChartDialog(this);
                WELSAVODialog loadSymbolDialog = new WELSAVODialog(dialogControl, "Load Historical Chart");
                loadSymbolDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.ZoomIn();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.ZoomOut();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void resetZoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.ResetZoom();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Starts the chart's interactive user-defined zoom; the resulting Zoom event updates the
        /// scroll bar.
        /// </summary>
        private void zoomIconToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.ZoomUserDefined();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Runs after the chart zooms and sizes the scroll bar to the chart's records and visible
        /// window.
        /// </summary>
        private void stockChartX_Zoom(object sender, EventArgs e)
        {
            try
            {
                hScrollBar1.Minimum = 1;
                // The bar spans the records and its thumb the visible ones, so the first visible
                // record runs from 1 to, for 200 records with 50 visible, 151.
                hScrollBar1.Maximum = stockChartX.RecordCount;
                hScrollBar1.LargeChange = stockChartX.VisibleRecordCount;
                hScrollBar1.Value = stockChartX.FirstVisibleRecord;
                // The bar is hidden when the view spans record 1 to the last record, that is the
                // whole range.
                if (stockChartX.FirstVisibleRecord == 1 && stockChartX.LastVisibleRecord == stockChartX.RecordCount)
                {
                    hScrollBar1.Visible = false;
                }
                else
                {
                    hScrollBar1.Visible = true;
                }
                // Kept for hScrollBar1_Scroll, which needs the window width.
                tempVisibleRecords = stockChartX.VisibleRecordCount;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Loads a .scf chart file into the control. A cancelled dialog leaves FileName empty and
        /// nothing is loaded; a load error shows a message box instead of being logged.
        /// </summary>
        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openDialog = new OpenFileDialog();
                openDialog.Filter = "Stock Chart Files (*.scf)|*.scf";
                openDialog.ShowDialog();
                try
                {
                    if (openDialog.FileName == null || openDialog.FileName == "")
                    {
                        return;
                    }
                    this.stockChartX.LoadFile(openDialog.FileName);
                }
                catch
                {
                    MessageBox.Show("Couldn't load chart");
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Saves the chart to a .scf file, starting the dialog in the process's current directory;
        /// a cancelled dialog leaves FileName empty and nothing is saved.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Filter = "Stock Chart Files (*.scf)|*.scf";
                saveDialog.InitialDirectory = Environment.CurrentDirectory;
                saveDialog.ShowDialog();

                try
                {
                    if (saveDialog.FileName == null || saveDialog.FileName == "")
                    {
                        return;
                    }
                    this.stockChartX.SaveFile(saveDialog.FileName);
                }
                catch
                {
                    MessageBox.Show("Couldn't save chart");
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Saves the chart as a bitmap file, under the same empty-name and error rules as Save
        /// Chart.
        /// </summary>
        private void saveAsBitmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Filter = "Bitmap Files (*.bmp)|*.bmp";
                saveDialog.InitialDirectory = Environment.CurrentDirectory;
                saveDialog.ShowDialog();
                try
                {
                    if (saveDialog.FileName == null || saveDialog.FileName == "")
                    {
                        return;
                    }
                    this.stockChartX.SaveChartBitmap(saveDialog.FileName);
                }
                catch
                {
                    MessageBox.Show("Couldn't save chart");
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Sends the chart to the chart's own print routine.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.PrintChart();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void semiLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.ScaleType = ScaleType.SemiLog;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// The two alignment handlers keep exactly one of the pair checked: Align Right sets
        /// ScaleAlignment 2 and Align Left sets 1.
        /// </summary>
        private void alignRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.ScaleAlignment = 2;
                alignLeftToolStripMenuItem.Checked = false;
                alignRightToolStripMenuItem.Checked = true;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void alignLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.ScaleAlignment = 1;
                alignLeftToolStripMenuItem.Checked = true;
                alignRightToolStripMenuItem.Checked = false;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        
        /// <summary>
        /// Holds the Right Drawing Space control while its dialog is open, so rds_OK can read the
        /// value and close the dialog.
        /// </summary>
        private FenneDor.View.CustomControls.Dialog.RightDrawingSpace rds = null;
        
        /// <summary>
        /// Opens a dialog preset with the chart's current right drawing space.
        /// </summary>
        private void rightDrawingSpaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                rds = new RightDrawingSpace();
                rds.RightDrawingSpacePixels = stockChartX.RightDrawingSpacePixels;
                WELSAVODialog rightDrawingSpaceDialog = new WELSAVODialog(rds, "Right Drawing Space");
                rds.OK += new EventHandler(rds_OK);
                rightDrawingSpaceDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }
        /// <summary>
        /// Applies the entered pixel count to the chart.
        /// </summary>
        private void rds_OK(object sender, EventArgs e)
        {
            try
            {
                if (rds != null)
                {
                    stockChartX.RightDrawingSpacePixels = rds.RightDrawingSpacePixels;
                    // Disposing the parent that hosts rds closes the dialog.
                    this.rds.Parent.Dispose();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Holds the Set Y Scale control while its dialog is open; the OK and Reset handlers read
        /// and close it.
        /// </summary>
        protected FenneDor.View.CustomControls.Dialog.InputYScale iys = null;
        protected virtual void setYScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                // The form is prefilled with the highest high and lowest low over all records, not
                // just the visible ones, found by the instrument's ToString name plus ".high" and
                // ".low".
                iys = new InputYScale();
                if (this.defaultInstrument != null && this.defaultInstrument.ToString () != null && this.defaultInstrument.ToString() != "")
                {
                    iys.MaxPrice = (decimal)stockChartX.GetMaxValue(this.defaultInstrument.ToString() + ".high");
                    iys.MinPrice = (decimal)stockChartX.GetMinValue(this.defaultInstrument.ToString() + ".low");
                }
                WELSAVODialog setYScaleDialog = new WELSAVODialog(iys, "Set Y Scale");
                iys.OK += new EventHandler(iys_OK);
                iys.Reset +=new EventHandler(iys_Reset);
                setYScaleDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Hands the price panel's Y scale back to the chart and closes the dialog.
        /// </summary>
        protected void iys_Reset(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.ResetYScale(this.pricePanel);
                if (this.iys != null)
                {
                    this.iys.Parent.Dispose();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Applies the entered maximum and minimum to the price panel and closes the dialog.
        /// </summary>
        protected void iys_OK(object sender, EventArgs e)
        {
            try
            {
                if (this.iys != null)
                {
                    stockChartX.SetYScale(this.pricePanel, (double)iys.MaxPrice, (double)iys.MinPrice);
                    this.iys.Parent.Dispose();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// The Add Line Study menu items start the same interactive studies as the toolbar buttons,
        /// named by the current time.
        /// </summary>
        private void trendLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.AddUserTrendLine(System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void ellipseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byEllipse, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void rectangleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byRectangle, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Speed lines and the Gann fan have no toolbar button; they are reached only from this
        /// menu.
        /// </summary>
        private void speedLinesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.bySpeedLines, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void gannFanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byGannFan, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void fibonacciArcsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byFibonacciArcs, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void fibonacciFanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byFibonacciFan, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void fibonacciRetracementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byFibonacciRetracement, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void fibonacciTimeZonesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byFibonacciTimeZones, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }
        private void quadrantLinesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byQuadrantLines, System.DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void raffRegressionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.stockChartX.DrawLineStudy(StudyType.byRaffRegression, DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        private void drawSolidRectangleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                String s = "Test z-Order Back";
                stockChartX.DrawLineStudy(StudyType.byRectangle, s);                

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Adds the text "My Text" as a user-defined text object and gives the chart focus.
        /// </summary>
        private void addTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.AddUserDefinedText("My Text");
                stockChartX.Focus();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// Switching between OHLC bars and candlesticks only changes the four existing series in
        /// place, with no rebuild or refetch.
        /// </summary>
        private void barChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A line chart has no open, high or low series, so leaving it requires a rebuild with
            // LoadChart from the bars already in barData.
            if (barStyle == ChartBarStyle.LineChart)
            {
                barStyle = ChartBarStyle.BarChart;
                this.LoadChart(defaultInstrument);
            }
            else
            {
                // The series are found through the chart's Symbol, which LoadChart set to the
                // series-name prefix.
                try
                {
                    SeriesType seriesType;
                    string symbol = stockChartX.Symbol;
                    seriesType = SeriesType.OHLC;
                    stockChartX.set_SeriesType(symbol + ".open", seriesType);
                    stockChartX.set_SeriesType(symbol + ".high", seriesType);
                    stockChartX.set_SeriesType(symbol + ".low", seriesType);
                    stockChartX.set_SeriesType(symbol + ".close", seriesType);
                    stockChartX.Update();
                    this.barStyle = ChartBarStyle.BarChart;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }
        /// <summary>
        /// 2-D candlesticks: same series change as Bar Chart, with ThreeDStyle turned off; from a
        /// line chart a rebuild is needed.
        /// </summary>
        private void candlestick2DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (barStyle == ChartBarStyle.LineChart)
            {
                barStyle = ChartBarStyle.CandleStick2D;
                this.LoadChart(defaultInstrument);
            }
            else
            {
                try
                {
                    SeriesType seriesType;
                    string symbol = stockChartX.Symbol;
                    seriesType = SeriesType.CandleStick;
                    stockChartX.set_SeriesType(symbol + ".open", seriesType);
                    stockChartX.set_SeriesType(symbol + ".high", seriesType);
                    stockChartX.set_SeriesType(symbol + ".low", seriesType);
                    stockChartX.set_SeriesType(symbol + ".close", seriesType);
                    stockChartX.ThreeDStyle = false;

                    stockChartX.Update();
                    this.barStyle = ChartBarStyle.CandleStick2D;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }

        /// <summary>
        /// 3-D candlesticks: candlestick series with ThreeDStyle on; from a line chart a rebuild is
        /// needed.
        /// </summary>
        private void candlestick3DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (barStyle == ChartBarStyle.LineChart)
            {
                barStyle = ChartBarStyle.CandleStick3D;
                this.LoadChart(defaultInstrument);
            }
            else
            {
                try
                {
                    SeriesType seriesType;
                    string symbol = stockChartX.Symbol;
                    seriesType = SeriesType.CandleStick;
                    stockChartX.set_SeriesType(symbol + ".open", seriesType);
                    stockChartX.set_SeriesType(symbol + ".high", seriesType);
                    stockChartX.set_SeriesType(symbol + ".low", seriesType);
                    stockChartX.set_SeriesType(symbol + ".close", seriesType);
                    stockChartX.ThreeDStyle = true;
                    this.barStyle = ChartBarStyle.CandleStick3D;

                    stockChartX.Update();
                    
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }


        /// <summary>
        /// Removes the drawing picked by the last right-click, using the object type recorded then.
        /// </summary>
        private void deleteObjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.selectedObject != null)
                {
                    stockChartX.RemoveObject(selectedObjectType, selectedObject);
                    stockChartX.Update();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// The colour handlers apply the dialog's Color to the chart as soon as the dialog closes.
        /// </summary>
        private void foreColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ColorDialog colorDialog = new ColorDialog();
                colorDialog.ShowDialog();
                stockChartX.ChartForeColor = colorDialog.Color;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void backColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ColorDialog colorDialog = new ColorDialog();
                colorDialog.ShowDialog();
                stockChartX.ChartBackColor = colorDialog.Color;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void gridColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ColorDialog colorDialog = new ColorDialog();
                colorDialog.ShowDialog();
                stockChartX.Gridcolor = colorDialog.Color;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Moving averages, Parabolic SAR, Bollinger Bands and envelopes are drawn in the price
        /// panel; the other indicators each get a new panel.
        /// </summary>
        private void simpleMovingAverageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int pricePane = pricePanel;
                // The post-increment uses the current count and then advances it, so the next
                // indicator gets the next number.
                stockChartX.AddIndicatorSeries(Indicator.byMovingAvg, "Simple Moving Average " + (this.techIndCount++), pricePane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }


        }

        /// <summary>
        /// Each oscillator opens its own panel below the existing ones, so repeated additions keep
        /// adding panels.
        /// </summary>
        private void relativeStrengthIndicatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int newPane = stockChartX.AddChartPanel();
                stockChartX.AddIndicatorSeries(Indicator.byRSI, "Relative Strength " + (this.techIndCount++), newPane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void accumulationDistributionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int newPane = stockChartX.AddChartPanel();
                stockChartX.AddIndicatorSeries(Indicator.byAccuSwing, "Accumulative Swing Index " + (this.techIndCount++), newPane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void mACDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int newPane = stockChartX.AddChartPanel();
                stockChartX.AddIndicatorSeries(Indicator.byMACD, "MACD " + (this.techIndCount++), newPane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void historicalVolatilityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int newPane = stockChartX.AddChartPanel();
                stockChartX.AddIndicatorSeries(Indicator.byVolatility, "Historical Volatility " + (this.techIndCount++), newPane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        private void momentumOscillatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int newPane = stockChartX.AddChartPanel();
                stockChartX.AddIndicatorSeries(Indicator.byMomentumOsci, "Momentum Oscillator " + (this.techIndCount++), newPane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        /// <summary>
        /// Overlay on the price panel; this name has no space before the counter, e.g. "Parabolic
        /// SAR3".
        /// </summary>
        private void parabolicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int pricePane = pricePanel;
                stockChartX.AddIndicatorSeries(Indicator.byParabolicSAR, "Parabolic SAR" + (this.techIndCount++), pricePane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void williamRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int newPane = stockChartX.AddChartPanel();
                stockChartX.AddIndicatorSeries(Indicator.byWillR, "Williams %R" + (this.techIndCount++), newPane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void bollingerBandsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int pricePane = pricePanel;
                stockChartX.AddIndicatorSeries(Indicator.byBollinger, "Bollinger Bands" + (this.techIndCount++), pricePane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        private void movingAverageEnvelopsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int pricePane = pricePanel;
                stockChartX.AddIndicatorSeries(Indicator.byMAEnv, "Moving Average Envelope" + (this.techIndCount++), pricePane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        private void stockChartX_SelectSeries(object sender, AxSTOCKCHARTXLib._DStockChartXEvents_SelectSeriesEvent e)
        {
        }

        /// <summary>
        /// Removes the series named by the last right-click on a series.
        /// </summary>
        private void deleteSeriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.selectedObject != null)
                {
                    stockChartX.RemoveSeries(this.selectedObject);
                    stockChartX.Update();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void stockChartX_SelectSeries_1(object sender, AxSTOCKCHARTXLib._DStockChartXEvents_SelectSeriesEvent e)
        {
        }

        /// <summary>
        /// Quick Load button: the same flow as FindSymbol, where accepting a symbol starts the
        /// load.
        /// </summary>
        private void findToolStripButton_Click(object sender, EventArgs e)
        {
            selectInstrumentUserControl.SelectedInstrument = this.DefaultInstrument;
            selectInstrumentDialog.ShowDialog();
            this.Enabled = true;
            this.Select();
            this.ActiveControl = stockChartX;
        }

        /// <summary>
        /// Same as Add Text in the Drawing menu.
        /// </summary>
        private void textToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                stockChartX.AddUserDefinedText("My Text");
                stockChartX.Focus();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Switches to a line chart by rebuilding from barData, since the line style has only the
        /// close series.
        /// </summary>
        private void lineChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.barStyle = ChartBarStyle.LineChart;
            this.LoadChart(this.defaultInstrument);
            
        }

        /// <summary>
        /// Opens a new panel for the stochastic oscillator.
        /// </summary>
        private void stochasticOscillatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int newPane = stockChartX.AddChartPanel();
                stockChartX.AddIndicatorSeries(Indicator.bySTO, "Stochastic Oscillator" + (this.techIndCount++), newPane, true);
                stockChartX.Update();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Reads the overridden BackColor, so after Load it returns the chart's back colour.
        /// </summary>
        public Color BackColor2
        {
            get
            {
                return BackColor;
            }
            set
            {
            }
        }
        /// <summary>
        /// Before Load this reports the UserControl's colour; afterwards it reports the chart's.
        /// Setting it colours the chart only, and SaveParams saves through this property.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                if (userControlLoaded)
                {
                    return stockChartX.ChartBackColor;
                }
                return base.BackColor;
            }
            set
            {
                try
                {
                    stockChartX.ChartBackColor = value;
                }
                catch (Exception ex) 
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }
        /// <summary>
        /// Reports the chart's fore colour once the view has loaded, and the UserControl's before
        /// that.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                if (userControlLoaded)
                {
                    return stockChartX.ChartForeColor;
                }
                return base.ForeColor;
            }
            set
            {
                try
                {
                    stockChartX.ChartForeColor = value;
                    // The fore colour also becomes the chart's line colour.
                    stockChartX.LineColor = value;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }
        /// <summary>
        /// The getter returns black in every case.
        /// </summary>
        public Color SelectionColor
        {
            get
            {
                return Color.Black;
            }
            set
            {
            }
        }

    }
}
