/*
 * Shows a one-row market summary: the index instrument's previous close, last price and change,
 * plus counts of rising, falling, unchanged, untraded and suspended constituents with their total
 * volume and turnover. The four public properties must be set before InitScoreBoard runs.
 * InitScoreBoard resolves the constituents segment from the global market data cache, subscribes
 * to its ScoreBoardValueChange event and starts a two-second timer. Both the timer and the event
 * lead to RecalculateIndex, which moves onto the UI thread, recounts the constituents and writes
 * the results into row 0. Dispose, and a disposed check inside RecalculateIndex, detach the
 * handlers and stop the timer.
 */
using System;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using System.Windows.Forms;
using FenneDor.Data.Market;
using FenneDor.Data.ConfigDefinitions;
using System.Drawing;


namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Grid with a single fixed row. The cell indices 0-9 written in RecalculateIndex follow the
    /// column order added in the constructor: Prev, index value, Change, Up, Down, Unchanged, Not
    /// traded, Susp/Resr, Volume, Value.
    /// </summary>
    class WELSAVOScoreBoardDataGridView : WELSAVODataGridView
    {
        public int MarketID
        {
            get
            {
                return this.marketID;
            }

            set
            {
                this.marketID = value;
            }
        }

        /// <summary>
        /// Segment whose instruments are counted into the Up, Down, Unchanged, Not traded and
        /// Susp/Resr columns and summed into Volume and Value.
        /// </summary>
        public int ConstituentsMarketSegmentID
        {
            get
            {
                return this.constituentsMarketSegmentID;
            }

            set
            {
                this.constituentsMarketSegmentID = value;
            }
        }

        /// <summary>
        /// Segment searched for the instrument whose key is CICode; that instrument supplies the
        /// Prev, index and Change cells.
        /// </summary>
        public int CIMarketSegmentID
        {
            get
            {
                return this.ciMarketSegmentID;
            }

            set
            {
                this.ciMarketSegmentID = value;
            }
        }

        public string CICode
        {
            get
            {
                return this.ciCode;
            }

            set
            {
                this.ciCode = value;
            }
        }

        /// <summary>
        /// -1 for the IDs and an empty code mean a setting is missing. InitScoreBoard does nothing
        /// until all four settings have been changed.
        /// </summary>
        private int marketID = -1;
        private int constituentsMarketSegmentID = -1;
        private int ciMarketSegmentID = -1;
        private string ciCode = "";

        /// <summary>
        /// A Windows Forms timer, so Tick is raised on the UI thread. Only InitScoreBoard starts
        /// it.
        /// </summary>
        private Timer timer = new Timer();
        /// <summary>
        /// Stays null until InitScoreBoard resolves it, which is why Dispose checks it before
        /// unsubscribing.
        /// </summary>
        private MarketSegment constituentsMarketSegment = null;

        public WELSAVOScoreBoardDataGridView(string uri, WELSAVOWorksheetViewContainer vc) : base(uri, vc)
        {
            // This order fixes the column indices used below: 3, 4 and 5 get the up, down and
            // unchanged colours, and 9 is Value.
            this.Columns.Add("prev", "Prev");
            this.Columns.Add("ci", "FBMKLCI");
            this.Columns.Add("change", "Change");
            this.Columns.Add("up", "Up");
            this.Columns.Add("down", "Down");
            this.Columns.Add("unchanged", "Unchanged");
            this.Columns.Add("not traded", "Not traded");
            this.Columns.Add("suspended", "Susp/Resr");
            this.Columns.Add("volume", "Volume");
            this.Columns.Add("value", "Value");

            this.Columns[3].DefaultCellStyle.ForeColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
            this.Columns[4].DefaultCellStyle.ForeColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
            this.Columns[5].DefaultCellStyle.ForeColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
            this.Columns[9].Width = 140;

            foreach (DataGridViewColumn col in this.Columns)
            {
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }

            // Selection is cancelled as soon as it happens, so the row is never shown highlighted.
            this.SelectionChanged += new EventHandler(WELSAVOScoreBoardDataGridView_SelectionChanged);

            foreach (DataGridViewColumn col in this.Columns)
            {
                // Programmatic sort mode stops a header click from sorting the grid automatically.
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
            }

            this.ReadOnly = true;
            this.VirtualMode = false;
            this.AllowUserToResizeRows = false;

            // Because AllowUserToAddRows is turned off right after this, the grid keeps only this
            // row, and every later write targets Rows[0].
            this.Rows.Add();

            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;

            // Recalculation every 2000 ms adds to the segment's change event, so the board also
            // refreshes when no event arrives.
            this.timer.Interval = 2000;
            this.timer.Tick += new EventHandler(timer_Tick);
        }

        void timer_Tick(object sender, EventArgs e)
        {
            this.RecalculateIndex();
        }

        /// <summary>
        /// Returns silently while any property still holds its sentinel value. A market or segment
        /// ID that is not in the cache throws, and the exception is logged, so the timer never
        /// starts and no handler is attached.
        /// </summary>
        public void InitScoreBoard()
        {
            try
            {
                if ((this.marketID == -1) ||
                    (this.constituentsMarketSegmentID == -1) ||
                    (this.ciMarketSegmentID == -1) ||
                    (this.ciCode == ""))
                {
                    return;
                }

                this.constituentsMarketSegment = WELSAVOGlobals.marketDataCache.Markets[this.marketID].MarketSegments[this.constituentsMarketSegmentID];
                this.constituentsMarketSegment.ScoreBoardValueChange += new EventHandler(marketSegment_ScoreBoardValueChange);

                // Starts the timer and computes once straight away, so the row is filled before
                // the first two-second tick.
                this.timer.Start();
                this.RecalculateIndex();
            }
            catch (System.Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        void WELSAVOScoreBoardDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (this.SelectedRows.Count > 0)
            {
                this.SelectedRows[0].Selected = false;
            }
        }

        /// <summary>
        /// Called by the timer and by the segment event, and the event may arrive on another
        /// thread. In that case the method calls itself synchronously through Invoke, so every grid
        /// write happens on the UI thread.
        /// </summary>
        private void RecalculateIndex()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new MethodInvoker(this.RecalculateIndex));
                }
                catch (System.Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
            else
            {
                try
                {
                    // Once the control is disposed, it detaches from the segment event and the
                    // timer so neither calls into it again.
                    if (this.IsDisposed)
                    {
                        this.timer.Stop();
                        this.constituentsMarketSegment.ScoreBoardValueChange -= new EventHandler(marketSegment_ScoreBoardValueChange);
                        this.timer.Tick -= new EventHandler(timer_Tick);
                        return;
                    }

                    int noTrd = 0;
                    int up = 0;
                    int down = 0;
                    int unch = 0;
                    int susp = 0;

                    long volume = 0;
                    long value = 0;       

                    foreach (Instrument inst in this.constituentsMarketSegment.Instruments.Values)
                    {
                        bool isSuspended = WELSAVOGlobals.definitions.GetFieldFilterResult(FIELD_DEFINITIONS.MARKET_STATUS_FILTER_SUSPENDED, inst);
                        bool isDelisted = WELSAVOGlobals.definitions.GetFieldFilterResult(FIELD_DEFINITIONS.MARKET_STATUS_FILTER_DELISTED, inst);
                        object change = WELSAVOGlobals.definitions.GetFieldValue(FIELD_DEFINITIONS.LAST_CHANGE, inst);
                        object dayVolume = WELSAVOGlobals.definitions.GetFieldValue(FIELD_DEFINITIONS.DAY_VOLUME, inst);
                        object turnover = WELSAVOGlobals.definitions.GetFieldValue(FIELD_DEFINITIONS.TURNOVER, inst);
                        
                        object baseToUnit = WELSAVOGlobals.definitions.GetFieldValue(FIELD_DEFINITIONS.BASE_UNITS_PER_BOARD_LOT, inst);

                        // Units per board lot default to 100 when the value is missing or zero.
                        // For example, a day volume of 50 with no lot size adds 5000 to Volume.
                        // The unboxing casts need exact types: int here, long for day volume and
                        // turnover, and float for change. Any other boxed type throws
                        // InvalidCastException, which the outer catch logs, and the row keeps its
                        // previous values.
                        if ((baseToUnit == null) || ((int)baseToUnit == 0))
                        {
                            baseToUnit = 100;
                        }

                        // An instrument with a non-zero day volume counts as traded and
                        // adds to volume and value. An instrument that has not traded counts as
                        // not traded unless it is flagged as delisted.
                        if ((dayVolume != null) && ((long)dayVolume != 0))
                        {
                            // A traded instrument with no change value still adds to Volume and
                            // Value but is counted in none of Up, Down or Unchanged.
                            if (change != null)
                            {
                                if ((float)change > 0)
                                {
                                    up++;
                                }
                                else if ((float)change < 0)
                                {
                                    down++;
                                }
                                else
                                {
                                    unch++;
                                }
                            }

                            volume += ((long)dayVolume * (int)baseToUnit);
                            // Turnover must be non-null whenever day volume is non-zero, because
                            // unboxing null throws and the outer catch then ends the whole update.
                            value += ((long)turnover);                            
                        }
                        else
                        {
                            if (!isDelisted)
                            {
                                noTrd++;
                            }
                        }

                        // Suspension is counted independently of trading, so a suspended
                        // instrument can also appear in Up, Down, Unchanged or Not traded.
                        if (isSuspended)
                        {
                            susp++;
                        }
                    }

                    // This inner try means a failure while reading the index instrument is logged,
                    // but the constituent counts below are still written.
                    try
                    {
                        // When the index instrument is not in the segment, cells 0 to 2 keep
                        // whatever they showed before.
                        if (WELSAVOGlobals.marketDataCache.Markets[this.marketID].MarketSegments[this.ciMarketSegmentID].
                            Instruments.ContainsKey(this.ciCode))
                        {
                            Instrument ci = WELSAVOGlobals.marketDataCache.Markets[this.marketID].MarketSegments[this.ciMarketSegmentID].
                                Instruments[this.ciCode];
                            object prevClose = WELSAVOGlobals.definitions.GetFieldValue(FIELD_DEFINITIONS.PREVIOUS_CLOSE, ci);
                            object lastPrice = WELSAVOGlobals.definitions.GetFieldValue(FIELD_DEFINITIONS.LAST_PRICE, ci);

                            this.Rows[0].Cells[0].Value = prevClose;
                            this.Rows[0].Cells[1].Value = lastPrice;
                            this.InvalidateCell(0, 0);
                            this.InvalidateCell(1, 0);

                            if ((prevClose != null) && (lastPrice != null))
                            {
                                // Change is last price minus previous close, rounded to three
                                // places. For example, 1510.25 - 1500.5 gives 9.75.
                                this.Rows[0].Cells[2].Value = ((float)Math.Round(((float)lastPrice - (float)prevClose), 3));
                                this.InvalidateCell(2, 0);

                                // Both the index and Change columns take the direction colour: up
                                // when last is above previous close, down when below, and
                                // unchanged when equal.
                                Color clr = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;

                                if ((float)lastPrice > (float)prevClose)
                                {
                                    clr = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                                }
                                else if ((float)lastPrice < (float)prevClose)
                                {
                                    clr = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                                }

                                // This sets the column's default style rather than a cell style;
                                // since there is one row, it recolours just that cell.
                                Columns[1].DefaultCellStyle.ForeColor = clr;
                                Columns[2].DefaultCellStyle.ForeColor = clr;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }

                    // The counts go into cells 3 to 9 in the column order set in the constructor.
                    this.Rows[0].Cells[3].Value = up;
                    this.Rows[0].Cells[4].Value = down;
                    this.Rows[0].Cells[5].Value = unch;
                    this.Rows[0].Cells[6].Value = noTrd;
                    this.Rows[0].Cells[7].Value = susp;
                    this.Rows[0].Cells[8].Value = volume;
                    this.Rows[0].Cells[9].Value = value;
                    this.InvalidateCell(3, 0);
                    this.InvalidateCell(4, 0);
                    this.InvalidateCell(5, 0);
                    this.InvalidateCell(6, 0);
                    this.InvalidateCell(7, 0);
                    this.InvalidateCell(8, 0);
                }
                catch (System.Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }

        void marketSegment_ScoreBoardValueChange(object sender, EventArgs e)
        {
            this.RecalculateIndex();
        }

        void scoreBoardTimer_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stops the timer and detaches both handlers so the segment no longer calls into a
        /// disposed control. The null check covers a control whose InitScoreBoard returned early or
        /// failed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.timer.Stop();
                if (this.constituentsMarketSegment != null)
                {
                    this.constituentsMarketSegment.ScoreBoardValueChange -= new EventHandler(marketSegment_ScoreBoardValueChange);
                }
                this.timer.Tick -= new EventHandler(timer_Tick);
            }

            base.Dispose(disposing);
        }
    }
}
