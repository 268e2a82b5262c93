/*
 * Keeps per-day caches of an instrument's tracking records, each a map from field ID to typed
 * value, in a SortedList keyed by trade number. TrackingInstrument builds and loads today's
 * OneDayTrackingData in its constructor. It then stores live records from the instrument's
 * NewTrackingRecord event and re-raises that event to its own subscribers. Loading a day fetches
 * CSV text from the web service for each gap between trade numbers already held and for everything
 * after the highest, so fetched and live records share one list. Each stored record first gets
 * delta buy and delta sell fields (285, 286), computed against the record with the preceding trade
 * number.
 */
using FenneDor.Commons.Events;

using System;
using System.Collections.Generic;
using System.Linq;

using FenneDor.Commons.Exceptions;
using FenneDor.Globals;
using FenneDor.Utils;
using System.Windows.Forms;
using System.Threading;

namespace FenneDor.Data.Market
{
    class WELSAVOTrackingDataCache
    {
        public WELSAVOTrackingDataCache()
        { 
            
        }
    }

    /// <summary>
    /// Owns one instrument's day caches. Today's entry is created, loaded and then fed by live
    /// updates; other days are created and loaded on first request.
    /// </summary>
    public class TrackingInstrument
    {
        /// <summary>
        /// Records for one day of the owning instrument. The web service load fills whatever trade
        /// numbers are missing, so a partly filled list is completed rather than replaced.
        /// </summary>
        public class OneDayTrackingData
        {
            TrackingInstrument trackingInstrument;
            DateTime date;
            /// <summary>
            /// Maps trade number to record. The ascending key order is what the gap walk in
            /// LoadWebServiceTrackingData and the tradeNum - 1 lookup in DeltaBuyDeltaSellPatch
            /// rely on.
            /// </summary>
            SortedList<int, Dictionary<int, Object>> trackingData;
            /// <summary>
            /// Set true after a web service load finishes. While it is true, LoadTrackingData makes
            /// no request, and ReloadTodaysTrackingData clears it to force a fresh gap fill.
            /// </summary>
            bool fullyLoaded;

            public TrackingInstrument TrackingInstrument
            {
                get { return trackingInstrument; }
                set { trackingInstrument = value; }
            }

            public DateTime Date
            {
                get { return date; }
                set { date = value; }
            }

            public SortedList<int, Dictionary<int, object>> TrackingData
            {
                get { return trackingData; }
                set { trackingData = value; }
            }

            public bool FullyLoaded
            {
                get { return fullyLoaded; }
                set { fullyLoaded = value; }
            }

            public OneDayTrackingData(TrackingInstrument trackingInstrument, DateTime date)
            {
                this.trackingInstrument = trackingInstrument;
                this.date = date;
                trackingData = new SortedList<int, Dictionary<int, object>>();
                fullyLoaded = false;
            }

            /// <summary>
            /// Tries the file source, then the web service only if the day is still not fully
            /// loaded. Any exception is logged and swallowed, leaving whatever records were stored
            /// so far.
            /// </summary>
            public void LoadTrackingData()
            {
                try
                {
                    if (!fullyLoaded)
                    {
                        LoadFileTrackingData();
                    }
                    if (!fullyLoaded)
                    {
                        LoadWebServiceTrackingData();
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }

            /// <summary>
            /// Fetches a whole day in one request (trade range 0 to Int32.MaxValue) and parses the
            /// CSV: the first line lists field IDs, and each later non-blank line holds values in
            /// that column order. A null or empty response gives an empty list; a parse error is
            /// logged and the rows parsed before it are returned.
            /// </summary>
            private List<Dictionary<int, Object>> GetHistoricalTrackingData(String date)
            {
                List<Dictionary<int, Object>> trackingDataList = new List<Dictionary<int, Object>>();

                String resultantString = WELSAVOGlobals.webService.getTrackingDataAsCSV(WELSAVOGlobals.session.SessionID, TrackingInstrument.Instrument.MarketID, TrackingInstrument.Instrument.MarketSegment.MarketSegmentID, TrackingInstrument.Instrument.Key, date, 0, Int32.MaxValue);
                if (resultantString == null || resultantString == "")
                {
                    return trackingDataList; 
                }

                try
                {
                    String[] resultantStringArray = resultantString.Split(new string[] { "\n" }, StringSplitOptions.None);
                    int lineNo = 0;
                    int[] fidList = new int[0];
                    foreach (String data in resultantStringArray)
                    {
                        if (lineNo++ == 0)
                        {   // This is the first line
                            String[] attrArr = data.Trim().Split(new String[] { "," }, StringSplitOptions.None);
                            fidList = new int[attrArr.Length];
                            for (int i = 0; i < attrArr.Length; i++)
                            {
                                // A non-numeric header throws FormatException, which is caught
                                // below and yields an empty list.
                                fidList[i] = Int32.Parse(attrArr[i]);
                            }
                        }
                        else
                        {   // This ia a valuable line
                            if (data.Trim() == "")
                            {
                                continue;
                            }
                            String[] line = data.Trim().Split(new String[] { "," }, StringSplitOptions.None);
                            Dictionary<int, Object> resultFieldMap = new Dictionary<int, Object>();
                            for (int i = 0; i < fidList.Length; i++)
                            {
                                int fid = fidList[i];
                                Object typedValue = null;
                                // A row shorter than the header throws IndexOutOfRangeException
                                // here, ending the parse with the earlier rows kept.
                                String rawValue = line[i];
                                // Only values that GetTypeCastedData accepts are stored, so a
                                // record may lack some header fields.
                                if (WELSAVODataUtils.GetTypeCastedData(fid, rawValue, out typedValue))
                                {
                                    resultFieldMap[fid] = typedValue;
                                }
                            }
                            // Inserting at the front reverses response order: rows A, B, C come
                            // back as C, B, A.
                            trackingDataList.Insert(0, resultFieldMap);
                        }
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return trackingDataList;
            }

            /// <summary>
            /// Walks day by day from toDate back to fromDate inclusive, both in yyyyMMdd form, and
            /// appends each day's list, so the result runs newest day first. A range whose end
            /// precedes its start, or an unparsable date, gives an empty list.
            /// </summary>
            private List<Dictionary<int, Object>> GetHistoricalTrackingData(String fromDate, String toDate)
            {
                List<Dictionary<int, Object>> trackingDataList = new List<Dictionary<int, Object>>();
                try
                {
                    DateTime toDateTime = DateTime.ParseExact(toDate, "yyyyMMdd", null);
                    DateTime fromDateTime = DateTime.ParseExact(fromDate, "yyyyMMdd", null);
                    if (toDateTime < fromDateTime)
                    {
                    }
                    else
                    {
                        for (DateTime dt = toDateTime; dt >= fromDateTime; dt = dt.AddDays(-1))
                        {
                            List<Dictionary<int, object>> oneDayTrackingData = GetHistoricalTrackingData(dt.ToString("yyyyMMdd"));
                            trackingDataList.AddRange(oneDayTrackingData);
                            // Lets queued Windows Forms messages, including UI event handlers, run
                            // between the synchronous day requests.
                            Application.DoEvents();
                        }
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return trackingDataList;
            }

            /// <summary>
            /// Requests only the trade numbers not yet held. With keys 5, 6 and 10 it asks for (0,
            /// 4), skips the empty gap between 5 and 6, asks for (7, 9) and finally asks for (11,
            /// Int32.MaxValue). With no keys it makes the single request (0, Int32.MaxValue).
            /// FullyLoaded is set afterwards even when a response was empty or its parse failed.
            /// </summary>
            private void LoadWebServiceTrackingData()
            {
                int from = 0;
                int to = 0;
                for (int i=0; i<trackingData.Keys.Count; i++)
                {
                    to = trackingData.Keys[i];
                    if (from < to)
                    {
                        Console.WriteLine("====> Calling LoadWebServiceTrackingData for the range: ({0}, {1})", from, to - 1);
                        LoadWebServiceTrackingData(from, to - 1);
                    }
                    from = to + 1;
                }

                to = Int32.MaxValue;
                Console.WriteLine("====> Finally, calling LoadWebServiceTrackingData for the range: ({0}, {1})", from, to);
                LoadWebServiceTrackingData(from, to);
                fullyLoaded = true;
            }

            /// <summary>
            /// Requests trades from through to for this object's date and parses the same
            /// header-then-rows CSV as GetHistoricalTrackingData. Rows are keyed by field 205 when
            /// present; a row without it takes the previous key plus one, starting from 0. So 205
            /// values of 7, missing and missing give keys 7, 8 and 9. Keys already held are left as
            /// they are.
            /// </summary>
            private void LoadWebServiceTrackingData(int from, int to)
            {
                String todaysDate = date.ToString("yyyyMMdd");
                // The service call is outside the try below, so its exceptions reach
                // LoadTrackingData's handler and leave FullyLoaded false.
                String resultantString = WELSAVOGlobals.webService.getTrackingDataAsCSV(WELSAVOGlobals.session.SessionID,
                    TrackingInstrument.Instrument.MarketID,
                    TrackingInstrument.Instrument.MarketSegment.MarketSegmentID,
                    TrackingInstrument.Instrument.Key,
                    todaysDate, from, to);

                Console.WriteLine("getTrackingDataAsCSV({0}, {1}, {2}, {3}, {4}, {5})", WELSAVOGlobals.session.SessionID,
                    TrackingInstrument.Instrument.MarketID,
                    TrackingInstrument.Instrument.MarketSegment.MarketSegmentID,
                    TrackingInstrument.Instrument.Key,
                    todaysDate, from, to);
                if (resultantString == null || resultantString == "")
                {
                    return;
                }

                try
                {

                    String[] resultantStringArray = resultantString.Split(new string[] { "\n" }, StringSplitOptions.None);
                    int lineNo = 0;
                    int[] fidList = new int[0];
                    Dictionary<int, object> resultFieldMap = null;
                    int lastTradeNum = 0;
                    foreach (String data in resultantStringArray)
                    {
                        if (lineNo++ == 0)
                        {   // This is the first line
                            String[] attrArr = data.Trim().Split(new String[] { "," }, StringSplitOptions.None);
                            fidList = new int[attrArr.Length];
                            for (int i = 0; i < attrArr.Length; i++)
                            {
                                fidList[i] = Int32.Parse(attrArr[i]);
                            }
                        }
                        else
                        {   // This ia a valuable line
                            if (data.Trim() == "")
                            {
                                continue;
                            }
                            String[] line = data.Trim().Split(new String[] { "," }, StringSplitOptions.None);
                            resultFieldMap = new Dictionary<int, Object>();
                            for (int i = 0; i < fidList.Length; i++)
                            {
                                int fid = fidList[i];
                                Object typedValue = null;
                                String rawValue = line[i];
                                if (WELSAVODataUtils.GetTypeCastedData(fid, rawValue, out typedValue))
                                {
                                    resultFieldMap[fid] = typedValue;
                                }
                            }
                            // Fudging is being done to recognize unique tracking records
                            // which usually pointed by FID 205 i.e TradeNumber
                            // Since this FID is not coming in the intial archive tracking data,
                            // we had no way to distinguish one tracking record from another
                            // To behave normally, we should not be disturbed untill 
                            // the tracking record wouldn't have an unique tracking record number
                            if (resultFieldMap.ContainsKey(205))
                            {
                                // The unboxing cast needs the typed value to be an int; anything
                                // else throws and ends parsing of this response.
                                lastTradeNum = (int)resultFieldMap[205];
                            }
                            else
                            {
                                lastTradeNum = lastTradeNum + 1;
                            }
                            // Existing records, including live ones added by AddNewTrackingRecord,
                            // are never overwritten by fetched rows.
                            if (!trackingData.ContainsKey(lastTradeNum))
                            {
                                // Patching before Add means the record's own key is not yet
                                // present. The comparison uses tradeNum - 1, which for consecutive
                                // keys is the row stored on the previous iteration.
                                DeltaBuyDeltaSellPatch(lastTradeNum, resultFieldMap);
                                trackingData.Add(lastTradeNum, resultFieldMap);
                            }
                        }
                    }                    
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }

            }

            /// <summary>
            /// Derives delta buy (285) and delta sell (286) from this record's fields 1 (ltp), 201
            /// (traded quantity), 2 and 202 (bid price and quantity) and 3 and 203 (ask price and
            /// quantity). These are compared with fields 2, 202, 3 and 203 of the record keyed
            /// tradeNum - 1. Only market 1, segment 1 records are changed. Values are read through
            /// ToString and parsed, so a value that does not parse is logged and leaves the map
            /// unchanged.
            /// </summary>
            public void DeltaBuyDeltaSellPatch(int tradeNum, Dictionary<int, Object> fieldsMap)
            {
                try
                {
                    if (trackingInstrument == null || trackingInstrument.Instrument == null)
                    {
                        return;
                    }
                    /**
                     * Delta buy and delta sell are only patched for market 1, market segment 1
                     * */
                    if (trackingInstrument.Instrument.MarketID == 1 && trackingInstrument.Instrument.MarketSegment.MarketSegmentID == 1)
                    {
                        float ltp = 0.0f;
                        float prevBestBidPrice = 0.0f, bestBidPrice = 0.0f, prevBestAskPrice = 0.0f, bestAskPrice = 0.0f;
                        int lastTradedQty = 0, bestBidQty = 0, prevBestBidQty = 0, bestAskQty = 0, prevBestAskQty = 0, finalDeltaBuy = 0, finalDeltaSell = 0;

                        if (fieldsMap.ContainsKey(1) && fieldsMap[1] != null)
                        {
                            ltp = float.Parse(fieldsMap[1].ToString());
                        }
                        if (fieldsMap.ContainsKey(201) && fieldsMap[201] != null)
                        {
                            lastTradedQty = int.Parse(fieldsMap[201].ToString());
                        }
                        if (fieldsMap.ContainsKey(2) && fieldsMap[2] != null)
                        {
                            bestBidPrice = float.Parse(fieldsMap[2].ToString());
                        }
                        if (fieldsMap.ContainsKey(202) && fieldsMap[202] != null)
                        {
                            bestBidQty = int.Parse(fieldsMap[202].ToString());
                        }
                        if (fieldsMap.ContainsKey(3) && fieldsMap[3] != null)
                        {
                            bestAskPrice = float.Parse(fieldsMap[3].ToString());
                        }
                        if (fieldsMap.ContainsKey(203) && fieldsMap[203] != null)
                        {
                            bestAskQty = int.Parse(fieldsMap[203].ToString());
                        }
                        // Without a preceding record, or when ltp, the traded quantity or either
                        // best price is zero, both deltas stay 0.
                        if (trackingData.ContainsKey(tradeNum - 1)
                            && ltp != 0.0f && lastTradedQty != 0 && bestBidPrice != 0.0f && bestAskPrice != 0.0f)
                        {
                            Dictionary<int, object> prevFieldsMap = trackingData[tradeNum - 1];
                            if (prevFieldsMap.ContainsKey(2) && prevFieldsMap[2] != null)
                            {
                                prevBestBidPrice = float.Parse(prevFieldsMap[2].ToString());
                            }
                            if (prevFieldsMap.ContainsKey(202) && prevFieldsMap[202] != null)
                            {
                                prevBestBidQty = int.Parse(prevFieldsMap[202].ToString());
                            }
                            if (prevFieldsMap.ContainsKey(3) && prevFieldsMap[3] != null)
                            {
                                prevBestAskPrice = float.Parse(prevFieldsMap[3].ToString());
                            }
                            if (prevFieldsMap.ContainsKey(203) && prevFieldsMap[203] != null)
                            {
                                prevBestAskQty = int.Parse(prevFieldsMap[203].ToString());
                            }
                            // If the bid is unchanged, delta buy is the traded quantity plus the
                            // change in bid quantity: last 100, bid quantity 500 and previous 300
                            // give 300. If the bid moved to ltp, it is the traded quantity plus
                            // the new bid quantity. Otherwise it stays 0 unless the both-sides
                            // case below sets it. The ask side mirrors this.
                            if(bestBidPrice == prevBestBidPrice)
                            {
                                finalDeltaBuy = lastTradedQty + bestBidQty - prevBestBidQty;                                                
                            } 
                            else if(bestBidPrice == ltp)
                            {
                                finalDeltaBuy = lastTradedQty + bestBidQty;
                            }
                            if(bestAskPrice == prevBestAskPrice)
                            {
                                finalDeltaSell = lastTradedQty + bestAskQty - prevBestAskQty;                                
                            }
                            else if(bestAskPrice == ltp)
                            {
                                finalDeltaSell = lastTradedQty + bestAskQty;
                            }
                            // When both sides moved, this overrides the results above. If the bid
                            // equals the previous ask, delta buy is the bid quantity plus the
                            // previous ask quantity. Delta sell is then the traded quantity minus
                            // the previous ask quantity when that is smaller (100 against 300
                            // gives -200), else 0. An ask equal to the previous bid mirrors this;
                            // if neither matches, the earlier values stand.
                            if(bestBidPrice != prevBestBidPrice
                               && bestAskPrice != prevBestAskPrice)
                            {
                                if(bestBidPrice == prevBestAskPrice)
                                {
                                    finalDeltaBuy = bestBidQty + prevBestAskQty;
                                    if (lastTradedQty < prevBestAskQty)
                                    {
                                        finalDeltaSell = lastTradedQty - prevBestAskQty;
                                    } else {
                                        finalDeltaSell = 0;
                                    }
                                } 
                                else if(bestAskPrice == prevBestBidPrice)
                                {
                                    finalDeltaSell = bestAskQty + prevBestBidQty;
                                    if (lastTradedQty < prevBestBidQty)
                                    {
                                        finalDeltaBuy = lastTradedQty - prevBestBidQty;
                                    } else {
                                        finalDeltaBuy = 0;
                                    }
                                }
                            }
                        }
                        // Written whenever the market check passes and nothing failed to parse,
                        // replacing any 285 or 286 the record already carried, even when the
                        // result is 0.
                        fieldsMap[285] = finalDeltaBuy;
                        fieldsMap[286] = finalDeltaSell;
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }

            private void LoadFileTrackingData()
            {
                try
                {
                    
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }


        Instrument instrument;
        OneDayTrackingData todaysTrackingData;
        /// <summary>
        /// Keyed by yyyyMMdd. Today's entry is the same object as todaysTrackingData, and entries
        /// are never removed here, so each requested day stays in memory.
        /// </summary>
        Dictionary<String, OneDayTrackingData> historicalTrackingCache = new Dictionary<string, OneDayTrackingData>();

        Mutex mutex = new Mutex();

        /// <summary>
        /// Raised after a live record carrying field 205 reaches the store step, passing the
        /// original NewTrackingRecordEventArgs through.
        /// </summary>
        public event EventHandler NewTrackingRecord;

        /// <summary>
        /// Today's entry is put in the cache before loading so that GetTrackingDataForDay for today
        /// finds it instead of creating a second one. The load is a synchronous web service call
        /// inside the constructor. The live handler is attached only after it, so records the
        /// instrument raises during the load are not received.
        /// </summary>
        public TrackingInstrument(Instrument instr)
        {
            instrument = instr;

            DateTime today = DateTime.Today;

            todaysTrackingData = new OneDayTrackingData(this, today);
            historicalTrackingCache[today.ToString("yyyyMMdd")] = todaysTrackingData;
            todaysTrackingData.LoadTrackingData();
            
            /**
             * Add event handler for receiving real time data feed
             * */
            instrument.NewTrackingRecord += new EventHandler(instrument_NewTrackingRecord);
        }

        /// <summary>
        /// Clearing FullyLoaded makes LoadTrackingData run the gap fill again. Records already held
        /// stay, and only missing trade numbers plus everything after the highest are requested.
        /// </summary>
        public void ReloadTodaysTrackingData()
        {
            try
            {
                todaysTrackingData.FullyLoaded = false;
                todaysTrackingData.LoadTrackingData();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Returns the day's records in ascending trade-number order, creating and caching the day
        /// on first request. Once a day is fully loaded, later calls make no request. On any
        /// exception it logs and returns null, and the mutex is released in finally on both paths.
        /// </summary>
        public IList<Dictionary<int, object>> GetTrackingDataForDay(DateTime date)
        {
            try
            {
                mutex.WaitOne();
                OneDayTrackingData oneDayTrackingData = null;
                String dayStr = date.ToString("yyyyMMdd");
                if (historicalTrackingCache.ContainsKey(dayStr))
                {
                    oneDayTrackingData = (OneDayTrackingData)historicalTrackingCache[dayStr];
                }
                else
                {
                    oneDayTrackingData = new OneDayTrackingData(this, date);
                    historicalTrackingCache[dayStr] = oneDayTrackingData;
                }
                oneDayTrackingData.LoadTrackingData();
                // SortedList.Values is a read-only live view, so the caller sees records added
                // later, such as today's live ones, and cannot add through it.
                return (IList<Dictionary<int, object>>)oneDayTrackingData.TrackingData.Values;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return null;
        }

        public Instrument Instrument
        {
            get { return instrument; }
        }

        /// <summary>
        /// The first record stored for a trade number wins; a repeat is ignored without patching.
        /// </summary>
        void AddNewTrackingRecord(int tradeNum, Dictionary<int, Object> trackingData){
            if(!todaysTrackingData.TrackingData.ContainsKey(tradeNum)){
                // Patch delta buy and delta sell before storing the record.
                todaysTrackingData.DeltaBuyDeltaSellPatch(tradeNum, trackingData);
                
                /**
                 * Add a new tracking record
                 * */
                todaysTrackingData.TrackingData.Add(tradeNum, trackingData);
            }
        }

        void instrument_NewTrackingRecord(object sender, EventArgs e)
        {
            // This cast throws InvalidCastException if the instrument raises the event with any
            // other EventArgs type.
            NewTrackingRecordEventArgs trackingEventArgs = (NewTrackingRecordEventArgs)e;
            Dictionary<int, Object> updatedFieldsMap = trackingEventArgs.TrackingRecord;

            if (updatedFieldsMap.ContainsKey(205))
            {
                int tradeNum = (int)updatedFieldsMap[205];
                AddNewTrackingRecord(tradeNum, updatedFieldsMap);
                // Subscribers are notified even when AddNewTrackingRecord ignored the record as a
                // repeat.
                if (NewTrackingRecord != null)
                {
                    NewTrackingRecord(this, trackingEventArgs);
                }
            }
            else
            {
                WELSAVOExceptions.LogToConsole("WELSAVOTrackingDataManager.instrument_NewTrackingRecord: Given tracking record doesn't contain trade number which is very much essential for tracking. Skipping this tracking record");
            }
        }
    }
}
