/*
 * Lets the user pick an exchange, a symbol on that exchange and a time span, and reports them
 * through SelectedInstrument, FromDate and ToDate, with dates as yyyyMMdd strings. Exchanges come
 * from the global market cache. Once an exchange is chosen, SelectMarket refills the symbol list
 * from that market's segments. The disableEvents flag is shared by the SelectedInstrument setter,
 * the Load handler and the exchange change handler, so filling or presetting the exchange list
 * does not trigger a second refill. Failures in the properties, SelectMarket and the Load and
 * exchange handlers are logged and swallowed, and the getters then return null or the value built
 * so far.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenneDor.Data.Market;
using FenneDor.Commons.Exceptions;
using FenneDor.Globals;
using FenneDor.Data.User;

namespace FenneDor.View.CustomControls.Dialog
{
    /// <summary>
    /// UserControl for choosing an instrument and a time span to track
    /// </summary>
    public partial class WELSAVOTrackingEdit : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// While true, exchangeComboBox_SelectedIndexChanged returns at once, so code that sets the
        /// exchange itself must call SelectMarket on its own.
        /// </summary>
        private bool disableEvents = false;
        /// <summary>
        /// Cleared at the end of the first Load. Later Load calls keep the enabled state that the
        /// radio handlers set on the pickers.
        /// </summary>
        private bool loadingFirstTime = true;

        public WELSAVOTrackingEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the selected instrument for this tracking record
        /// </summary>
        public Instrument SelectedInstrument
        {
            get
            {
                try
                {
                    // If there is no exchange or the symbol text is blank, no instrument is
                    // returned, even if a symbol item is still selected.
                    if ((exchangeComboBox.SelectedItem == null) ||
                        symbolComboBox.Text.Trim() == "")
                        return null;

                    Instrument ret = (Instrument) symbolComboBox.SelectedItem;

                    // SelectedItem is null when the user typed a symbol instead of picking a list
                    // entry. The instrument is then looked up by the exchange's MarketID and the
                    // trimmed text, so typing " abc " searches for "abc".
                    if (ret == null)
                        ret = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(
                            ((Market)exchangeComboBox.SelectedItem).MarketID, symbolComboBox.Text.Trim());

                    return ret;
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

                    // Stops the SelectedItem assignment below from raising the exchange handler,
                    // which would refill the symbols a second time before the symbol is selected.
                    disableEvents = true;

                    // The exchange list may not be filled yet if this setter runs before Load. A
                    // filled list also makes Load skip its default-market step, so this preset
                    // survives Load.
                    if (exchangeComboBox.Items.Count == 0)
                        foreach (Market inv in WELSAVOGlobals.marketDataCache.Markets.Values)
                        {
                            if (inv.MarketID != 0)
                                exchangeComboBox.Items.Add(inv);
                        }

                    exchangeComboBox.SelectedItem = value.Market;

                    // Called directly because events are suppressed. The symbol list must hold the
                    // instruments of value.Market before value can be selected in it.
                    SelectMarket(value.Market);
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
                    // Reset in finally so an exception cannot leave the exchange handler switched
                    // off.
                    disableEvents = false;
                }
            }
        }

        #region Event Methods
        public event EventHandler Accept;
        private void okButton_Click(object sender, EventArgs e)
        {
            // Raised before the parent is hidden, with null event args.
            if (Accept != null)
                Accept(this, null);

            this.Parent.Hide();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Parent.Hide();
        }
        #endregion

        private void SelectMarket(Market market)
        {
            try
            {
                // Cleared before the null check, so passing no market leaves an empty symbol list.
                symbolComboBox.Items.Clear();

                if (market == null)
                    return;

                // Segment 1 is read for every market. Entries that are special, read "---" or have
                // empty text are skipped.
                Dictionary<string, Instrument>.ValueCollection instruments =
                    market.MarketSegments[1].Instruments.Values;

                Instrument inv;
                symbolComboBox.BeginUpdate();

                foreach (Instrument invx in instruments)
                {
                    inv = invx;
                    if (!inv.IsSpecial && inv.ToString() != "---" && inv.ToString() != "")
                        symbolComboBox.Items.Add(inv);
                }

                // Only for these two market IDs, segment 2 is added too. There the filter keeps
                // only instruments whose text is longer than four characters.
                if (market.MarketID == 101 || market.MarketID == 1)
                {
                    instruments = market.MarketSegments[2].Instruments.Values;

                    foreach (Instrument invx in instruments)
                    {
                        inv = invx;
                        if (!inv.IsSpecial && inv.ToString() != "---" && inv.ToString().Length > 4)
                            symbolComboBox.Items.Add(inv);
                    }
                }

                symbolComboBox.EndUpdate();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }


        public string FromDate
        {
            get
            {
                string fromDateString = DateTime.Now.ToString("yyyyMMdd");
                DateTime fromDate = DateTime.Now;

                try
                {
                    // This is a separate if, not part of the chain below. The radio buttons share
                    // timespanGroupBox, so only one is checked and the chain adds nothing when
                    // Today is set.
                    if (todayRadioButton.Checked)
                    {
                        fromDate = DateTime.Now;
                        fromDateString = fromDate.ToString("yyyyMMdd");
                    }
                    if (dateRadioButton.Checked)
                    {
                        // In Date mode, FromDate and ToDate both give this picker's day.
                        fromDate = onDateTimePicker.Value;
                        fromDateString = fromDate.ToString("yyyyMMdd");
                    }
                    else if (fromDateRadioButton.Checked)
                    {
                        fromDate = fromDateTimePicker.Value;
                        fromDateString = fromDate.ToString("yyyyMMdd");
                    }
                    else if (pastSoManyDaysRadioButton.Checked)
                    {
                        fromDate = DateTime.Now;
                        // A value of 3 moves three days back from now. The yyyyMMdd format drops
                        // the time of day. The up-down control is limited to 60.
                        fromDate = fromDate.AddDays(-((double)pastSoManyDaysNumericUpDown.Value));
                        fromDateString = fromDate.ToString("yyyyMMdd");
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return fromDateString;
            }
        }

        public string ToDate
        {
            get
            {
                string toDate = DateTime.Now.ToString("yyyyMMdd");

                try
                {
                    if (todayRadioButton.Checked)
                    {
                        toDate = DateTime.Now.ToString("yyyyMMdd");
                    }
                    // Mirrors FromDate. Date mode gives a one-day span, From mode uses the second
                    // picker, and Past and Today end now.
                    if (dateRadioButton.Checked)
                        toDate = onDateTimePicker.Value.ToString("yyyyMMdd");
                    else if (fromDateRadioButton.Checked)
                        toDate = toDateTimePicker.Value.ToString("yyyyMMdd");
                    else if (pastSoManyDaysRadioButton.Checked)
                        toDate = DateTime.Now.ToString("yyyyMMdd");
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return toDate;
            }
        }

        private void WELSAVOTrackingEdit_Load(object sender, EventArgs e)
        {
            try
            {
                // Make the OK and Cancel buttons default
                ((Form)this.Parent).AcceptButton = okButton;
                ((Form)this.Parent).CancelButton = cancelButton;

                // SET DEFAULT VALUES FOR FROM / TO DATES
                onDateTimePicker.Value = DateTime.Today;
                // The pickers are reset on every Load. From starts five days before To.
                fromDateTimePicker.Value = DateTime.Today.AddDays(-5);
                toDateTimePicker.Value = DateTime.Today;

                if (loadingFirstTime)
                {
                    // Today is checked by default, so no picker is in use at first. The radio
                    // handlers enable them later.
                    onDateTimePicker.Enabled = false;
                    fromDateTimePicker.Enabled = false;
                    toDateTimePicker.Enabled = false;
                    pastSoManyDaysNumericUpDown.Enabled = false;
                }

                // set tracking timespan options based on the package setting
                if (WELSAVOGlobals.packageManager.Tracking50DaysEnabled)
                {
                    // When the flag is off, the whole time span group is disabled. The user then
                    // cannot leave the mode already chosen, which is Today by default.
                    timespanGroupBox.Enabled = true;
                }
                else
                {
                    timespanGroupBox.Enabled = false;
                }

                disableEvents = true;

                // Skipped if the SelectedInstrument setter already filled the list, so a preset
                // instrument is not replaced by the default market.
                if (exchangeComboBox.Items.Count == 0)
                {
                    exchangeComboBox.BeginUpdate();

                    foreach (Market inv in WELSAVOGlobals.marketDataCache.Markets.Values)
                    {
                        if (inv.MarketID != 0)
                            exchangeComboBox.Items.Add(inv);
                    }

                    exchangeComboBox.EndUpdate();

                    Market defaultMarket = null;
                    // The user's default market is preselected only if it is in the cache and no
                    // instrument is selected yet. Focus then goes to the symbol box. Otherwise
                    // focus goes to the exchange box.
                    if (WELSAVOGlobals.marketDataCache.Markets.TryGetValue(
                        WELSAVOGlobals.userDataCache.DefaultMarketID, out defaultMarket) && 
                        SelectedInstrument == null)
                    {
                        exchangeComboBox.SelectedItem = defaultMarket;
                        SelectMarket(defaultMarket);
                        symbolComboBox.Focus();
                    }
                    else
                    {
                        exchangeComboBox.Focus();
                    }
                }

                loadingFirstTime = false;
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

        private void exchangeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (disableEvents)
                    return;

                // A cleared selection leaves the current symbol list in place.
                if (exchangeComboBox.SelectedItem != null)
                    SelectMarket((Market)exchangeComboBox.SelectedItem);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void symbolComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Upper-cases each typed character before the ComboBox receives it.
            e.KeyChar = char.ToUpper(e.KeyChar);
        }

        private void dateRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both the button being unchecked and the one being checked.
            // Only the checked one acts, enabling just the inputs its mode reads.
            if (dateRadioButton.Checked == true)
            {
                onDateTimePicker.Enabled = true;
                fromDateTimePicker.Enabled = false;
                toDateTimePicker.Enabled = false;
                pastSoManyDaysNumericUpDown.Enabled = false;
            }
        }

        private void todayRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Today uses no input, so every picker and the day counter are disabled.
            if (todayRadioButton.Checked == true)
            {
                onDateTimePicker.Enabled = false;
                fromDateTimePicker.Enabled = false;
                toDateTimePicker.Enabled = false;
                pastSoManyDaysNumericUpDown.Enabled = false;
            }
        }

        private void fromDateRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (fromDateRadioButton.Checked == true)
            {
                onDateTimePicker.Enabled = false;
                // From mode reads both the start and end pickers.
                fromDateTimePicker.Enabled = true;
                toDateTimePicker.Enabled = true;
                pastSoManyDaysNumericUpDown.Enabled = false;
            }
        }

        private void pastSoManyDaysRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (pastSoManyDaysRadioButton.Checked == true)
            {
                onDateTimePicker.Enabled = false;
                fromDateTimePicker.Enabled = false;
                toDateTimePicker.Enabled = false;
                // Past mode reads only the day count.
                pastSoManyDaysNumericUpDown.Enabled = true;
            }
        }
    }
}
