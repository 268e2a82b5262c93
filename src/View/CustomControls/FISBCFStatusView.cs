/*
 * Shows the feed handler's live state in a two-column list. The constructor adds five fixed rows,
 * and RefreshStatus overwrites the second cell of each one. RefreshStatus runs on the UI thread in
 * three cases: once at construction, on each timer tick, and through BeginInvoke when the handler
 * raises Connected or Stopped. The handler and session are read from WELSAVOGlobals on every
 * refresh, and the event subscriptions taken in the constructor are dropped in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FenneDor.Globals;
using FenneDor.Plugins;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Dock panel showing the state of the market data feed: its status, the broadcaster it
    /// talks to and the counters of what it has read. The status follows the handler's
    /// Connected/Stopped events; the counters are read once a second.
    /// </summary>
    public class FISBCFStatusView : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView statusListView;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader valueColumnHeader;
        private System.Windows.Forms.Timer refreshTimer;

        /// <summary>
        /// The rows are kept as fields so RefreshStatus can write each value cell directly, without
        /// searching the list.
        /// </summary>
        private ListViewItem statusItem;
        private ListViewItem broadcasterItem;
        private ListViewItem bytesItem;
        private ListViewItem packetsItem;
        private ListViewItem errorPacketsItem;

        public FISBCFStatusView()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;

            statusItem = AddItem("Status");
            broadcasterItem = AddItem("Broadcaster");
            bytesItem = AddItem("Bytes Read");
            packetsItem = AddItem("Packets Read");
            errorPacketsItem = AddItem("Error Packets");

            // Both events go to one handler, because either of them only needs a full refresh.
            WELSAVOGlobals.bcfHandler.Connected += new EventHandler(bcfHandler_StatusChanged);
            WELSAVOGlobals.bcfHandler.Stopped += new EventHandler(bcfHandler_StatusChanged);

            // Fills the rows at once rather than waiting a second for the first timer tick.
            RefreshStatus();
        }

        private ListViewItem AddItem(string name)
        {
            // The value cell starts empty; RefreshStatus writes it as SubItems[1].
            ListViewItem item = new ListViewItem(new string[] { name, "" });
            statusListView.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Raised on the feed's reader thread.
        /// </summary>
        void bcfHandler_StatusChanged(object sender, EventArgs e)
        {
            try
            {
                // BeginInvoke needs a window handle, so before the handle exists or after disposal
                // the event is skipped; the once-a-second tick still brings the rows up to date.
                if (IsHandleCreated && !IsDisposed)
                {
                    // BeginInvoke returns at once, so the reader thread is not held while the list
                    // is updated.
                    BeginInvoke(new MethodInvoker(RefreshStatus));
                }
            }
            catch (Exception ex)
            {
                // Logged rather than rethrown, so an exception here is not passed back to the
                // feed's reader thread.
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        void refreshTimer_Tick(object sender, EventArgs e)
        {
            RefreshStatus();
        }

        private void RefreshStatus()
        {
            try
            {
                FISBCFHandler handler = WELSAVOGlobals.bcfHandler;
                statusItem.SubItems[1].Text = handler.Status.ToString();
                // Running shows green, Connecting dark orange, and any other status red.
                switch (handler.Status)
                {
                    case FISBCFHandler.BCFHandlerStatus.Running:
                        statusItem.ForeColor = Color.Green;
                        break;
                    case FISBCFHandler.BCFHandlerStatus.Connecting:
                        statusItem.ForeColor = Color.DarkOrange;
                        break;
                    default:
                        statusItem.ForeColor = Color.Red;
                        break;
                }
                broadcasterItem.SubItems[1].Text = WELSAVOGlobals.session.BroadcasterIP + ":" + WELSAVOGlobals.session.BroadcasterPort;
                // "N0" adds group separators and drops decimals; for example 1234567 shows as
                // 1,234,567 under an en-US culture.
                bytesItem.SubItems[1].Text = handler.TotalBytesRead.ToString("N0");
                packetsItem.SubItems[1].Text = handler.TotalPacketsRead.ToString("N0");
                errorPacketsItem.SubItems[1].Text = handler.TotalErrorPackets.ToString("N0");
            }
            catch (Exception ex)
            {
                // Rows written before a failure keep their new values, and the rest keep their old
                // ones until the next refresh.
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing a freshly built delegate works because delegates over the same method
                // and target compare equal. Without this, the global handler would keep this
                // control reachable and keep calling it.
                WELSAVOGlobals.bcfHandler.Connected -= new EventHandler(bcfHandler_StatusChanged);
                WELSAVOGlobals.bcfHandler.Stopped -= new EventHandler(bcfHandler_StatusChanged);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is created enabled with a 1000 ms interval and is owned by components, so
        /// disposing components in Dispose also disposes the timer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusListView = new System.Windows.Forms.ListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // statusListView
            // 
            this.statusListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.valueColumnHeader});
            this.statusListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusListView.FullRowSelect = true;
            this.statusListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.statusListView.Name = "statusListView";
            this.statusListView.TabIndex = 0;
            this.statusListView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Feed";
            this.nameColumnHeader.Width = 110;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 150;
            // 
            // refreshTimer
            // 
            this.refreshTimer.Enabled = true;
            this.refreshTimer.Interval = 1000;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // FISBCFStatusView
            // 
            this.Controls.Add(this.statusListView);
            this.Name = "FISBCFStatusView";
            this.Size = new System.Drawing.Size(280, 140);
            this.ResumeLayout(false);
        }
    }
}
