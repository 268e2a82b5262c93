/*
 * A read-only grid that shows queue prices for one instrument in 9 rows and 5 columns. Every cell
 * value and colour comes from the global queue prices data provider, which this grid registers
 * with on creation and leaves on Dispose. The instrument can come from the globally selected
 * instrument at creation, a drag-drop, the F4 selection dialog, or saved parameters, and
 * SetInstrument passes it to the provider and retitles the container. Blink, which can be called
 * off the UI thread, marks a cell for highlighting. CellPainting owner-draws every cell, and a
 * 1.6-second timer clears all marks at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenneDor.Data;
using System.Drawing;
using FenneDor.Globals;
using FenneDor.Data.Market;
using FenneDor.Data.User;
using FenneDor.Data.User.Favorites;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls
{
    class WELSAVOQueuePricesDataGridView : WELSAVODataGridView
    {
        /// <summary>
        /// Set only by the constructor and exposed read-only through MarketID and InstrCode. They
        /// do not change when SetInstrument switches the displayed instrument.
        /// </summary>
        private int marketID;
        private string instrCode;

        private WELSAVODialog selectInstrumentDialog;
        private InputSymbol selectInstrumentUserControl;
        /// <summary>
        /// The instrument currently shown. It stays null until one is set, and SaveParams writes it
        /// out only when it is non-null.
        /// </summary>
        private Data.Market.Instrument instrument;

        /// <summary>
        /// A row/column pair. Equals compares by value, so blinkCells.Contains finds a mark when
        /// given a freshly built instance.
        /// </summary>
        public class BlinkCell
        {
            public int r;
            public int c;
            public BlinkCell(int r, int c)
            {
                this.r = r;
                this.c = c;
            }
            public override bool Equals(object obj)
            {
                if (obj.GetType() != typeof(BlinkCell)) return false;
                BlinkCell b = (BlinkCell)obj;
                return (b.r == r && b.c == c);
            }
        }

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread. blinkCells is therefore only touched
        /// there, because Blink marshals calls from other threads before adding to the list.
        /// </summary>
        System.Windows.Forms.Timer unblinkTimer = new System.Windows.Forms.Timer();
        List<BlinkCell> blinkCells = new List<BlinkCell>();

        public WELSAVOQueuePricesDataGridView(int marketID, string instrCode,  WELSAVOWorksheetViewContainer vc)
            : base("fisview:///queueprices/default",vc)
        {
            this.marketID = marketID;
            this.instrCode = instrCode;
            this.Columns.Add("level", "Level");
            this.Columns.Add("bcum", "BCum");
            this.Columns.Add("buy", "Buy");
            this.Columns.Add("sell", "Sell");
            this.Columns.Add("scum", "SCum");

            // Rows 0–4 get three-decimal Buy and Sell formats, row 6 is drawn with inverted view
            // colours, and row 7 gets three-decimal formats in its first four columns.
            RowCount = 9;
            this.AllowDrop = true;
            this.SelectionChanged += new System.EventHandler(WELSAVOQueuePricesDataGridView_SelectionChanged);

            for (int i = 0; i < 5; i++)
            {
                
                this.Rows[i].Cells[2].Style.Format = "F3";
                this.Rows[i].Cells[3].Style.Format = "F3";
                
            }
            this.Rows[7].Cells[0].Style.Format = "F3";
            this.Rows[7].Cells[1].Style.Format = "F3";
            this.Rows[7].Cells[2].Style.Format = "F3";
            this.Rows[7].Cells[3].Style.Format = "F3";
            // CellPainting fills from the style's BackColor but draws text in the provider's
            // colour. As a result, row 6 shows the view's ForeColor as its background.
            this.Rows[6].Cells[0].Style.BackColor = WELSAVOViewStyle.ForeColor;
            this.Rows[6].Cells[1].Style.BackColor = WELSAVOViewStyle.ForeColor;
            this.Rows[6].Cells[2].Style.BackColor = WELSAVOViewStyle.ForeColor;
            this.Rows[6].Cells[3].Style.BackColor = WELSAVOViewStyle.ForeColor;
            this.Rows[6].Cells[4].Style.BackColor = WELSAVOViewStyle.ForeColor;
            this.Rows[6].Cells[0].Style.ForeColor = WELSAVOViewStyle.BackColor;
            this.Rows[6].Cells[1].Style.ForeColor = WELSAVOViewStyle.BackColor;
            this.Rows[6].Cells[2].Style.ForeColor = WELSAVOViewStyle.BackColor;
            this.Rows[6].Cells[3].Style.ForeColor = WELSAVOViewStyle.BackColor;
            this.Rows[6].Cells[4].Style.ForeColor = WELSAVOViewStyle.BackColor;
            // The provider is registered before the value and paint handlers are attached. Dispose
            // undoes this registration.
            WELSAVOGlobals.queuePricesGridViewDataProvider.RegisterQueuePricesGridView(this);
            this.DragEnter += new DragEventHandler(WELSAVOQueuePricesDataGridView_DragEnter);
            this.DragDrop += new DragEventHandler(WELSAVOQueuePricesDataGridView_DragDrop);
           
            this.CellValueNeeded += new DataGridViewCellValueEventHandler(WELSAVOQueuePricesDataGridView_CellValueNeeded);

            // Each tick clears every mark, so a highlight lasts anywhere from 0 to 1.6 seconds.
            // For example, a Blink 1.5 seconds after a tick stays lit for about 0.1 seconds.
            unblinkTimer.Interval = 1600;
            unblinkTimer.Tick += new EventHandler(unblinkTimer_Tick);
            unblinkTimer.Start();
            CellPainting += new DataGridViewCellPaintingEventHandler(WELSAVOQueuePricesDataGridView_CellPainting);

            this.ReadOnly = true;
            KeyDown += new KeyEventHandler(WELSAVOQueuePricesDataGridView_KeyDown);
            this.Click += new EventHandler(WELSAVOQueuePricesDataGridView_Click);

            // The dialog is created once per grid and reused by every FindSymbol call.
            selectInstrumentUserControl = new InputSymbol();
            selectInstrumentDialog = new WELSAVODialog(selectInstrumentUserControl, "Select Instrument");
            selectInstrumentUserControl.Accept += new EventHandler(selectInstrumentUserControl_Accept);

            // A new grid starts on the globally selected instrument, if there is one.
            if (WELSAVOGlobals.userDataCache.SelectedInstrument != null)
            {
                SetInstrument(WELSAVOGlobals.userDataCache.SelectedInstrument);
            }

        }

        /// <summary>
        /// A click publishes this grid's instrument as the global selection, even when it is null.
        /// </summary>
        void WELSAVOQueuePricesDataGridView_Click(object sender, EventArgs e)
        {
            WELSAVOGlobals.userDataCache.SelectedInstrument = instrument;
        }

        /// <summary>
        /// The dialog opens pre-filled with the current instrument. The choice is applied in
        /// selectInstrumentUserControl_Accept, not here.
        /// </summary>
        public void FindSymbol()
        {
            selectInstrumentUserControl.SelectedInstrument = this.instrument;
            selectInstrumentDialog.ShowDialog();
        }

        void WELSAVOQueuePricesDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 is excluded, so it is not taken as a symbol search.
            if (e.KeyCode == Keys.F4 && !e.Alt)
                this.FindSymbol();
            else e.Handled = false;
        }


        /// <summary>
        /// A null choice leaves the current instrument in place. Focus returns to the grid either
        /// way.
        /// </summary>
        void selectInstrumentUserControl_Accept(object sender, EventArgs e)
        {
            Instrument instrCode = selectInstrumentUserControl.SelectedInstrument;
            if (instrCode != null)
            {
                SetInstrument(instrCode);
            }
            this.Select();
            this.Focus();
        }


        void WELSAVOQueuePricesDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Row selection is undone as soon as it happens, one row (the first selected) per
            // change event.
            if (SelectedRows.Count > 0)
                SelectedRows[0].Selected = false;
        }

        private void WELSAVOQueuePricesDataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Each cell is fetched from the provider by this grid and the cell's row and column.
            e.Value = WELSAVOGlobals.queuePricesGridViewDataProvider.GetCellValue(this, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// An Instrument drop switches this grid to that instrument. Any other data goes to the
        /// worksheet base panel's drop handler, matching DragEnter.
        /// </summary>
        private void WELSAVOQueuePricesDataGridView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(Data.Market.Instrument)))
            {
                FenneDor.Data.Market.Instrument instr = (FenneDor.Data.Market.Instrument)e.Data.GetData(typeof(FenneDor.Data.Market.Instrument));
                SetInstrument(instr);
            }
            else
            {
                WorksheetBasePanel.WELSAVOWorksheetBasePanel_DragDrop(sender, e);
            }
        }

        /// <summary>
        /// A null instrument is ignored. The field is stored and the provider told before the title
        /// is built, so an exception while building the title is only logged and leaves the new
        /// instrument in place.
        /// </summary>
        public void SetInstrument(Data.Market.Instrument instr)
        {
            try
            {
                if (instr == null) return;
                this.instrument = instr;
                WELSAVOGlobals.queuePricesGridViewDataProvider.ChangeInstrument(this, instr);
                this.worksheetViewContainer.Title = @"Queue Prices - " + WELSAVOGlobals.definitions.GetFieldDisplayValue(602,instr).ToString();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void WELSAVOQueuePricesDataGridView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(Data.Market.Instrument)))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            else
            {
                WorksheetBasePanel.WELSAVOWorksheetBasePanel_DragEnter(sender, e);
            }

           
        }

        public int MarketID
        {
            get { return this.marketID; }
        }
        public string InstrCode
        {
            get { return this.instrCode; }
        }


        /// <summary>
        /// Matches Blink's signature so Blink can re-post itself through BeginInvoke.
        /// </summary>
        private delegate void BlinkCellDelegate(int r, int c);
        
        private void unblinkTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                foreach (BlinkCell bc in blinkCells)
                {
                    // InvalidateCell only queues a repaint. That paint runs after Clear below, so
                    // each cell is redrawn without its highlight.
                    this.InvalidateCell(bc.c, bc.r);
                }
                blinkCells.Clear();
            }
             catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }
        }

        /// <summary>
        /// On a non-UI thread, the call is re-posted to the UI thread with the same arguments and
        /// returns at once. On the UI thread, the cell is marked and repainted. A duplicate mark is
        /// harmless because Contains only checks for presence.
        /// </summary>
        public void Blink(int row, int col)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    BlinkCellDelegate d = new BlinkCellDelegate(Blink);
                    this.BeginInvoke(d, new object[] { row, col });
                    return;
                }
               
                blinkCells.Add(new BlinkCell(row, col));
                InvalidateCell(col, row);
                
                
                
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void WELSAVOQueuePricesDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

            try
            {
                // Header rows have index -1 and return here without setting Handled, so they get
                // the default painting.
                if (e.RowIndex < 0 || e.RowIndex >= RowCount) return;

                Color colBlink = WELSAVOGlobals.queuePricesGridViewDataProvider.GetColor(this, e.RowIndex, e.ColumnIndex);

                Brush backgroundBrush;
                Brush foregroundBrush;

                // A marked cell is drawn inverted: the provider's colour fills the background and
                // the text takes the cell's back colour. Other cells use the provider's colour for
                // the text over either the selection colour or the style's back colour.
                if (blinkCells.Contains(new BlinkCell(e.RowIndex, e.ColumnIndex)))
                {
                    backgroundBrush = new SolidBrush(colBlink);
                    foregroundBrush = new SolidBrush(e.CellStyle.BackColor);
                }
                else if (Rows[e.RowIndex].Selected)
                {
                    backgroundBrush = new SolidBrush(SelectionColor);
                    foregroundBrush = new SolidBrush(colBlink);
                }
                else
                {
                    backgroundBrush = new SolidBrush(e.CellStyle.BackColor);
                    foregroundBrush = new SolidBrush(colBlink);
                }


                Brush gridBrush = new SolidBrush(GridColor);
                Pen gridPen = new Pen(gridBrush);


                // Grid lines are drawn only along each cell's bottom and right edges, so
                // neighbouring cells do not double them.
                e.Graphics.FillRectangle(backgroundBrush, e.CellBounds);
                e.Graphics.DrawLine(gridPen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                e.Graphics.DrawLine(gridPen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);

                if (e.Value != null)
                {
                    string val = e.Value.ToString();
                    // Floats and doubles are shown with three decimals, whatever the cell's
                    // Format.
                    if (e.Value.GetType() == typeof(float))
                    {
                        float f = (float)e.Value;
                        val = f.ToString("F3");

                    }
                    else if (e.Value.GetType() == typeof(double))
                    {
                        double f = (double)e.Value;
                        val = f.ToString("F3");

                    }

                    // Numbers are right-aligned with a 2-pixel margin. For example, a cell at
                    // X=100 that is 80 wide, holding text 30 wide, draws at 100 + (80 − 30) − 2 =
                    // 148. Other values are left-aligned at X+2.
                    if (e.Value.GetType() == typeof(float) || e.Value.GetType() == typeof(double) || e.Value.GetType() == typeof(int) || e.Value.GetType() == typeof(long))
                    {

                        SizeF strSize = e.Graphics.MeasureString(val, e.CellStyle.Font);
                        e.Graphics.DrawString(val,
                                            e.CellStyle.Font,
                                            foregroundBrush,
                                            e.CellBounds.X + (e.CellBounds.Width - strSize.Width) - 2.0F,
                                            e.CellBounds.Y + 2,
                                            StringFormat.GenericDefault);

                    }
                    else
                    {
                        e.Graphics.DrawString(val,
                                               e.CellStyle.Font,
                                               foregroundBrush,
                                               e.CellBounds.X + 2,
                                               e.CellBounds.Y + 2,
                                               StringFormat.GenericDefault);
                    }

                }

                // Handled suppresses the default painting, so this drawing is all that appears in
                // body cells.
                e.Handled = true;

                backgroundBrush.Dispose();
                foregroundBrush.Dispose();
                gridBrush.Dispose();
                gridPen.Dispose();
            }
             catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }
        }

        /// <summary>
        /// From another thread, the refresh is posted to the UI thread and the call returns before
        /// it runs.
        /// </summary>
        public override void Refresh()
        {
            
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(this.Refresh));
                }
                else
                {

                    base.Refresh();
                }
            }
             catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }
        }

        /// <summary>
        /// Unregistering stops the provider from using this grid after disposal, and the timer is
        /// stopped so no further ticks reach it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                WELSAVOGlobals.queuePricesGridViewDataProvider.UnregisterQueuePricesGridView(this);
                unblinkTimer.Stop();
                unblinkTimer.Dispose();
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// The getter adds "Instrument" as "marketID,segmentID,key", e.g. "1,2,K" for market 1,
        /// segment 2, key K. The setter applies the base parameters first, then parses the three
        /// parts and looks the instrument up in the market data cache. If that lookup gives null,
        /// the field is null and SetInstrument is not called. Parse errors are logged.
        /// </summary>
        public override Dictionary<string, string> SaveParams
        {
            get
            {

                Dictionary<string, string> ret = base.SaveParams;
                if (instrument != null)
                {
                    ret.Add("Instrument", instrument.MarketID + "," + instrument.MarketSegment.MarketSegmentID + "," + instrument.Key);
                }

                return ret;
            }
            set
            {
                try
                {

                    Dictionary<string, string> d = value;
                    base.SaveParams = d;
                    if (value.ContainsKey("Instrument"))
                    {
                        string instrStr = d["Instrument"];
                        string[] splittedStr = instrStr.Split(new string[] { "," }, StringSplitOptions.None);
                        int marketId = int.Parse(splittedStr[0]);
                        int marketSegmentId = int.Parse(splittedStr[1]);
                        string key = splittedStr[2];

                        this.instrument = WELSAVOGlobals.marketDataCache.GetInstrument(marketId, marketSegmentId, key);

                        if (this.instrument != null)
                        {
                            this.SetInstrument(this.instrument);
                        }
                    }

                }
                  catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }
            }

        }
    }
}
