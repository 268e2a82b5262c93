using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenneDor.Config;
using FenneDor.Data.Market;
using FenneDor.Data.User.Alert;
using FenneDor.Globals;
using FenneDor.Utils;
using FenneDor.View;
using FenneDor.View.CustomControls;
using Xunit;
using static FenneDor.Tests.Drive;

namespace FenneDor.Tests
{
    /// <summary>
    /// Alerts as the main window offers them (feature 49): set from a quote grid row, listed,
    /// edited and deleted in the alert summary, fired by the feed, kept in Alerts.xml. They watch
    /// TASIK (1906), a share no other test trades; the stand-in server's own trading keeps it
    /// within 30% of its previous close (1.64).
    /// </summary>
    [Collection("Program")]
    public class AlertTests
    {
        private const string Code = "1906";

        private readonly ProgramFixture program;
        private readonly WELSAVOMainWindow window;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test, while the
        /// fixture is shared by the "Program" collection, whose tests xUnit runs one at a time.
        /// </summary>
        public AlertTests(ProgramFixture program)
        {
            this.program = program;
            program.EnsureLoggedIn();
            window = program.EnsureMainWindow(true);
        }

        [Fact]
        public void AlertIsSetFromAQuoteGridRow()
        {
            // The view opened by URL is cast to the standard grid, and any other view kind throws
            // InvalidCastException here.
            WELSAVOStandardDataGridView grid = (WELSAVOStandardDataGridView)window.NewView(null, "Quotes", "fisview:///stddatagrid/ctp1b/quotes");
            WELSAVOAlert alert = null;
            try
            {
                // First throws if no grid row holds the share, failing the test before any alert
                // is made.
                int row = Enumerable.Range(0, grid.RowCount).First(r => WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(grid, r) == Share());
                grid.CurrentCell = grid.Rows[row].Cells[0];
                // The row's menu, as a right click on the row asks for it
                DataGridViewRowContextMenuStripNeededEventArgs menu = new DataGridViewRowContextMenuStripNeededEventArgs(row);
                // Calls the grid's private handler by reflection with the grid as sender; the
                // handler fills menu.ContextMenuStrip, which the next line reads.
                Reflect(grid, "WELSAVODataGridView_RowContextMenuStripNeeded", grid, menu);
                ToolStripItem setAlert = menu.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "Set Alert");
                Assert.True(setAlert.Enabled);

                Instrument shown = null;
                // Registered before the click that opens the dialog, so the callback can fill in
                // the form and press OK; shown records which instrument the dialog opened for.
                WhenShown("Create New Alert", dlg =>
                {
                    WELSAVOAlertEdit edit = Content<WELSAVOAlertEdit>(dlg);
                    shown = edit.SelectedInstrument;
                    // The field combo takes the display name of field 1 from fidNameMap, the text
                    // the dialog lists.
                    Field<ComboBox>(edit, "fieldComboBox").Text = WELSAVODefinitions.fidNameMap[1];
                    Field<ComboBox>(edit, "operatorComboBox").Text = "GreaterThan";
                    Field<TextBox>(edit, "valueTextBox").Text = "2.5";
                    Click(edit, "conditionAddButton");
                    Field<CheckBox>(edit, "showMessageCheckBox").Checked = true;
                    Field<TextBox>(edit, "messageTextBox").Text = "TASIK up";
                    Click(edit, "okButton");
                });
                setAlert.PerformClick();
                Assert.Same(Share(), shown);

                // Last() relies on the new alert being appended at the end of the cache's list.
                alert = WELSAVOGlobals.userDataCache.Alerts.Last();
                Assert.Same(Share(), alert.Instrument);
                Assert.Equal(AlertStatus.Active, alert.Status);
                ConditionUnit unit = alert.Condition.ConditionUnits.Single();
                Assert.Equal(1, unit.fid);
                Assert.Equal(ComparisonOperator.GreaterThan, unit.compOperator);
                // unit.value is an object and Assert.Equal compares with Equals, so this also
                // checks that the editor stored a boxed float, not a double or a string.
                Assert.Equal(2.5f, unit.value);
                Assert.True(alert.Action.ShowMessage);
                Assert.Equal("TASIK up", alert.Action.Message);
                Assert.Equal("Active", SummaryStatus(alert));
            }
            finally
            {
                // alert is still null if the test failed before it was read, and Forget skips
                // null.
                Forget(alert);
                grid.FindForm().Close();
                // Lets pending window messages run so the closed form is gone before the next
                // test.
                Application.DoEvents();
            }
        }

        [Fact]
        public void AlertFiresOnTheFeedUpdateThatMeetsItsConditionsAndNotBefore()
        {
            EnsureFeedRunning();
            WELSAVOAlert alert = WELSAVOGlobals.userDataCache.NewAlert(Share());
            alert.Condition.ConditionUnits.Add(Unit(1, ComparisonOperator.GreaterThanOrEqualTo, "3"));
            alert.Action.ShowMessage = true;
            alert.Action.Message = "TASIK at 3";
            alert.Activate();
            // Reloads the summary so it lists the alert, which SummaryStatus reads at the end.
            window.alertSummary.LoadAlerts();
            try
            {
                string message = null;
                // Hooked before any trade, so a message shown by the alert is caught with its
                // text.
                WhenMessage(text => message = text);
                FeedTrade(program.Server, Code, "2.50");
                // 2.50 is below 3, and WaitFor only lets about a second pass so the update can
                // reach the alert before the check that it did not fire.
                DateTime until = DateTime.Now.AddSeconds(1);
                WaitFor(() => DateTime.Now > until);
                Assert.Equal(AlertStatus.Active, alert.Status);
                Assert.Null(message);

                FeedTrade(program.Server, Code, "3.20");
                // 3.20 is at least 3, so the only unit holds; the summary row is polled rather
                // than read once.
                Assert.True(WaitFor(() => message != null));
                Assert.Equal("TASIK at 3", message);
                Assert.Equal(AlertStatus.ConditionMet, alert.Status);
                Assert.True(WaitFor(() => SummaryStatus(alert) == "ConditionMet"));
            }
            finally
            {
                // Also runs when an assert above fails, so the alert never stays in the cache.
                Forget(alert);
            }
        }

        [Fact]
        public void AnAlertTestsTheWholeFeedRecordAndNotTheTradeBefore()
        {
            EnsureFeedRunning();
            // Sent before the alert exists, so the share's fields already hold this trade's values
            // when the two records below arrive.
            FeedTrade(program.Server, Code, "2.50");
            WELSAVOAlert alert = Watch(Share(), Unit(1, ComparisonOperator.GreaterThanOrEqualTo, "2.4"), Unit(201, ComparisonOperator.GreaterThan, "100"));
            object firedAt = null;
            // Reads the last price at the moment the status changes, so the asserted value shows
            // which record fired the alert.
            alert.StatusChange += (s, e) => firedAt = Share().Fields[1];
            try
            {
                // Above where the server's own trading takes TASIK: 2.45 x 50 holds only with the quantity of the trade before.
                program.Server.Send("price 1/1 " + Code + " 2.45 50");
                // 2.45 is at least 2.4, but the 50 sent with it is not above 100; 2.48 with 200
                // meets both units. Testing right after the first record's price, while field 201
                // still held the earlier trade's value, would fire at 2.45, which firedAt equal to
                // 2.48 rules out.
                program.Server.Send("price 1/1 " + Code + " 2.48 200");
                Assert.True(WaitFor(() => alert.Status == AlertStatus.ConditionMet));
                Assert.Equal(2.48f, firedAt);
            }
            finally
            {
                // Watch does not put the alert in the cache, so deactivating it is all the cleanup
                // needed.
                alert.Deactivate();
            }
        }

        [Fact]
        public void ConditionRulesDecideWhenAnAlertFires()
        {
            // A fresh instrument changed only through UpdateField; each assert follows with no
            // wait, so the alerts are tested within the UpdateField call.
            Instrument instr = new Instrument(WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1], "MYNALERTRULES");
            // Set with the types the condition values get from Unit for these fields.
            instr.Fields[1] = 4.0f;
            instr.Fields[204] = 1000L;

            // Each operator against 5 when the last price moves from 4 to 5; one that already
            // held at 4 waits for an update and then no longer holds.
            Dictionary<ComparisonOperator, WELSAVOAlert> byOperator = Enum.GetValues(typeof(ComparisonOperator)).Cast<ComparisonOperator>()
                .ToDictionary(op => op, op => Watch(instr, Unit(1, op, "5")));
            // Against 5 at a price of 4, LessThan and NotEqualTo already hold, yet every alert is
            // still Active: Activate alone does not fire.
            Assert.All(byOperator.Values, a => Assert.Equal(AlertStatus.Active, a.Status));
            instr.UpdateField(1, 5.0f);
            // At 5, EqualTo, GreaterThanOrEqualTo and LessThanOrEqualTo hold; GreaterThan,
            // LessThan and NotEqualTo do not, so those stay Active.
            Assert.Equal(AlertStatus.ConditionMet, byOperator[ComparisonOperator.EqualTo].Status);
            Assert.Equal(AlertStatus.ConditionMet, byOperator[ComparisonOperator.GreaterThanOrEqualTo].Status);
            Assert.Equal(AlertStatus.ConditionMet, byOperator[ComparisonOperator.LessThanOrEqualTo].Status);
            Assert.Equal(AlertStatus.Active, byOperator[ComparisonOperator.GreaterThan].Status);
            Assert.Equal(AlertStatus.Active, byOperator[ComparisonOperator.LessThan].Status);
            Assert.Equal(AlertStatus.Active, byOperator[ComparisonOperator.NotEqualTo].Status);

            // Every unit must hold (a volume typed as the field is, a long); a met alert stops
            // watching and says so once.
            WELSAVOAlert both = Watch(instr, Unit(1, ComparisonOperator.GreaterThan, "5"), Unit(204, ComparisonOperator.GreaterThan, "2000"));
            int changes = 0;
            // Hooked after Activate, so only changes caused by updates are counted.
            both.StatusChange += (s, e) => changes++;
            // 5.5 is above 5, but the volume of 1000 is not above 2000, so the alert waits for the
            // volume of 3000.
            instr.UpdateField(1, 5.5f);
            Assert.Equal(AlertStatus.Active, both.Status);
            instr.UpdateField(204, 3000L);
            Assert.Equal(AlertStatus.ConditionMet, both.Status);
            instr.UpdateField(1, 6.0f);
            // changes is 1, from the volume of 3000; the move to 6 adds nothing.
            Assert.Equal(1, changes);

            // A field the instrument lacks never holds; a deactivated alert does not watch.
            WELSAVOAlert missing = Watch(instr, Unit(203, ComparisonOperator.NotEqualTo, "1"));
            WELSAVOAlert stopped = Watch(instr, Unit(1, ComparisonOperator.GreaterThan, "0"));
            stopped.Deactivate();
            // 7 is above 0 and would meet the unit of stopped, so its Inactive status shows that
            // the update was ignored.
            instr.UpdateField(1, 7.0f);
            Assert.Equal(AlertStatus.Active, missing.Status);
            Assert.Equal(AlertStatus.Inactive, stopped.Status);
            missing.Deactivate();
            // These alerts are not in the cache; deactivating them keeps them from reacting to
            // later updates of the instrument.
            foreach (WELSAVOAlert a in byOperator.Values)
            {
                a.Deactivate();
            }
        }

        [Fact]
        public void SummaryEditsAndDeletesAnAlert()
        {
            WELSAVOAlert alert = WELSAVOGlobals.userDataCache.NewAlert(Share());
            alert.Condition.ConditionUnits.Add(Unit(1, ComparisonOperator.LessThan, "1"));
            alert.Activate();
            WELSAVOAlertsSummary summary = window.alertSummary;
            summary.LoadAlerts();
            try
            {
                // Edits the condition's value in the Edit Alert dialog, then closes it as told.
                Action<string, Action<WELSAVOAlertEdit>> editValue = (value, close) =>
                {
                    Item(alert).Selected = true;
                    WhenShown("Edit Alert", dlg =>
                    {
                        WELSAVOAlertEdit edit = Content<WELSAVOAlertEdit>(dlg);
                        DataGridView conditions = Field<DataGridView>(edit, "conditionDataGridView");
                        // The first condition row is selected so that conditionUpdateButton
                        // changes that unit; the asserts below expect a single unit afterwards.
                        conditions.CurrentCell = conditions.Rows[0].Cells[0];
                        Field<TextBox>(edit, "valueTextBox").Text = value;
                        Click(edit, "conditionUpdateButton");
                        close(edit);
                    });
                    Click(summary, "editButton");
                };

                // A value that is no number is refused and leaves the stored alert as it was.
                string refused = null;
                // "abc" is no number: the message is caught when OK is pressed, and cancel then
                // leaves the dialog with the stored value still 1.
                editValue("abc", edit =>
                {
                    WhenMessage(text => refused = text);
                    Click(edit, "okButton");
                    Click(edit, "cancelButton");
                });
                Assert.Equal("Error while trying to set Alert", refused);
                Assert.Equal(AlertStatus.Active, alert.Status);
                Assert.Equal(1f, alert.Condition.ConditionUnits.Single().value);

                editValue("0.5", edit => Click(edit, "okButton"));
                Assert.Equal(0.5f, alert.Condition.ConditionUnits.Single().value);
                Assert.Equal(AlertStatus.Active, alert.Status);
                // The summary's third column shows the condition, so the new value appears in its
                // text.
                Assert.Contains("0.5", Item(alert).SubItems[2].Text);

                Item(alert).Selected = true;
                // Delete removes the alert from the cache, deactivates it and drops its row, so
                // Item finds none.
                Click(summary, "deleteButton");
                Assert.DoesNotContain(alert, WELSAVOGlobals.userDataCache.Alerts);
                Assert.Equal(AlertStatus.Inactive, alert.Status);
                Assert.Null(Item(alert));
            }
            finally
            {
                // Runs after a successful delete too, where Remove finds nothing and changes
                // nothing.
                Forget(alert);
            }
        }

        [Fact]
        public void AlertsXmlIsSavedAndLoadedWithActiveAlertsWatchingAgain()
        {
            EnsureFeedRunning();
            // The cache's alerts are set aside and the list emptied, so the save and load see only
            // this test's three alerts; finally puts them back.
            List<WELSAVOAlert> before = WELSAVOGlobals.userDataCache.Alerts.ToList();
            WELSAVOGlobals.userDataCache.Alerts.Clear();
            Instrument other = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, "1818");
            try
            {
                WELSAVOAlert active = WELSAVOGlobals.userDataCache.NewAlert(Share());
                active.Condition.ConditionUnits.Add(Unit(1, ComparisonOperator.GreaterThan, "50"));
                active.Action.Message = "far above";
                active.Action.PlaySound = true;
                active.Activate();
                // Never activated, so it is saved as inactive.
                WELSAVOAlert inactive = WELSAVOGlobals.userDataCache.NewAlert(other);
                inactive.Condition.ConditionUnits.Add(Unit(1, ComparisonOperator.LessThan, "0.01"));
                WELSAVOAlert met = WELSAVOGlobals.userDataCache.NewAlert(Share());
                met.Condition.ConditionUnits.Add(Unit(1, ComparisonOperator.GreaterThan, "0"));
                met.Activate();
                // 1.70 is above 0 and meets the unit of met, but is not above 50 for active.
                FeedTrade(program.Server, Code, "1.70");
                Assert.True(WaitFor(() => met.Status == AlertStatus.ConditionMet));

                // Saves by reflection; the alerts are then deactivated and dropped, so every alert
                // read back comes from the saved file and the old objects no longer react to the
                // share.
                Reflect(WELSAVOGlobals.userDataCache, "SaveAlerts");
                foreach (WELSAVOAlert a in WELSAVOGlobals.userDataCache.Alerts)
                {
                    a.Deactivate();
                }
                WELSAVOGlobals.userDataCache.Alerts.Clear();
                Reflect(WELSAVOGlobals.userDataCache, "LoadAlerts");

                List<WELSAVOAlert> loaded = WELSAVOGlobals.userDataCache.Alerts;
                Assert.Equal(3, loaded.Count);
                // Loaded in the order they were made; comparing object arrays by Equals also
                // checks that the values come back as boxed floats.
                Assert.Equal(new object[] { 50f, 0.01f, 0f }, loaded.Select(a => a.Condition.ConditionUnits.Single().value));
                Assert.Same(Share(), loaded[0].Instrument);
                Assert.Equal("far above", loaded[0].Action.Message);
                Assert.True(loaded[0].Action.PlaySound);
                // Saved active, it watches again; saved inactive, it stays so; a met alert is
                // armed again at the next start.
                Assert.Equal(new[] { AlertStatus.Active, AlertStatus.Inactive, AlertStatus.Active }, loaded.Select(a => a.Status).ToArray());

                // Turned off so that the firing at 60 plays no sound.
                loaded[0].Action.PlaySound = false;
                // 60 is above 50 and meets loaded[0]; loaded[1] watches another share and was
                // never active.
                FeedTrade(program.Server, Code, "60");
                Assert.Equal(AlertStatus.ConditionMet, loaded[0].Status);
                Assert.Equal(AlertStatus.Inactive, loaded[1].Status);
            }
            finally
            {
                // Every alert now in the list is deactivated before the list is refilled with
                // those set aside.
                foreach (WELSAVOAlert a in WELSAVOGlobals.userDataCache.Alerts)
                {
                    a.Deactivate();
                }
                WELSAVOGlobals.userDataCache.Alerts.Clear();
                WELSAVOGlobals.userDataCache.Alerts.AddRange(before);
            }
        }

        /// <summary>
        /// Looked up on each call; the tests compare it by reference (Assert.Same) with what the
        /// grid, dialog and alerts hold.
        /// </summary>
        private static Instrument Share()
        {
            return WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, Code);
        }

        /// <summary>A condition unit with the value typed from text as the alert editor types it.</summary>
        private static ConditionUnit Unit(int fid, ComparisonOperator op, string text)
        {
            object value;
            // If GetTypeCastedData refuses the text for the field, the test fails here rather than
            // building a condition of the wrong type.
            Assert.True(WELSAVODataUtils.GetTypeCastedData(fid, text, out value));
            return new ConditionUnit(fid, op, value);
        }

        private static WELSAVOAlert Watch(Instrument instr, params ConditionUnit[] units)
        {
            // Made directly, not through the cache, so the summary does not list it; callers need
            // only deactivate it.
            WELSAVOAlert alert = new WELSAVOAlert(instr);
            alert.Condition.ConditionUnits.AddRange(units);
            alert.Activate();
            return alert;
        }

        private ListViewItem Item(WELSAVOAlert alert)
        {
            ListView list = Field<ListView>(window.alertSummary, "alertsListView");
            // Matches rows by reference on Tag; null when the summary does not list the alert.
            return list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Tag == alert);
        }

        private string SummaryStatus(WELSAVOAlert alert)
        {
            ListViewItem item = Item(alert);
            // Column 3 holds the status text; null when the alert has no row.
            return item == null ? null : item.SubItems[3].Text;
        }

        private void Forget(WELSAVOAlert alert)
        {
            if (alert != null)
            {
                alert.Deactivate();
                WELSAVOGlobals.userDataCache.Alerts.Remove(alert);
                // Reloads the summary so no row for the forgotten alert is left for later tests.
                window.alertSummary.LoadAlerts();
            }
        }
    }
}
