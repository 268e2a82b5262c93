/*
 * Edits one alert object through a user control hosted in a form. The constructor copies the
 * alert's instrument, conditions and message settings into the controls, and the grid rows then
 * act as a text-only working copy. Add, update and delete work only on the grid. OK validates the
 * input, converts every row back into condition units, writes them and the action settings onto
 * the same alert object, activates it, closes the host and reloads the main window's alert
 * summary. The disableEvents flag stops the exchange handler from refilling the symbol list while
 * code is filling and selecting the combo boxes itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FenneDor.Data.User.Alert;
using FenneDor.Data.Market;
using FenneDor.Config;
using FenneDor.Utils;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls
{
    public partial class WELSAVOAlertEdit : UserControl
    {
        #region - Fields -

        private FenneDor.Data.Market.Instrument instrument = null;
        /// <summary>
        /// While true, exchangeComboBox_SelectedIndexChanged returns at once. The setter and the
        /// Load handler both set it, and each clears it in a finally block.
        /// </summary>
        private bool disableEvents = false;

        #endregion

        public WELSAVOAlertEdit(FenneDor.Data.User.Alert.WELSAVOAlert alert)
        {
            InitializeComponent();
            // Full-row selection makes a click on any cell select its row. The delete, update and
            // selection handlers all read SelectedRows[0].
            conditionDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            welsavoAlert = alert;
            // This runs before the Load event. If the alert has an instrument, the
            // SelectedInstrument setter fills the exchange list here, and Load then skips its
            // default-market step.
            LoadAlert(alert);
        }

        private void LoadAlert(WELSAVOAlert alert)
        {
            if (alert == null)
                return;

            if (alert.Instrument != null)
            {
                SelectedInstrument = alert.Instrument;
            }
            
            foreach (ConditionUnit unit in alert.Condition.ConditionUnits)
            {
                // The grid shows field names, not ids. okButton_Click maps them back through
                // nameFIDMap, so an id missing from fidNameMap throws here.
                string field = WELSAVODefinitions.fidNameMap[unit.fid];
                // Concatenating with an empty string gives the enum member's name. This is the
                // same text that Enum.Parse turns back into a ComparisonOperator on save.
                string op = unit.compOperator + "";
                string val = unit.value.ToString();
                conditionDataGridView.Rows.Add(field, op, val);
            }
            showMessageCheckBox.Checked = alert.Action.ShowMessage;
            messageTextBox.Text = alert.Action.Message;
            // Only the message and sound flags are loaded. The sound path is fixed when the alert
            // is saved.
            playSoundCheckBox.Checked = alert.Action.PlaySound;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Disposing the parent closes the hosting form together with this control, and the
            // alert is left unchanged.
            this.Parent.Dispose();
        }

        private void conditionAddButton_Click(object sender, EventArgs e)
        {
            // A row is added only when all three editors hold text. Values stay as plain strings,
            // and their type is checked only when OK converts the rows.
            if (fieldComboBox.Text == "" || operatorComboBox.Text == "" || valueTextBox.Text == "")
                return;
            conditionDataGridView.Rows.Add(fieldComboBox.Text, operatorComboBox.Text, valueTextBox.Text);
            fieldComboBox.Text = "";
            operatorComboBox.Text = "";
            valueTextBox.Text = "";
        }
        private void conditionDeleteButton_Click(object sender, EventArgs e)
        {
            // With no row selected, SelectedRows[0] throws and the click does nothing. Any other
            // exception from Remove is also ignored.
            try
            {
                conditionDataGridView.Rows.Remove(conditionDataGridView.SelectedRows[0]);
            }
            catch (Exception ex)
            {
            }
        }
        public FenneDor.Data.Market.Instrument SelectedInstrument
        {
            get
            {
                try
                {
                    // Both an exchange and a non-blank symbol are required before any lookup.
                    if (exchangeComboBox.SelectedItem == null || symbolComboBox.Text.Trim() == "")
                        return null;
                    FenneDor.Data.Market.Instrument instr = (FenneDor.Data.Market.Instrument)symbolComboBox.SelectedItem;
                    if (instr == null)
                    {
                        // Typed text that matches no list item leaves SelectedItem null. The
                        // trimmed text is then looked up as a code within the selected market's
                        // id, so typing a code works as well as picking from the list.
                        instr = FenneDor.Globals.WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(((FenneDor.Data.Market.Market)exchangeComboBox.SelectedItem).MarketID, symbolComboBox.Text.Trim());
                    }
                    return instr;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return null;
            }
            set
            {
                try
                {
                    if (value == null)
                        return;
                    // Events are suppressed so that selecting the exchange below does not trigger
                    // a refill through the handler. SelectMarket is called directly instead.
                    disableEvents = true;
                    // The setter can run from the constructor, before Load has filled the exchange
                    // list. So it fills the list itself, skipping markets whose id is 0, as Load
                    // does.
                    if (exchangeComboBox.Items.Count == 0)
                    {
                        foreach (FenneDor.Data.Market.Market market in FenneDor.Globals.WELSAVOGlobals.marketDataCache.FilteredMarketsListAsPerPackage)
                        {
                            if (market.MarketID == 0)
                                continue;
                            exchangeComboBox.Items.Add(market);
                        }
                    }
                    exchangeComboBox.SelectedItem = value.Market;
                    SelectMarket(value.Market);
                    // This must come after SelectMarket. Selecting the symbol before the list
                    // holds the instrument would find no item to match.
                    symbolComboBox.SelectedItem = value;
                    symbolComboBox.SelectAll();
                    symbolComboBox.Select();
                    symbolComboBox.Focus();
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                finally
                {
                    disableEvents = false;
                }
            }
        }
       

        private void conditionDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // This copies the selected row into the editors for update. A null cell, such as
                // one in the grid's blank new row, throws, and the catch leaves the remaining
                // editors as they were.
                DataGridViewRow row = conditionDataGridView.SelectedRows[0];
                fieldComboBox.Text = row.Cells[0].Value.ToString();
                operatorComboBox.Text = row.Cells[1].Value.ToString();
                valueTextBox.Text = row.Cells[2].Value.ToString();
            }
            catch (Exception ex)
            {
            }
        }

        private void conditionUpdateButton_Click(object sender, EventArgs e)
        {
            try
            {
                // This overwrites the selected row with the editor text, without checking it; the
                // text is checked only when OK converts the rows. With no row selected, the
                // exception is ignored.
                DataGridViewRow row = conditionDataGridView.SelectedRows[0];
                row.Cells[0].Value = fieldComboBox.Text;
                row.Cells[1].Value = operatorComboBox.Text;
                row.Cells[2].Value = valueTextBox.Text;
            }
            catch (Exception ex)
            {
            }
        }

        private void actionAddButton_Click(object sender, EventArgs e)
        {
        }

        private void actionDeleteButton_Click(object sender, EventArgs e)
        {
        }

        private void actionUpdateButton_Click(object sender, EventArgs e)
        {
        }

        private void actionDataGridView_SelectionChanged(object sender, EventArgs e)
        {
        }

        private bool ValidateInput()
        {
            if (exchangeComboBox.Text == "")
            {
                MessageBox.Show("Please select an Exchange");
                exchangeComboBox.Focus();
                return false;
            }
            // An empty symbol and a symbol that cannot be resolved get the same message. The
            // second check calls the SelectedInstrument getter.
            if (symbolComboBox.Text == "")
            {
                MessageBox.Show("Please select a Symbol");
                symbolComboBox.Focus();
                return false;
            }
            if (this.SelectedInstrument == null)
            {
                MessageBox.Show("Please select a Symbol");
                symbolComboBox.Focus();
                return false;
            }
            // The designer does not turn off user row adding, so the grid keeps a blank new row at
            // the end. A count below 2 means no real condition rows exist.
            if (conditionDataGridView.Rows.Count < 2)
            {
                MessageBox.Show("Please set Alert Condition(s)");
                fieldComboBox.Focus();
                return false;
            }
            return true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // validation
                if (!ValidateInput())
                {
                    return;
                }
                // Conditions are rebuilt from the grid on every save. If a row fails to convert,
                // the method returns before the stored alert is changed.
                List<ConditionUnit> newUnits = new List<ConditionUnit>();
                foreach (DataGridViewRow row in conditionDataGridView.Rows)
                {
                    // The blank new row, and any row without a field, is skipped.
                    if (row.Cells[0].Value == null)
                        continue;
                    string fieldName = row.Cells[0].Value.ToString();
                    // A field name that is not in nameFIDMap throws KeyNotFoundException.
                    // Enum.Parse below throws on an unknown operator name and, by default, matches
                    // case. Both exceptions reach the outer catch and show the validation message.
                    int fid = FenneDor.Config.WELSAVODefinitions.nameFIDMap[fieldName];
                    string compOpName = row.Cells[1].Value.ToString();
                    ComparisonOperator compOperator = (ComparisonOperator)Enum.Parse(typeof(ComparisonOperator), compOpName);
                    object valObj = null;
                    if (!WELSAVODataUtils.GetTypeCastedData(fid, row.Cells[2].Value.ToString(), out valObj) || valObj == null)
                    {
                        MessageBox.Show("Error while trying to set Alert", "ERROR");
                        return;
                    }
                    newUnits.Add(new ConditionUnit(fid, compOperator, valObj));
                }
                // Deactivate runs while Instrument still holds the previous value. Activate runs
                // only after the instrument, conditions and action are all replaced.
                if (welsavoAlert.Instrument != null)
                {
                    welsavoAlert.Deactivate();
                }
                welsavoAlert.Instrument = this.SelectedInstrument;
                welsavoAlert.Condition.ConditionUnits.Clear();
                foreach (ConditionUnit unit in newUnits)
                {
                    welsavoAlert.Condition.ConditionUnits.Add(unit);
                }
                
                welsavoAlert.Action.ShowMessage = showMessageCheckBox.Checked;
                welsavoAlert.Action.Message = messageTextBox.Text;
                welsavoAlert.Action.PlaySound = playSoundCheckBox.Checked;
                // The sound path is always set to the alert.wav settings path, whatever the hidden
                // path box contains.
                welsavoAlert.Action.SoundFilePath = FenneDor.Globals.WELSAVOConstants.Paths.GetApplicationSettingPath("alert.wav");
                welsavoAlert.Activate();
                this.Parent.Dispose();

                // This runs after the host is disposed and refreshes the summary list, so the
                // saved alert appears there.
                WELSAVOGlobals.mainWindow.alertSummary.LoadAlerts();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
                MessageBox.Show("Validation Error. Please correct");
            }
        }

        /// <summary>
        /// This exposes the same object that OK writes to. Setting it does not reload the controls,
        /// because LoadAlert runs only from the constructor.
        /// </summary>
        public WELSAVOAlert WELSAVOAlert { get { return welsavoAlert; } set { welsavoAlert = value; } }

        private void WELSAVOAlertEdit_Load(object sender, EventArgs e)
        {
            try
            {
                (this.Parent as Form).AcceptButton = this.okButton;
                (this.Parent as Form).CancelButton = this.cancelButton;
                // If the parent is not a Form, the casts above throw first. The exception is
                // logged, and the field and operator lists stay empty.
                disableEvents = true;
                if (exchangeComboBox.Items.Count == 0)
                {
                    exchangeComboBox.BeginUpdate();
                    foreach (FenneDor.Data.Market.Market market in FenneDor.Globals.WELSAVOGlobals.marketDataCache.FilteredMarketsListAsPerPackage)
                    {
                        if (market.MarketID == 0)
                            continue;
                        exchangeComboBox.Items.Add(market);
                    }
                    exchangeComboBox.EndUpdate();
                    FenneDor.Data.Market.Market marketNSE;
                    // The user's default market is preselected only when no instrument was loaded.
                    // Otherwise focus goes to the exchange box.
                    if (FenneDor.Globals.WELSAVOGlobals.marketDataCache.Markets.TryGetValue(FenneDor.Globals.WELSAVOGlobals.userDataCache.DefaultMarketID, out marketNSE) && this.SelectedInstrument == null)
                    {
                        exchangeComboBox.SelectedItem = marketNSE;
                        SelectMarket(marketNSE);
                        symbolComboBox.Focus();
                    }
                    else
                    {
                        exchangeComboBox.Focus();
                    }
                }
                // Only fields in alertFIDList are offered. Their names are the same strings that
                // okButton_Click maps back to ids.
                foreach (int fid in WELSAVODefinitions.alertFIDList)
                {
                    fieldComboBox.Items.Add(WELSAVODefinitions.fidNameMap[fid]);
                }
                // Operator choices are the enum's member names, which is the form Enum.Parse
                // expects on save.
                operatorComboBox.Items.AddRange(Enum.GetNames(typeof(ComparisonOperator)));
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            finally
            {
                disableEvents = false;
            }
        }

        private void SelectMarket(FenneDor.Data.Market.Market market)
        {
            try
            {
                // The symbol list is cleared first, so a null market leaves it empty.
                symbolComboBox.Items.Clear();
                if (market == null)
                    return;
                // Items always come from segment 1. For market id 1, segment 2 is appended too.
                // Instruments marked special, or whose text is "---" or empty, are left out of the
                // list.
                Dictionary<string, Instrument>.ValueCollection stocksCol = market.MarketSegments[1].Instruments.Values;
                symbolComboBox.BeginUpdate();
                foreach (FenneDor.Data.Market.Instrument instr in stocksCol)
                {
                    if (instr.IsSpecial || instr.ToString() == "---" || instr.ToString() == "")
                        continue;
                    symbolComboBox.Items.Add(instr);
                }
                if (market.MarketID == 1)
                {
                    stocksCol = market.MarketSegments[2].Instruments.Values;

                    foreach (FenneDor.Data.Market.Instrument instr in stocksCol)
                    {
                        if (instr.IsSpecial || instr.ToString() == "---" || instr.ToString() == "")
                            continue;
                        symbolComboBox.Items.Add(instr);
                    }
                }
                symbolComboBox.EndUpdate();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void showMessageCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (showMessageCheckBox.Checked)
            {
                messageTextBox.Enabled = true;
            }
            else
            {
                // Unchecking clears the message, so the alert saves an empty message.
                messageTextBox.Text = "";
                messageTextBox.Enabled = false;
            }
        }

        private void playSoundCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (playSoundCheckBox.Checked)
            {
                soundFilePathTextBox.Enabled = true;
                browseSoundFileButton.Enabled = true;
            }
            else
            {
                // Unchecking clears and disables the sound path box, which okButton_Click does not
                // read.
                soundFilePathTextBox.Text = "";
                soundFilePathTextBox.Enabled = false;
                browseSoundFileButton.Enabled = false;
            }
        }

        private void browseProgramFileButton_Click(object sender, EventArgs e)
        {

        }

        private void executeProgramCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (executeProgramCheckBox.Checked)
            {
                programFilePathTextBox.Enabled = true;
                browseProgramFileButton.Enabled = true;
            }
            else
            {
                // Unlike the other two checkboxes, this one keeps the path text when unchecked.
                programFilePathTextBox.Enabled = false;
                browseProgramFileButton.Enabled = false;
            }
        }

        private void soundFilePathTextBox_TextChanged(object sender, EventArgs e)
        {

        }

        private void exchangeComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typed characters are turned to upper case before the combo box handles them.
            e.KeyChar = char.ToUpper(e.KeyChar);
        }

        private void symbolComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Symbol text is entered in capitals. The getter passes this text, trimmed, to
            // GetInstrumentFromCode when no list item is selected.
            e.KeyChar = char.ToUpper(e.KeyChar);
        }

        private void exchangeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (disableEvents)
                    return;
                if (exchangeComboBox.SelectedItem != null)
                {
                    FenneDor.Data.Market.Market market = (FenneDor.Data.Market.Market)exchangeComboBox.SelectedItem;
                    // Each user change of exchange rebuilds the symbol list, which drops any
                    // previously selected symbol item.
                    SelectMarket(market);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
    }
}
