/*
 * Shows one instrument's intraday prices either as a line of single ticks or as OHLC bars with an
 * optional volume histogram, and keeps the chart current from live tracking records. LoadData
 * reads the stored records of each requested day into lineData and, at bar resolutions, aggregates
 * them into barData. LoadChart then rebuilds the chart series from that data and, when today is in
 * range, subscribes to new records. Live ticks are drawn at once in tick mode, or queued under a
 * lock and turned into bars by intervalTimer once per bar period.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using FenneDor.Globals;
using FenneDor.Data.Market;
using FenneDor.Utils;


namespace FenneDor.View.CustomControls.Worksheet.WorksheetViews
{
    /// <summary>
    /// This class represents an intraday chart control.
    /// </summary>
    public class WELSAVOIntradayChartView : WELSAVOHistoricalChartView
    {
        /// <summary>
        /// Picks the days LoadData reads: Today uses only the current date, and any other value
        /// reads every day from fromDate to toDate; Unknown is replaced by Today when saved params
        /// are applied.
        /// </summary>
        public enum ChartDataOn
        {
            Unknown,
            Today,
            ByDate,
            BetweenTwoDates
        }

        /// <summary>
        /// Tick draws each record as one point of a line series; every other value aggregates
        /// records into bars whose length is set in GenerateOHLCVFromTickData, for example 5
        /// minutes for FiveMinutes and 1 hour for Hour.
        /// </summary>
        public enum ChartResolution
        {
            Tick,
            Minute,
            TwoMinutes,
            FiveMinutes,
            TenMinutes,
            FifteenMinutes,
            ThirtyMinutes,
            Hour
        }

        /// <summary>
        /// One tracking record: the last price, the volume and the timestamp in yyyyMMddHHmmss
        /// form, which stays null when the record has no timestamp field.
        /// </summary>
        protected class LineData
        {
            public string dateTime;
            public double last;
            public double volume;
        }

        /// <summary>
        /// Set by LoadChart from the instrument's tracking fields; when false no volume series
        /// exists, so every append of volume is skipped.
        /// </summary>
        private bool containsVolume;
        private ChartResolution resolution = ChartResolution.Tick;
        private ChartDataOn dataOn = ChartDataOn.Today;
        /// <summary>
        /// Set by LoadData when the loaded range includes the current date; LoadChart subscribes to
        /// live records only in that case.
        /// </summary>
        private bool containsToday = false;
        /// <summary>
        /// Fires once per bar period in bar mode to turn queued live ticks into bars; it is stopped
        /// on every reload and disposed with the view.
        /// </summary>
        private Timer intervalTimer = new Timer();
        /// <summary>
        /// Last traded price, carried from bar to bar so a period without ticks gets a flat bar at
        /// the previous price.
        /// </summary>
        private double lastDone = 0;
        /// <summary>
        /// Bar length, recomputed by GenerateOHLCVFromTickData from the resolution and also used as
        /// the timer period; it stays at 1 minute until that method runs.
        /// </summary>
        private TimeSpan interval = new TimeSpan(0, 1, 0);

        private LineData newTick = null;
        /// <summary>
        /// Live ticks waiting to be turned into bars; the tracking-record handler adds to it and
        /// the timer handler drains it, so every access locks on the list.
        /// </summary>
        private List<LineData> unrenderedTickData = new List<LineData>();
        /// <summary>
        /// All ticks of the loaded days in arrival order; bar building walks it forward only, so
        /// the timestamps must be ascending.
        /// </summary>
        protected List<LineData> lineData = new List<LineData>();

        /// <summary>
        /// Starts in tick mode with the date range set to today only, and turns off the
        /// quadrant-line and Raff-regression tools for this chart.
        /// </summary>
        public WELSAVOIntradayChartView(WELSAVOWorksheetViewContainer vc)
            : base(vc)
        {
            try
            {
                resolution = ChartResolution.Tick;
                quadrantLinesToolStripButton.Enabled = false;
                quadrantLinesToolStripMenuItem.Enabled = false;
                raffRegressionToolStripButton.Enabled = false;
                raffRegressionToolStripMenuItem.Enabled = false;
                intervalTimer.Tick += new EventHandler(intervalTimer_Tick);
                uri = "fisview:///chart/intraday";
                // Dates are kept as dd-MM-yyyy strings because LoadData parses them back with
                // exactly that format.
                fromDate = DateTime.Today.ToString("dd-MM-yyyy");
                toDate = DateTime.Today.ToString("dd-MM-yyyy");
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public ChartResolution Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }

        public ChartDataOn DataOn
        {
            get { return dataOn; }
            set { dataOn = value; }
        }

        /// <summary>
        /// Shows a modal dialog built around this view, titled Load Intraday Chart.
        /// </summary>
        protected override void LoadSymbol()
        {
            try
            {
                WELSAVODialog welsavoDialog = new WELSAVODialog(new FenneDor.View.CustomControls.Dialog.WELSAVOIntradayChartDialog(this), "Load Intraday Chart");
                welsavoDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public override Dictionary<string, string> SaveParams
        {
            get
            {
                // Adds two entries to the base class's dictionary, written as enum names such as
                // Today or FiveMinutes, which the setter parses back with Enum.Parse.
                Dictionary<string, string> saveParams = base.SaveParams;
                try
                {
                    saveParams.Add("DataOn", DataOn.ToString());
                    saveParams.Add("Resolution", Resolution.ToString());
                }
                catch (Exception ex)
                {
                    FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
                }
                return saveParams;
            }
            set
            {
                try
                {
                    // Resetting to Today first means a dictionary without a DataOn entry falls
                    // back to today's data, while a missing Resolution entry keeps the current
                    // resolution.
                    dataOn = ChartDataOn.Today;
                    string temp;
                    if (value.TryGetValue("DataOn", out temp))
                    {
                        // An unparseable name throws here, the catch logs it, and base.SaveParams
                        // is then not applied.
                        dataOn = (ChartDataOn)Enum.Parse(typeof(ChartDataOn), temp);
                    }

                    if (dataOn == ChartDataOn.Unknown)
                    {
                        dataOn = ChartDataOn.Today;
                    }

                    if (value.TryGetValue("Resolution", out temp))
                    {
                        resolution = (ChartResolution)Enum.Parse(typeof(ChartResolution), temp);
                    }
                    base.SaveParams = value;
                }
                catch (Exception ex)
                {
                    FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }

        /// <summary>
        /// Appends the bars of barData from firstBar on to the OHLC series. These series exist
        /// only when LoadChart ran in bar mode.
        /// </summary>
        protected void AppendChart(int firstBar)
        {
            try
            {
                // The series names are built from the symbol LoadChart stored on the chart, so
                // this matches the series it created.
                string instrument = stockChartX.Symbol;
                double jDateTime;
                for (int i = firstBar; i < barData.Count; i++)
                {
                    BarData bar = barData[i];
                    // The bar time is formatted back to yyyyMMddHHmmss because GetJDateTime only
                    // accepts that format.
                    jDateTime = GetJDateTime(bar.DateTime.ToString("yyyyMMddHHmmss"));
                    stockChartX.AppendValue(instrument + ".open", jDateTime, bar.OpenPrice);
                    stockChartX.AppendValue(instrument + ".high", jDateTime, bar.HighPrice);
                    stockChartX.AppendValue(instrument + ".low", jDateTime, bar.LowPrice);
                    stockChartX.AppendValue(instrument + ".close", jDateTime, bar.ClosePrice);
                    if (containsVolume)
                    {
                        stockChartX.AppendValue(instrument + ".volume", jDateTime, bar.Volume);
                    }
                }
                stockChartX.Update();
                ReadjustYScale();
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        protected override void LoadChart(Instrument instr)
        {
            try
            {
                // Returns before touching the chart when the control is not yet loaded or the main
                // window is closing.
                if (userControlLoaded == false || WELSAVOGlobals.mainWindow.Disposing || WELSAVOGlobals.mainWindow.IsDisposed) return;

                // The chart is cleared before rebuilding; an instrument with no tracking fields is
                // left with one empty panel.
                ResetChart();
                if (instr == null || instr.MarketSegment.TrackingFields == null || instr.MarketSegment.TrackingFields.Length == 0)
                {
                    stockChartX.AddChartPanel();
                    return;
                }

                string instrument = instr.ToString();
                if (instrument == null || instrument.Trim() == "") return;

                stockChartX.Symbol = instrument;

                pricePanel = stockChartX.AddChartPanel();
                STOCKCHARTXLib.SeriesType seriesType = STOCKCHARTXLib.SeriesType.slLine;
                // Tick mode gets a single lime line series named with the .last suffix, two pixels
                // wide; bar mode gets four series for open, high, low and close, drawn together as
                // OHLC.
                if (resolution == ChartResolution.Tick)
                {
                    stockChartX.AddSeries(instrument + ".last", seriesType, pricePanel);
                    stockChartX.set_SeriesColor(instrument + ".last", ColorTranslator.ToOle(Color.Lime));
                    stockChartX.set_SeriesWeight(instrument + ".last", 2);
                }
                else
                {
                    seriesType = STOCKCHARTXLib.SeriesType.slOHLC;
                    stockChartX.AddSeries(instrument + ".open", seriesType, pricePanel);
                    stockChartX.AddSeries(instrument + ".high", seriesType, pricePanel);
                    stockChartX.AddSeries(instrument + ".low", seriesType, pricePanel);
                    stockChartX.AddSeries(instrument + ".close", seriesType, pricePanel);
                }

                this.Disposed += new EventHandler(WELSAVOIntradayChartView_Disposed);

                containsVolume = false;
                // Volume is shown only when one of the tracking fields equals 204 and the
                // instrument is not in market 1, segment 2; for that market and segment
                // containsVolume stays false whatever the fields are.
                foreach (int field in instr.MarketSegment.TrackingFields)
                {
                    if (((instr.MarketID != 1) || (instr.MarketSegment.MarketSegmentID != 2)) && field == 204)
                    {
                        containsVolume = true;
                        break;
                    }
                }
                if (containsVolume)
                {
                    volumePanel = stockChartX.AddChartPanel();
                    stockChartX.AddSeries(instrument + ".volume", STOCKCHARTXLib.SeriesType.slHistogram, volumePanel);
                    stockChartX.set_SeriesColor(instrument + ".volume", ColorTranslator.ToOle(Color.Blue));
                    stockChartX.set_SeriesWeight(instrument + ".volume", 3);

                    // The volume panel's Y1 edge is set to 65 percent of the control height, so a
                    // control 400 pixels high gives 260.
                    stockChartX.set_PanelY1(volumePanel, (int)(this.Height * 0.65));
                }

                double jDateTime;
                // Draws whichever data matches the resolution, lineData in tick mode and barData
                // otherwise; a tick with no timestamp gets -1 from GetJDateTime as its time.
                if (resolution == ChartResolution.Tick)
                {
                    foreach (LineData data in lineData)
                    {
                        jDateTime = GetJDateTime(data.dateTime);
                        stockChartX.AppendValue(instrument + ".last", jDateTime, data.last);
                        if (containsVolume)
                        {
                            stockChartX.AppendValue(instrument + ".volume", jDateTime, data.volume);
                        }
                    }
                }
                else
                {
                    foreach (BarData data in barData)
                    {
                        jDateTime = GetJDateTime(data.DateTime.ToString("yyyyMMddHHmmss"));
                        stockChartX.AppendValue(instrument + ".open", jDateTime, data.OpenPrice);
                        stockChartX.AppendValue(instrument + ".high", jDateTime, data.HighPrice);
                        stockChartX.AppendValue(instrument + ".low", jDateTime, data.LowPrice);
                        stockChartX.AppendValue(instrument + ".close", jDateTime, data.ClosePrice);
                        if (containsVolume)
                        {
                            stockChartX.AppendValue(instrument + ".volume", jDateTime, data.Volume);
                        }
                    }
                }

                stockChartX.UpColor = Color.Lime;
                stockChartX.DownColor = Color.Red;
                stockChartX.RealTimeXLabels = true;
                stockChartX.HorizontalSeparators = true;
                stockChartX.DisplayTitles = true;
                stockChartX.Update();

                // The Y scale is fitted only when there are points to measure.
                if ((resolution == ChartResolution.Tick && lineData.Count > 0) || (resolution != ChartResolution.Tick && barData.Count > 0))
                {
                    ReadjustYScale();
                }

                // Stopping the timer and emptying the queue keeps ticks received before the reload
                // from being added on top of the freshly loaded data.
                intervalTimer.Stop();
                lock (unrenderedTickData)
                {
                    unrenderedTickData.Clear();
                }
                if (containsToday)
                {
                    // A reload hooks again, so the earlier hook is taken off first.
                    WELSAVOGlobals.trackingDataManager.GetTrackingInstrument(instr).NewTrackingRecord -=
                        new EventHandler(WELSAVOIntradayChartView_NewTrackingRecord);
                    WELSAVOGlobals.trackingDataManager.GetTrackingInstrument(instr).NewTrackingRecord +=
                        new EventHandler(WELSAVOIntradayChartView_NewTrackingRecord);
                    // Bars are drawn once their period is over, so the queued ticks are turned
                    // into bars once a period.
                    if (resolution != ChartResolution.Tick)
                    {
                        // interval was last set by GenerateOHLCVFromTickData during LoadData, so
                        // FiveMinutes gives a period of 300000 ms.
                        intervalTimer.Interval = (int)interval.TotalMilliseconds;
                        intervalTimer.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public override void ResetChart()
        {
            try
            {
                base.ResetChart();
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Parses a yyyyMMddHHmmss string and converts it to the chart's Julian date; a string that
        /// does not parse, null included, returns -1.0, and any other failure is logged and returns
        /// 0.0.
        /// </summary>
        public double GetJDateTime(string szDateTime)
        {
            try
            {
                int iYear = 0;
                int iMonth = 0;
                int iDay = 0;
                DateTime date;

                try
                {
                    date = DateTime.ParseExact(szDateTime, "yyyyMMddHHmmss", null);
                }
                catch
                {
                    return -1.0;
                }
                return stockChartX.ToJulianDate(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
            return 0.0;
        }

        private void WELSAVOIntradayChartView_Disposed(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Setting DefaultInstrument to null runs this class's setter, which takes the
            // live-record handler off the tracking instrument before the timer is disposed.
            if (disposing)
            {
                DefaultInstrument = null;
                intervalTimer.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override bool LoadData(Instrument instr)
        {
            try
            {
                // Reset here so that only a range that really includes the current date leads
                // LoadChart to subscribe.
                containsToday = false;
                TrackingInstrument trackingInstrument = WELSAVOGlobals.trackingDataManager.GetTrackingInstrument(DefaultInstrument);
                lineData.Clear();
                
                // Both dates are parsed as dd-MM-yyyy; in Today mode both are replaced by the
                // current date, so the stored strings are ignored.
                DateTime dtToDate = DateTime.ParseExact(toDate, "dd-MM-yyyy", null);
                DateTime dtFromDate = DateTime.ParseExact(fromDate, "dd-MM-yyyy", null);
                if (dataOn == ChartDataOn.Today)
                {
                    dtToDate = dtFromDate = DateTime.Today;
                }

                // A range whose end lies before its start reads no days, and the method still
                // returns true with empty lineData.
                if (dtToDate >= dtFromDate)
                {
                    // Both ends are inclusive, so a range of three calendar days reads three days
                    // of records in date order.
                    for (DateTime dt = dtFromDate; dt <= dtToDate; dt = dt.AddDays(1))
                    {
                        if (dt.Year == DateTime.Now.Year && dt.Month == DateTime.Now.Month && dt.Day == DateTime.Now.Day)
                        {
                            containsToday = true;
                        }

                        DateTime nowDT = DateTime.Now;

                        IList<Dictionary<int, object>> trackingData = trackingInstrument.GetTrackingDataForDay(dt);
                        for (int i = 0; i < trackingData.Count; ++i)
                        {
                            Dictionary<int, object> tick = trackingData[i];
                            LineData point = new LineData();
                            // Field 1 holds the last price and is unboxed as float, so it must be
                            // stored as a float; any other type throws, and LoadData logs it and
                            // returns false.
                            if (tick.ContainsKey(1))
                            {
                                point.last = (float)tick[1];
                            }
                            else
                            {
                                point.last = 0;
                            }

                            // Field 201 holds the volume, read through its string form as a 32-bit
                            // integer.
                            if (tick.ContainsKey(201))
                            {
                                point.volume = Int32.Parse(tick[201].ToString());
                            }
                            else
                            {
                                point.volume = 0;
                            }

                            // Field 401 holds the timestamp string; without it dateTime stays
                            // null.
                            if (tick.ContainsKey(401))
                            {
                                string time = tick[401].ToString();
                                point.dateTime = time;
                            }

                            lineData.Add(point);
                        }
                    }
                }

                // Bars are built once, after the records of all days are collected.
                if (resolution != ChartResolution.Tick)
                {
                    GenerateOHLCVFromTickData();
                }
                return true;
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
                return false;
            }
        }

        /// <summary>
        /// Adds the ticks queued since the last period to the day's ticks, rebuilds the bars and
        /// appends the bars that are new.
        /// </summary>
        private void intervalTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // A reload in progress rebuilds the ticks and bars itself.
                if (backgroundWorker.IsBusy)
                {
                    return;
                }
                lock (unrenderedTickData)
                {
                    if (unrenderedTickData.Count == 0)
                    {
                        return;
                    }
                    lineData.AddRange(unrenderedTickData);
                    unrenderedTickData.Clear();
                }
                // The bar count is taken before rebuilding, so only bars beyond those already
                // drawn are appended; with 12 bars drawn and 14 after rebuilding, bars 12 and 13
                // are appended.
                int renderedBars = barData.Count;
                GenerateOHLCVFromTickData();
                AppendChart(renderedBars);
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Rebuilds barData from the start of lineData and sets interval from the resolution; Tick
        /// falls into the default case and gets 1 minute.
        /// </summary>
        private void GenerateOHLCVFromTickData()
        {
            try
            {
                barData.Clear();
                int j = 0;

                switch (resolution)
                {
                    case WELSAVOIntradayChartView.ChartResolution.Minute: interval = new TimeSpan(0, 1, 0); break;
                    case WELSAVOIntradayChartView.ChartResolution.TwoMinutes: interval = new TimeSpan(0, 2, 0); break;
                    case WELSAVOIntradayChartView.ChartResolution.FiveMinutes: interval = new TimeSpan(0, 5, 0); break;
                    case WELSAVOIntradayChartView.ChartResolution.TenMinutes: interval = new TimeSpan(0, 10, 0); break;
                    case WELSAVOIntradayChartView.ChartResolution.FifteenMinutes: interval = new TimeSpan(0, 15, 0); break;
                    case WELSAVOIntradayChartView.ChartResolution.ThirtyMinutes: interval = new TimeSpan(0, 30, 0); break;
                    case WELSAVOIntradayChartView.ChartResolution.Hour: interval = new TimeSpan(1, 0, 0); break;
                    default: interval = new TimeSpan(0, 1, 0); break;
                }

                BarData bar;
                DateTime fromTime = DateTime.Now;
                DateTime toTime = DateTime.Now;
                DateTime firstTickTime = DateTime.Now;
                DateTime lastTickTime = DateTime.Now;
                if (lineData.Count > 0)
                {
                    // The first period starts at 09:00 on the first tick's day unless
                    // InitDayStartTime moves fromTime, and ends one interval later; lastDone
                    // starts at the first tick's price.
                    firstTickTime = DateTime.ParseExact(lineData[0].dateTime, "yyyyMMddHHmmss", null);
                    lastTickTime = DateTime.ParseExact(lineData[lineData.Count-1].dateTime, "yyyyMMddHHmmss", null);
                    fromTime = new DateTime(firstTickTime.Year, firstTickTime.Month, firstTickTime.Day, 9, 0, 0);
                    WELSAVODataUtils.InitDayStartTime(DefaultInstrument, ref fromTime);
                    toTime = fromTime + interval;
                    lastDone = lineData[0].last;
                }

                // A period is built only once both the last tick and the clock have reached its
                // end, so the period still in progress never gets a bar.
                while (j < lineData.Count && (toTime <= lastTickTime && toTime <= DateTime.Now))
                {
                    double openingPrice = 0;
                    double highestPrice = 0;
                    double lowestPrice = 0;
                    double closingPrice;
                    double volume = 0;
                    bool first = true;

                    // A period without ticks keeps these values, giving a bar with open, high, low
                    // and close all equal to the previous price and zero volume.
                    closingPrice = lastDone;
                    lowestPrice = lastDone;
                    highestPrice = lastDone;
                    openingPrice = lastDone;

                    // Ticks before the period start are skipped; they are never revisited, which
                    // is why lineData must be ascending.
                    while (j < lineData.Count && DateTime.ParseExact(lineData[j].dateTime, "yyyyMMddHHmmss", null) < fromTime)
                    {
                        ++j;
                    }

                    // Both ends of the period are inclusive, so a tick stamped exactly at toTime
                    // belongs to this bar.
                    while (j < lineData.Count &&
                        DateTime.ParseExact(lineData[j].dateTime, "yyyyMMddHHmmss", null) >= fromTime &&
                        DateTime.ParseExact(lineData[j].dateTime, "yyyyMMddHHmmss", null) <= toTime)
                    {
                        lastDone = lineData[j].last;
                        volume += lineData[j].volume;

                        // The first tick of the period sets open, high and low; later ticks only
                        // move high, low and close, so FiveMinutes ticks of 10, 12 and 11 give O
                        // 10, H 12, L 10, C 11.
                        if (first)
                        {
                            highestPrice = lowestPrice = openingPrice = lastDone;
                            first = false;
                        }

                        closingPrice = lastDone;
                        if (lastDone > highestPrice)
                        {
                            highestPrice = lastDone;
                        }

                        if (lastDone < lowestPrice)
                        {
                            lowestPrice = lastDone;
                        }
                        ++j;
                    }

                    bar = new BarData();
                    // Each bar is stamped with the end of its period, not its start.
                    bar.DateTime = toTime;
                    bar.OpenPrice = openingPrice;
                    bar.HighPrice = highestPrice;
                    bar.LowPrice = lowestPrice;
                    bar.ClosePrice = closingPrice;
                    bar.Volume = volume;
                    barData.Add(bar);
                    // Moves fromTime and toTime on to the next period.
                    WELSAVODataUtils.UpdateTimePeriods(DefaultInstrument, ref fromTime, ref toTime, interval);
                }
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void WELSAVOIntradayChartView_NewTrackingRecord(object sender, EventArgs e)
        {
            try
            {
                // Records that arrive before the control is loaded, or that belong to another
                // instrument, are ignored.
                if (userControlLoaded == false || ((TrackingInstrument)sender).Instrument != DefaultInstrument) return;
                newTick = new LineData();
                Dictionary<int, object> tick = ((FenneDor.Commons.Events.NewTrackingRecordEventArgs)e).TrackingRecord;
                if (tick.ContainsKey(1))
                {
                    newTick.last = (float)tick[1];
                }
                else
                {
                    newTick.last = 0;
                }
                if (tick.ContainsKey(201))
                {
                    newTick.volume = Int32.Parse(tick[201].ToString());
                }
                else
                {
                    newTick.volume = 0;
                }
                if (tick.ContainsKey(401))
                {
                    string time = tick[401].ToString();
                    // The timestamp is parsed only to check it; one not in yyyyMMddHHmmss form
                    // throws, so the record is logged and dropped before it is drawn or queued.
                    DateTime etime = DateTime.ParseExact(time, "yyyyMMddHHmmss", null);
                    newTick.dateTime = time;
                }

                // Only tick mode draws each tick. At bar resolutions the tick is queued in
                // unrenderedTickData until the interval timer turns it into bars.
                if (resolution == ChartResolution.Tick)
                {
                    AddNewTick(newTick);
                }
                else
                {
                    lock (unrenderedTickData)
                    {
                        unrenderedTickData.Add(newTick);
                    }
                }
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public override Instrument DefaultInstrument
        {
            get { return base.DefaultInstrument; }
            // Before switching, the live-record handler is taken off the current instrument's
            // tracking object, so records of the old instrument stop arriving; LoadChart
            // subscribes again for the new one.
            set
            {
                try
                {
                    if (base.DefaultInstrument != null)
                    {
                        WELSAVOGlobals.trackingDataManager.GetTrackingInstrumentFromMap(base.DefaultInstrument).NewTrackingRecord -=
                            new EventHandler(WELSAVOIntradayChartView_NewTrackingRecord);
                    }

                    base.DefaultInstrument = value;
                }
                catch (Exception ex)
                {
                    FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }

        protected override void ReadjustYScale()
        {
            try
            {
                // not safe for thread invocation, should be called using BeginInvoke
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(ReadjustYScale));
                }
                else
                {
                    // Measures only the visible part of the price series: .last in tick mode, the
                    // highest high and the lowest low in bar mode.
                    string instrument = DefaultInstrument.ToString();
                    double chartMaximumValue, chartMinimumValue;
                    if (resolution == ChartResolution.Tick)
                    {
                        chartMaximumValue = stockChartX.GetVisibleMaxValue(instrument + ".last");
                        chartMinimumValue = stockChartX.GetVisibleMinValue(instrument + ".last");
                    }
                    else
                    {
                        chartMaximumValue = stockChartX.GetVisibleMaxValue(instrument + ".high");
                        chartMinimumValue = stockChartX.GetVisibleMinValue(instrument + ".low");
                    }
                    // Half the visible span is added above and below, so a range of 10 to 12
                    // becomes 9 to 13; a flat line at 5 uses a span of 0.1 and becomes 4.95 to
                    // 5.05, and a lower bound below zero is raised to zero.
                    double extra = chartMaximumValue - chartMinimumValue;
                    if (extra == 0)
                    {
                        extra = 0.1;
                    }
                    chartMaximumValue += extra / 2;
                    chartMinimumValue -= extra / 2;
                    if (chartMinimumValue < 0)
                    {
                        chartMinimumValue = 0;
                    }
                    stockChartX.SetYScale(pricePanel, chartMaximumValue, chartMinimumValue);
                    stockChartX.Update();
                }
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void AddNewTick(LineData tick)
        {
            try
            {
                // not safe for thread invocation, should be called using BeginInvoke
                if (InvokeRequired)
                {
                    // The tick is captured in the delegate, so the call made on the UI thread
                    // draws the same tick.
                    BeginInvoke(new MethodInvoker(delegate { AddNewTick(tick); }));
                }
                else
                {
                    // Ticks that arrive while the chart control is being disposed are dropped.
                    if (stockChartX.IsDisposed || stockChartX.Disposing) return;

                    if (tick != null)
                    {
                        string instrument = DefaultInstrument.ToString();
                        double jDateTime = GetJDateTime(tick.dateTime);
                        stockChartX.AppendValue(instrument + ".last", jDateTime, tick.last);
                        if (containsVolume)
                        {
                            stockChartX.AppendValue(instrument + ".volume", jDateTime, tick.volume);
                        }
                        stockChartX.Update();
                        ReadjustYScale();
                    }
                }
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public override void SetTitle(string title)
        {
            try
            {
                // The title is prefixed with the resolution, so FiveMinutes with the title ABC
                // gives Intraday Chart - 5 Min - ABC.
                string newTitle = "Intraday Chart";
                switch (resolution)
                {
                    case ChartResolution.Tick: newTitle += " - Tick"; break;
                    case ChartResolution.Minute: newTitle += " - 1 Min"; break;
                    case ChartResolution.TwoMinutes: newTitle += " - 2 Min"; break;
                    case ChartResolution.FiveMinutes: newTitle += " - 5 Min"; break;
                    case ChartResolution.TenMinutes: newTitle += " - 10 Min"; break;
                    case ChartResolution.FifteenMinutes: newTitle += " - 15 Min"; break;
                    case ChartResolution.ThirtyMinutes: newTitle += " - 30 Min"; break;
                    case ChartResolution.Hour: newTitle += " - Hourly"; break;
                }
                newTitle += (" - " + title);
                worksheetViewContainer.Title = newTitle;
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }

        protected override void setYScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A new dialog is stored in iys on each click, and the OK and Reset handlers are
                // attached to it before it is shown.
                iys = new FenneDor.View.CustomControls.Dialog.InputYScale();
                if (DefaultInstrument != null && DefaultInstrument.ToString() != null && DefaultInstrument.ToString() != "")
                {
                    // The dialog starts from the full range of the price series, not just the
                    // visible part.
                    iys.MaxPrice = (decimal)stockChartX.GetMaxValue(DefaultInstrument.ToString() + (resolution == ChartResolution.Tick ? ".last" : ".high"));
                    iys.MinPrice = (decimal)stockChartX.GetMinValue(DefaultInstrument.ToString() + (resolution == ChartResolution.Tick ? ".last" : ".low"));
                }
                WELSAVODialog welsavoDialog = new WELSAVODialog(iys, "Set Y Scale");
                iys.OK += new EventHandler(iys_OK);
                iys.Reset += new EventHandler(iys_Reset);
                welsavoDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
        }
    }
}
