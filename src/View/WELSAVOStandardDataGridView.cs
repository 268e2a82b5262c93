/*
 * Shows the instruments of one market segment in a grid whose layout comes from a definition
 * looked up by the view's uri: market, segment, filter, row limit, columns, optional modes and a
 * default sort. Rows are not stored in the grid; each cell value, row count, sort and
 * row-to-instrument lookup goes through the shared stdGridViewDataProvider, with which the grid
 * registers itself. A row context menu, filled for the row under the pointer, opens instrument
 * views, alerts, the ticker and favorites, with each item enabled by a package flag. Keys switch
 * column modes, F4 opens a symbol search, and a left click starts a drag of the instrument. Layout
 * state (sort field and active mode) is written to and restored from SaveParams.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenneDor.Data.Market;
using FenneDor.Config.GridViewDefinitions;
using FenneDor.Globals;
using System.Text;
using System.Drawing;
using FenneDor.Commons.Exceptions;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dialog;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using FenneDor.Config.FieldDefinitions;

namespace FenneDor.View
{
    /// <summary>
    /// Column modes are groups of columns that all live in the grid at once; switching a mode only
    /// toggles column visibility, so cell lookups by column index stay stable across modes.
    /// </summary>
    public class WELSAVOStandardDataGridView : WELSAVODataGridView
    {

        /// <summary>
        /// Stays -1 until InitializeFields finds a definition for the uri; the NewInstrument
        /// subscription in the constructor and its removal in Dispose both need this and
        /// marketSegmentID to be above zero.
        /// </summary>
        protected int marketID = -1;
        protected int filterID = 0;
        protected int rowsLimit = -1;
        protected bool modesEnabled = false;
        /// <summary>
        /// Filled only when the definition enables modes; its order is the order of the
        /// definition's modes, and SaveParams stores the active mode as an index into this list.
        /// </summary>
        protected List<WELSAVOStandardDataGridViewMode> modes = new List<WELSAVOStandardDataGridViewMode>();
        protected int marketSegmentID = -1;
        private const int MinRefreshTime = 1;
        /// <summary>
        /// Stamped by each Refresh, so it holds the time of the last repaint request made through
        /// this class.
        /// </summary>
        private DateTime refreshDateTime = DateTime.Now;

        protected FieldInfo sortByField;
        /// <summary>
        /// Maps a field ID to every column index showing that field; a field may sit in several
        /// columns, for example once per mode.
        /// </summary>
        protected Dictionary<int, List<int>> colIndices;
        /// <summary>
        /// The mode whose columns are visible; null until the first ActivateMode call.
        /// </summary>
        protected WELSAVOStandardDataGridViewMode activeMode;

        protected ContextMenuStrip dataGridViewContextMenuStrip;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem addToFavoritesToolStripMenuItem;
        private ToolStripMenuItem addToTickerToolStripMenuItem;
        private ToolStripMenuItem trackingToolStripMenuItem;
        private ToolStripMenuItem setAlertToolStripMenuItem;
        private ToolStripMenuItem queuePricesToolStripMenuItem;
        private ToolStripMenuItem businessDoneToolStripMenuItem;
        private ToolStripMenuItem detailsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem newsAndAnnouncementsToolStripMenuItem;
        private ToolStripMenuItem customizeToolStripMenuItem;
        private ToolStripMenuItem intradayChartToolStripMenuItem;
        private ToolStripMenuItem historicalChartToolStripMenuItem;

        /// <summary>
        /// Order matters here: InitializeFields must run before registration and before the sort
        /// and segment lookups, since it sets marketID, marketSegmentID, sortByField and colIndices
        /// from the uri's definition.
        /// </summary>
        public WELSAVOStandardDataGridView(string uri, WELSAVOWorksheetViewContainer vc)
            : base(uri, vc)
        {
            InitializeComponent();

            InitializeFields();

            // Registration is by exact type, so only these two classes register here; any other
            // subclass is not registered by this constructor.
            if (this.GetType() == typeof(WELSAVOStandardDataGridView) || this.GetType() == typeof(WELSAVOBlinkableStandardDataGridView))
            {
                WELSAVOGlobals.stdGridViewDataProvider.RegisterStandardGridView(this);
            }

            // Applies the definition's default sort: sets the glyph on every column bound to that
            // field and asks the provider to sort.
            if (SortByField != null)
            {
                DoSortByField(SortByField.FID, rowsSortOrder);
            }

            // The Customize item starts hidden; it is shown only when the segment defines a set of
            // available fields to choose from.
            if (WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[marketSegmentID].AllAvailableFields != null)
            {
                this.customizeToolStripMenuItem.Visible = true;
            }

            this.CellValueNeeded += new DataGridViewCellValueEventHandler(WELSAVODataGridView_CellValueNeeded);

            // NewInstrument triggers a full re-sort; Dispose removes this handler under the same
            // ID check.
            if (marketID > 0 && marketSegmentID > 0)
            {
                WELSAVOGlobals.marketDataCache.Markets[this.MarketID].MarketSegments[this.MarketSegmentID].NewInstrument += new EventHandler(WELSAVOStandardDataGridView_NewInstrument);
            }

            this.MouseDown += new MouseEventHandler(WELSAVODataGridView_MouseDown);

            // Mono's DataGridView never raises RowContextMenuStripNeeded; there a right click
            // opens the grid's own menu, made ready for the row under the pointer.
            this.ContextMenuStrip = dataGridViewContextMenuStrip;
            // Opening fills the menu for the row under the pointer, or cancels it when the pointer
            // is not over a row.
            this.dataGridViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(dataGridViewContextMenuStrip_Opening);

            this.addToTickerToolStripMenuItem.Click += new EventHandler(addToTickerToolStripMenuItem_Click);
            this.customizeToolStripMenuItem.Click += new EventHandler(customizeToolStripMenuItem_Click);
            this.trackingToolStripMenuItem.Click += new EventHandler(trackingToolStripMenuItem_Click);
            this.businessDoneToolStripMenuItem.Click += new EventHandler(businessDoneToolStripMenuItem_Click);
            this.queuePricesToolStripMenuItem.Click += new EventHandler(queuePricesToolStripMenuItem_Click);
            this.setAlertToolStripMenuItem.Click += new EventHandler(setAlertToolStripMenuItem_Click);
            this.detailsToolStripMenuItem.Click += new EventHandler(detailsToolStripMenuItem_Click);
            this.intradayChartToolStripMenuItem.Click += new EventHandler(intradayChartToolStripMenuItem_Click);
            this.historicalChartToolStripMenuItem.Click += new EventHandler(historicalChartToolStripMenuItem_Click);
            this.newsAndAnnouncementsToolStripMenuItem.Click += new System.EventHandler(this.newsAndAnnouncementsToolStripMenuItem_Click);
            this.SelectionChanged += new EventHandler(WELSAVOStandardDataGridView_SelectionChanged);
            this.KeyDown += new KeyEventHandler(WELSAVOStandardDataGridView_KeyDown);

            // Each menu item below is enabled or disabled from one package flag; Tracking is
            // enabled if either of its two flags is set.
            if (WELSAVOGlobals.packageManager.CustomizeStandardGridViewEnabled)
            {
                this.customizeToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.customizeToolStripMenuItem.Enabled = false;
            }
            if (WELSAVOGlobals.packageManager.FavoriteCounterEnabled)
            {
                this.addToFavoritesToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.addToFavoritesToolStripMenuItem.Enabled = false;
            }
            if (WELSAVOGlobals.packageManager.QueuePricesEnabled)
            {
                this.queuePricesToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.queuePricesToolStripMenuItem.Enabled = false;
            }
            if (WELSAVOGlobals.packageManager.Tracking1DayEnabled || WELSAVOGlobals.packageManager.Tracking50DaysEnabled)
            {
                this.trackingToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.trackingToolStripMenuItem.Enabled = false;
            }
            if (WELSAVOGlobals.packageManager.BusinessDoneEnabled)
            {
                this.businessDoneToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.businessDoneToolStripMenuItem.Enabled = false;
            }
            if (WELSAVOGlobals.packageManager.AlertEnabled)
            {
                this.setAlertToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.setAlertToolStripMenuItem.Enabled = false;
            }
            if (WELSAVOGlobals.packageManager.DetailesPageEnabled)
            {
                this.detailsToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.detailsToolStripMenuItem.Enabled = false;
            }
            if (WELSAVOGlobals.packageManager.IntradayChartEnabled)
            {
                this.intradayChartToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.intradayChartToolStripMenuItem.Enabled = false;
            }
            if (WELSAVOGlobals.packageManager.HistoricalChartEnabled)
            {
                this.historicalChartToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.historicalChartToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Like the other view items, acts only when exactly one row is selected, reads the
        /// instrument at selectedRowIndex, which the menu handlers set before the menu shows, and
        /// needs field 602 to be present and non-null; its display value goes into the new view's
        /// title.
        /// </summary>
        private void newsAndAnnouncementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedRows.Count == 1)
                {
                    DataGridViewRow selectedRow = this.SelectedRows[0];

                    Instrument selectedInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    Instrument instrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    if (instrument != null)
                    {
                        if (instrument.Fields.ContainsKey(602))
                        {

                            if (instrument.Fields[602] != null)
                            {

                                // The instrument's Stringize text is passed in the view uri, so
                                // the news view gets its instrument from the uri rather than from
                                // a setter.
                                WELSAVOGlobals.mainWindow.NewView(null, "WELSAVONews - " + WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instrument).ToString(), "fisview:///news/default?sourceID=0&categoryID=0&stockInstr=" + instrument.Stringize);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Opens a historical chart view titled with field 602's display value and hands it the
        /// instrument as DefaultInstrument.
        /// </summary>
        private void historicalChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedRows.Count == 1)
                {
                    DataGridViewRow selectedRow = this.SelectedRows[0];

                    Instrument selectedInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    Instrument instrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    if (instrument != null)
                    {
                        if (instrument.Fields.ContainsKey(602))
                        {

                            if (instrument.Fields[602] != null)
                            {

                                Control view = WELSAVOGlobals.mainWindow.NewView(null, "History Chart - " + WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instrument).ToString(), "fisview:///chart/historical");

                                if (view != null)
                                {
                                    // The instrument is handed over only when NewView returns
                                    // exactly this type; a null result or any other type,
                                    // subclasses included, opens the view without it.
                                    if (view.GetType() == typeof(WELSAVOHistoricalChartView))
                                    {
                                        WELSAVOHistoricalChartView historicalChartView = (WELSAVOHistoricalChartView)view;
                                        historicalChartView.DefaultInstrument = instrument;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Same steps as the historical chart item, against the intraday chart uri and view type.
        /// </summary>
        private void intradayChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedRows.Count == 1)
                {
                    DataGridViewRow selectedRow = this.SelectedRows[0];

                    Instrument selectedInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    Instrument instrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    if (instrument != null)
                    {
                        if (instrument.Fields.ContainsKey(602))
                        {

                            if (instrument.Fields[602] != null)
                            {

                                Control view = WELSAVOGlobals.mainWindow.NewView(null, "Intraday Chart - " + WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instrument).ToString(), "fisview:///chart/intraday");

                                if (view != null)
                                {
                                    if (view.GetType() == typeof(WELSAVOIntradayChartView))
                                    {
                                        WELSAVOIntradayChartView intradayChartView = (WELSAVOIntradayChartView)view;
                                        intradayChartView.DefaultInstrument = instrument;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Opens the details view and passes the instrument through SetInstrument when the exact
        /// view type comes back.
        /// </summary>
        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedRows.Count == 1)
                {
                    DataGridViewRow selectedRow = this.SelectedRows[0];

                    Instrument selectedInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    Instrument instrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    if (instrument != null)
                    {
                        if (instrument.Fields.ContainsKey(602))
                        {

                            if (instrument.Fields[602] != null)
                            {

                                Control view = WELSAVOGlobals.mainWindow.NewView(null, "Details - " + WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instrument).ToString(), "fisview:///detailshtml/ctp1b");

                                if (view != null)
                                {
                                    if (view.GetType() == typeof(WELSAVODetailsHTMLView))
                                    {
                                        WELSAVODetailsHTMLView detailsView = (WELSAVODetailsHTMLView)view;
                                        detailsView.SetInstrument(instrument);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Shows the find dialog modally, with the search control bound to this grid.
        /// </summary>
        public void FindSymbol()
        {
           new WELSAVODialog(new FindSymbol(this), "Find").ShowDialog();
        }

        /// <summary>
        /// F4 opens the search unless the modifiers are exactly Alt, so Alt+F4 is left to the
        /// window; with Ctrl+Alt the modifiers differ from Alt and F4 still opens the search.
        /// </summary>
        private void WELSAVOStandardDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers != Keys.Alt && e.KeyCode == Keys.F4)
            {
                FindSymbol();
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Publishes the selection to userDataCache.SelectedInstrument only for a single, non-new
        /// selected row; multi-selection or no selection leaves the last published instrument in
        /// place.
        /// </summary>
        private void WELSAVOStandardDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (this.SelectedRows.Count == 1)
            {
                if (!this.SelectedRows[0].IsNewRow)
                {
                    Instrument selectedInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, this.SelectedRows[0].Index);

                    WELSAVOGlobals.userDataCache.SelectedInstrument = selectedInstrument;
                }
            }
        }

        /// <summary>
        /// After the modal dialog closes, the columns are dropped and rebuilt from the uri's
        /// definition, then the row count is reset from the provider; with 20 provider rows
        /// RowCount becomes 21.
        /// </summary>
        private void customizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                new WELSAVODialog(new CustomizeStandardGridView(marketID, marketSegmentID, uri), "Customize Fields").ShowDialog();
                DestroyFields();
                InitializeFields();
                RowCount = WELSAVOGlobals.stdGridViewDataProvider.GetRowsCount(this) + 1;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Removes all columns; subclasses can override to drop more state, and InitializeFields is
        /// always called right after it by the Customize item.
        /// </summary>
        protected virtual void DestroyFields()
        {
            Columns.Clear();
        }

        /// <summary>
        /// Returns early, leaving every field unchanged, when the uri has no definition or a null
        /// one; otherwise copies market, segment, filter and row limit from it before building
        /// columns.
        /// </summary>
        protected virtual void InitializeFields()
        {
            if (!WELSAVOGlobals.definitions.StdGridViewInfoList.ContainsKey(uri))
            {
                return;               
            }

            if (WELSAVOGlobals.definitions.StdGridViewInfoList[uri] == null) return;

            StdDataGridViewInfo gridViedInfo = WELSAVOGlobals.definitions.StdGridViewInfoList[uri];

            marketID = gridViedInfo.MarketID;
            marketSegmentID = gridViedInfo.MarketSegmentID;
            filterID = gridViedInfo.FilterID;
            rowsLimit = gridViedInfo.RowsLimit;

            // Only switches sorting lock on; a definition without LockSorting leaves the current
            // value as it was.
            if (gridViedInfo.LockSorting)
            {
                lockSorting = true;
            }

            // One style object is shared by all columns whose field ID is 1 to 199, formatting
            // numbers with three decimals, so 12.5 shows as 12.500.
            DataGridViewCellStyle priceCellStyle = new DataGridViewCellStyle();
            priceCellStyle.Format = "F3";

            // In mode layout every column of every mode is added to the grid hidden, and
            // ActivateMode then shows the first mode's columns; a column keeps the same grid index
            // whichever mode is shown.
            if (gridViedInfo.ModesEnabled)
            {
                this.KeyPress += new KeyPressEventHandler(WELSAVOStandardDataGridView_KeyPress);
                modesEnabled = true;
                modes.Clear();

                for (int i = 0; i < gridViedInfo.Modes.Count; i++)
                {
                    StdDataGridViewModeInfo modeInfo = gridViedInfo.Modes[i];

                    WELSAVOStandardDataGridViewMode dataGridViewMode = new WELSAVOStandardDataGridViewMode(modeInfo.Name, modeInfo.Shortcut);
                    modes.Add(dataGridViewMode);

                    for (int j = 0; j < modeInfo.Columns.Count; j++)
                    {
                        StdDataGridViewColumnInfo columnInfo = modeInfo.Columns[j];
                        WELSAVODataGridViewTextBoxColumn col = new WELSAVODataGridViewTextBoxColumn(marketID, columnInfo.FID);
                        col.HeaderText = columnInfo.HeaderText;
                        col.Width = columnInfo.Width;
                        if (columnInfo.FID > 0 && columnInfo.FID < 200)
                        {
                            col.DefaultCellStyle = priceCellStyle;
                        }
                        dataGridViewMode.Columns.Add(col);
                        this.Columns.Add(col);
                        col.Visible = false;
                    }
                }
                // The first mode in the definition is always the one shown after building.
                ActivateMode(this.modes[0]);
            }
            else
            {
                // Without modes, the definition's flat column list is added in order and all
                // columns stay visible.
                for (int i = 0; i < gridViedInfo.Columns.Count; i++)
                {
                    StdDataGridViewColumnInfo columnInfo = gridViedInfo.Columns[i];
                    WELSAVODataGridViewTextBoxColumn col = new WELSAVODataGridViewTextBoxColumn(marketID, columnInfo.FID);
                    col.HeaderText = columnInfo.HeaderText;
                    col.Width = columnInfo.Width;
                    if (columnInfo.FID > 0 && columnInfo.FID < 200)
                    {
                        col.DefaultCellStyle = priceCellStyle;
                    }
                    this.Columns.Add(col);
                }
            }

            // Must run after all columns are added, because it records their final grid indices.
            PopulateColumnsFIDIndexMap();
            
            // A SortByFID of -1 means the definition sets no sort field; otherwise the field info
            // is taken from the market's feed field list and kept with the sort order.
            if (gridViedInfo.SortByFID != -1)
            {
                sortByField = WELSAVOGlobals.definitions.FeedFieldsInfoList[marketID].Fields[gridViedInfo.SortByFID];
                rowsSortOrder = gridViedInfo.SortOrder;
            }
        }

        /// <summary>
        /// Creates a fresh alert from userDataCache, shows the editor modally with the instrument
        /// at selectedRowIndex preset, and does nothing when the selection is not exactly one row.
        /// </summary>
        private void setAlertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.SelectedRows.Count == 1)
            {
                DataGridViewRow selectedRow = this.SelectedRows[0];

                Instrument selectedInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                Instrument instrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                WELSAVOAlertEdit alertEditor = new WELSAVOAlertEdit(WELSAVOGlobals.userDataCache.NewAlert());
                alertEditor.SelectedInstrument = instrument;
                WELSAVODialog dlg = new WELSAVODialog(alertEditor, "Create New Alert");
                dlg.Disposed += new EventHandler(welsavoDialog_Disposed);
                dlg.ShowDialog();
            }
        }

        private void welsavoDialog_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns the typed character into a one-character string and activates each mode whose
        /// Shortcut equals it; the match is case-sensitive, and if two modes share a shortcut the
        /// later one in the list ends up active.
        /// </summary>
        private void WELSAVOStandardDataGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                string key = "" + e.KeyChar;

                foreach (WELSAVOStandardDataGridViewMode mode in this.modes)
                {
                    if (key == mode.Shortcut)
                    {
                        ActivateMode(mode);
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Does nothing for null or for the mode already active; otherwise hides the old mode's
        /// columns, shows the new mode's and updates the container title.
        /// </summary>
        protected void ActivateMode(WELSAVOStandardDataGridViewMode mode)
        {
            try
            {
                if (mode == null || mode == activeMode)
                {
                    return;
                }

                if (activeMode != null)
                {
                    for (int i = 0; i < activeMode.Columns.Count; i++)
                    {
                        activeMode.Columns[i].Visible = false;
                    }
                }

                for (int i = 0; i < mode.Columns.Count; i++)
                {
                    mode.Columns[i].Visible = true;
                }
                activeMode = mode;
                // Keeps the title text before the first " -- " and appends the mode name, so "Main
                // -- Prices" switched to mode "Volume" becomes "Main -- Volume" instead of growing
                // each time.
                WorksheetViewContainer.Title = WorksheetViewContainer.Title.Split(new string[] { " -- " }, StringSplitOptions.None)[0] + " -- " + mode.Name;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Opens the queue prices view and passes the instrument through SetInstrument when the
        /// exact view type comes back.
        /// </summary>
        private void queuePricesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedRows.Count == 1)
                {
                    DataGridViewRow selectedRow = this.SelectedRows[0];

                    Instrument selectedInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    Instrument instrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    if (instrument != null)
                    {
                        if (instrument.Fields.ContainsKey(602))
                        {

                            if (instrument.Fields[602] != null)
                            {

                                Control view = WELSAVOGlobals.mainWindow.NewView(null, "Queue Prices - " + WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instrument).ToString(), "fisview:///queueprices/default");

                                if (view != null)
                                {
                                    if (view.GetType() == typeof(WELSAVOQueuePricesDataGridView))
                                    {
                                        WELSAVOQueuePricesDataGridView queuePricesDatagridView = (WELSAVOQueuePricesDataGridView)view;
                                        queuePricesDatagridView.SetInstrument(instrument);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Opens the business done view and passes the instrument through SetInstrument when the
        /// exact view type comes back.
        /// </summary>
        private void businessDoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedRows.Count == 1)
                {
                    DataGridViewRow selectedRow = this.SelectedRows[0];

                    Instrument selectedInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    Instrument instrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    if (instrument != null)
                    {
                        if (instrument.Fields.ContainsKey(602))
                        {

                            if (instrument.Fields[602] != null)
                            {

                                Control view = WELSAVOGlobals.mainWindow.NewView(null, "Business Done - " + WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instrument).ToString(), "fisview:///businessdone/default");

                                if (view != null)
                                {
                                    if (view.GetType() == typeof(WELSAVOBusinessDoneDataGridView))
                                    {
                                        WELSAVOBusinessDoneDataGridView businessDoneDatagridView = (WELSAVOBusinessDoneDataGridView)view;
                                        businessDoneDatagridView.SetInstrument(instrument);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Opens the tracking view and passes the instrument through SetInstrument when the exact
        /// view type comes back.
        /// </summary>
        private void trackingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedRows.Count == 1)
                {
                    DataGridViewRow selectedRow = this.SelectedRows[0];

                    Instrument selectedInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    Instrument instrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex);

                    if (instrument != null)
                    {
                        if (instrument.Fields.ContainsKey(602))
                        {

                            if (instrument.Fields[602] != null)
                            {

                                Control view = WELSAVOGlobals.mainWindow.NewView(null, "Tracking - " + WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instrument).ToString(), "fisview:///tracking/default");

                                if (view != null)
                                {
                                    if (view.GetType() == typeof(WELSAVOTrackingDataGridView))
                                    {
                                        WELSAVOTrackingDataGridView trackingDatagridView = (WELSAVOTrackingDataGridView)view;
                                        trackingDatagridView.SetInstrument(instrument);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Adds the instrument at selectedRowIndex, the row the context menu was opened for, to the
        /// quotes ticker.
        /// </summary>
        private void addToTickerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WELSAVOGlobals.userDataCache.AddInstrumentToQuotesTicker(WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex));
        }
        /// <summary>
        /// Undoes what the constructor set up: the selection handler, the provider registration and
        /// the segment's NewInstrument handler, using the same ID check, before the designer
        /// components are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Mono's Dispose selects row 0, which would publish that row as the selection.
                this.SelectionChanged -= new EventHandler(WELSAVOStandardDataGridView_SelectionChanged);
                WELSAVOGlobals.stdGridViewDataProvider.UnregisterStandardGridView(this);
                if (marketID > 0 && marketSegmentID > 0)
                {
                    WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[marketSegmentID].NewInstrument -= new EventHandler(WELSAVOStandardDataGridView_NewInstrument);
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raised on the feed thread; the re-sort posts itself to the grid's thread and rebuilds
        /// the rows, because the segment now holds more instruments than the grid shows.
        /// </summary>
        private void WELSAVOStandardDataGridView_NewInstrument(object sender, EventArgs e)
        {
            SortRows();
        }

        public int MarketSegmentID
        {
            get { return marketSegmentID; }
        }

        public int RowsLimit
        {
            get { return rowsLimit; }
        }

        /// <summary>
        /// Records the refresh time after the base repaint request, so SortRows also stamps this
        /// time through its Refresh call.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            refreshDateTime = DateTime.Now;
        }
        /// <summary>
        /// When called off the grid's thread it only queues itself with BeginInvoke and returns at
        /// once; on the grid's thread the provider re-sorts the rows and the grid is repainted.
        /// </summary>
        public void SortRows()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(SortRows));
                }
                else
                {
                    WELSAVOGlobals.stdGridViewDataProvider.UserSort(this);
                    this.Refresh();
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// Same thread handling and provider sort as SortRows, without the Refresh call.
        /// </summary>
        public void InexpensiveSortRows()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(InexpensiveSortRows));
                }
                else
                {
                    WELSAVOGlobals.stdGridViewDataProvider.UserSort(this);
                }
            }
            catch (Exception)
            {

            }
        }


        public Dictionary<int, List<int>> ColIndices
        {
            get { return colIndices; }
        }

        /// <summary>
        /// Rebuilds the field-to-columns map from scratch; for columns with field IDs 5, 12, 5 it
        /// yields 5 to [0, 2] and 12 to [1].
        /// </summary>
        protected void PopulateColumnsFIDIndexMap()
        {
            try
            {
                colIndices = new Dictionary<int, List<int>>();

                for (int i = 0; i < this.Columns.Count; i++)
                {
                    // Every column must be a WELSAVODataGridViewTextBoxColumn. Any other column
                    // type throws, and the map is left partly built.
                    WELSAVODataGridViewTextBoxColumn welsavoCol = (WELSAVODataGridViewTextBoxColumn)this.Columns[i];

                    if (!colIndices.ContainsKey(welsavoCol.FID))
                    {
                        colIndices.Add(welsavoCol.FID, new List<int>());
                    }

                    colIndices[welsavoCol.FID].Add(i);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// Set by InitializeFields, by SaveParams and by a header-click sort; null when no sort
        /// field is set.
        /// </summary>
        public FieldInfo SortByField
        {
            get { return sortByField; }
        }

        public int FilterID
        {
            get { return filterID; }
        }

        public int MarketID
        {
            get { return marketID; }
            set { marketID = value; }
        }

        /// <summary>
        /// Adds the sort keys only when a sort field is set, and the mode index only when modes are
        /// on; the index is the active mode's position in the modes list.
        /// </summary>
        public override Dictionary<string, string> SaveParams
        {
            get
            {
                Dictionary<string, string> saveParams = base.SaveParams;

                if (sortByField != null)
                {
                    saveParams.Add("SortByFID", sortByField.FID.ToString());
                    saveParams.Add("SortOrder", this.SortOrder.ToString());
                }

                if (this.modesEnabled)
                {
                    saveParams.Add("ActiveMode", this.modes.IndexOf(this.activeMode).ToString());
                }

                return saveParams;
            }
            // Base parameters are applied first; the sort is restored only when both SortByFID and
            // SortOrder are present, with the order parsed by enum name such as Descending. A
            // parse or lookup failure is logged and the remaining steps, including the mode, are
            // skipped.
            set
            {
                try
                {
                    base.SaveParams = value;

                    if (value.ContainsKey("SortByFID") && value.ContainsKey("SortOrder"))
                    {
                        int tmpFID = int.Parse(value["SortByFID"]);
                        SortOrder sortOrder = (SortOrder)Enum.Parse(typeof(SortOrder), value["SortOrder"]);

                        sortByField = WELSAVOGlobals.definitions.FeedFieldsInfoList[marketID].Fields[tmpFID];
                        rowsSortOrder = sortOrder;
                        DoSortByField(tmpFID, sortOrder);
                    }
                    if (value.ContainsKey("ActiveMode"))
                    {
                        // The stored index picks from the modes list, so it is valid only while
                        // the definition keeps the same modes in the same order.
                        this.ActivateMode(this.modes[int.Parse(value["ActiveMode"])]);

                    }
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }
            }
        }

        /// <summary>
        /// Records the row the menu is for, selects it and rebuilds the favorites submenu, which is
        /// item 0 of the strip by the order set in InitializeComponent.
        /// </summary>
        protected virtual void WELSAVODataGridView_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            try
            {
                selectedRowIndex = e.RowIndex;
                this.Rows[e.RowIndex].Selected = true;
                PopulateFavoritesInContextMenu(dataGridViewContextMenuStrip.Items[0]);
                e.ContextMenuStrip = dataGridViewContextMenuStrip;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// A hit on a header or on empty space gives a row index below zero, and the menu is then
        /// cancelled; otherwise the row is stored for the item handlers and the favorites submenu
        /// is rebuilt.
        /// </summary>
        private void dataGridViewContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Point point = PointToClient(MousePosition);
            int rowIndex = HitTest(point.X, point.Y).RowIndex;
            if (rowIndex < 0)
            {
                e.Cancel = true;
                return;
            }
            selectedRowIndex = rowIndex;
            PopulateFavoritesInContextMenu(dataGridViewContextMenuStrip.Items[0]);
        }

        /// <summary>
        /// Takes the sort field from the column at sortByColumn, then has the provider re-sort and
        /// repaints.
        /// </summary>
        protected override void Sort(int columnIndex, SortOrder sortOrder)
        {
            try
            {
                sortByField = ((WELSAVODataGridViewTextBoxColumn)this.Columns[sortByColumn]).FieldInfo;
                WELSAVOGlobals.stdGridViewDataProvider.UserSort(this);
                this.Refresh();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Builds comma-separated text: one line of visible column headers, then one line per row
        /// with a DDE formula for each visible cell; each entry, the last included, is followed by
        /// a comma, and lines end with CRLF. On an exception the text built so far is returned.
        /// </summary>
        public string GetDDEFormulaeForAllCells()
        {
            StringBuilder formulae = new StringBuilder();

            try
            {
                foreach (DataGridViewColumn col in this.Columns)
                {
                    if (col.Visible)
                    {
                        formulae.Append(col.HeaderText + ",");
                    }
                }

                formulae.Append("\r\n");

                for (int r = 0; r < RowCount; r++)
                {
                    Instrument selectedInstrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, r);
                    // Iterating with the WELSAVODataGridViewTextBoxColumn type casts each column,
                    // so a column of another type throws and ends the export at that point.
                    foreach (WELSAVODataGridViewTextBoxColumn c in this.Columns)
                    {
                        if (c.Visible)
                        {
                            // Each formula is built from the market ID, segment ID, instrument key
                            // and field ID, for example =welsavo|'1&2&KEY'!'5'.
                            string formula = "=welsavo|'" + selectedInstrument.MarketID + "&" + selectedInstrument.MarketSegment.MarketSegmentID + "&" + selectedInstrument.Key + "'!'" + c.FID + "'";
                            formulae.Append(formula + ",");
                        }
                    }
                    formulae.Append("\r\n");
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return formulae.ToString();
        }

        /// <summary>
        /// Clears the submenu and adds one item per favorite collection name; each item's text is
        /// what favoriteMenuItem_Click passes as the collection name.
        /// </summary>
        private void PopulateFavoritesInContextMenu(ToolStripItem favorites)
        {
            try
            {
                ((ToolStripMenuItem)favorites).DropDownItems.Clear();

                string[] favoritesCollection = WELSAVOGlobals.userDataCache.GetFavoriteCollectionNames();
                foreach (string favoriteName in favoritesCollection)
                {
                    ToolStripItem newChildItem = ((ToolStripMenuItem)favorites).DropDownItems.Add(favoriteName);
                    newChildItem.Click += new EventHandler(favoriteMenuItem_Click);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }



        /// <summary>
        /// Each cell value is fetched on demand from the provider by row index and the column's
        /// FieldInfo, so the grid keeps no cell values of its own.
        /// </summary>
        private void WELSAVODataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                e.Value = WELSAVOGlobals.stdGridViewDataProvider.GetCellValue(this, e.RowIndex, ((WELSAVODataGridViewTextBoxColumn)this.Columns[e.ColumnIndex]).FieldInfo);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Returns without sorting when no column shows the field; otherwise sets the sort glyph on
        /// every column bound to it, hidden mode columns included, then asks the provider to sort.
        /// </summary>
        protected void DoSortByField(int sortByFID, SortOrder sortOrder)
        {
            try
            {
                if (!ColIndices.ContainsKey(sortByFID)) return;

                foreach (int columnIndex in ColIndices[sortByFID])
                {
                    this.Columns[columnIndex].HeaderCell.SortGlyphDirection = sortOrder;
                }

                WELSAVOGlobals.stdGridViewDataProvider.UserSort(this);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Only the left button is handled: the row under the pointer is selected and a copy drag
        /// starts with its instrument as the data, so drop targets receive an Instrument.
        /// </summary>
        private void WELSAVODataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left) return;

                int rowIndex = this.HitTest(e.X, e.Y).RowIndex;

                if (rowIndex >= 0 && rowIndex < Rows.Count)
                {
                    Rows[rowIndex].Selected = true;

                    int hitTestRowImdex = this.HitTest(e.X, e.Y).RowIndex;

                    if (hitTestRowImdex >= 0 && hitTestRowImdex < RowCount)
                    {
                        Instrument instrument = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, hitTestRowImdex);

                        this.DoDragDrop(instrument, DragDropEffects.Copy);
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Adds the instrument at selectedRowIndex to the favorite collection named by the clicked
        /// item's text.
        /// </summary>
        private void favoriteMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                WELSAVOGlobals.userDataCache.AddFavoriteInstrument(((ToolStripItem)sender).Text, WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this, selectedRowIndex));
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Repaints rows fromPos to toPos inclusive, stopping at RowCount; with RowCount 5, the
        /// range 3 to 7 repaints rows 3 and 4.
        /// </summary>
        internal void InvalidateRows(int fromPos, int toPos)
        {
            try
            {
                for (int r = fromPos; r <= toPos && r < RowCount; r++)
                {
                    InvalidateRow(r);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Builds the context menu in a fixed order, with Add to Favorites first because the menu
        /// handlers fill it as Items[0]; Customize starts hidden until the constructor shows it,
        /// and the row menu handler is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridViewContextMenuStrip = new ContextMenuStrip(this.components);
            this.addToFavoritesToolStripMenuItem = new ToolStripMenuItem();
            this.addToTickerToolStripMenuItem = new ToolStripMenuItem();
            this.setAlertToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.queuePricesToolStripMenuItem = new ToolStripMenuItem();
            this.trackingToolStripMenuItem = new ToolStripMenuItem();
            this.businessDoneToolStripMenuItem = new ToolStripMenuItem();
            this.detailsToolStripMenuItem = new ToolStripMenuItem();
            this.intradayChartToolStripMenuItem = new ToolStripMenuItem();
            this.historicalChartToolStripMenuItem = new ToolStripMenuItem();
            this.newsAndAnnouncementsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.customizeToolStripMenuItem = new ToolStripMenuItem();
            this.dataGridViewContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewContextMenuStrip
            // 
            this.dataGridViewContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.addToFavoritesToolStripMenuItem,
                this.addToTickerToolStripMenuItem,
                this.setAlertToolStripMenuItem,
                this.toolStripSeparator1,
                this.queuePricesToolStripMenuItem,
                this.trackingToolStripMenuItem,
                this.businessDoneToolStripMenuItem,
                this.detailsToolStripMenuItem,
                this.intradayChartToolStripMenuItem,
                this.historicalChartToolStripMenuItem,
                this.newsAndAnnouncementsToolStripMenuItem,
                this.toolStripSeparator2,
                this.customizeToolStripMenuItem});
            this.dataGridViewContextMenuStrip.Name = "contextMenuStrip1";
            this.dataGridViewContextMenuStrip.Size = new Size(218, 258);
            // 
            // addToFavoritesToolStripMenuItem
            // 
            this.addToFavoritesToolStripMenuItem.Name = "addToFavoritesToolStripMenuItem";
            this.addToFavoritesToolStripMenuItem.Size = new Size(217, 22);
            this.addToFavoritesToolStripMenuItem.Text = "Add to Favorites";
            // 
            // addToTickerToolStripMenuItem
            // 
            this.addToTickerToolStripMenuItem.Name = "addToTickerToolStripMenuItem";
            this.addToTickerToolStripMenuItem.Size = new Size(217, 22);
            this.addToTickerToolStripMenuItem.Text = "Add to Ticker";
            // 
            // setAlertToolStripMenuItem
            // 
            this.setAlertToolStripMenuItem.Name = "setAlertToolStripMenuItem";
            this.setAlertToolStripMenuItem.Size = new Size(217, 22);
            this.setAlertToolStripMenuItem.Text = "Set Alert";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(214, 6);
            // 
            // queuePricesToolStripMenuItem
            // 
            this.queuePricesToolStripMenuItem.Name = "queuePricesToolStripMenuItem";
            this.queuePricesToolStripMenuItem.Size = new Size(217, 22);
            this.queuePricesToolStripMenuItem.Text = "Queue Prices";
            // 
            // trackingToolStripMenuItem
            // 
            this.trackingToolStripMenuItem.Name = "trackingToolStripMenuItem";
            this.trackingToolStripMenuItem.Size = new Size(217, 22);
            this.trackingToolStripMenuItem.Text = "Tracking";
            // 
            // businessDoneToolStripMenuItem
            // 
            this.businessDoneToolStripMenuItem.Name = "businessDoneToolStripMenuItem";
            this.businessDoneToolStripMenuItem.Size = new Size(217, 22);
            this.businessDoneToolStripMenuItem.Text = "Business Done";
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Size = new Size(217, 22);
            this.detailsToolStripMenuItem.Text = "Details";
            // 
            // intradayChartToolStripMenuItem
            // 
            this.intradayChartToolStripMenuItem.Name = "intradayChartToolStripMenuItem";
            this.intradayChartToolStripMenuItem.Size = new Size(217, 22);
            this.intradayChartToolStripMenuItem.Text = "Intraday Chart";
            // 
            // historicalChartToolStripMenuItem
            // 
            this.historicalChartToolStripMenuItem.Name = "historicalChartToolStripMenuItem";
            this.historicalChartToolStripMenuItem.Size = new Size(217, 22);
            this.historicalChartToolStripMenuItem.Text = "Historical Chart";
            // 
            // newsAndAnnouncementsToolStripMenuItem
            // 
            this.newsAndAnnouncementsToolStripMenuItem.Name = "newsAndAnnouncementsToolStripMenuItem";
            this.newsAndAnnouncementsToolStripMenuItem.Size = new Size(217, 22);
            this.newsAndAnnouncementsToolStripMenuItem.Text = "News and Announcements";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(214, 6);
            // 
            // customizeToolStripMenuItem
            // 
            this.customizeToolStripMenuItem.Name = "customizeToolStripMenuItem";
            this.customizeToolStripMenuItem.Size = new Size(217, 22);
            this.customizeToolStripMenuItem.Text = "Customize...";
            this.customizeToolStripMenuItem.Visible = false;
            // 
            // WELSAVOStandardDataGridView
            // 
            this.RowContextMenuStripNeeded += new DataGridViewRowContextMenuStripNeededEventHandler(this.WELSAVODataGridView_RowContextMenuStripNeeded);
            this.dataGridViewContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
