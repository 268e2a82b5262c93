using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenneDor.Data.Market;
using FenneDor.Commons.Exceptions;
using FenneDor.Globals;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// UserControl for choosing an instrument by exchange and symbol. It is created once by its
    /// view and shown again and again in the same WELSAVODialog, so it closes with Parent.Hide().
    /// </summary>
    public partial class InputSymbol : System.Windows.Forms.UserControl
    {
        private bool disableEvents = false;
        private Control owner = null;

        public InputSymbol()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The control the choice is made for. Focus returns to it when the dialog is closed.
        /// </summary>
        public Control Owner
        {
            set { owner = value; }
        }

        /// <summary>
        /// Gets or sets the selected instrument
        /// </summary>
        public Instrument SelectedInstrument
        {
            get
            {
                try
                {
                    // Null when no exchange is chosen or the symbol is blank.
                    if ((exchangeComboBox.SelectedItem == null) ||
                        symbolComboBox.Text.Trim() == "")
                        return null;

                    Instrument ret = (Instrument)symbolComboBox.SelectedItem;

                    // A typed symbol that is not in the list is looked up by code within the
                    // chosen exchange.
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

                    // Keeps exchangeComboBox_SelectedIndexChanged from rebuilding the symbol list
                    // while the selection is set here.
                    disableEvents = true;

                    if (exchangeComboBox.Items.Count == 0)
                        FillExchanges();

                    exchangeComboBox.SelectedItem = value.Market;

                    // The symbol list must hold this market's symbols before the instrument can
                    // be selected in it.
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
                    disableEvents = false;
                }
            }
        }

        /// <summary>
        /// The symbols offered for a market: the plain instruments of segment 1 and, for market
        /// IDs 1 and 101, the segment 2 instruments whose symbol is longer than four characters.
        /// </summary>
        internal static List<Instrument> GetSymbols(Market market)
        {
            List<Instrument> symbols = new List<Instrument>();
            MarketSegment segment;

            if (market.MarketSegments.TryGetValue(1, out segment))
            {
                foreach (Instrument inv in segment.Instruments.Values)
                {
                    if (!inv.IsSpecial && inv.ToString() != "---" && inv.ToString() != "")
                        symbols.Add(inv);
                }
            }

            if ((market.MarketID == 101 || market.MarketID == 1) &&
                market.MarketSegments.TryGetValue(2, out segment))
            {
                foreach (Instrument inv in segment.Instruments.Values)
                {
                    if (!inv.IsSpecial && inv.ToString() != "---" && inv.ToString().Length > 4)
                        symbols.Add(inv);
                }
            }

            return symbols;
        }

        #region Event Methods
        public event EventHandler Accept;
        private void okButton_Click(object sender, EventArgs e)
        {
            // Raised before the parent is hidden, so handlers can still read the selection.
            if (Accept != null)
                Accept(this, null);

            // Only hidden, so the control can be shown again with its current state.
            this.Parent.Hide();
            FocusOwner();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Parent.Hide();
            FocusOwner();
        }
        #endregion

        private void FocusOwner()
        {
            if (owner != null && !owner.IsDisposed)
                owner.Focus();
        }

        private void FillExchanges()
        {
            exchangeComboBox.BeginUpdate();
            foreach (Market inv in WELSAVOGlobals.marketDataCache.Markets.Values)
            {
                // Market ID 0 is never listed.
                if (inv.MarketID != 0)
                    exchangeComboBox.Items.Add(inv);
            }
            exchangeComboBox.EndUpdate();
        }

        private void SelectMarket(Market market)
        {
            try
            {
                // Cleared first, so a null market, or a failure below, leaves an empty list.
                symbolComboBox.Items.Clear();

                if (market == null)
                    return;

                symbolComboBox.BeginUpdate();
                symbolComboBox.Items.AddRange(GetSymbols(market).ToArray());
                symbolComboBox.EndUpdate();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void InputSymbol_Load(object sender, EventArgs e)
        {
            try
            {
                // Make the OK and Cancel buttons default
                ((Form)this.Parent).AcceptButton = okButton;
                ((Form)this.Parent).CancelButton = cancelButton;

                disableEvents = true;

                // A preset instrument already filled this list in the setter, so the default
                // market is selected only when none was set.
                if (exchangeComboBox.Items.Count == 0)
                {
                    FillExchanges();

                    Market defaultMarket = null;
                    if (WELSAVOGlobals.marketDataCache.Markets.TryGetValue(
                        WELSAVOGlobals.userDataCache.DefaultMarketID, out defaultMarket))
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
            // Typed symbols are entered in upper case.
            e.KeyChar = char.ToUpper(e.KeyChar);
        }
    }
}
