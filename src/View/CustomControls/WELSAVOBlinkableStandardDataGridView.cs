/*
 * Owner-draws every data cell of the standard grid and lets callers make single cells blink
 * briefly. Blink records a cell in activeBlinkCells and repaints it. The CellPainting handler
 * draws any listed cell with foreground and background swapped. A free-running timer empties the
 * whole list on each tick and repaints those cells back to normal. Blink and UpdateCell may be
 * called from any thread; they marshal onto the UI thread, where the Windows Forms timer also
 * ticks, so the list is only touched there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenneDor.Globals;
using System.Drawing;

namespace FenneDor.View.CustomControls
{
    public class WELSAVOBlinkableStandardDataGridView : WELSAVOStandardDataGridView
    {
        /// <summary>
        /// Ticks every 1600 ms no matter when a cell was added, so a blink lasts anywhere from
        /// almost nothing up to 1600 ms.
        /// </summary>
        private Timer unblinkTimer = new Timer();

        /// <summary>
        /// Matches UpdateCell and Blink so they can re-post themselves through BeginInvoke.
        /// </summary>
        private delegate void BlinkCellDelegate(int r, int c);

        public class BlinkCell
        {
            public int row;
            public int col;

            public BlinkCell(int row, int col)
            {
                this.row = row;
                this.col = col;
            }

            public bool blinkActive = false;

            /// <summary>
            /// Used by List.Contains during painting: two cells are equal when row and col match,
            /// whatever their blinkActive flags.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj.GetType() != typeof(BlinkCell)) return false;
                if (((BlinkCell)obj).row == row && ((BlinkCell)obj).col == col) return true;
                return false;
            }
        };

        /// <summary>
        /// May hold duplicates when a cell blinks twice before a tick; membership alone decides the
        /// inverted painting.
        /// </summary>
        private List<BlinkCell> activeBlinkCells = new List<BlinkCell>();

        public WELSAVOBlinkableStandardDataGridView(string uri, WELSAVOWorksheetViewContainer vc)
            : base(uri, vc)
            {
            unblinkTimer.Interval = 1600;
            unblinkTimer.Tick += new EventHandler(unblinkTimer_Tick);
            unblinkTimer.Start();
            this.CellPainting += new DataGridViewCellPaintingEventHandler(WELSAVOBlinkableStandardDataGridView_CellPainting);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                unblinkTimer.Stop();
                unblinkTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void WELSAVOBlinkableStandardDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {

                // Header rows (index -1) and indexes beyond RowCount are left to default painting.
                if (e.RowIndex >= 0 && e.RowIndex < this.RowCount)
                {
                    // Every column must be a WELSAVODataGridViewTextBoxColumn; otherwise the cast
                    // throws into the catch, Handled stays false and the cell is painted the
                    // default way.
                    Color fgcolor = WELSAVOGlobals.stdGridViewDataProvider.GetColor(this,e.RowIndex, ((WELSAVODataGridViewTextBoxColumn)this.Columns[e.ColumnIndex]).FieldInfo);
                    Brush cellBackColor;
                    Brush cellTextColor;

                    if (activeBlinkCells.Contains(new BlinkCell(e.RowIndex, e.ColumnIndex)))
                    {
                        // A blinking cell swaps colours: the text colour fills the background and
                        // the text is drawn in the style's back colour.
                        cellBackColor = new SolidBrush(fgcolor);
                        cellTextColor = new SolidBrush(e.CellStyle.BackColor);
                    }
                    else if (Rows[e.RowIndex].Selected)
                    {
                        cellBackColor = new SolidBrush(this.SelectionColor);
                        cellTextColor = new SolidBrush(fgcolor);
                    }
                    else
                    {
                        cellBackColor = new SolidBrush(e.CellStyle.BackColor);
                        cellTextColor = new SolidBrush(fgcolor);
                    }
                    
                    //paint cell background.
                    Brush gridBrush = new SolidBrush(this.GridColor);
                    Pen p = new Pen(gridBrush);
                    e.Graphics.FillRectangle(cellBackColor, e.CellBounds);
                    // Only the bottom and right edges are drawn, one pixel inside the bounds, so
                    // neighbouring cells supply the other lines.
                    e.Graphics.DrawLine(p, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                    e.Graphics.DrawLine(p, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom );

                    //paint cell text:
                    string str;
                    if (e.Value != null)
                    {
                        // Concatenation turns any value into text; floats and doubles are then
                        // replaced with three decimals in the invariant culture, so 2.5 becomes
                        // 2.500.
                        str = e.Value + "";

                        if (((Object)e.Value).GetType() == typeof(float))
                        {
                            float val = (float)e.Value;
                            str = val.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if (((Object)e.Value).GetType() == typeof(double))
                        {
                            double val = (double)e.Value;
                            str = val.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
                        }

                        // Numeric types, and any value whose text is exactly 0, are right-aligned.
                        if (((Object)e.Value).GetType() == typeof(float) || ((Object)e.Value).GetType() == typeof(double) || ((Object)e.Value).GetType() == typeof(int) || ((Object)e.Value).GetType() == typeof(long) || e.Value.ToString() == "0")
                        {
                            //right align
                            SizeF sz = e.Graphics.MeasureString(str, e.CellStyle.Font);
                            // x is the right edge minus the measured width minus 2: a cell at X
                            // 100 with width 80 and text 30 wide starts drawing at 148.
                            e.Graphics.DrawString(str, e.CellStyle.Font, cellTextColor, e.CellBounds.X + e.CellBounds.Width - sz.Width - 2, e.CellBounds.Y + 2, StringFormat.GenericDefault);
                        }
                        else
                        {
                            //left align
                            e.Graphics.DrawString(str, e.CellStyle.Font, cellTextColor, e.CellBounds.X + 2, e.CellBounds.Y + 2, StringFormat.GenericDefault);
                        }
                    }

                    // Handled stops the grid from painting over the custom drawing.
                    e.Handled = true;
                    cellBackColor.Dispose();
                    cellTextColor.Dispose();
                    gridBrush.Dispose();
                    p.Dispose();
                }
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        void unblinkTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                foreach (BlinkCell bcell in activeBlinkCells)
                {
                    bcell.blinkActive = false;
                    // Skips cells beyond the current row or column count, since rows may have been
                    // removed after the blink began.
                    if (bcell.row < this.RowCount && bcell.col < this.ColumnCount)
                        InvalidateCell(bcell.col, bcell.row);
                }
                // Cleared after the loop because removing items inside foreach would throw.
                activeBlinkCells.Clear();
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public void UpdateCell(int row, int col)
        {
            try
            {
                // BeginInvoke posts the call and returns at once, so the repaint happens later on
                // the UI thread.
                if (this.InvokeRequired)
                {
                    BlinkCellDelegate blinkCallBack = new BlinkCellDelegate(UpdateCell);
                    this.BeginInvoke(blinkCallBack, new object[] { row, col });
                }
                else
                {
                    // Repaints the cell without adding it to the blink list.
                    InvalidateCell(col, row);
                }
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }
        public void Blink(int row, int col)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    BlinkCellDelegate blinkCallBack = new BlinkCellDelegate(Blink);
                    this.BeginInvoke(blinkCallBack, new object[] { row, col });
                }
                else
                {
                    // Only rows before the last one blink: with 10 rows, rows 0 to 8 qualify. col
                    // is not checked here.
                    if(row < this.RowCount-1)
                    {
                        BlinkCell bcell = new BlinkCell(row, col);
                        bcell.blinkActive = true;
                        // Invalidation only queues a repaint, so adding the cell right after still
                        // takes effect before it is painted.
                        InvalidateCell(col, row);
                        activeBlinkCells.Add(bcell);
                    }
                }
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }
    }
}
