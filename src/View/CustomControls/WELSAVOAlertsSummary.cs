/*
 * Lists every user alert that has an instrument, one row per alert, with the alert object stored
 * in the row's Tag. LoadAlerts clears the rows and rebuilds them from
 * WELSAVOGlobals.userDataCache.Alerts. listedAlerts records which alerts it subscribed to, so the
 * next rebuild and Dispose can unsubscribe exactly those. Edit opens the alert in a modal dialog
 * and Delete deactivates and removes it; both then rebuild the list. Status updates can arrive
 * from other threads and are moved to the UI thread before any row is touched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using FenneDor.Config;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.User.Alert;
using FenneDor.Globals;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Dock panel listing the user's alerts with their instrument, conditions and status. An
    /// alert is edited in the alert editor (double-click or Edit) or deleted. The status column
    /// follows each alert as it fires; LoadAlerts rebuilds the whole list.
    /// </summary>
    public class WELSAVOAlertsSummary : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private ListView alertsListView;
        private ColumnHeader symbolColumnHeader;
        private ColumnHeader exchangeColumnHeader;
        private ColumnHeader conditionColumnHeader;
        private ColumnHeader statusColumnHeader;
        private Panel buttonsPanel;
        private Button editButton;
        private Button deleteButton;

        /// <summary>
        /// These are the alerts whose StatusChange this control has subscribed to. The list is kept
        /// apart from the user's alert list, which can change, for example after a delete, before
        /// the handlers are removed.
        /// </summary>
        private List<WELSAVOAlert> listedAlerts = new List<WELSAVOAlert>();

        public WELSAVOAlertsSummary()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The list is first filled on Load; later rebuilds come from edits, deletes or outside
        /// calls to LoadAlerts.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadAlerts();
        }

        /// <summary>
        /// Rebuilds the list from the user's alerts. Alerts not yet given an instrument are left
        /// out, as they are when saved.
        /// </summary>
        public void LoadAlerts()
        {
            // LoadAlerts is public and may be called off the UI thread. In that case it queues
            // itself on the UI thread and returns before the list changes.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(LoadAlerts));
                return;
            }

            try
            {
                // Unsubscribes from the previous set first, so a rebuild never gives an alert two
                // handlers and never leaves a removed alert subscribed.
                foreach (WELSAVOAlert alert in listedAlerts)
                    alert.StatusChange -= new EventHandler(alert_StatusChange);
                listedAlerts.Clear();

                alertsListView.BeginUpdate();
                alertsListView.Items.Clear();
                foreach (WELSAVOAlert alert in WELSAVOGlobals.userDataCache.Alerts)
                {
                    if (alert.Instrument == null)
                        continue;

                    ListViewItem item = new ListViewItem(alert.Instrument.ToString());
                    item.SubItems.Add(alert.Instrument.Market.MarketName);
                    item.SubItems.Add(GetConditionText(alert));
                    // Status is column index 3, and alert_StatusChange rewrites SubItems[3], so
                    // the column order here and in InitializeComponent must stay matched.
                    item.SubItems.Add(alert.Status.ToString());
                    // The Tag is how SelectedAlert and alert_StatusChange find the alert behind a
                    // row.
                    item.Tag = alert;
                    alertsListView.Items.Add(item);

                    alert.StatusChange += new EventHandler(alert_StatusChange);
                    listedAlerts.Add(alert);
                }
                alertsListView.EndUpdate();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// The condition units joined with "AND", each as field name, operator and value.
        /// </summary>
        private static string GetConditionText(WELSAVOAlert alert)
        {
            // Example: a unit whose fid maps to "Last" with ">" and 10, plus an unmapped fid 57
            // with "<" and 20, gives "Last > 10 AND 57 < 20". With no units the result is an empty
            // string.
            List<string> units = new List<string>();
            foreach (ConditionUnit unit in alert.Condition.ConditionUnits)
            {
                string field;
                // A field ID missing from the map falls back to the number itself.
                if (!WELSAVODefinitions.fidNameMap.TryGetValue(unit.fid, out field))
                    field = unit.fid.ToString();
                units.Add(field + " " + unit.compOperator + " " + unit.value);
            }
            return string.Join(" AND ", units.ToArray());
        }

        /// <summary>
        /// Raised on the feed thread when an alert fires, so the row is updated on the UI thread.
        /// </summary>
        private void alert_StatusChange(object sender, EventArgs e)
        {
            try
            {
                // Re-posts itself with the same sender and arguments, so the UI-thread call skips
                // this branch and updates the row.
                if (InvokeRequired)
                {
                    BeginInvoke(new EventHandler(alert_StatusChange), sender, e);
                    return;
                }

                // Matches rows by reference, since each Tag holds the same alert object that
                // raised the event; rows of other alerts are left alone.
                foreach (ListViewItem item in alertsListView.Items)
                {
                    if (item.Tag == sender)
                        item.SubItems[3].Text = ((WELSAVOAlert)sender).Status.ToString();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private WELSAVOAlert SelectedAlert
        {
            get
            {
                // Returns null unless exactly one row is selected; with MultiSelect off, that
                // means any selection at all.
                if (alertsListView.SelectedItems.Count != 1)
                    return null;
                return (WELSAVOAlert)alertsListView.SelectedItems[0].Tag;
            }
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            // Double-click and Enter also land here, so without a selected row the call just
            // returns.
            WELSAVOAlert alert = SelectedAlert;
            if (alert == null)
                return;

            try
            {
                // The editor deactivates the alert, rewrites it and activates it again on OK.
                WELSAVOAlertEdit alertEditor = new WELSAVOAlertEdit(alert);
                WELSAVODialog dlg = new WELSAVODialog(alertEditor, "Edit Alert");
                dlg.ShowDialog();
                // The list is rebuilt after the dialog closes, whether it was confirmed or
                // cancelled, so the row shows any rewritten conditions.
                LoadAlerts();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            WELSAVOAlert alert = SelectedAlert;
            if (alert == null)
                return;

            // The alert is deactivated before it is removed from the user's list. LoadAlerts then
            // drops its StatusChange subscription along with its row.
            alert.Deactivate();
            WELSAVOGlobals.userDataCache.Alerts.Remove(alert);
            LoadAlerts();
        }

        private void alertsListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete and Enter mirror the two buttons, and other keys are ignored.
            if (e.KeyCode == Keys.Delete)
                deleteButton_Click(sender, e);
            else if (e.KeyCode == Keys.Enter)
                editButton_Click(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops the subscriptions LoadAlerts took, so alerts that outlive this panel do
                // not keep calling into it.
                foreach (WELSAVOAlert alert in listedAlerts)
                    alert.StatusChange -= new EventHandler(alert_StatusChange);
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Edit is wired to both its button and the list's DoubleClick. The list fills the space
        /// that the bottom-docked button panel leaves.
        /// </summary>
        private void InitializeComponent()
        {
            this.alertsListView = new System.Windows.Forms.ListView();
            this.symbolColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.exchangeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.conditionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.statusColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.editButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // alertsListView
            // 
            this.alertsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.symbolColumnHeader,
            this.exchangeColumnHeader,
            this.conditionColumnHeader,
            this.statusColumnHeader});
            this.alertsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertsListView.FullRowSelect = true;
            this.alertsListView.HideSelection = false;
            this.alertsListView.MultiSelect = false;
            this.alertsListView.Name = "alertsListView";
            this.alertsListView.TabIndex = 0;
            this.alertsListView.View = System.Windows.Forms.View.Details;
            this.alertsListView.DoubleClick += new System.EventHandler(this.editButton_Click);
            this.alertsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.alertsListView_KeyDown);
            // 
            // symbolColumnHeader
            // 
            this.symbolColumnHeader.Text = "Symbol";
            this.symbolColumnHeader.Width = 90;
            // 
            // exchangeColumnHeader
            // 
            this.exchangeColumnHeader.Text = "Exchange";
            this.exchangeColumnHeader.Width = 80;
            // 
            // conditionColumnHeader
            // 
            this.conditionColumnHeader.Text = "Condition";
            this.conditionColumnHeader.Width = 220;
            // 
            // statusColumnHeader
            // 
            this.statusColumnHeader.Text = "Status";
            this.statusColumnHeader.Width = 90;
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.editButton);
            this.buttonsPanel.Controls.Add(this.deleteButton);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(490, 31);
            this.buttonsPanel.TabIndex = 1;
            // 
            // editButton
            // 
            this.editButton.Image = global::FenneDor.Properties.Resources.edit;
            this.editButton.Location = new System.Drawing.Point(3, 4);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(29, 23);
            this.editButton.TabIndex = 2;
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Image = global::FenneDor.Properties.Resources.edit_remove;
            this.deleteButton.Location = new System.Drawing.Point(38, 4);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(29, 23);
            this.deleteButton.TabIndex = 3;
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // WELSAVOAlertsSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.alertsListView);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "WELSAVOAlertsSummary";
            this.Size = new System.Drawing.Size(490, 200);
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
