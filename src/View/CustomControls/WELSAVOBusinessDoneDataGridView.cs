using System;
using System.Windows.Forms;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Business done of one instrument: one row per traded or quoted price with its normal, OMMT
    /// and total volume of the day, the volume of the last hour and five minutes and the queued
    /// buy (positive) or sell (negative) quantity at that price, followed by a blank row, the
    /// caption row and the totals row. The rows are aggregated by the tracking provider, which
    /// does not re-aggregate on new trades, so the grid regenerates them on a timer; this also
    /// moves trades out of the hour and five-minute buckets as they age.
    /// </summary>
    class WELSAVOBusinessDoneDataGridView : WELSAVOTrackingDataGridView
    {
        private const int RegenerateInterval = 2000;

        private Timer regenerateTimer = new Timer();

        public WELSAVOBusinessDoneDataGridView(WELSAVOWorksheetViewContainer vc)
            : base(vc)
        {
            // The base passes the tracking address; this view is saved and reopened under its own.
            this.uri = "fisview:///businessdone/default";

            // Column order is the one the provider serves in GetBusinessDoneCellValue.
            this.Columns.Add("price", "Price");
            this.Columns.Add("nvol", "NVol");
            this.Columns.Add("ommtvol", "OMMTVol");
            this.Columns.Add("tvol", "TVol");
            this.Columns.Add("hour", "1 Hour");
            this.Columns.Add("fivemin", "5 Min");
            this.Columns.Add("buysellqty", "Buy/Sell Qty");
            this.Columns[0].DefaultCellStyle.Format = "F3";
            for (int i = 1; i < this.Columns.Count; i++)
            {
                this.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }

            // The base registers only the exact tracking type; Dispose in the base unregisters both.
            WELSAVOGlobals.trackingGridViewDataProvider.RegisterBusinessDoneGridView(this);

            regenerateTimer.Interval = RegenerateInterval;
            regenerateTimer.Tick += new EventHandler(regenerateTimer_Tick);
            regenerateTimer.Start();

            // Like a new tracking grid, a new business done grid starts on the shared selection.
            if (WELSAVOGlobals.userDataCache.SelectedInstrument != null)
            {
                this.SetInstrument(WELSAVOGlobals.userDataCache.SelectedInstrument);
            }
        }

        private void regenerateTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (this.instrument == null || this.IsDisposed || this.Disposing)
                {
                    return;
                }

                WELSAVOGlobals.trackingGridViewDataProvider.RegenerateBusinssDone(this);
                this.Refresh();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                regenerateTimer.Stop();
                regenerateTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
