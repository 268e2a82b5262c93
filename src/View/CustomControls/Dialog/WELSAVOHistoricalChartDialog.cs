/*
 * A user control, hosted in a parent form, that collects a market, symbol, interval, bar style and
 * data range and writes them into the given historical chart view before asking it to load. On
 * load it fills the market list, picks the user's default market, then copies any settings already
 * held by the chart view back into the controls. Choosing a market rebuilds the symbol list
 * through SelectMarket; market 5 symbols are wrapped in ELVENIXBandInstrumentWrapper, so every
 * read of the symbol selection must unwrap them. The chart view's string interval codes and
 * "dd-MM-yyyy" dates are the shared format between saving and restoring.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Utils;

namespace FenneDor.View.CustomControls.Dialog {
    public partial class WELSAVOHistoricalChartDialog : UserControl {
        /// <summary>
        /// Raised while the SelectedInstrument setter fills the combo boxes and cleared in its
        /// finally block; the load handler also raises it.
        /// </summary>
        private bool disableEvents = false;
        /// <summary>
        /// Receives the chosen settings on Load Chart and is read on load to restore earlier
        /// choices; the load handler stops early when it is null.
        /// </summary>
        private WELSAVOHistoricalChartView chartView;

        public WELSAVOHistoricalChartDialog(WELSAVOHistoricalChartView chartView) {
            this.chartView = chartView;
            InitializeComponent();
            // The pickers start disabled because only the Range radio button, unchecked by
            // default, enables them. They default to a window from 365 days ago to now.
            fromDateTimePicker.Enabled = false;
            toDateTimePicker.Enabled = false;
            DateTime past52Weeks = DateTime.Now;
            past52Weeks -= new TimeSpan(365, 0, 0, 0);
            fromDateTimePicker.Value = past52Weeks;
            toDateTimePicker.Value = DateTime.Now;

        }

        /// <summary>
        /// Writes settings to the chart view only after validation passes, then loads the chart
        /// before disposing the hosting form.
        /// </summary>
        private void loadChartButton_Click(object sender, EventArgs e) {
            if (ValidInputData()) {
                Instrument selectedInstrument;
                //ELVENIX Band
                if (symbolComboBox.SelectedItem != null && 
                    symbolComboBox.SelectedItem.GetType() == 
                    typeof(ELVENIXBandInstrumentWrapper)) {
                    selectedInstrument = ((ELVENIXBandInstrumentWrapper)symbolComboBox.SelectedItem).Instrument;
                }
                else {
                    // ValidInputData has already rejected a null selection, so this cast sees a
                    // list item.
                    selectedInstrument = (Instrument) symbolComboBox.SelectedItem;
                }

                chartView.DefaultInstrument = selectedInstrument;

                // Intervals are stored as day-count strings; the load handler maps "7" and "30"
                // back and treats any other value as daily.
                if (weeklyRadioButton.Checked) {
                    chartView.IntervalType = "7";
                } else if (monthlyRadioButton.Checked) {
                    chartView.IntervalType = "30";
                } else {
                    chartView.IntervalType = "1";
                }

                // When neither of the other buttons is checked the style falls back to 3D
                // candlestick, the designer default.
                if (barChartRadioButton.Checked) {
                    chartView.BarStyle = WELSAVOHistoricalChartView.ChartBarStyle.BarChart;
                } else if (candleStick2DRadioButton.Checked) {
                    chartView.BarStyle = WELSAVOHistoricalChartView.ChartBarStyle.CandleStick2D;
                } else {
                    chartView.BarStyle = WELSAVOHistoricalChartView.ChartBarStyle.CandleStick3D;
                }

                // Relative ranges are counted back from DateTime.Today (midnight), and 52 weeks is
                // taken as 365 days. Dates use "dd-MM-yyyy", the same pattern ParseExact reads on
                // load.
                if (past30DaysRadioButton.Checked) {
                    DateTime dateTime = DateTime.Today;
                    dateTime -= new TimeSpan(30, 0, 0, 0);
                    chartView.FromDate = dateTime.ToString("dd-MM-yyyy");
                    chartView.ToDate = DateTime.Today.ToString("dd-MM-yyyy");
                    chartView.DataRangeType = WELSAVOHistoricalChartView.ChartDataRangeType.Past30Days;
                } else if (past52WeeksRadioButton.Checked) {
                    DateTime dateTime = DateTime.Today;
                    dateTime -= new TimeSpan(365, 0, 0, 0);
                    chartView.FromDate = dateTime.ToString("dd-MM-yyyy");
                    chartView.ToDate = DateTime.Today.ToString("dd-MM-yyyy");
                    chartView.DataRangeType = WELSAVOHistoricalChartView.ChartDataRangeType.Past52Weeks;
                } else if (rangeRadioButton.Checked) {
                    chartView.FromDate = fromDateTimePicker.Value.ToString("dd-MM-yyyy");
                    chartView.ToDate = toDateTimePicker.Value.ToString("dd-MM-yyyy");
                    chartView.DataRangeType = WELSAVOHistoricalChartView.ChartDataRangeType.DateRange;
                }

                chartView.LoadDefaultInstrumentChart();
                Parent.Dispose();

            }
        }

        /// <summary>
        /// Returns null when no market is chosen or the symbol text is blank. A typed symbol that
        /// matches no list item is looked up by market ID and trimmed code; any exception is logged
        /// and yields null.
        /// </summary>
        public Instrument SelectedInstrument {
            get {
                try {
                    if (marketComboBox.SelectedItem == null || symbolComboBox.Text.Trim() == "") {
                        return null;
                    }

                    if (symbolComboBox.SelectedItem != null && symbolComboBox.SelectedItem.GetType() == 
                        typeof(ELVENIXBandInstrumentWrapper)) {
                        return((ELVENIXBandInstrumentWrapper)symbolComboBox.SelectedItem).Instrument;
                    }
                    else {
                        Instrument instrument = (Instrument)symbolComboBox.SelectedItem;
                        if (instrument == null) {
                            instrument = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(((Market)marketComboBox.SelectedItem).MarketID, symbolComboBox.Text.Trim());
                        }

                        return instrument;
                    }
                } catch (Exception ex) {
                    WELSAVOExceptions.LogToConsole(ex);
                    return null;
                }
            }
            // A null value is ignored. Otherwise the market list is filled if empty, using the
            // same filter as the load handler, then the market and symbol are selected.
            set {
                try {
                    if (value == null) {
                        return;
                    }
                    disableEvents = true;

                    if (marketComboBox.Items.Count == 0) {
                        foreach (Market market in WELSAVOGlobals.marketDataCache.FilteredMarketsListAsPerPackage) {
                            if (market.MarketID != 0)
                                marketComboBox.Items.Add(market);
                        }
                    }

                    marketComboBox.SelectedItem = value.Market;

                    // Setting SelectedItem raises SelectedIndexChanged, which already calls
                    // SelectMarket when the selection changes; this explicit call also rebuilds
                    // the symbols when the market was already selected and no event fires.
                    SelectMarket(value.Market);

                    //Create an ELVENIXBandInstrumentWrapper item and select that. 
                    if(value.Market.MarketID == 5) {
                        symbolComboBox.SelectedItem = new ELVENIXBandInstrumentWrapper(value);
                    }
                    else {
                        symbolComboBox.SelectedItem = value;
                    }

                    // Selects and focuses the symbol text so the user can overtype it at once.
                    symbolComboBox.SelectAll();
                    symbolComboBox.Select();
                    symbolComboBox.Focus();
                    
                }
                catch (Exception ex) {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                finally {
                    disableEvents = false;
                }
            }
        }

        /// <summary>
        /// Only checks for selected items, so a symbol typed but not picked from the list fails
        /// here, although the SelectedInstrument getter could resolve it.
        /// </summary>
        private bool ValidInputData() {
            if (marketComboBox.SelectedItem == null) { 
                MessageBox.Show("Please select the Market");
                marketComboBox.Focus();
                return false;
            }
            if (symbolComboBox.SelectedItem == null) {
                MessageBox.Show("Please select a Symbol");
                symbolComboBox.Focus();
                return false;
            }
            
            return true;
        }        

        /// <summary>
        /// Clears the symbol list first, so a null market leaves it empty. Instruments come from
        /// segment key 1; special items and those displayed as "---" or empty are skipped. A
        /// missing segment key throws and is caught and logged.
        /// </summary>
        private void SelectMarket(Market market) {

            try {
                symbolComboBox.Items.Clear();

                if (market == null) {
                    return;
                }

                Dictionary<string, Instrument>.ValueCollection instruments = market.MarketSegments[1].Instruments.Values;
                symbolComboBox.BeginUpdate();

                    foreach (Instrument instr in instruments) {
                        if (!instr.IsSpecial && instr.ToString() != "---" && instr.ToString() != "") {

                            //ELVENIX Band
                            if (market.MarketID == 5) {
                                ELVENIXBandInstrumentWrapper wrapper = new ELVENIXBandInstrumentWrapper(instr);
                                if (wrapper.ToString() != null) 
                                    symbolComboBox.Items.Add(wrapper);
                            }
                            else {
                                symbolComboBox.Items.Add(instr);
                            }
                        }
                    }

                //Second segment instruments of market 1
                if (market.MarketID == 1) {
                    instruments = market.MarketSegments[2].Instruments.Values;

                    foreach (Instrument instr in instruments) {
                        if (!instr.IsSpecial && instr.ToString() != "---" && instr.ToString() != "") {
                            symbolComboBox.Items.Add(instr);
                        }
                    }
                }

                symbolComboBox.EndUpdate();
            } catch (Exception ex) {
                WELSAVOExceptions.LogToConsole(ex);
            } 
        }

        /// <summary>
        /// Assumes the parent is a Form and makes Enter and Esc trigger Load Chart and Cancel.
        /// </summary>
        private void WELSAVOHistoricalChartDialog_Load(object sender, EventArgs e) {
            try {
                ((Form)Parent).AcceptButton = loadChartButton;
                ((Form)Parent).CancelButton = cancelButton;

                disableEvents = true;
                // The list was just cleared, so the fill block below runs on every load.
                marketComboBox.Items.Clear();

                if (marketComboBox.Items.Count == 0) {
                    marketComboBox.BeginUpdate();
                    foreach (Market market in WELSAVOGlobals.marketDataCache.FilteredMarketsListAsPerPackage) {
                        if (market.MarketID != 0)
                            marketComboBox.Items.Add(market);
                    }
                    marketComboBox.EndUpdate();

                    // The market combo has no selection yet, so SelectedInstrument returns null
                    // here and the default market is chosen whenever DefaultMarketID is found in
                    // Markets; otherwise focus goes to the market list.
                    Market defaultMarket = null;
                    if (WELSAVOGlobals.marketDataCache.Markets
                        .TryGetValue(WELSAVOGlobals.userDataCache.DefaultMarketID, out defaultMarket) &&
                        SelectedInstrument == null) 
                    {
                        marketComboBox.SelectedItem = defaultMarket;
                        SelectMarket(defaultMarket);
                        symbolComboBox.Focus();
                    } else {
                        marketComboBox.Focus();
                    }
                }

                if (chartView == null) {
                    return;
                }

                // A default instrument on the chart view overrides the default market chosen
                // above.
                if (chartView.DefaultInstrument != null) {
                    SelectedInstrument = chartView.DefaultInstrument;
                }

                // Unknown leaves the designer defaults in place.
                if (chartView.BarStyle != WELSAVOHistoricalChartView.ChartBarStyle.Unknown) {
                    switch (chartView.BarStyle) {
                        case WELSAVOHistoricalChartView.ChartBarStyle.BarChart:
                            barChartRadioButton.Checked = true;
                            break;
                        case WELSAVOHistoricalChartView.ChartBarStyle.CandleStick2D:
                            candleStick2DRadioButton.Checked = true;
                            break;
                        case WELSAVOHistoricalChartView.ChartBarStyle.CandleStick3D:
                            candleStick3DRadioButton.Checked = true;
                            break;
                    }
                }

                if (chartView.IntervalType != null) {
                    switch (chartView.IntervalType) {
                        case "7":
                            weeklyRadioButton.Checked = true;
                            break;
                        case "30":
                            monthlyRadioButton.Checked = true;
                            break;
                        default:
                            dailyRadioButton.Checked = true;
                            break;

                    }
                }

                // For DateRange the pickers are enabled and reset from the stored strings; a
                // string not in "dd-MM-yyyy" form throws, and the catch below logs it and skips
                // any remaining restore steps.
                if (chartView.DataRangeType != WELSAVOHistoricalChartView.ChartDataRangeType.Unknown) {
                    switch (chartView.DataRangeType) {
                        case WELSAVOHistoricalChartView.ChartDataRangeType.Past30Days:
                            past30DaysRadioButton.Checked = true;
                            break;
                        case WELSAVOHistoricalChartView.ChartDataRangeType.Past52Weeks:
                            past52WeeksRadioButton.Checked = true;
                            break;
                        case WELSAVOHistoricalChartView.ChartDataRangeType.DateRange:
                            rangeRadioButton.Checked = true;
                            fromDateTimePicker.Enabled = true;
                            toDateTimePicker.Enabled = true;
                            if (chartView.FromDate != null) {
                                fromDateTimePicker.Value = DateTime.ParseExact(chartView.FromDate, "dd-MM-yyyy", null);
                            }
                            if (chartView.ToDate != null) {
                                toDateTimePicker.Value = DateTime.ParseExact(chartView.ToDate, "dd-MM-yyyy", null);
                            }
                            break;
                    }
                }
            } catch (Exception ex) {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Keeps the symbol list in step with whichever market the user picks.
        /// </summary>
        private void marketComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                if (marketComboBox.SelectedItem != null) {
                    SelectMarket((Market)marketComboBox.SelectedItem);
                }
            } catch (Exception ex) {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// The From and To pickers are usable only while Range is checked.
        /// </summary>
        private void rangeRadioButton_CheckedChanged(object sender, EventArgs e) {
            if (rangeRadioButton.Checked) {
                fromDateTimePicker.Enabled = true;
                toDateTimePicker.Enabled = true;
            } else {
                fromDateTimePicker.Enabled = false;
                toDateTimePicker.Enabled = false;
            }
        }

        /// <summary>
        /// Casts the parent to WELSAVODialog, while the load handler casts it to Form.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e) {
            ((WELSAVODialog)Parent).Dispose();
        }

        /// <summary>
        /// Upper-cases each typed character so symbol codes are entered in capitals.
        /// </summary>
        private void symbolComboBox_KeyPress(object sender, KeyPressEventArgs e) {
            e.KeyChar = Char.ToUpper(e.KeyChar);
        }

        /// <summary>
        /// Upper-cases typed market text the same way as the symbol box.
        /// </summary>
        private void marketComboBox_KeyPress(object sender, KeyPressEventArgs e) {
            e.KeyChar = Char.ToUpper(e.KeyChar);
        }
    }   
}
