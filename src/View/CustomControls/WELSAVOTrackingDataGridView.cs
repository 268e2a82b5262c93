/*
 * Shows trade ticks for one instrument in a grid whose row count and cell values come from the
 * shared trackingGridViewDataProvider through CellValueNeeded, and is also the base of
 * WELSAVOBusinessDoneDataGridView. An instrument can arrive through the property, an F4 dialog,
 * drag-and-drop, restored saved parameters or the constructor, and all of these go through
 * SetInstrument. SetInstrument rebuilds the columns from the segment's tracking fields, marks the
 * container busy and starts a background worker. The worker tells the provider about the change
 * and loads historical data. Its completion sets the window title and row count and clears Busy.
 * AddRow and Refresh marshal themselves onto the UI thread.
 */
using System;
using System.Collections.Generic;
using FenneDor.Globals;
using System.ComponentModel;
using FenneDor.Data.ConfigDefinitions;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Market;
using System.Windows.Forms;
using System.Drawing;
using FenneDor.Data;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Grid of trade ticks for one instrument. The exact-type checks throughout let
    /// WELSAVOBusinessDoneDataGridView reuse this class while skipping tracking-only setup,
    /// columns and painting.
    /// </summary>
    class WELSAVOTrackingDataGridView : WELSAVODataGridView
    {
        public Instrument Instrument
        {
            get
            {
                return this.instrument;
            }

            set
            {
                this.SetInstrument(value);
            }
        }

        /// <summary>
        /// Protected so the business-done subclass can read it. SetInstrument assigns it only after
        /// its checks pass, but SaveParams assigns it directly, possibly to null.
        /// </summary>
        protected Instrument instrument = null;
        /// <summary>
        /// A single worker, so loads for successive instruments run one after another, never in
        /// parallel.
        /// </summary>
        private BackgroundWorker dataDownloadBackgroundWorker = new BackgroundWorker();

        public WELSAVOTrackingDataGridView(WELSAVOWorksheetViewContainer vc) : base("fisview:///tracking/default", vc)
        {
            if (this.GetType() == typeof(WELSAVOTrackingDataGridView))
            {
                // Placeholder columns: SetInstrument clears them and builds the real set from the
                // segment's tracking fields.
                this.Columns.Add("timestamp", "Timestamp");
                this.Columns.Add("qty", "Qty");
                this.Columns.Add("last", "Last");
                this.Columns.Add("change", "Change");
                this.Columns.Add("bcum", "BCum");
                this.Columns.Add("buy", "Buy");
                this.Columns.Add("sell", "Sell");
                this.Columns.Add("scum", "SCum");
                this.Columns.Add("vol", "Vol");

                // Registered with the shared provider only for this exact type. Dispose calls
                // UnregisterTrackingGridView for every instance.
                WELSAVOGlobals.trackingGridViewDataProvider.RegisterTrackingGridView(this);
            }

            this.CellValueNeeded += new DataGridViewCellValueEventHandler(this.WELSAVOTrackingDataGridView_CellValueNeeded);
            this.ReadOnly = true;

            this.AllowDrop = true;
            this.DragEnter += new DragEventHandler(WELSAVOTrackingDataGridView_DragEnter);
            this.DragDrop += new DragEventHandler(WELSAVOTrackingDataGridView_DragDrop);

            this.dataDownloadBackgroundWorker.DoWork += new DoWorkEventHandler(dataDownloadBackgroundWorker_DoWork);
            this.dataDownloadBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(dataDownloadBackgroundWorker_RunWorkerCompleted);

            this.KeyDown += new KeyEventHandler(WELSAVOTrackingDataGridView_KeyDown);
            this.Click += new EventHandler(WELSAVOTrackingDataGridView_Click);

            // Two dialogs are built for every instance. FindSymbol opens the tracking edit dialog
            // for this exact type; that dialog also supplies the From/To dates read by the worker.
            // Subclasses get the plain symbol dialog.
            this.selectInstrumentUserControl = new InputSymbol();
            this.selectInstrumentDialog = new WELSAVODialog(selectInstrumentUserControl, "Select Instrument");

            this.selectInstrumentUserControl.Accept += new EventHandler(selectInstrumentUserControl_Accept);

            this.selectTrackingInstrumentUserControl = new CustomControls.Dialog.WELSAVOTrackingEdit();
            this.selectTrackingInstrumentDialog = new WELSAVODialog(selectTrackingInstrumentUserControl, "Select Instrument");

            this.selectTrackingInstrumentUserControl.Accept += new EventHandler(selectTrackingInstrumentUserControl_Accept);

            if (this.GetType() == typeof(WELSAVOTrackingDataGridView))
            {
                        // Opens on the application-wide selected instrument, which a click on any
                        // tracking grid sets.
                        if (WELSAVOGlobals.userDataCache.SelectedInstrument != null)
                        {
                            this.SetInstrument(WELSAVOGlobals.userDataCache.SelectedInstrument);
                        }
            }

            if (this.GetType() == typeof(WELSAVOTrackingDataGridView))
            {
                this.CellPainting += new DataGridViewCellPaintingEventHandler(WELSAVOTrackingDataGridView_CellPainting);
            }
        }

        /// <summary>
        /// Paints each data cell itself: the background (the selection colour when the row is
        /// selected), the bottom and right grid lines, then the value in the colour the provider
        /// returns for this row and field. Header cells, with a row index of -1, are left to
        /// default painting. If anything throws, for example a column that is not a
        /// WELSAVODataGridViewTextBoxColumn, the exception is swallowed and the grid paints the
        /// cell normally, because Handled is still false.
        /// </summary>
        void WELSAVOTrackingDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if ((e.RowIndex >= 0) && (e.RowIndex < this.RowCount))
                {
                    Color clr =
                        WELSAVOGlobals.trackingGridViewDataProvider.GetColor(this, e.RowIndex, ((WELSAVODataGridViewTextBoxColumn)this.Columns[e.ColumnIndex]).FieldInfo);

                    Brush bgBrush;
                    Brush textBrush;

                    if (this.Rows[e.RowIndex].Selected)
                    {
                        bgBrush = new SolidBrush(this.SelectionColor);
                        textBrush = new SolidBrush(clr);
                    }
                    else
                    {
                        bgBrush = new SolidBrush(e.CellStyle.BackColor);
                        textBrush = new SolidBrush(clr);
                    }

                    Brush gridLineBrush = new SolidBrush(this.GridColor);
                    Pen gridLinePen = new Pen(gridLineBrush);

                    e.Graphics.FillRectangle(bgBrush, e.CellBounds);
                    e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                    e.Graphics.DrawLine(gridLinePen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);

                    if (e.Value != null)
                    {
                        // Floats and doubles get three decimals, so 1.5f is shown as 1.500. Other
                        // values use their ToString text.
                        string strVal = e.Value + "";

                        if (e.Value.GetType() == typeof(float))
                        {
                            float f = (float)e.Value;
                            strVal = f.ToString("F3");
                        }
                        else if (e.Value.GetType() == typeof(double))
                        {
                            double d = (double)e.Value;
                            strVal = d.ToString("F3");
                        }

                        if ((e.Value.GetType() == typeof(float)) ||
                            (e.Value.GetType() == typeof(double)) ||
                            (e.Value.GetType() == typeof(int)) ||
                            (e.Value.GetType() == typeof(long)))
                        {
                            // Numbers are right-aligned: the text is measured so it ends 2 px
                            // inside the cell's right edge. Other values are drawn 2 px from the
                            // left edge.
                            SizeF f = e.Graphics.MeasureString(strVal, e.CellStyle.Font);
                            e.Graphics.DrawString(strVal, e.CellStyle.Font, textBrush, e.CellBounds.X + e.CellBounds.Width - f.Width - 2, e.CellBounds.Y + 2, StringFormat.GenericDefault);
                        }
                        else
                        {
                            e.Graphics.DrawString(strVal, e.CellStyle.Font, textBrush, e.CellBounds.X + 2, e.CellBounds.Y + 2, StringFormat.GenericDefault);
                        }
                    }

                    // Handled stops the grid from painting the cell again over this drawing.
                    e.Handled = true;

                    bgBrush.Dispose();
                    textBrush.Dispose();
                    gridLineBrush.Dispose();
                    gridLinePen.Dispose();
                }
            }
            catch { }
        }

        /// <summary>
        /// SetInstrument does not compare with the current instrument, so accepting the same
        /// instrument again reloads it and picks up a changed date range. Focus then returns to the
        /// grid so F4 and F5 reach it.
        /// </summary>
        void selectTrackingInstrumentUserControl_Accept(object sender, EventArgs e)
        {
            this.SetInstrument(this.selectTrackingInstrumentUserControl.SelectedInstrument);
            this.Select();
            this.Focus();
        }

        /// <summary>
        /// Publishes this grid's instrument, possibly null, as the selection that newly created
        /// tracking grids open on.
        /// </summary>
        void WELSAVOTrackingDataGridView_Click(object sender, EventArgs e)
        {
            WELSAVOGlobals.userDataCache.SelectedInstrument = instrument;
        }

        private WELSAVODialog selectInstrumentDialog;
        private InputSymbol selectInstrumentUserControl;

        private WELSAVODialog selectTrackingInstrumentDialog;
        private FenneDor.View.CustomControls.Dialog.WELSAVOTrackingEdit selectTrackingInstrumentUserControl;

        /// <summary>
        /// Prefills the dialog with the current instrument. The choice is applied by the dialog's
        /// Accept handler, not by this method.
        /// </summary>
        public void FindSymbol()
        {
            if (this.GetType() == typeof(WELSAVOTrackingDataGridView))
            {
                this.selectTrackingInstrumentUserControl.SelectedInstrument = this.instrument;
                this.selectTrackingInstrumentDialog.ShowDialog();
            }
            else
            {
                this.selectInstrumentUserControl.SelectedInstrument = this.instrument;
                this.selectInstrumentDialog.ShowDialog();
            }
        }

        void WELSAVOTrackingDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // F4 opens instrument selection only when Alt is not held, so Alt+F4 is not
                // handled here.
                if (((e.KeyCode == Keys.F4) && !e.Alt))
                {
                    this.FindSymbol();
                }
                else if (e.KeyCode == Keys.F5)
                {
                    this.Reload();
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch (System.Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public void Reload()
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        void selectInstrumentUserControl_Accept(object sender, EventArgs e)
        {
            try
            {
                this.SetInstrument(this.selectInstrumentUserControl.SelectedInstrument);
                this.Select();
                this.Focus();
            }
            catch (System.Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it queues itself with BeginInvoke and
        /// returns at once. On the UI thread it resyncs RowCount from the provider before
        /// repainting, so rows added by the provider show up.
        /// </summary>
        public override void Refresh()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(Refresh));
            }
            else
            {
                if (this.GetType() == typeof(WELSAVOTrackingDataGridView))
                {
                    this.RowCount = WELSAVOGlobals.trackingGridViewDataProvider.GetTrackingRowCount(this);
                }
                else if (this.GetType() == typeof(WELSAVOBusinessDoneDataGridView))
                {
                    // The business-done grid is given one row more than the provider's count; the
                    // worker completion uses the same +1.
                    this.RowCount = WELSAVOGlobals.trackingGridViewDataProvider.GetBusinessDoneRowCount(((WELSAVOBusinessDoneDataGridView)this)) + 1;
                }

                base.Refresh();
            }
        }

        /// <summary>
        /// BackgroundWorker runs this on a thread-pool thread, so it reads fields but touches no
        /// control. Exceptions are logged here rather than reaching e.Error, so the completion
        /// handler still runs.
        /// </summary>
        void dataDownloadBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The instrument loaded goes to the completion, which compares it with the
                // current one.
                e.Result = instrument;
                // The provider is told about the new instrument before any history is loaded for
                // it.
                WELSAVOGlobals.trackingGridViewDataProvider.ChangeInstrument(this, instrument);

                if (GetType() == typeof(WELSAVOTrackingDataGridView))
                {
                    WELSAVOGlobals.trackingGridViewDataProvider.LoadHistoricalTrackingData(this,
                        selectTrackingInstrumentUserControl.FromDate, selectTrackingInstrumentUserControl.ToDate);
                }
            }
            catch (System.Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Raised on the UI thread that started the worker, so it can update the title and rows
        /// directly.
        /// </summary>
        void dataDownloadBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.IsDisposed || this.Disposing)
                {
                    return;
                }

                // Another instrument was picked while this one loaded: that one is loaded now.
                if (e.Result != instrument)
                {
                    // The worker no longer counts as busy while this event is raised, so it can be
                    // restarted from here.
                    this.dataDownloadBackgroundWorker.RunWorkerAsync();
                    return;
                }

                // Parent.Parent is assumed to be the WELSAVOWorksheetViewContainer. Another
                // layout throws here and is logged, and Busy stays set.
                if (this.GetType() == typeof(WELSAVOTrackingDataGridView))
                {
                    ((WELSAVOWorksheetViewContainer)this.Parent.Parent).Title =
                        "Tracking - " + WELSAVOGlobals.definitions.GetFieldDisplayValue(FIELD_DEFINITIONS.INSTRUMENT_DESC, instrument);

                    this.RowCount = WELSAVOGlobals.trackingGridViewDataProvider.GetTrackingRowCount(this);
                }
                else if (this.GetType() == typeof(WELSAVOBusinessDoneDataGridView))
                {
                    ((WELSAVOWorksheetViewContainer)this.Parent.Parent).Title =
                        "Business Done - " + WELSAVOGlobals.definitions.GetFieldDisplayValue(FIELD_DEFINITIONS.INSTRUMENT_DESC, instrument);

                    this.RowCount = WELSAVOGlobals.trackingGridViewDataProvider.GetBusinessDoneRowCount(((WELSAVOBusinessDoneDataGridView)this)) + 1;
                }

                this.Refresh();
                // Busy is cleared only when the loaded instrument matches the current one. The
                // restart path above leaves it set until the follow-up load completes.
                this.Busy = false;
            }
            catch (System.Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        void WELSAVOTrackingDataGridView_DragEnter(object sender, DragEventArgs e)
        {
            // Dragged instruments are accepted as a copy; any other data goes to the worksheet
            // panel's own drag handling.
            if (e.Data.GetDataPresent(typeof(Instrument)))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                this.WorksheetBasePanel.WELSAVOWorksheetBasePanel_DragEnter(sender, e);
            }
        }

        void WELSAVOTrackingDataGridView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(Instrument)))
            {
                // A dropped instrument replaces the current one through SetInstrument, which also
                // starts its load.
                Instrument instr = (Instrument)e.Data.GetData(typeof(Instrument));
                this.SetInstrument(instr);
            }
            else
            {
                this.WorksheetBasePanel.WELSAVOWorksheetBasePanel_DragDrop(sender, e);
            }
        }

        /// <summary>
        /// Ignores null and instruments whose segment has no tracking fields, leaving the current
        /// instrument and columns unchanged. An instrument with no MarketSegment throws, and the
        /// exception is logged. Otherwise it stores the instrument, marks the container busy and,
        /// for the exact tracking type, builds one column per tracking field in the segment's
        /// order.
        /// </summary>
        public void SetInstrument(Instrument instr)
        {
            try
            {
                if ((instr == null) ||
                    (instr.MarketSegment.TrackingFields == null) ||
                    (instr.MarketSegment.TrackingFields.Length == 0))
                {
                    return;
                }

                this.instrument = instr;
                this.Busy = true;

                if (this.GetType() == typeof(WELSAVOTrackingDataGridView))
                {
                    int marketID = this.instrument.MarketID;

                    /* build columns from the market segment's tracking fields */
                    this.Columns.Clear();

                    foreach (int fieldID in this.instrument.MarketSegment.TrackingFields)
                    {
                        WELSAVODataGridViewTextBoxColumn col = new WELSAVODataGridViewTextBoxColumn(marketID, fieldID);
                        col.HeaderText = col.FieldInfo.DefaultHeaderText;

                        // Field IDs from 1 to 199 get the F3 format, so 2.5 is shown as 2.500. ID
                        // 200 and above, and 0 or below, keep the default format.
                        if ((fieldID > 0) && (fieldID <200))
                            col.DefaultCellStyle.Format = "F3";

                        if (fieldID == (int)FIELD_DEFINITIONS.BUSINESS_DONE_BROKER_SEAT)
                        {
                            col.Width = 180;
                        }
                                        
                        this.Columns.Add(col);
                    }
                }

                // While a load is still running, its completion starts the load of this
                // instrument.
                if (!this.dataDownloadBackgroundWorker.IsBusy)
                    this.dataDownloadBackgroundWorker.RunWorkerAsync();
            }
            catch (System.Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Write-only pass-through to the hosting container's Busy. SetInstrument sets it to true
        /// and the worker completion sets it to false.
        /// </summary>
        public bool Busy
        {
            set
            {
                this.WorksheetViewContainer.Busy = value;
            }
        }

        /// <summary>
        /// Unregisters from the provider and disposes the worker and both dialogs. A load still
        /// running can finish afterwards, and the IsDisposed check in the completion handler
        /// returns early for it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                WELSAVOGlobals.trackingGridViewDataProvider.UnregisterTrackingGridView(this);
                this.dataDownloadBackgroundWorker.Dispose();
                this.selectInstrumentDialog.Dispose();
                this.selectTrackingInstrumentDialog.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With no instrument every cell is empty. Cells of any type other than these two exact
        /// types are given no value.
        /// </summary>
        protected virtual void WELSAVOTrackingDataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                if (this.instrument != null)
                {
                    if (this.GetType() == typeof(WELSAVOTrackingDataGridView))
                    {
                        /* regular tracking data grid view */
                        e.Value = WELSAVOGlobals.trackingGridViewDataProvider.GetCellValue(this, e.RowIndex, ((WELSAVODataGridViewTextBoxColumn)this.Columns[e.ColumnIndex]).FieldInfo);
                    }
                    else if (this.GetType() == typeof(WELSAVOBusinessDoneDataGridView))
                    {
                        /* business done data grid view */
                        e.Value = WELSAVOGlobals.trackingGridViewDataProvider.GetBusinessDoneCellValue((WELSAVOBusinessDoneDataGridView)this, e.RowIndex, e.ColumnIndex);
                    }
                }
                else
                {
                    e.Value = null;
                }
            }
            catch (System.Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Signature used to pass AddRow and its argument through BeginInvoke.
        /// </summary>
        public delegate void InvalidateRowDelegate(int rowIndex);

        /// <summary>
        /// Sets RowCount to rowIndex + 1, so index 9 gives 10 rows, and off the UI thread it
        /// re-posts itself first. For the two known types, the Refresh that follows resets RowCount
        /// from the provider again.
        /// </summary>
        public void AddRow(int rowIndex)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new InvalidateRowDelegate(this.AddRow), rowIndex);
                }
                else
                {
                    this.RowCount = rowIndex + 1;
                    this.Refresh();
                }
            }
            catch (System.Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Adds "marketID,segmentID,key" to the base parameters when an instrument is set, for
        /// example "3,12,ABC".
        /// </summary>
        public override Dictionary<string, string> SaveParams
        {
            get
            {
                Dictionary<string, string> parent = base.SaveParams;

                if (this.instrument != null)
                {
                    parent.Add("Instrument", this.instrument.MarketID + "," +
                        this.instrument.MarketSegment.MarketSegmentID + "," +
                        this.instrument.Key);
                }

                return parent;
            }
            // Splits the saved entry on commas, looks the instrument up in the market cache and
            // applies it through SetInstrument, then passes all parameters to the base. A
            // malformed entry throws in int.Parse or in the array index; it is logged, and the
            // base setter is then skipped as well.
            set
            {
                try
                {
                    Dictionary<string, string> InputSavedParameters = value;

                    if (value.ContainsKey("Instrument"))
                    {
                        string memorableParams = (string)InputSavedParameters["Instrument"];
                        string[] instr = memorableParams.Split(new string[] { "," }, StringSplitOptions.None);

                        int marketID = int.Parse(instr[0]);
                        int marketSegmentID = int.Parse(instr[1]);
                        string instrKey = instr[2];

                        this.instrument = WELSAVOGlobals.marketDataCache.GetInstrument(marketID, marketSegmentID, instrKey);

                        if (this.instrument != null)
                        {
                            this.SetInstrument(this.instrument);
                        }
                    }
                    base.SaveParams = InputSavedParameters;
                }
                catch (System.Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }
    }
}
