/*
 * A Windows Forms user control that collects a market, a symbol, a bar resolution and a time span
 * for an intraday chart, and hands them to a WELSAVOIntradayChartView. On Load it fills the market
 * list from the global market cache, selects the user's default market or the view's current
 * instrument, and copies the view's resolution and date mode into the radio buttons. Choosing a
 * market rebuilds the symbol list through SelectMarket. Market 5 entries are wrapped in
 * ELVENIXBandInstrumentWrapper and unwrapped again when read. Load Chart validates the selection,
 * writes the instrument, resolution and dates onto the view, asks the view to load, and disposes
 * the hosting parent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using FenneDor.Data.Market;
using FenneDor.Utils;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using System.Collections.Generic;

namespace FenneDor.View.CustomControls.Dialog 
{
    /// <summary>
    /// Dialog UI which displays fields for loading an Intraday Chart
    /// for an instrument.
    /// </summary>
    /// <seealso cref="WELSAVOIntradayChartView">
    /// This class shows an Intraday Chart corresponding to an Instrument.
    /// </seealso>
    public class WELSAVOIntradayChartDialog : UserControl 
    {
        /// <summary>
        /// The chart view this dialog edits. Load copies its instrument, resolution and date range
        /// into the controls, and the Load Chart button writes the user's choices back before
        /// asking it to load.
        /// </summary>
        private WELSAVOIntradayChartView chartView;
        
        private GroupBox groupBox4;
        private ComboBox symbolComboBox;
        private ComboBox marketComboBox;
        private Label label2;
        private Label label1;
        private GroupBox resolutionGroupBox;
        private RadioButton oneMinuteRadioButton;
        private RadioButton tickByTickRadioButton;
        private Button cancelButton;
        private Button loadChartButton;
        private GroupBox timespanGroupBox;
        private RadioButton byDateRadioButton;
        private RadioButton todayRadioButton;
        private DateTimePicker byDateDateTimePicker;
        private RadioButton hourRadioButton;
        private RadioButton thirtyMinutesRadioButton;
        private RadioButton tenMinutesRadioButton;
        private RadioButton fiveMinutesRadioButton;
        private RadioButton twoMinutesRadioButton;
        private RadioButton fifteenMinutesRadioButton;
        private DateTimePicker fromDateTimePicker;
        private RadioButton fromDateRadioButton;
        private DateTimePicker toDateTimePicker;
        private Label toLabel;
        private bool disableEvents = false;
        /// <summary>
        /// Initializes a new instance of the <see cref="WELSAVOIntradayChartDialog"/> class.
        /// The dialog is instantiated with a WELSAVOIntraDayChartView.
        /// </summary>
        /// <param name="chartView">A WELSAVOIntraday chart View</param>
        public WELSAVOIntradayChartDialog(WELSAVOIntradayChartView chartView)
        {
            this.chartView = chartView;
            this.InitializeComponent();
			// Today is checked by default in the designer, so all three date pickers start
			// disabled. The CheckedChanged handlers enable them when By Date or From Date is
			// picked.
			byDateDateTimePicker.Enabled = false;
			fromDateTimePicker.Enabled = false;
			toDateTimePicker.Enabled = false;
            // Seeds the single-date picker with the current date and time. Load replaces it when
            // the view was last loaded by date.
            byDateDateTimePicker.Value = DateTime.Now;
        }
		#region CreateIntradayView
        /// <summary>
        /// Gets or sets the selected instrument.
        /// Instrument is modified based on the selection made by the user from the
        /// market and symbol combo boxes.
        /// </summary>
        /// <value>The selected instrument.</value>
        public Instrument SelectedInstrument 
        {
            // Returns null when no market is chosen or the symbol text is blank. A selected
            // wrapper item is unwrapped. When the user typed a symbol without picking an item, the
            // trimmed text (for example " XYZ " becomes "XYZ") is looked up in the chosen market
            // through the global market data map. Any exception is logged and yields null.
            get 
            {
                try 
                {
                    if (this.marketComboBox.SelectedItem == null || this.symbolComboBox.Text.Trim() == "")
                        return null;

                    if (symbolComboBox.SelectedItem != null && symbolComboBox.SelectedItem.GetType() == typeof(ELVENIXBandInstrumentWrapper))
                    {
                        return ((ELVENIXBandInstrumentWrapper)symbolComboBox.SelectedItem).Instrument;
                    }
                    else
                    {
                        // Casting a null SelectedItem yields null, so typed text that matches no
                        // list item falls through to the code lookup below.
                        Instrument inst = (Instrument)symbolComboBox.SelectedItem;
                        
                        if (inst == null)
                        {
                            inst=WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(((Market)marketComboBox.SelectedItem).MarketID, this.symbolComboBox.Text.Trim());
                        }
                        return inst;
                    }
				
                } 
                catch (Exception exc) 
                {
                    WELSAVOExceptions.LogToConsole(exc);
                }
                return null;
            }
            // A null value is ignored. Otherwise the setter fills the market list only if it is
            // empty, selects the instrument's market and rebuilds its symbols. It then selects the
            // instrument itself, wrapped for market 5 to match the kind of item SelectMarket put
            // in the list. Finally it highlights the symbol text and moves focus there. Errors are
            // logged, not rethrown.
            set 
            {
                try 
                {
                    if (value == null)
                        return;
                    disableEvents = true;
                    if(marketComboBox.Items.Count==0)
                    {//first time only
                        foreach (FenneDor.Data.Market.Market market in WELSAVOGlobals.marketDataCache.Markets.Values) 
                        {
                            if (market.MarketID != 0) 
                            {
                                this.marketComboBox.Items.Add(market);
                            }
                        }
                    }
                    // When the market is in the list, assigning SelectedItem raises
                    // SelectedIndexChanged, whose handler already calls SelectMarket. The explicit
                    // call below rebuilds the list again, and because SelectMarket clears first,
                    // each symbol still appears once.
                    this.marketComboBox.SelectedItem = value.Market;
                    
                    
                    SelectMarket(value.Market);
                    if (value.Market.MarketID == 5)
                    {
                        symbolComboBox.SelectedItem = new ELVENIXBandInstrumentWrapper(value);
                    }
                    else
                    {
                        symbolComboBox.SelectedItem = value;
                    }
                    symbolComboBox.SelectAll();
                    symbolComboBox.Select();
                    symbolComboBox.Focus();
                } 
                catch (Exception exc) 
                {
                    WELSAVOExceptions.LogToConsole(exc);
                }
                finally
                {
                    disableEvents = false;
                }
            }
        }

        /// <summary>
        /// Selects the symbols corresponding to the specified market parameter.
        /// </summary>
        /// <param name="market">The selected market from the market combo box.</param>
        private void SelectMarket(Market market) 
        {
            Dictionary<string, Instrument>.ValueCollection instruments;
            try 
            {
                // The symbol list is emptied before anything else, so a null market leaves it
                // empty.
                this.symbolComboBox.Items.Clear();

                if (market == null)
                    return;

                // Instruments come from the entry keyed 1 in the market's MarketSegments; markets
                // 1 and 101 also append the entry keyed 2 further down.
                instruments = market.MarketSegments[1].Instruments.Values;

                // BeginUpdate and EndUpdate around the loops keep the combo box from redrawing
                // after every added item.
                symbolComboBox.BeginUpdate();

                foreach (Instrument instrument in instruments) 
                {
                    Instrument inst = instrument;
                    // Skips instruments flagged IsSpecial and placeholders whose display text is
                    // "---" or empty.
                    if(!inst.IsSpecial && inst.ToString()!="---" && inst.ToString()!="")
                    {
                        // For market 5 each instrument is added inside an
                        // ELVENIXBandInstrumentWrapper, and only when the wrapper's text is not
                        // null. SelectedInstrument and loadChartButton_Click unwrap these items
                        // again.
                        if (market.MarketID == 5)
                        {
                            ELVENIXBandInstrumentWrapper elvenixBandInstWrapper = new ELVENIXBandInstrumentWrapper(inst);
                            if (elvenixBandInstWrapper.ToString() != null)
                            {
                                this.symbolComboBox.Items.Add(elvenixBandInstWrapper);
                            }
                        }
                        else
                        {
                            this.symbolComboBox.Items.Add(inst);
                        }
                    }
                }

                // Markets 1 and 101 also list the instruments of their second segment, with the
                // same filter and without wrapping.
                if (market.MarketID == 101 || market.MarketID == 1)
                {
                    instruments = market.MarketSegments[2].Instruments.Values;

                    foreach (Instrument instrument in instruments)
                    {
                        Instrument inst = instrument;
                        if (!inst.IsSpecial && inst.ToString() != "---" && inst.ToString() != "")
                        {
                            this.symbolComboBox.Items.Add(inst);
                        }
                    }
                }
                symbolComboBox.EndUpdate();

            } 
            catch (Exception exc) 
            {
                WELSAVOExceptions.LogToConsole(exc);
            }
        }
        /// <summary>
        /// Loads the intraday chart based on the parameters selected by the user.
        /// This method calls the Load method of the WELSAVOIntraDayView which in turn 
        /// makes a call to the server for the required data.
        /// </summary>
        /// <param name="sender">The object which raised this event</param>
        /// <param name="e">Corresponding Event Arguments for the Event.</param>
        /// <seealso cref="WELSAVOIntradayChartView">
        /// Load method of the WELSAVOIntraDayChartView is called to load the chart.
        /// </seealso>
        private void loadChartButton_Click(object sender, EventArgs e) 
        {
            // Proceeds only when both a market and a symbol list item are selected. Otherwise
            // ValidInputData shows a message and the dialog stays open.
            if (ValidInputData()) 
            {
				Instrument instrument;
				// Uses the same unwrapping rule as the SelectedInstrument getter, but reads only
				// the selected list item and never the typed text.
				if (symbolComboBox.SelectedItem != null && symbolComboBox.SelectedItem.GetType() == typeof(ELVENIXBandInstrumentWrapper))
				{
					instrument = ((ELVENIXBandInstrumentWrapper)symbolComboBox.SelectedItem).Instrument;
				}
				else
				{
					instrument =  (Instrument)symbolComboBox.SelectedItem;
				}

                chartView.DefaultInstrument = instrument;
                // The first checked resolution button decides the resolution. Buttons in one group
                // box are mutually exclusive and Tick is checked by default. If none is checked,
                // the view keeps its previous resolution.
                if (this.tickByTickRadioButton.Checked) 
				{
                    chartView.Resolution = WELSAVOIntradayChartView.ChartResolution.Tick;
                } 
				else if (this.oneMinuteRadioButton.Checked) 
				{
                    chartView.Resolution = WELSAVOIntradayChartView.ChartResolution.Minute;
                } 
				else if (this.twoMinutesRadioButton.Checked) 
				{
                    chartView.Resolution = WELSAVOIntradayChartView.ChartResolution.TwoMinutes;
                } 
				else if (this.fiveMinutesRadioButton.Checked) 
				{
                    chartView.Resolution = WELSAVOIntradayChartView.ChartResolution.FiveMinutes;
                } 
				else if (this.tenMinutesRadioButton.Checked) 
				{
                    chartView.Resolution = WELSAVOIntradayChartView.ChartResolution.TenMinutes;
                }
				else if (this.fifteenMinutesRadioButton.Checked) 
				{
                    chartView.Resolution = WELSAVOIntradayChartView.ChartResolution.FifteenMinutes;
                } 
				else if (this.thirtyMinutesRadioButton.Checked) 
				{
                    chartView.Resolution = WELSAVOIntradayChartView.ChartResolution.ThirtyMinutes;
                } 
				else if (this.hourRadioButton.Checked) 
				{
                    chartView.Resolution = WELSAVOIntradayChartView.ChartResolution.Hour;
                }

                // Dates reach the view as "dd-MM-yyyy" strings: two-digit day, two-digit month and
                // four-digit year. Today and By Date send the same date for both ends. From Date
                // sends the two picker values as chosen. Load parses these strings back with the
                // same format, so both places must keep the format in step.
                if (this.todayRadioButton.Checked) 
				{
                    chartView.DataOn = WELSAVOIntradayChartView.ChartDataOn.Today;

                    chartView.FromDate = DateTime.Now.ToString("dd-MM-yyyy");
                    chartView.ToDate = DateTime.Now.ToString("dd-MM-yyyy");
                } 
				else if (this.byDateRadioButton.Checked) 
				{
                    chartView.DataOn = WELSAVOIntradayChartView.ChartDataOn.ByDate;

                    chartView.FromDate = byDateDateTimePicker.Value.ToString("dd-MM-yyyy");
                    chartView.ToDate = byDateDateTimePicker.Value.ToString("dd-MM-yyyy");

                } 
				else if (this.fromDateRadioButton.Checked) 
				{
                    chartView.DataOn = WELSAVOIntradayChartView.ChartDataOn.BetweenTwoDates;
                    
                    chartView.FromDate = fromDateTimePicker.Value.ToString("dd-MM-yyyy");
                    chartView.ToDate = toDateTimePicker.Value.ToString("dd-MM-yyyy");
                }

                // The chart is asked to load before the host is disposed. Disposing the parent
                // closes the dialog together with this control.
                chartView.LoadDefaultInstrumentChart();
                this.Parent.Dispose();
            }
        }
        /// <summary>
        /// Validates the user input Data
        /// A corresponding Message Box is displayed if input data is not valid.
        /// </summary>
        /// <returns>true if the the input data is valid</returns>
        private bool ValidInputData() 
        {
            // The market is checked first, so when both are missing only the market message
            // appears. Focus moves to the box that needs input. Typed symbol text that matches no
            // list item fails the symbol check.
            if (this.marketComboBox.SelectedItem == null) 
            {
                MessageBox.Show("Please select the Market");
                this.marketComboBox.Focus();
                return false;
            }

            if (this.symbolComboBox.SelectedItem == null) 
            {
                MessageBox.Show("Please select a Symbol");
                this.symbolComboBox.Focus();
                return false;
            }

            return true;
        }
        /// <summary>
        /// Disposes the dialog when the user clicks the Cancel button.
        /// </summary>
        /// <param name="sender">The object which raised this event</param>
        /// <param name="e">Corresponding Event Arguments for the Event.</param>
        private void cancelButton_Click(object sender, EventArgs e) 
        {
            ((WELSAVODialog)this.Parent).Dispose();
        }
        
        /// <summary>
        /// Handles the Load event of the WELSAVOIntradayChartDialog control.
        /// Default values are taken from the WELSAVOGlobals
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void WELSAVOIntradayChartDialog_Load(object sender, EventArgs e)
        {
            // The Parent casts expect the control to sit directly in a Form. Otherwise the
            // exception is logged and the rest of Load is skipped. Setting AcceptButton and
            // CancelButton lets Enter trigger Load Chart and Esc trigger Cancel.
            try
            {
                ((Form)this.Parent).AcceptButton = this.loadChartButton;
                ((Form)this.Parent).CancelButton = this.cancelButton;
                
                // Resolution and time span can be changed only when the package manager reports
                // Tracking50DaysEnabled. Otherwise the group boxes still show the values restored
                // below but are disabled.
                if (WELSAVOGlobals.packageManager.Tracking50DaysEnabled)
                {
                    resolutionGroupBox.Enabled =true;
                    timespanGroupBox.Enabled = true;
                }
                else
                {
                    resolutionGroupBox.Enabled = false;
                    timespanGroupBox.Enabled = false;
                }

                disableEvents = true;
                // Clearing first leaves the list empty, so the Count check always passes. The
                // market list is rebuilt from the cache, without MarketID 0, every time Load runs.
                this.marketComboBox.Items.Clear();
                if(marketComboBox.Items.Count==0)
                {
                    marketComboBox.BeginUpdate();
                    foreach (FenneDor.Data.Market.Market market in WELSAVOGlobals.marketDataCache.Markets.Values) 
                    {
                        if (market.MarketID != 0) 
                        {
                            this.marketComboBox.Items.Add(market);
                        }
                    }
                    marketComboBox.EndUpdate();
                    FenneDor.Data.Market.Market defMarketObj = null;
                    // With no market selected, the SelectedInstrument getter returns null. So the
                    // user's default market, when found in the cache, is selected and its symbols
                    // listed. An unknown default ID leaves no market selected and focus on the
                    // market box.
                    if (WELSAVOGlobals.marketDataCache.Markets.TryGetValue(WELSAVOGlobals.userDataCache.DefaultMarketID, out defMarketObj))
                    {
                        if (this.SelectedInstrument == null)
                        {
                            this.marketComboBox.SelectedItem = defMarketObj;
                            SelectMarket(defMarketObj);
                            symbolComboBox.Focus();
                        }
                        else
                        {
                            this.marketComboBox.Focus();
                        }
                    }
                    else
                    {
                        this.marketComboBox.Focus();
                    }
                }
                if (chartView == null)
                    return;

                // An instrument already set on the view replaces the default market selection made
                // above, through the SelectedInstrument setter.
                if (chartView.DefaultInstrument != null)
                {
                    this.SelectedInstrument = chartView.DefaultInstrument;
                }

                // Copies the view's resolution into the radio buttons. A value with no matching
                // case leaves the designer default, Tick.
                switch (chartView.Resolution) 
                {
                    case WELSAVOIntradayChartView.ChartResolution.Tick:
                        this.tickByTickRadioButton.Checked = true;
                        break;
                    case WELSAVOIntradayChartView.ChartResolution.Minute:
                        this.oneMinuteRadioButton.Checked = true;
                        break;
                    case WELSAVOIntradayChartView.ChartResolution.TwoMinutes:
                        this.twoMinutesRadioButton.Checked = true;
                        break;
                    case WELSAVOIntradayChartView.ChartResolution.FiveMinutes:
                        this.fiveMinutesRadioButton.Checked = true;
                        break;
                    case WELSAVOIntradayChartView.ChartResolution.TenMinutes:
                        this.tenMinutesRadioButton.Checked = true;
                        break;
                    case WELSAVOIntradayChartView.ChartResolution.FifteenMinutes:
                        this.fifteenMinutesRadioButton.Checked = true;
                        break;
                    case WELSAVOIntradayChartView.ChartResolution.ThirtyMinutes:
                        this.thirtyMinutesRadioButton.Checked = true;
                        break;
                    case WELSAVOIntradayChartView.ChartResolution.Hour:
                        this.hourRadioButton.Checked = true;
                        break;
                }
                // An Unknown date mode keeps Today checked. Restoring By Date or From Date enables
                // its pickers and parses the stored strings as "dd-MM-yyyy". A string in any other
                // format throws, and the outer catch logs it.
                if (chartView.DataOn != WELSAVOIntradayChartView.ChartDataOn.Unknown)
                {
                    switch (chartView.DataOn)
                    {
                        case WELSAVOIntradayChartView.ChartDataOn.Today:
                            this.todayRadioButton.Checked = true;
                            break;
                        case WELSAVOIntradayChartView.ChartDataOn.ByDate:
                            this.byDateRadioButton.Checked = true;
                            byDateDateTimePicker.Enabled = true;
                            byDateDateTimePicker.Value = DateTime.ParseExact(chartView.FromDate, "dd-MM-yyyy", null);
                            break;
                        case WELSAVOIntradayChartView.ChartDataOn.BetweenTwoDates:
                            this.fromDateRadioButton.Checked = true;
                            fromDateTimePicker.Enabled = true;
                            toDateTimePicker.Enabled = true;
                            fromDateTimePicker.Value = DateTime.ParseExact(chartView.FromDate, "dd-MM-yyyy", null);
                            toDateTimePicker.Value = DateTime.ParseExact(chartView.ToDate, "dd-MM-yyyy", null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        /// <summary>
        /// Rebuilds the symbol list whenever the chosen market changes, whether the user picks it
        /// or code assigns SelectedItem.
        /// </summary>
        private void marketComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.marketComboBox.SelectedItem != null)
                {
                    SelectMarket((Market)marketComboBox.SelectedItem);
                }
            }
            catch (Exception exc)
            {
                WELSAVOExceptions.LogToConsole(exc);
            }
        }

		/// <summary>
		/// Enables the single-date picker only while By Date is checked. The range pickers are
		/// switched by fromDateRadioButton_CheckedChanged.
		/// </summary>
		private void byDateRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if(byDateRadioButton.Checked)
			{
				byDateDateTimePicker.Enabled = true;
				fromDateTimePicker.Enabled = false;
				toDateTimePicker.Enabled = false;
			} 
			else 
			{
				byDateDateTimePicker.Enabled = false;
			}
		}

		/// <summary>
		/// Every typed character is turned to upper case before the combo box handles it, so typed
		/// market text is upper case.
		/// </summary>
		private void marketComboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.KeyChar = Char.ToUpper(e.KeyChar);
		}

		/// <summary>
		/// Typed symbol text is likewise upper case before auto-complete and the SelectedInstrument
		/// code lookup see it.
		/// </summary>
		private void symbolComboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.KeyChar = Char.ToUpper(e.KeyChar);
		}

		/// <summary>
		/// Enables the From and To pickers together only while From Date is checked.
		/// </summary>
		private void fromDateRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if(fromDateRadioButton.Checked)
			{
				byDateDateTimePicker.Enabled = false;
				fromDateTimePicker.Enabled = true;
				toDateTimePicker.Enabled = true;
			} 
			else 
			{
				fromDateTimePicker.Enabled = false;
				toDateTimePicker.Enabled = false;
			}
		}

		/// <summary>
		/// Today needs no date, so all pickers are disabled. Unchecking Today does nothing here,
		/// because the newly checked button's own handler sets the pickers.
		/// </summary>
		private void todayRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if(todayRadioButton.Checked)
			{
				byDateDateTimePicker.Enabled = false;
				fromDateTimePicker.Enabled = false;
				toDateTimePicker.Enabled = false;
			}
		}

		#endregion
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the component container when it exists and managed resources are being
        /// disposed, then lets the base UserControl dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the Instrument, Resolution and Time Span group boxes and the two buttons, with
        /// Tick and Today checked by default. It wires the KeyPress, SelectedIndexChanged,
        /// CheckedChanged, Click and Load handlers above. Only the By Date, From Date and Today
        /// buttons get CheckedChanged handlers; the resolution buttons are read directly when Load
        /// Chart is clicked.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.symbolComboBox = new System.Windows.Forms.ComboBox();
            this.marketComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.resolutionGroupBox = new System.Windows.Forms.GroupBox();
            this.hourRadioButton = new System.Windows.Forms.RadioButton();
            this.thirtyMinutesRadioButton = new System.Windows.Forms.RadioButton();
            this.tenMinutesRadioButton = new System.Windows.Forms.RadioButton();
            this.fiveMinutesRadioButton = new System.Windows.Forms.RadioButton();
            this.twoMinutesRadioButton = new System.Windows.Forms.RadioButton();
            this.fifteenMinutesRadioButton = new System.Windows.Forms.RadioButton();
            this.oneMinuteRadioButton = new System.Windows.Forms.RadioButton();
            this.tickByTickRadioButton = new System.Windows.Forms.RadioButton();
            this.cancelButton = new System.Windows.Forms.Button();
            this.loadChartButton = new System.Windows.Forms.Button();
            this.timespanGroupBox = new System.Windows.Forms.GroupBox();
            this.toLabel = new System.Windows.Forms.Label();
            this.toDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.fromDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.fromDateRadioButton = new System.Windows.Forms.RadioButton();
            this.byDateDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.byDateRadioButton = new System.Windows.Forms.RadioButton();
            this.todayRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox4.SuspendLayout();
            this.resolutionGroupBox.SuspendLayout();
            this.timespanGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.symbolComboBox);
            this.groupBox4.Controls.Add(this.marketComboBox);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Location = new System.Drawing.Point(15, 75);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(461, 58);
            this.groupBox4.TabIndex = 8;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = " Instrument ";
            // 
            // symbolComboBox
            // 
            this.symbolComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.symbolComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.symbolComboBox.FormattingEnabled = true;
            this.symbolComboBox.Location = new System.Drawing.Point(261, 25);
            this.symbolComboBox.Name = "symbolComboBox";
            this.symbolComboBox.Size = new System.Drawing.Size(102, 21);
            this.symbolComboBox.TabIndex = 5;
            this.symbolComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.symbolComboBox_KeyPress);
            // 
            // marketComboBox
            // 
            this.marketComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.marketComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.marketComboBox.FormattingEnabled = true;
            this.marketComboBox.Location = new System.Drawing.Point(78, 25);
            this.marketComboBox.Name = "marketComboBox";
            this.marketComboBox.Size = new System.Drawing.Size(100, 21);
            this.marketComboBox.TabIndex = 4;
            this.marketComboBox.SelectedIndexChanged += new System.EventHandler(this.marketComboBox_SelectedIndexChanged);
            this.marketComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.marketComboBox_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(217, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "&Symbol";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "M&arket";
            // 
            // resolutionGroupBox
            // 
            this.resolutionGroupBox.Controls.Add(this.hourRadioButton);
            this.resolutionGroupBox.Controls.Add(this.thirtyMinutesRadioButton);
            this.resolutionGroupBox.Controls.Add(this.tenMinutesRadioButton);
            this.resolutionGroupBox.Controls.Add(this.fiveMinutesRadioButton);
            this.resolutionGroupBox.Controls.Add(this.twoMinutesRadioButton);
            this.resolutionGroupBox.Controls.Add(this.fifteenMinutesRadioButton);
            this.resolutionGroupBox.Controls.Add(this.oneMinuteRadioButton);
            this.resolutionGroupBox.Controls.Add(this.tickByTickRadioButton);
            this.resolutionGroupBox.Location = new System.Drawing.Point(15, 139);
            this.resolutionGroupBox.Name = "resolutionGroupBox";
            this.resolutionGroupBox.Size = new System.Drawing.Size(255, 145);
            this.resolutionGroupBox.TabIndex = 9;
            this.resolutionGroupBox.TabStop = false;
            this.resolutionGroupBox.Text = " Resolution ";
            // 
            // hourRadioButton
            // 
            this.hourRadioButton.AutoSize = true;
            this.hourRadioButton.Location = new System.Drawing.Point(130, 106);
            this.hourRadioButton.Name = "hourRadioButton";
            this.hourRadioButton.Size = new System.Drawing.Size(48, 17);
            this.hourRadioButton.TabIndex = 18;
            this.hourRadioButton.Text = "&Hour";
            this.hourRadioButton.UseVisualStyleBackColor = true;
            // 
            // thirtyMinutesRadioButton
            // 
            this.thirtyMinutesRadioButton.AutoSize = true;
            this.thirtyMinutesRadioButton.Location = new System.Drawing.Point(44, 106);
            this.thirtyMinutesRadioButton.Name = "thirtyMinutesRadioButton";
            this.thirtyMinutesRadioButton.Size = new System.Drawing.Size(77, 17);
            this.thirtyMinutesRadioButton.TabIndex = 17;
            this.thirtyMinutesRadioButton.Text = "&30 Minutes";
            this.thirtyMinutesRadioButton.UseVisualStyleBackColor = true;
            // 
            // tenMinutesRadioButton
            // 
            this.tenMinutesRadioButton.AutoSize = true;
            this.tenMinutesRadioButton.Location = new System.Drawing.Point(44, 79);
            this.tenMinutesRadioButton.Name = "tenMinutesRadioButton";
            this.tenMinutesRadioButton.Size = new System.Drawing.Size(77, 17);
            this.tenMinutesRadioButton.TabIndex = 16;
            this.tenMinutesRadioButton.Text = "&10 Minutes";
            this.tenMinutesRadioButton.UseVisualStyleBackColor = true;
            // 
            // fiveMinutesRadioButton
            // 
            this.fiveMinutesRadioButton.AutoSize = true;
            this.fiveMinutesRadioButton.Location = new System.Drawing.Point(130, 52);
            this.fiveMinutesRadioButton.Name = "fiveMinutesRadioButton";
            this.fiveMinutesRadioButton.Size = new System.Drawing.Size(71, 17);
            this.fiveMinutesRadioButton.TabIndex = 15;
            this.fiveMinutesRadioButton.Text = "&5 Minutes";
            this.fiveMinutesRadioButton.UseVisualStyleBackColor = true;
            // 
            // twoMinutesRadioButton
            // 
            this.twoMinutesRadioButton.AutoSize = true;
            this.twoMinutesRadioButton.Location = new System.Drawing.Point(44, 52);
            this.twoMinutesRadioButton.Name = "twoMinutesRadioButton";
            this.twoMinutesRadioButton.Size = new System.Drawing.Size(71, 17);
            this.twoMinutesRadioButton.TabIndex = 14;
            this.twoMinutesRadioButton.Text = "&2 Minutes";
            this.twoMinutesRadioButton.UseVisualStyleBackColor = true;
            // 
            // fifteenMinutesRadioButton
            // 
            this.fifteenMinutesRadioButton.AutoSize = true;
            this.fifteenMinutesRadioButton.Location = new System.Drawing.Point(130, 79);
            this.fifteenMinutesRadioButton.Name = "fifteenMinutesRadioButton";
            this.fifteenMinutesRadioButton.Size = new System.Drawing.Size(77, 17);
            this.fifteenMinutesRadioButton.TabIndex = 13;
            this.fifteenMinutesRadioButton.Text = "15 Minutes";
            this.fifteenMinutesRadioButton.UseVisualStyleBackColor = true;
            // 
            // oneMinuteRadioButton
            // 
            this.oneMinuteRadioButton.AutoSize = true;
            this.oneMinuteRadioButton.Location = new System.Drawing.Point(130, 25);
            this.oneMinuteRadioButton.Name = "oneMinuteRadioButton";
            this.oneMinuteRadioButton.Size = new System.Drawing.Size(66, 17);
            this.oneMinuteRadioButton.TabIndex = 1;
            this.oneMinuteRadioButton.Text = "&1 Minute";
            this.oneMinuteRadioButton.UseVisualStyleBackColor = true;
            // 
            // tickByTickRadioButton
            // 
            this.tickByTickRadioButton.AutoSize = true;
            this.tickByTickRadioButton.Checked = true;
            this.tickByTickRadioButton.Location = new System.Drawing.Point(44, 25);
            this.tickByTickRadioButton.Name = "tickByTickRadioButton";
            this.tickByTickRadioButton.Size = new System.Drawing.Size(46, 17);
            this.tickByTickRadioButton.TabIndex = 0;
            this.tickByTickRadioButton.TabStop = true;
            this.tickByTickRadioButton.Text = "&Tick";
            this.tickByTickRadioButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(392, 319);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // loadChartButton
            // 
            this.loadChartButton.Location = new System.Drawing.Point(311, 319);
            this.loadChartButton.Name = "loadChartButton";
            this.loadChartButton.Size = new System.Drawing.Size(75, 23);
            this.loadChartButton.TabIndex = 10;
            this.loadChartButton.Text = "&Load Chart";
            this.loadChartButton.UseVisualStyleBackColor = true;
            this.loadChartButton.Click += new System.EventHandler(this.loadChartButton_Click);
            // 
            // timespanGroupBox
            // 
            this.timespanGroupBox.Controls.Add(this.toLabel);
            this.timespanGroupBox.Controls.Add(this.toDateTimePicker);
            this.timespanGroupBox.Controls.Add(this.fromDateTimePicker);
            this.timespanGroupBox.Controls.Add(this.fromDateRadioButton);
            this.timespanGroupBox.Controls.Add(this.byDateDateTimePicker);
            this.timespanGroupBox.Controls.Add(this.byDateRadioButton);
            this.timespanGroupBox.Controls.Add(this.todayRadioButton);
            this.timespanGroupBox.Location = new System.Drawing.Point(276, 139);
            this.timespanGroupBox.Name = "timespanGroupBox";
            this.timespanGroupBox.Size = new System.Drawing.Size(200, 145);
            this.timespanGroupBox.TabIndex = 12;
            this.timespanGroupBox.TabStop = false;
            this.timespanGroupBox.Text = " Time Span ";
            // 
            // toLabel
            // 
            this.toLabel.AutoSize = true;
            this.toLabel.Location = new System.Drawing.Point(67, 102);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(20, 13);
            this.toLabel.TabIndex = 16;
            this.toLabel.Text = "To";
            // 
            // toDateTimePicker
            // 
            this.toDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.toDateTimePicker.Location = new System.Drawing.Point(98, 100);
            this.toDateTimePicker.Name = "toDateTimePicker";
            this.toDateTimePicker.Size = new System.Drawing.Size(93, 20);
            this.toDateTimePicker.TabIndex = 15;
            // 
            // fromDateTimePicker
            // 
            this.fromDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.fromDateTimePicker.Location = new System.Drawing.Point(98, 77);
            this.fromDateTimePicker.Name = "fromDateTimePicker";
            this.fromDateTimePicker.Size = new System.Drawing.Size(93, 20);
            this.fromDateTimePicker.TabIndex = 14;
            // 
            // fromDateRadioButton
            // 
            this.fromDateRadioButton.AutoSize = true;
            this.fromDateRadioButton.Location = new System.Drawing.Point(21, 79);
            this.fromDateRadioButton.Name = "fromDateRadioButton";
            this.fromDateRadioButton.Size = new System.Drawing.Size(74, 17);
            this.fromDateRadioButton.TabIndex = 13;
            this.fromDateRadioButton.Text = "From Date";
            this.fromDateRadioButton.UseVisualStyleBackColor = true;
            this.fromDateRadioButton.CheckedChanged += new System.EventHandler(this.fromDateRadioButton_CheckedChanged);
            // 
            // byDateDateTimePicker
            // 
            this.byDateDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.byDateDateTimePicker.Location = new System.Drawing.Point(98, 50);
            this.byDateDateTimePicker.Name = "byDateDateTimePicker";
            this.byDateDateTimePicker.Size = new System.Drawing.Size(93, 20);
            this.byDateDateTimePicker.TabIndex = 2;
            // 
            // byDateRadioButton
            // 
            this.byDateRadioButton.AutoSize = true;
            this.byDateRadioButton.Location = new System.Drawing.Point(21, 52);
            this.byDateRadioButton.Name = "byDateRadioButton";
            this.byDateRadioButton.Size = new System.Drawing.Size(63, 17);
            this.byDateRadioButton.TabIndex = 1;
            this.byDateRadioButton.Text = "By Date";
            this.byDateRadioButton.UseVisualStyleBackColor = true;
            this.byDateRadioButton.CheckedChanged += new System.EventHandler(this.byDateRadioButton_CheckedChanged);
            // 
            // todayRadioButton
            // 
            this.todayRadioButton.AutoSize = true;
            this.todayRadioButton.Checked = true;
            this.todayRadioButton.Location = new System.Drawing.Point(21, 25);
            this.todayRadioButton.Name = "todayRadioButton";
            this.todayRadioButton.Size = new System.Drawing.Size(55, 17);
            this.todayRadioButton.TabIndex = 0;
            this.todayRadioButton.TabStop = true;
            this.todayRadioButton.Text = "&Today";
            this.todayRadioButton.UseVisualStyleBackColor = true;
            this.todayRadioButton.CheckedChanged += new System.EventHandler(this.todayRadioButton_CheckedChanged);
            // 
            // WELSAVOIntradayChartDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.timespanGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.loadChartButton);
            this.Controls.Add(this.resolutionGroupBox);
            this.Controls.Add(this.groupBox4);
            this.Name = "WELSAVOIntradayChartDialog";
            this.Size = new System.Drawing.Size(494, 365);
            this.Load += new System.EventHandler(this.WELSAVOIntradayChartDialog_Load);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.resolutionGroupBox.ResumeLayout(false);
            this.resolutionGroupBox.PerformLayout();
            this.timespanGroupBox.ResumeLayout(false);
            this.timespanGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
