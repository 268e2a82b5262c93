/*
 * Builds a scoreboard grid and keeps it updated. It groups the instruments of market segment 1 by
 * board and sector, and shows counts and traded volume and value for each sector, each board and
 * the whole market. The constructor reads every instrument once to build the Board and Sector
 * objects, sorts them by code, and adds one grid row per sector followed by its board row. A final
 * Total row comes last, and each object keeps the index of its row. A one-second timer then calls
 * RefreshScoreboard, which zeroes every accumulator, re-scans segments 1, 4 and 6, and writes the
 * sums back into those stored rows. The Mode property, driven by the keys 1 to 3, changes only
 * which columns are shown and their headers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using FenneDor.View.CustomControls.Worksheet;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Market;

namespace FenneDor.View.CustomControls.Worksheet.WorksheetViews
{
    /// <summary>
    /// Implements both comparers so that this instance can be passed to List.Sort for boards and
    /// for sectors; overload resolution picks the interface that matches the list's element type.
    /// </summary>
    internal class WELSAVODetailedScoreBoardDataGridView : WELSAVODataGridView, IComparer<Board>, IComparer<Sector>
    {

        #region Variables

        /// <summary>
        /// Market whose segments are read; the constructor sets it to 1 before reading anything, so
        /// the initializer here does not affect what is built.
        /// </summary>
        private int marketID = 0;
        
        /// <summary>
        /// Keyed by the trimmed board code as read, without upper-casing, while Board.Code holds
        /// the upper-cased form; lookups in RefreshScoreboard must produce the same trimmed key to
        /// find a board.
        /// </summary>
        private Dictionary<string, Board> boardsMap = new Dictionary<string, Board>();
        /// <summary>
        /// Same Board objects as boardsMap, kept in a list so they can be sorted by code and walked
        /// in row order.
        /// </summary>
        private List<Board> boardsList = new List<Board>();

        /// <summary>
        /// Windows Forms timer, so its ticks arrive on the UI thread and RefreshScoreboard can
        /// touch Rows directly.
        /// </summary>
        private Timer refreshTimer = new Timer();

        /// <summary>
        /// Market-wide instrument counts shown in the Total row; all are reset to zero at the start
        /// of every refresh.
        /// </summary>
        private int up = 0;
        private int down = 0;
        private int unch = 0;
        private int untr = 0;
        private int total = 0;
        private int susp = 0;

        /// <summary>
        /// Grid index of the Total row, assigned near the end of the constructor; it stays -1 if
        /// construction fails before that point.
        /// </summary>
        private int rowIndex = -1;

        /// <summary>
        /// Segment-1 volume and value; the volume is already multiplied by lot size when added.
        /// </summary>
        private long vol = 0;
        private long val = 0;
        
        /// <summary>
        /// Segment-4 volume and value, added without lot-size scaling.
        /// </summary>
        private long oVol = 0;
        private long oVal = 0;

        /// <summary>
        /// Buy-in volume and value, reset each refresh and included in the totalVol and totalVal
        /// sums.
        /// </summary>
        private long bVol = 0;
        private long bVal = 0;

        private long obVol = 0;
        private long obVal = 0;

        /// <summary>
        /// Segment-6 volume and value, added without lot-size scaling.
        /// </summary>
        private long dVol = 0;
        private long dVal = 0;

        /// <summary>
        /// Sum of the five volume pairs and of the five value pairs above, computed after all
        /// segment scans.
        /// </summary>
        private long totalVol = 0;
        private long totalVal = 0;

        /// <summary>
        /// Split of segment-1 volume and value read from separate fields; these volumes are scaled
        /// by lot size, like vol.
        /// </summary>
        private long nonOmmtVol = 0;
        private long nonOmmtVal = 0;
        private long ommtVol = 0;
        private long ommtVal = 0;

        /// <summary>
        /// Current column layout; the constructor applies layout 1 at the end of construction.
        /// </summary>
        private int mode = 1;

        #endregion

        #region Properties

        /// <summary>
        /// The constructor fixes this at 1 before building rows. Setting another value afterwards
        /// changes only the market that RefreshScoreboard reads, and that market's codes are still
        /// looked up among the boards built from market 1.
        /// </summary>
        public int MarketID
        {
            set { marketID = value; }
            get { return marketID; }
        }

        /// <summary>
        /// Rearranges the columns for one of three layouts. 3 hides the count and breakdown columns
        /// and shows the four OMMT columns beside Volume and Value, relabelled TVol and TVal. 2
        /// shows the volume and value breakdown. Any other value restores the counts layout. The
        /// stored mode changes only after every column call succeeds; a missing column name throws
        /// and is logged, and mode keeps its old value even though earlier columns in that branch
        /// were already changed.
        /// </summary>
        public int Mode
        {
            set
            {
                try
                {
                    if (value == 3)
                    {
                        this.Columns["up"].Visible = false;
                        this.Columns["down"].Visible = false;
                        this.Columns["unchanged"].Visible = false;
                        this.Columns["nottraded"].Visible = false;
                        this.Columns["total"].Visible = false;
                        this.Columns["suspended"].Visible = false;
                        this.Columns["nvolume"].HeaderText = "TVol";
                        this.Columns["nvalue"].HeaderText = "TVal";
                        this.Columns["ovolume"].Visible = false;
                        this.Columns["ovalue"].Visible = false;
                        this.Columns["bvolume"].Visible = false;
                        this.Columns["bvalue"].Visible = false;
                        this.Columns["obvolume"].Visible = false;
                        this.Columns["obvalue"].Visible = false;
                        this.Columns["dvolume"].Visible = false;
                        this.Columns["dvalue"].Visible = false;
                        this.Columns["tvolume"].Visible = false;
                        this.Columns["tvalue"].Visible = false;
                        this.Columns["nonommtvolume"].Visible = true;
                        this.Columns["nonommtvalue"].Visible = true;
                        this.Columns["ommtvolume"].Visible = true;
                        this.Columns["ommtvalue"].Visible = true;
                        // Moves the OMMT columns to display positions 1 to 4, right after Sector;
                        // the other layouts hide these columns but do not restore their positions.
                        this.Columns["nonommtvolume"].DisplayIndex = 1;
                        this.Columns["nonommtvalue"].DisplayIndex = 2;
                        this.Columns["ommtvolume"].DisplayIndex = 3;
                        this.Columns["ommtvalue"].DisplayIndex = 4;
                    }
                    else if (value == 2)
                    {
                        this.Columns["up"].Visible = false;
                        this.Columns["down"].Visible = false;
                        this.Columns["unchanged"].Visible = false;
                        this.Columns["nottraded"].Visible = false;
                        this.Columns["total"].Visible = false;
                        this.Columns["suspended"].Visible = false;
                        // In this layout nvolume and nvalue are relabelled as normal-lot figures;
                        // the buy-in columns are not set here, so they keep whatever visibility
                        // the previous layout left.
                        this.Columns["nvolume"].HeaderText = "NormalLotVol";
                        this.Columns["nvalue"].HeaderText = "NormalLotVal";
                        this.Columns["ovolume"].Visible = true;
                        this.Columns["ovalue"].Visible = true;
                        this.Columns["dvolume"].Visible = true;
                        this.Columns["dvalue"].Visible = true;
                        this.Columns["tvolume"].Visible = true;
                        this.Columns["tvalue"].Visible = true;
                        this.Columns["nonommtvolume"].Visible = false;
                        this.Columns["nonommtvalue"].Visible = false;
                        this.Columns["ommtvolume"].Visible = false;
                        this.Columns["ommtvalue"].Visible = false;
                    }
                    else
                    {
                        // Reached for every value other than 2 or 3, including 1.
                        this.Columns["up"].Visible = true;
                        this.Columns["down"].Visible = true;
                        this.Columns["unchanged"].Visible = true;
                        this.Columns["nottraded"].Visible = true;
                        this.Columns["total"].Visible = true;
                        this.Columns["suspended"].Visible = true;
                        this.Columns["nvolume"].HeaderText = "Volume";
                        this.Columns["nvalue"].HeaderText = "Value";
                        this.Columns["ovolume"].Visible = false;
                        this.Columns["ovalue"].Visible = false;
                        this.Columns["bvolume"].Visible = false;
                        this.Columns["bvalue"].Visible = false;
                        this.Columns["obvolume"].Visible = false;
                        this.Columns["obvalue"].Visible = false;
                        this.Columns["dvolume"].Visible = false;
                        this.Columns["dvalue"].Visible = false;
                        this.Columns["tvolume"].Visible = false;
                        this.Columns["tvalue"].Visible = false;
                        this.Columns["nonommtvolume"].Visible = false;
                        this.Columns["nonommtvalue"].Visible = false;
                        this.Columns["ommtvolume"].Visible = false;
                        this.Columns["ommtvalue"].Visible = false;
                    }
                    mode = value;
                }
                catch (Exception e)
                {
                    // Logged only; the exception does not reach the caller.
                    WELSAVOExceptions.LogToConsole(e);
                }
            }
            get
            {
                return mode;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Reads market 1's segments 1, 11 and 12 straight away, so WELSAVOGlobals.marketDataCache
        /// and definitions must already be filled. Everything runs in one try block. A failure part
        /// way is logged and leaves the grid partly built, and the timer is never started because
        /// it is started last.
        /// </summary>
        public WELSAVODetailedScoreBoardDataGridView(WELSAVOWorksheetViewContainer vc) : base("fisview:///detailedscoreboard/default", vc)
        {
            try
            {
                // The order of these columns fixes the cell positions that the SetValues arrays in
                // RefreshScoreboard rely on; adding or reordering a column means updating all
                // three SetValues calls.
                this.Columns.Add("sector", "Sector");
                this.Columns.Add("up", "Up");
                this.Columns.Add("down", "Down");
                this.Columns.Add("unchanged", "Unchanged");
                this.Columns.Add("nottraded", "Not traded");
                this.Columns.Add("total", "Total");
                this.Columns.Add("suspended", "Susp/Resr");
                this.Columns.Add("nvolume", "Volume");
                this.Columns.Add("nvalue", "Value");
                this.Columns.Add("ovolume", "OddLotVol");
                this.Columns.Add("ovalue", "OddLotVal");
                this.Columns.Add("bvolume", "BuyInVol");
                this.Columns.Add("bvalue", "BuyInVal");
                this.Columns.Add("obvolume", "OddLotBuyInVol");
                this.Columns.Add("obvalue", "OddLotBuyInVal");
                this.Columns.Add("dvolume", "DBTVol");
                this.Columns.Add("dvalue", "DBTVal");
                this.Columns.Add("tvolume", "TotalVol");
                this.Columns.Add("tvalue", "TotalVal");
                this.Columns.Add("nonommtvolume", "NVol");
                this.Columns.Add("nonommtvalue", "NVal");
                this.Columns.Add("ommtvolume", "OMMTVol");
                this.Columns.Add("ommtvalue", "OMMTVal");

                // Hooked before any rows exist, so it also fires while rows are added below.
                this.SelectionChanged += new EventHandler(WELSAVODetailedScoreBoardDataGridView_SelectionChanged);

                marketID = 1;

                // Index 0 is sector and index 8 is nvalue, in the order added above.
                this.Columns[0].Width = 140;
                this.Columns[8].Width = 140;
                // Every column except the sector name is right-aligned.
                foreach (DataGridViewColumn column in this.Columns)
                {
                    if (column.Index != 0)
                    {
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    }
                }

                // Segment 1 supplies the instruments; segments 11 and 12 are indexed by board and
                // sector code to get the display names from fields 619 and 621.
                MarketSegment ordinaryMarketSeg = WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[1];
                MarketSegment boardSec = WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[11];
                MarketSegment sectorSec = WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[12];


                string boardCode, sectorCode;
                Board board;
                Sector sector;
                // This pass builds only the board and sector hierarchy; no counts or volumes are
                // gathered here.
                foreach (Instrument instrument in ordinaryMarketSeg.Instruments.Values)
                {
                    // Per-instrument try, so an instrument whose codes or names cannot be resolved
                    // is logged and skipped without stopping the loop.
                    try
                    {
                        // Codes come from display values here, while RefreshScoreboard reads them
                        // with GetFieldValue; after trimming, both must give the same keys or the
                        // refresh lookups fail.
                        boardCode = (string)WELSAVOGlobals.definitions.GetFieldDisplayValue(618, instrument);
                        sectorCode = (string)WELSAVOGlobals.definitions.GetFieldDisplayValue(620, instrument);
                        // Only the first instrument seen for a board creates it. The map key is
                        // the trimmed code, the stored Code is also upper-cased, and the name
                        // comes from segment 11's instrument under that trimmed code.
                        if (boardCode != null && !boardsMap.ContainsKey(boardCode.Trim()))
                        {
                            board = new Board();
                            board.Code = boardCode.ToUpper().Trim();
                            board.Name = ((string)boardSec.Instruments[boardCode.Trim()].Fields[619]).Trim();
                            boardsMap.Add(boardCode.Trim(), board);
                            boardsList.Add(board);
                        }

                        // Runs for every instrument, whether its board is new or not; a null
                        // boardCode throws at Trim and falls into the catch.
                        board = boardsMap[boardCode.Trim()];

                        // Sectors are unique only within a board, so the same sector code under
                        // two boards gives two Sector objects and two rows.
                        if (sectorCode != null && !board.SectorsMap.ContainsKey(sectorCode.Trim()))
                        {
                            sector = new Sector();
                            sector.Code = sectorCode.ToUpper().Trim();
                            // The sector name comes from segment 12's instrument under the trimmed
                            // sector code, field 621.
                            sector.Name = ((string)sectorSec.Instruments[sectorCode.Trim()].Fields[621]).Trim();
                            board.SectorsMap.Add(sectorCode.Trim(), sector);
                            board.SectorsList.Add(sector);
                        }

                        sector = board.SectorsMap[sectorCode.Trim()];
                    }
                    catch (Exception e)
                    {
                        WELSAVOExceptions.LogToConsole(e);
                    }
                }

                Console.WriteLine("Done");

                // With virtual mode off, cell values are stored in the grid rows themselves, which
                // Rows.Add and SetValues below rely on.
                this.VirtualMode = false;

                // Sorts the boards by upper-cased, trimmed code through Compare(Board, Board).
                boardsList.Sort(this);
                // Local counter that hides the field of the same name; it counts the rows added so
                // far, so it is also the index of the next row.
                int rowIndex = 0;
                foreach (Board b in boardsList)
                {
                    board = b;

                    // Sectors within each board are sorted the same way before their rows are
                    // added.
                    board.SectorsList.Sort(this);

                    foreach (Sector s in board.SectorsList)
                    {
                        sector = s;
                        // Sector rows come before their board row and are indented with five
                        // spaces, the same prefix that RefreshScoreboard writes back.
                        this.Rows.Add("     " + sector.Name.ToUpper());
                        sector.RowIndex = rowIndex++; 
                    }

                    // Example: board A with sectors X and Y, then board B with sector Z, gives
                    // rows 0 X, 1 Y, 2 A, 3 Z and 4 B, with the Total row at 5.
                    this.Rows.Add(board.Name.ToUpper());
                    board.RowIndex = rowIndex++;
                    // Swaps the grid's default colours, so board rows appear inverted against the
                    // sector rows.
                    this.Rows[board.RowIndex].DefaultCellStyle.BackColor = this.DefaultCellStyle.ForeColor;
                    this.Rows[board.RowIndex].DefaultCellStyle.ForeColor = this.DefaultCellStyle.BackColor;
                }

                // Added without advancing the local counter, so the counter's current value is
                // exactly this row's index.
                this.Rows.Add("Total");

                this.KeyPress += new KeyPressEventHandler(WELSAVODetailedScoreBoardDataGridView_KeyPress);

                // Copies the Total row index into the field; the post-increment result is
                // discarded.
                this.rowIndex = rowIndex++;

                // Applying layout 1 hides the breakdown and OMMT columns, which are all visible
                // right after being added.
                Mode = 1;

                // Refreshes every 1000 ms from here on; the first refresh happens at the first
                // tick, so the figures stay blank until then.
                refreshTimer.Interval = 1000;
                refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
                refreshTimer.Start();
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Keys 1, 2 and 3 switch the layout; every other key is ignored.
        /// </summary>
        private void WELSAVODetailedScoreBoardDataGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '1')
            {
                Mode = 1;
            }
            else if (e.KeyChar == '2')
            {
                Mode = 2;
            }
            else if (e.KeyChar == '3')
            {
                Mode = 3;
            }
        }

        /// <summary>
        /// When exactly one whole row is selected, it is unselected again, so a single-row
        /// selection does not stay highlighted; selections of several rows are left alone.
        /// Unselecting raises this event again, but the count is then 0, so it stops there.
        /// </summary>
        private void WELSAVODetailedScoreBoardDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (this.SelectedRows.Count == 1)
            {
                this.SelectedRows[0].Selected = false;
            }
        }
        /// <summary>
        /// Runs on the UI thread every second for as long as the timer is running.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            RefreshScoreboard();
        }

        #endregion

        #region Functions
        /// <summary>
        /// Recomputes every figure from scratch. It zeroes all market-wide, board and sector
        /// accumulators, scans segments 1, 4 and 6, sums the totals, and overwrites each stored row
        /// in place. Only boards and sectors created in the constructor are updated; an instrument
        /// whose codes match none of them throws in the lookup and is logged and skipped.
        /// </summary>
        private void RefreshScoreboard() 
        {
            try
            {
                // Zeroing first keeps each tick from adding the same volumes on top of the
                // previous tick's results.
                total = susp = untr = unch = down = up = 0;
                vol = val = oVol = oVal = bVol = bVal = obVol = obVal = dVol = dVal = totalVol = totalVal = 0;
                nonOmmtVol = ommtVol = nonOmmtVal = ommtVal = 0;
                foreach (Board b in boardsList)
                {
                    b.Up = 0;
                    b.Down = 0;
                    b.Unch = 0;
                    b.Untr = 0;
                    b.Total = 0;
                    b.Susp = 0;
                    b.Vol = 0;
                    b.Val = 0;
                    b.OVol = 0;
                    b.OVal = 0;
                    b.BVol = 0;
                    b.BVal = 0;
                    b.ObVol = 0;
                    b.ObVal = 0;
                    b.DVol = 0;
                    b.DVal = 0;
                    b.TotalVol = 0;
                    b.TotalVal = 0;
                    b.NonOmmtVol = 0;
                    b.NonOmmtVal = 0;
                    b.OmmtVol = 0;
                    b.OmmtVal = 0;
                    foreach (Sector s in b.SectorsList)
                    {
                        s.Up = 0;
                        s.Down = 0;
                        s.Unch = 0;
                        s.Untr = 0;
                        s.Total = 0;
                        s.Susp = 0;
                        s.Vol = 0;
                        s.Val = 0;
                        s.OVol = 0;
                        s.OVal = 0;
                        s.BVol = 0;
                        s.BVal = 0;
                        s.ObVol = 0;
                        s.ObVal = 0;
                        s.DVol = 0;
                        s.DVal = 0;
                        s.TotalVol = 0;
                        s.TotalVal = 0;
                        s.NonOmmtVol = 0;
                        s.NonOmmtVal = 0;
                        s.OmmtVol = 0;
                        s.OmmtVal = 0;
                    }
                }

                Board board;
                Sector sector;
                // Segment 1 drives the instrument counts, the lot-scaled volume, the value and the
                // OMMT split.
                MarketSegment ordinaryMarketSeg = WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[1];
                //Calculate Values
                
                foreach (Instrument instrument in ordinaryMarketSeg.Instruments.Values)
                {
                    // Any cast or lookup failure aborts only this instrument. Increments already
                    // made for it stay in place, and it is left out of Total because that count
                    // comes last.
                    try
                    {
                        string boardCode = (string)WELSAVOGlobals.definitions.GetFieldValue(618, instrument);
                        string sectorCode = (string)WELSAVOGlobals.definitions.GetFieldValue(620, instrument);

                        board = boardsMap[boardCode.Trim()];
                        sector = board.SectorsMap[sectorCode.Trim()];

                        object volume = WELSAVOGlobals.definitions.GetFieldValue(204, instrument);
                        object value = WELSAVOGlobals.definitions.GetFieldValue(10, instrument);
                        // Suspension comes from the result of filter 10001 rather than from a
                        // field value.
                        bool isSuspended = WELSAVOGlobals.definitions.GetFieldFilterResult(10001, instrument);
                        // These locals hide the fields of the same name, which is why the
                        // market-wide sums below are updated through this.
                        object nonOmmtVol = WELSAVOGlobals.definitions.GetFieldValue(223, instrument);
                        object nonOmmtVal = WELSAVOGlobals.definitions.GetFieldValue(24, instrument);
                        object ommtVol = WELSAVOGlobals.definitions.GetFieldValue(222, instrument);
                        object ommtVal = WELSAVOGlobals.definitions.GetFieldValue(23, instrument);
                        object lotSize = WELSAVOGlobals.definitions.GetFieldValue(300, instrument);
                        // A missing or zero lot size defaults to 100; for example, volume 5 with
                        // no lot size adds 500 to Vol. The unboxing cast to int needs the field to
                        // hold a boxed int.
                        if (lotSize == null || (int)lotSize == 0)
                        {
                            lotSize = 100;
                        }

                        // A null or zero volume marks the instrument as not traded; only traded
                        // instruments are classed as up, down or unchanged and contribute volume,
                        // value and OMMT figures.
                        if (volume != null && (long)volume != 0)
                        {
                            object change = WELSAVOGlobals.definitions.GetFieldValue(9, instrument);
                            // A traded instrument with no change value is counted in Total but in
                            // none of Up, Down, Unch or Untr, so those four need not add up to
                            // Total.
                            if (change != null)
                            {
                                // Example: a change of 0.25 counts as Up, -0.1 as Down, and
                                // exactly 0 as Unch; the unboxing cast needs a boxed float.
                                if ((float)change > 0)
                                {
                                    sector.Up++;
                                    board.Up++;
                                    up++;
                                }
                                else if ((float)change < 0)
                                {
                                    sector.Down++;
                                    board.Down++;
                                    down++;
                                }
                                else
                                {
                                    sector.Unch++;
                                    board.Unch++;
                                    unch++;
                                }
                            }
                            // The same product is added at sector, board and market level, so a
                            // board's Vol equals the sum of its sectors' Vol.
                            board.Vol += (long)volume * (int)(lotSize);
                            sector.Vol += (long)volume * (int)(lotSize);
                            vol += (long)volume * (int)(lotSize);

                            // Value is added unscaled; a null value throws when unboxed, after Vol
                            // has already been added for this instrument.
                            board.Val += (long)value;
                            sector.Val += (long)value;
                            val += (long)value;

                            // Inner try: these fields go through ToString and long.Parse, so any
                            // numeric type that prints as a whole number is accepted; a parse
                            // failure silently skips the remaining OMMT fields for this
                            // instrument.
                            try
                            {
                                if (nonOmmtVol != null)
                                {
                                    board.NonOmmtVol += long.Parse(nonOmmtVol.ToString()) * (int)(lotSize);
                                    sector.NonOmmtVol += long.Parse(nonOmmtVol.ToString()) * (int)(lotSize);
                                    this.nonOmmtVol += long.Parse(nonOmmtVol.ToString()) * (int)(lotSize);
                                }
                                if (nonOmmtVal != null)
                                {
                                    board.NonOmmtVal += long.Parse(nonOmmtVal.ToString());
                                    sector.NonOmmtVal += long.Parse(nonOmmtVal.ToString());
                                    this.nonOmmtVal += long.Parse(nonOmmtVal.ToString());
                                }
                                if (ommtVol != null)
                                {
                                    board.OmmtVol += long.Parse(ommtVol.ToString()) * (int)(lotSize);
                                    sector.OmmtVol += long.Parse(ommtVol.ToString()) * (int)(lotSize);
                                    this.ommtVol += long.Parse(ommtVol.ToString()) * (int)(lotSize);
                                }
                                if (ommtVal != null)
                                {
                                    board.OmmtVal += long.Parse(ommtVal.ToString());
                                    sector.OmmtVal += long.Parse(ommtVal.ToString());
                                    this.ommtVal += long.Parse(ommtVal.ToString());
                                }
                            }
                            catch (Exception) { }
                            
                        }
                        else
                        {
                            // Untraded instruments still go on to the suspension and Total counts
                            // below.
                            board.Untr++;
                            sector.Untr++;
                            untr++;
                        }

                        // Suspension is counted independently of trading, so a suspended
                        // instrument can also be counted in Up, Down, Unch or Untr.
                        if (isSuspended)
                        {
                            board.Susp++;
                            sector.Susp++;
                            susp++;
                        }
                        // Total counts every segment-1 instrument that gets this far without an
                        // exception.
                        board.Total++;
                        sector.Total++;
                        total++;
                    }
                    catch (Exception e)
                    {
                        WELSAVOExceptions.LogToConsole(e);
                    }
                }

                // Segment 4 adds only to the OVol and OVal pair; its volume is not scaled by lot
                // size, and it changes no count.
                ordinaryMarketSeg = WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[4];

                foreach (Instrument instrument in ordinaryMarketSeg.Instruments.Values)
                {
                    try
                    {
                        string boardCode = (string)WELSAVOGlobals.definitions.GetFieldValue(618, instrument);
                        string sectorCode = (string)WELSAVOGlobals.definitions.GetFieldValue(620, instrument);

                        board = boardsMap[boardCode.Trim()];
                        sector = board.SectorsMap[sectorCode.Trim()];

                        object volume = WELSAVOGlobals.definitions.GetFieldValue(204, instrument);
                        object value = WELSAVOGlobals.definitions.GetFieldValue(10, instrument);

                        // Untraded instruments in this segment add nothing.
                        if (volume != null && (long)volume != 0)
                        {
                            board.OVol += (long)volume;
                            sector.OVol += (long)volume;
                            oVol += (long)volume;

                            board.OVal += (long)value;
                            sector.OVal += (long)value;
                            oVal += (long)value;
                        }
                    }
                    catch (Exception e)
                    {
                        WELSAVOExceptions.LogToConsole(e);
                    }
                }

                // Segment 6 feeds DVol and DVal the same way, again without lot-size scaling.
                ordinaryMarketSeg = WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[6];

                foreach (Instrument instrument in ordinaryMarketSeg.Instruments.Values)
                {
                    try
                    {
                        string boardCode = (string)WELSAVOGlobals.definitions.GetFieldValue(618, instrument);
                        string sectorCode = (string)WELSAVOGlobals.definitions.GetFieldValue(620, instrument);

                        board = boardsMap[boardCode.Trim()];
                        sector = board.SectorsMap[sectorCode.Trim()];

                        object volume = WELSAVOGlobals.definitions.GetFieldValue(204, instrument);
                        object value = WELSAVOGlobals.definitions.GetFieldValue(10, instrument);

                        if (volume != null && (long)volume != 0)
                        {
                            board.DVol += (long)volume;
                            sector.DVol += (long)volume;
                            dVol += (long)volume;

                            board.DVal += (long)value;
                            sector.DVal += (long)value;
                            dVal += (long)value;
                        }
                    }
                    catch (Exception e)
                    {
                        WELSAVOExceptions.LogToConsole(e);
                    }
                }

                // Market-wide totals sum all five pairs; for example, vol 500, oVol 30 and dVol
                // 20, with the buy-in pairs at 0, give totalVol 550.
                totalVol = vol + oVol + bVol + obVol + dVol;
                totalVal = val + oVal + bVal + obVal + dVal;
                //Set Values
                foreach (Board b in boardsList)
                {
                    board = b;
                    // Board and sector totals are derived the same way, just before their rows are
                    // written.
                    board.TotalVol = board.Vol + board.OVol + board.BVol + board.ObVol + board.DVol;
                    board.TotalVal = board.Val + board.OVal + board.BVal + board.ObVal + board.DVal;
                    // The array order must match the column order added in the constructor,
                    // because SetValues fills the cells from the first column onward.
                    this.Rows[board.RowIndex].SetValues(new object[] {
                                board.Name.ToUpper(),
                                board.Up,
                                board.Down,
                                board.Unch,
                                board.Untr,
                                board.Total,
                                board.Susp,
                                board.Vol,
                                board.Val,
                                board.OVol,
                                board.OVal,
                                board.BVol,
                                board.BVal,
                                board.ObVol,
                                board.ObVal,
                                board.DVol,
                                board.DVal,
                                board.TotalVol,
                                board.TotalVal,
                                board.NonOmmtVol,
                                board.NonOmmtVal,
                                board.OmmtVol,
                                board.OmmtVal,
                    }
                        );
                    foreach (Sector s in board.SectorsList)
                    {
                        sector = s;
                        sector.TotalVol = sector.Vol + sector.OVol + sector.BVol + sector.ObVol + sector.DVol;
                        sector.TotalVal = sector.Val + sector.OVal + sector.BVal + sector.ObVal + sector.DVal;
                        // Writes the indented name back along with the figures, keeping the
                        // five-space prefix used when the row was added.
                        this.Rows[sector.RowIndex].SetValues(new object[] {
                                "     "+sector.Name.ToUpper(),
                                sector.Up,
                                sector.Down,
                                sector.Unch,
                                sector.Untr,
                                sector.Total,
                                sector.Susp,
                                sector.Vol,
                                sector.Val,
                                sector.OVol,
                                sector.OVal,
                                sector.BVol,
                                sector.BVal,
                                sector.ObVol,
                                sector.ObVal,
                                sector.DVol,
                                sector.DVal,
                                sector.TotalVol,
                                sector.TotalVal,
                                sector.NonOmmtVol,
                                sector.NonOmmtVal,
                                sector.OmmtVol,
                                sector.OmmtVal
                            }
                        );
                    }
                }

                // Uses the field rowIndex, which holds the Total row stored by the constructor;
                // the values are passed as params in the same column order.
                this.Rows[rowIndex].SetValues(
                        "Total",
                        up,
                        down,
                        unch,
                        untr,
                        total,
                        susp,
                        vol,
                        val,
                        oVol,
                        oVal,
                        bVol,
                        bVal,
                        obVol,
                        obVal,
                        dVol,
                        dVal,
                        totalVol,
                        totalVal,
                        nonOmmtVol,
                        nonOmmtVal,
                        ommtVol,
                        ommtVal
                    );
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }
        #endregion

        #region Comparers
        /// <summary>
        /// Orders boards by code, upper-cased and trimmed, using an invariant-culture comparison; a
        /// null Code would throw here.
        /// </summary>
        public int Compare(Board x, Board y)
        {
            return Comparer.DefaultInvariant.Compare(x.Code.ToUpper().Trim(), y.Code.ToUpper().Trim());
        }
        /// <summary>
        /// Same ordering for sectors within one board.
        /// </summary>
        public int Compare(Sector x, Sector y)
        {
            return Comparer.DefaultInvariant.Compare(x.Code.ToUpper().Trim(), y.Code.ToUpper().Trim());
        }
        #endregion
        
        /// <summary>
        /// Stops the refresh timer during disposal, so no further tick calls RefreshScoreboard
        /// after the grid is torn down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                refreshTimer.Stop();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// One board in the hierarchy: its code, display name and grid row, the same accumulators as
    /// the grid's market-wide fields, and its sectors, both keyed by trimmed code and listed in
    /// sorted order. The accumulators are plain settable values that RefreshScoreboard zeroes and
    /// refills on every tick.
    /// </summary>
    internal class Board
    {
        
        #region Variables
        private string code;
        private string name;

        /// <summary>
        /// -1 until the grid's constructor assigns this board's row.
        /// </summary>
        private int rowIndex = -1;

        private int up = 0;
        private int down = 0;
        private int unch = 0;
        private int untr = 0;
        private int susp = 0;
        private int total = 0;
        private long vol = 0;
        private long val = 0;

        private long oVol = 0;
        private long oVal = 0;

        private long bVol = 0;
        private long bVal = 0;

        private long obVol = 0;
        private long obVal = 0;

        private long dVol = 0;
        private long dVal = 0;

        private long totalVol = 0;
        private long totalVal = 0;

        private long nonOmmtVol = 0;
        private long nonOmmtVal = 0;
        private long ommtVol = 0;
        private long ommtVal = 0;

        /// <summary>
        /// Holds the same Sector objects as sectorsMap; the grid's constructor sorts it by code to
        /// fix the row order.
        /// </summary>
        private List<Sector> sectorsList = new List<Sector>();
        /// <summary>
        /// Keyed by the trimmed sector code as read from the instrument, without upper-casing.
        /// </summary>
        private Dictionary<String, Sector> sectorsMap = new Dictionary<String, Sector>();

        #endregion

        #region Properties

        public long OVol
        {
            set { oVol = value; }
            get { return oVol; }
        }

        public long OVal
        {
            set { oVal = value; }
            get { return oVal; }
        }

        public long BVol
        {
            set { bVol = value; }
            get { return bVol; }
        }

        public long BVal
        {
            set { bVal = value; }
            get { return bVal; }
        }

        public long ObVol
        {
            set { obVol = value; }
            get { return obVol; }
        }

        public long ObVal
        {
            set { obVal = value; }
            get { return obVal; }
        }

        public long DVol
        {
            set { dVol = value; }
            get { return dVol; }
        }

        public long DVal
        {
            set { dVal = value; }
            get { return dVal; }
        }

        /// <summary>
        /// Written by RefreshScoreboard as the sum of the five volume fields; it is not kept in
        /// step when those fields change.
        /// </summary>
        public long TotalVol
        {
            set { totalVol = value; }
            get { return totalVol; }
        }

        public long TotalVal
        {
            set { totalVal = value; }
            get { return totalVal; }
        }

        public long NonOmmtVol
        {
            set { nonOmmtVol = value; }
            get { return nonOmmtVol; }
        }

        public long NonOmmtVal
        {
            set { nonOmmtVal = value; }
            get { return nonOmmtVal; }
        }

        public long OmmtVol
        {
            set { ommtVol = value; }
            get { return ommtVol; }
        }

        public long OmmtVal
        {
            set { ommtVal = value; }
            get { return ommtVal; }
        }

        public string Code
        {
            set { code = value; }
            get { return code; }
        }

        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        public int RowIndex
        {
            set { rowIndex = value; }
            get { return rowIndex; }
        }

        public int Up
        {
            set { up = value; }
            get { return up; }
        }

        public int Down
        {
            set { down = value; }
            get { return down; }
        }

        public int Unch
        {
            set { unch = value; }
            get { return unch; }
        }

        public int Untr
        {
            set { untr = value; }
            get { return untr; }
        }

        public int Susp
        {
            set { susp = value; }
            get { return susp; }
        }

        public int Total
        {
            set { total = value; }
            get { return total; }
        }

        public long Vol
        {
            set { vol = value; }
            get { return vol; }
        }

        public long Val
        {
            set { val = value; }
            get { return val; }
        }

        /// <summary>
        /// Returns the live list, so the grid's constructor adds to it and sorts it directly.
        /// </summary>
        public List<Sector> SectorsList
        {
            get { return sectorsList; }
        }

        /// <summary>
        /// Returns the live dictionary, which the grid fills and uses for lookups by trimmed sector
        /// code.
        /// </summary>
        public Dictionary<string, Sector> SectorsMap
        {
            get { return sectorsMap; }
        }
        #endregion
    }

    /// <summary>
    /// Leaf of the hierarchy, holding the same code, name, row index and accumulators as Board but
    /// no children; each Sector object is added to a single board's map and list.
    /// </summary>
    internal class Sector {
        #region Variables

        private string code;
        private string name;

        /// <summary>
        /// -1 until the grid's constructor assigns this sector's row.
        /// </summary>
        private int rowIndex = -1;

        private int up = 0;
        private int down = 0;
        private int unch = 0;
        private int untr = 0;
        private int susp = 0;
        private int total = 0;
        private long vol = 0;
        private long val = 0;

        private long oVol = 0;
        private long oVal = 0;

        private long bVol = 0;
        private long bVal = 0;

        private long obVol = 0;
        private long obVal = 0;

        private long dVol = 0;
        private long dVal = 0;

        private long totalVol = 0;
        private long totalVal = 0;

        private long nonOmmtVol = 0;
        private long nonOmmtVal = 0;
        private long ommtVol = 0;
        private long ommtVal = 0;
        #endregion

        #region Properties

        public long OVol
        {
            set { oVol = value; }
            get { return oVol; }
        }

        public long OVal
        {
            set { oVal = value; }
            get { return oVal; }
        }

        public long BVol
        {
            set { bVol = value; }
            get { return bVol; }
        }

        public long BVal
        {
            set { bVal = value; }
            get { return bVal; }
        }

        public long ObVol
        {
            set { obVol = value; }
            get { return obVol; }
        }

        public long ObVal
        {
            set { obVal = value; }
            get { return obVal; }
        }

        public long DVol
        {
            set { dVol = value; }
            get { return dVol; }
        }

        public long DVal
        {
            set { dVal = value; }
            get { return dVal; }
        }

        /// <summary>
        /// Set by RefreshScoreboard as the sum of the five volume fields just before the row is
        /// written.
        /// </summary>
        public long TotalVol
        {
            set { totalVol = value; }
            get { return totalVol; }
        }

        public long TotalVal
        {
            set { totalVal = value; }
            get { return totalVal; }
        }

        public long NonOmmtVol
        {
            set { nonOmmtVol = value; }
            get { return nonOmmtVol; }
        }

        public long NonOmmtVal
        {
            set { nonOmmtVal = value; }
            get { return nonOmmtVal; }
        }

        public long OmmtVol
        {
            set { ommtVol = value; }
            get { return ommtVol; }
        }

        public long OmmtVal
        {
            set { ommtVal = value; }
            get { return ommtVal; }
        }

        public string Code
        {
            set { code = value; }
            get { return code; }
        }

        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        public int RowIndex
        {
            set { rowIndex = value; }
            get { return rowIndex; }
        }

        public int Up
        {
            set { up = value; }
            get { return up; }
        }

        public int Down
        {
            set { down = value; }
            get { return down; }
        }

        public int Unch
        {
            set { unch = value; }
            get { return unch; }
        }

        public int Untr
        {
            set { untr = value; }
            get { return untr; }
        }

        public int Susp
        {
            set { susp = value; }
            get { return susp; }
        }

        public int Total
        {
            set { total = value; }
            get { return total; }
        }

        public long Vol
        {
            set { vol = value; }
            get { return vol; }
        }

        public long Val
        {
            set { val = value; }
            get { return val; }
        }
        #endregion
    }
}
