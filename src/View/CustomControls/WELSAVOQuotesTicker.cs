/*
 * Scrolls the ticker list leftward across a black band. A 40 ms timer moves the shared offset left
 * by Speed pixels and invalidates. OnPaint measures every entry, puts the offset back at the right
 * edge once the whole pass has left the band, and draws only the entries that overlap the band.
 * Hovering stops the movement, and the timer runs only while the control is visible; speed and
 * dock changes are written straight to the user data cache.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.User.QuotesTicker;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// A band scrolling the instruments of the user's ticker list with their last price and
    /// change. The entries follow the live updates themselves (QuotesTickerDataUnit), so each
    /// frame draws their current values. Speed and dock side are the user's ticker settings.
    /// </summary>
    public class WELSAVOQuotesTicker : Control
    {
        /// <summary>
        /// Fastest speed; a speed is the number of pixels moved per frame.
        /// </summary>
        private const int MAX_SPEED = 10;

        /// <summary>
        /// Owns the timer and the context menu, so Dispose frees both through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer scrollTimer;
        private System.Windows.Forms.ContextMenuStrip tickerContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fasterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem slowerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dockTopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dockBottomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;

        /// <summary>
        /// Left edge of the first entry; it runs from the right edge to the left.
        /// </summary>
        private int offset = 0;
        /// <summary>
        /// Set while the mouse is over the band; ticks then neither move the offset nor invalidate.
        /// </summary>
        private bool paused = false;

        public WELSAVOQuotesTicker()
        {
            InitializeComponent();

            // User painting with double buffering avoids flicker from the 25 repaints a second,
            // and ResizeRedraw repaints the whole band when its width changes.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            this.Font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
            // One line of text plus 8 pixels of margin.
            this.Height = this.Font.Height + 8;
            this.Dock = WELSAVOGlobals.userDataCache.QuotesTickerDock;
        }

        /// <summary>
        /// Pixels moved per frame, from 1 to MAX_SPEED; kept with the user settings.
        /// </summary>
        public int Speed
        {
            get { return WELSAVOGlobals.userDataCache.QuotesTickerSpeed; }
            // Clamped on write only: setting 11 stores 10, and setting 0 stores 1.
            set { WELSAVOGlobals.userDataCache.QuotesTickerSpeed = Math.Max(1, Math.Min(MAX_SPEED, value)); }
        }

        /// <summary>
        /// Top or bottom of the main window; kept with the user settings.
        /// </summary>
        public void SetDock(DockStyle dock)
        {
            WELSAVOGlobals.userDataCache.QuotesTickerDock = dock;
            this.Dock = dock;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // No ticks while hidden, so the offset stays where it was until the ticker is shown
            // again.
            scrollTimer.Enabled = this.Visible;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            paused = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            paused = false;
        }

        void scrollTimer_Tick(object sender, EventArgs e)
        {
            if (paused)
            {
                return;
            }
            // At speed 3 this moves 3 pixels every 40 ms, that is 75 pixels a second.
            offset -= Speed;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                g.Clear(Color.Black);

                QuotesTickerDataUnit[] units = WELSAVOGlobals.userDataCache.QuotesTickerInstrList.ToArray();
                if (units.Length == 0)
                {
                    TextRenderer.DrawText(g, "Quotes Ticker: right-click a quote row and choose \"Add to Ticker\"", Font, ClientRectangle, Color.Gray, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                    return;
                }

                // One pass of the whole list; when it has left the band it comes in again from
                // the right edge.
                int totalWidth = 0;
                int[] widths = new int[units.Length];
                for (int i = 0; i < units.Length; i++)
                {
                    widths[i] = MeasureUnit(g, units[i]);
                    totalWidth += widths[i];
                }
                // Wraps when the last entry's right edge has passed the left edge, or when the
                // band was narrowed below the offset. With Width 800 and totalWidth 1200, offset
                // -1201 gives -1 < 0, so the offset becomes 800. The initial offset 0 passes
                // neither test, so the first pass starts at the left edge.
                if (offset + totalWidth < 0 || offset > Width)
                {
                    offset = Width;
                }

                int x = offset;
                for (int i = 0; i < units.Length; i++)
                {
                    // Skips entries lying wholly outside the band. x still advances by their
                    // width, so the entries after them keep their places.
                    if (x + widths[i] > 0 && x < Width)
                    {
                        DrawUnit(g, units[i], x);
                    }
                    x += widths[i];
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// The three parts of an entry: symbol in white, last price in yellow, change in green
        /// when up, red when down.
        /// </summary>
        private string[] UnitTexts(QuotesTickerDataUnit unit)
        {
            // Only a positive change gets a "+"; a negative one already carries "-" from
            // formatting, and zero has no sign.
            return new string[] { unit.Symbol, unit.Last.ToString("0.000"), (unit.Change > 0 ? "+" : "") + unit.Change.ToString("0.000") };
        }

        private Color[] UnitColors(QuotesTickerDataUnit unit)
        {
            // Silver marks an unchanged price.
            Color changeColor = Color.Silver;
            if (unit.Change > 0)
            {
                changeColor = Color.Lime;
            }
            else if (unit.Change < 0)
            {
                changeColor = Color.Red;
            }
            return new Color[] { Color.White, Color.Yellow, changeColor };
        }

        /// <summary>
        /// Space after each part of an entry; the last one separates the entries.
        /// </summary>
        private static readonly int[] GAPS = new int[] { 6, 6, 40 };

        /// <summary>
        /// Must add the same gaps that DrawUnit advances by, or the wrap point would not match the
        /// drawn width. Parts of 40, 50 and 45 pixels give 40+6+50+6+45+40 = 187.
        /// </summary>
        private int MeasureUnit(Graphics g, QuotesTickerDataUnit unit)
        {
            string[] texts = UnitTexts(unit);
            int width = 0;
            for (int i = 0; i < texts.Length; i++)
            {
                width += TextRenderer.MeasureText(g, texts[i], Font, Size.Empty, TextFormatFlags.NoPadding).Width + GAPS[i];
            }
            return width;
        }

        private void DrawUnit(Graphics g, QuotesTickerDataUnit unit, int x)
        {
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.VerticalCenter;
            string[] texts = UnitTexts(unit);
            Color[] colors = UnitColors(unit);
            for (int i = 0; i < texts.Length; i++)
            {
                int width = TextRenderer.MeasureText(g, texts[i], Font, Size.Empty, flags).Width;
                // Each part gets a rectangle of its own width and the full height, so
                // VerticalCenter centres it in the band.
                TextRenderer.DrawText(g, texts[i], Font, new Rectangle(x, 0, width, Height), colors[i], flags);
                x += width + GAPS[i];
            }
        }

        #region Context menu

        void tickerContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Items are enabled and checked from the current state each time the menu opens, so
            // Faster is greyed at speed 10 and Slower at 1.
            fasterToolStripMenuItem.Enabled = Speed < MAX_SPEED;
            slowerToolStripMenuItem.Enabled = Speed > 1;
            dockTopToolStripMenuItem.Checked = (Dock == DockStyle.Top);
            dockBottomToolStripMenuItem.Checked = (Dock == DockStyle.Bottom);
            clearToolStripMenuItem.Enabled = WELSAVOGlobals.userDataCache.QuotesTickerInstrList.Count > 0;
        }

        void fasterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The setter's clamp keeps the speed within 1 to MAX_SPEED, even if the item is
            // clicked while already at the limit.
            Speed = Speed + 1;
        }

        void slowerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Speed = Speed - 1;
        }

        void dockTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetDock(DockStyle.Top);
        }

        void dockBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetDock(DockStyle.Bottom);
        }

        void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WELSAVOGlobals.userDataCache.ClearQuotesTickerInstrList();
            // Repaints at once, so the hint text replaces the entries without waiting for a tick.
            Invalidate();
        }

        void hideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hiding raises OnVisibleChanged, which stops the scroll timer.
            this.Visible = false;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is only configured here at 40 ms; OnVisibleChanged enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.scrollTimer = new System.Windows.Forms.Timer(this.components);
            this.tickerContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fasterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.slowerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tickerContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // scrollTimer
            // 
            this.scrollTimer.Interval = 40;
            this.scrollTimer.Tick += new System.EventHandler(this.scrollTimer_Tick);
            // 
            // tickerContextMenuStrip
            // 
            this.tickerContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fasterToolStripMenuItem,
            this.slowerToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.dockTopToolStripMenuItem,
            this.dockBottomToolStripMenuItem,
            new System.Windows.Forms.ToolStripSeparator(),
            this.clearToolStripMenuItem,
            this.hideToolStripMenuItem});
            this.tickerContextMenuStrip.Name = "tickerContextMenuStrip";
            this.tickerContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.tickerContextMenuStrip_Opening);
            // 
            // fasterToolStripMenuItem
            // 
            this.fasterToolStripMenuItem.Name = "fasterToolStripMenuItem";
            this.fasterToolStripMenuItem.Text = "Faster";
            this.fasterToolStripMenuItem.Click += new System.EventHandler(this.fasterToolStripMenuItem_Click);
            // 
            // slowerToolStripMenuItem
            // 
            this.slowerToolStripMenuItem.Name = "slowerToolStripMenuItem";
            this.slowerToolStripMenuItem.Text = "Slower";
            this.slowerToolStripMenuItem.Click += new System.EventHandler(this.slowerToolStripMenuItem_Click);
            // 
            // dockTopToolStripMenuItem
            // 
            this.dockTopToolStripMenuItem.Name = "dockTopToolStripMenuItem";
            this.dockTopToolStripMenuItem.Text = "Dock Top";
            this.dockTopToolStripMenuItem.Click += new System.EventHandler(this.dockTopToolStripMenuItem_Click);
            // 
            // dockBottomToolStripMenuItem
            // 
            this.dockBottomToolStripMenuItem.Name = "dockBottomToolStripMenuItem";
            this.dockBottomToolStripMenuItem.Text = "Dock Bottom";
            this.dockBottomToolStripMenuItem.Click += new System.EventHandler(this.dockBottomToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Text = "Clear Ticker";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // hideToolStripMenuItem
            // 
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            this.hideToolStripMenuItem.Text = "Hide Ticker";
            this.hideToolStripMenuItem.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
            // 
            // WELSAVOQuotesTicker
            // 
            this.ContextMenuStrip = this.tickerContextMenuStrip;
            this.Name = "WELSAVOQuotesTicker";
            this.tickerContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
