/*
 * Holds an in-memory tree of markets, their numbered segments and the instruments in each segment,
 * keyed by integer IDs and instrument keys, and applies incoming field updates to it. The
 * constructor builds a fixed set of markets and segments and gives a few segments tracking and
 * available-field lists. Instruments are then added lazily by CreateOrUpdateFields or
 * CreateInstrument. Field writes go through CreateOrUpdateField, which compares old and new values
 * and fires the instrument's change, blink and segment events; DeleteFields removes fields with
 * the same notifications. Lookups return null instead of throwing, and most public methods log
 * exceptions instead of passing them on.
 */
using System;
using System.Net.Sockets;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using FenneDor.Commons.Exceptions;
using FenneDor.Commons.Events;
using FenneDor.Globals;
using FenneDor.Utils;

using FenneDor.Properties;

namespace FenneDor.Data.Market
{
    class WELSAVOMarketDataCache
    {
        /// <summary>
        /// These are placeholders with ID 0 and empty names that are never added to Markets, so no
        /// lookup returns them; only EmptyInstrument exposes the instrument.
        /// </summary>
        Market emptyMarket = null;        
        MarketSegment emptyMarketSegment = null;
        Instrument emptyInstrument = null;        
        /// <summary>
        /// This is segment 10 of market 0, captured by the constructor, and CreateOrUpdateFields
        /// treats the same market and segment pair specially.
        /// </summary>
        MarketSegment newsMarketSegment = null;

        public MarketSegment NewsMarketSegment
        {
            get { return newsMarketSegment; }
        }

        /// <summary>
        /// Markets are keyed by market ID: the constructor adds 0, 1, 101, 2, 3, 5, 6, 7 and 8, and
        /// Dictionary.Add throws if an ID repeats.
        /// </summary>
        Dictionary<int, Market> markets = new Dictionary<int, Market>();

        /// <summary>
        /// The list stays empty until PopulateFilteredMarketsListAsPerPackage runs, and it is
        /// rebuilt in place, so anyone holding the list sees each rebuild.
        /// </summary>
        List<Market> filteredMarketsListAsPerPackage = new List<Market>();

        public WELSAVOMarketDataCache()
        {
            emptyMarket = new Market(0, "");
            emptyMarketSegment = new MarketSegment(0, emptyMarket);
            emptyInstrument = new Instrument(emptyMarketSegment, "");
            emptyInstrument.IsSpecial = true;

            // One segment is made per ID, keyed by that ID, so market 1 gets segments 1 to 12 and
            // every other market gets 1 to 10.
            Market market = new Market(0, "Generic");
            AddMarketSegments(market, new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
            // The 10 is a dictionary key, not a list position, so this picks the segment whose ID
            // is 10.
            newsMarketSegment = market.MarketSegments[10];
            Markets.Add(0, market);

            market = new Market(1, "BURSA-BTS");
            AddMarketSegments(market, new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 });
            Markets.Add(1, market);

            market = new Market(101, "BURSA-Score");
            AddMarketSegments(market, new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
            Markets.Add(101, market);

            market = new Market(2, "SGX");
            AddMarketSegments(market, new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
            Markets.Add(2, market);

            market = new Market(3, "JSX");
            AddMarketSegments(market, new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
            Markets.Add(3, market);

            market = new Market(5, "ELVENIX");
            AddMarketSegments(market, new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
            Markets.Add(5, market);

            market = new Market(6, "BNM-BOND");
            AddMarketSegments(market, new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
            Markets.Add(6, market);

            market = new Market(7, "WorldIndices");
            AddMarketSegments(market, new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });                      
            Markets.Add(7, market);


            market = new Market(8, "FOREX");
            AddMarketSegments(market, new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
            Markets.Add(8, market);


             // Only these seven segments get TrackingFields; every other segment keeps null.
             // Market 1 segment 6 exists only because market 1 was given twelve segments.
             Markets[1].MarketSegments[1].TrackingFields = new int[] {205,401,1, 9, 201, 202, 2, 3, 203, 222, 223, 204, 285,286 };
            Markets[1].MarketSegments[2].TrackingFields = new int[] { 205, 401, 1, 9, 5, 6, 204 };           
            Markets[1].MarketSegments[3].TrackingFields = new int[] { 205, 401, 1, 9, 201, 202, 2, 3, 203, 204 };
            Markets[1].MarketSegments[4].TrackingFields = new int[] { 205, 401, 1, 9, 201, 202, 2, 3, 203, 204 };
            Markets[1].MarketSegments[5].TrackingFields = new int[] { 205, 401, 1, 9, 201, 202, 2, 3, 203, 204 };
            Markets[1].MarketSegments[6].TrackingFields = new int[] { 401, 1, 201, 5, 6, 631, 204 };
            Markets[5].MarketSegments[1].TrackingFields = new int[] { 205, 401, 1, 201, 202, 2, 3, 203, 204 };

            // AllAvailableFields is set only for market 0 segment 1, market 1 segments 1, 2 and 6,
            // and market 5 segment 1, and stays null elsewhere. The first two lists hold the same
            // IDs but are separate arrays.
            Markets[0].MarketSegments[1].AllAvailableFields = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 14, 15, 16, 17, 25, 26, 27, 28, 29, 30, 31, 32, 100, 101, 102, 103, 104, 105, 106, 107, 108, 180, 181, 182, 201, 202, 203, 204, 225, 226, 227, 228, 229, 230, 231, 232, 48, 52, 56, 60, 64, 68, 72, 248, 252, 256, 260, 264, 268, 272, 300, 301, 500, 501, 601, 602, 603, 604, 605, 606, 607, 608, 609, 610, 619, 621, 85, 303, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 801, 802, 185, 186, 775, 776, 777, 576, 577, 578, 401, 414, 612, 613, 614, 22, 23, 24, 222, 223, 805, 504, 427, 44, 19, 424, 187, 188, 189, 627, 403, 43, 660, 661, 662, 287, 86, 87, 88, 18, 617, 630, 121, 321, 623, 629 };
            Markets[1].MarketSegments[1].AllAvailableFields = new int[] {1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 14, 15, 16, 17, 25, 26, 27, 28, 29, 30, 31, 32, 100, 101, 102, 103, 104, 105, 106, 107, 108, 180, 181, 182, 201, 202, 203, 204, 225, 226, 227, 228, 229, 230, 231, 232, 48, 52, 56, 60, 64, 68, 72, 248, 252, 256, 260, 264, 268, 272, 300, 301, 500, 501, 601, 602, 603, 604, 605, 606, 607, 608, 609, 610, 619, 621, 85, 303, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 801, 802, 185, 186, 775, 776, 777, 576, 577, 578, 401, 414, 612, 613, 614, 22,23,24, 222, 223, 805, 504, 427, 44, 19, 424, 187, 188, 189, 627, 403,43, 660, 661, 662,287, 86, 87, 88, 18, 617, 630, 121,321, 623,629};
            Markets[1].MarketSegments[2].AllAvailableFields = new int[] { 0,1,4, 5, 6, 7,9, 12, 180, 181,602, 402,204,10 };
            Markets[1].MarketSegments[6].AllAvailableFields = new int[] {0,1,5,6,10,201,204,601,602,631 };
            Markets[5].MarketSegments[1].AllAvailableFields = new int[] { 0,1,2,3,4,5, 6, 7, 8, 9, 10, 11,12,14, 15, 16, 17,18,19, 25, 26, 27, 28, 29, 30, 31,32, 180, 181, 201, 202, 203, 204,205, 225, 226, 227, 228, 229, 230, 231, 232, 48, 52, 56, 60, 64,68, 72,248, 252, 256, 260, 264, 268, 272, 601,602,603,604,605,606,607,608, 616, 424,430};


        }

        /// <summary>
        /// Each new segment points back to market, and a repeated ID in the array makes
        /// Dictionary.Add throw.
        /// </summary>
        private void AddMarketSegments(Market market, int[] marketSegmentIDs)
        {
            MarketSegment marketSegment;

            foreach (int ID in marketSegmentIDs)
            {
                marketSegment = new MarketSegment(ID, market);
                market.MarketSegments.Add(ID, marketSegment);
            }
        }

        public Dictionary<int, Market> Markets
        {
            get { return markets; }
        }

        public List<Market> FilteredMarketsListAsPerPackage
        {
            get { return filteredMarketsListAsPerPackage; }
        }

        /// <summary>
        /// The list is rebuilt from WELSAVOGlobals.session.FeatureIDList: feature 101 adds market
        /// 1, 501 adds 5, 601 adds 6, 801 adds 8 and 701 adds 7. List order follows these checks,
        /// so features {701, 101} give [market 1, market 7].
        /// </summary>
        public void PopulateFilteredMarketsListAsPerPackage()
        {
            try
            {
                // Clearing first means that if the session lookup throws, the error is logged and
                // the list is left empty instead of keeping earlier markets.
                filteredMarketsListAsPerPackage.Clear();

                if (WELSAVOGlobals.session.FeatureIDList.Contains(101))
                {
                    filteredMarketsListAsPerPackage.Add(markets[1]);
                }

                if (WELSAVOGlobals.session.FeatureIDList.Contains(501))
                    filteredMarketsListAsPerPackage.Add(markets[5]);

                //Bond
                if (WELSAVOGlobals.session.FeatureIDList.Contains(601))
                    filteredMarketsListAsPerPackage.Add(markets[6]);

                if (WELSAVOGlobals.session.FeatureIDList.Contains(801))
                    filteredMarketsListAsPerPackage.Add(markets[8]);

                if (WELSAVOGlobals.session.FeatureIDList.Contains(701))
                    filteredMarketsListAsPerPackage.Add(markets[7]);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Applies one update message to one instrument. Each string in fieldsMap is converted for
        /// its field ID by WELSAVODataUtils.GetTypeCastedData and written through
        /// CreateOrUpdateField. An unknown market or segment ID throws inside the outer try, so the
        /// whole call is logged and skipped. A missing instrument with createInstrIfNotExists false
        /// returns before anything changes.
        /// </summary>
        public void CreateOrUpdateFields(int marketID, int marketSegmentID, string instrKey,
            Dictionary<int, string> fieldsMap, bool tracking, bool createInstrIfNotExists)
        {
            try
            {
                string instrCode = null;
                string dateTime = null;

                bool bCodeUpdated = false;

                #region convert the strings to approp type and update the cache
                // The key is trimmed before lookup, so ' ABC ' and 'ABC' reach the same
                // instrument; a null key throws here and the call is only logged.
                instrKey = instrKey.Trim();
                
                Market market = Markets[marketID];
                MarketSegment marketSegment = market.MarketSegments[marketSegmentID];

                Instrument instrument;
                if (marketSegment.Instruments.ContainsKey(instrKey))
                {
                    instrument = marketSegment.Instruments[instrKey];                    
                }
                else
                {
                    if (createInstrIfNotExists)
                    {
                        instrument = new Instrument(marketSegment, instrKey);
                        marketSegment.Instruments.Add(instrKey, instrument);
                        // This flag makes NewInstrumentAdded fire only after the new instrument's
                        // fields are filled in below.
                        bCodeUpdated = true;
                    }
                    else
                        return;
                }

                object value;
                string temp;
                // Each field has its own try, so one bad value is logged and the rest are still
                // applied; a failed or null conversion leaves the stored field unchanged.
                foreach (int fid in fieldsMap.Keys)
                {
                    try
                    {
                        value = null;
                        temp = fieldsMap[fid];
                        if (WELSAVODataUtils.GetTypeCastedData(fid, temp, out value))
                        {
                            if (value != null)
                            {
                                // The write is routed through the cache held in
                                // WELSAVOGlobals.marketDataCache.
                                WELSAVOGlobals.marketDataCache.CreateOrUpdateField(instrument, fid, value);
                                
                                //keep code and date/time from news store
                                try
                                {

                                    // Only for market 0 segment 10 are field 601 (trimmed,
                                    // upper-cased) and field 1005 (trimmed) kept. Both must arrive
                                    // in the same call for the step after the loop to run.
                                    if (marketID == 0 && marketSegmentID == 10)
                                    {
                                        if (fid == 601 && value != null)
                                        {                                            
                                            instrCode = value.ToString().Trim().ToUpper();
                                        }
                                        else if (fid == 1005 && value != null)                                        
                                        {                                       
                                            dateTime = value.ToString().Trim();
                                        }
                                    }
                                }
                                catch
                                { }

                                
                            }                
                        }
                    }
                    catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }
                }
                // RecordChanged runs once per message after all fields, even when none converted.
                instrument.RecordChanged();

                // A tracking record needs both the tracking flag and field 205 in the message,
                // whether or not field 205 converted.
                if (tracking)
                {
                    if (fieldsMap.ContainsKey(205))
                    {
                        instrument.AddNewTrackingRecord();
                    }
                }

                if (bCodeUpdated)//if code updated - raise event as this will be the time we can assoc the instr with exchange specific features
                {
                    marketSegment.NewInstrumentAdded(instrKey);
                }
                #endregion

                Instrument elvenixInstr;

                // The code is looked up as an instrument of market 1 through
                // WELSAVOGlobals.marketDataMap. When the timestamp's first eight characters equal
                // today's local date as yyyyMMdd, that instrument's field 627 is written directly,
                // so no ValueChanged or blink is raised. A timestamp shorter than eight characters
                // throws from Substring and is logged.
                if (instrCode != null && dateTime != null)
                {
                    elvenixInstr = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, instrCode.ToString().Trim());
                    if (elvenixInstr != null)
                    {
                        if (dateTime.Substring(0, 8) == DateTime.Today.ToString("yyyyMMdd")) //at the moment this is a hard fix. Ideally we use the bursa tradingdate and not welsavo date 
                        {
                            elvenixInstr.Fields[627] = "  *  ";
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
        /// Removes the listed field IDs from one instrument, and each field that existed raises
        /// ValueChanged and DoBlink. Every level is checked with ContainsKey, so unknown markets,
        /// segments, keys or field IDs are skipped silently; a null key or list throws and is
        /// logged.
        /// </summary>
        public void DeleteFields(int marketID, int marketSegmentID, string instrKey, List<int> deleteFieldsList)
        {
            try
            {
                instrKey = instrKey.Trim();

                #region clear fields from cache
                if (Markets.ContainsKey(marketID))
                {
                    Market market = Markets[marketID];
                    if (market.MarketSegments.ContainsKey(marketSegmentID))
                    {
                        MarketSegment marketSegmemt = market.MarketSegments[marketSegmentID];
                        if (marketSegmemt.Instruments.ContainsKey(instrKey))
                        {
                            Instrument instrument = marketSegmemt.Instruments[instrKey];

                            foreach (int fid in deleteFieldsList)
                            {
                                if (instrument.Fields.ContainsKey(fid))
                                {
                                    instrument.Fields.Remove(fid);
                                    instrument.ValueChanged(fid);
                                    instrument.DoBlink(fid);
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// An existing field is overwritten first and then compared with Comparer.DefaultInvariant.
        /// Only a non-zero result raises ValueChanged and DoBlink, plus the segment's scoreboard
        /// event for fields 1 and 204 and, for field 613, the notifications manager with the old
        /// and new values.
        /// </summary>
        private void CreateOrUpdateField(Instrument instrument, int fid, object value)
        {
            try
            {
                if (instrument.Fields.ContainsKey(fid))
                {
                    object oldValue = instrument.Fields[fid];
                    instrument.Fields[fid] = value;

                    //if value changed
                    try
                    {
                        // If the comparison throws, for example on values of two types that cannot
                        // be compared, the new value is already stored but no change is signalled.
                        if (Comparer.DefaultInvariant.Compare(oldValue, value) != 0)
                        {
                            instrument.ValueChanged(fid);
                            instrument.DoBlink(fid);

                            if (fid == 204 || fid == 1)
                            {
                                instrument.MarketSegment.ScoreBoardValueChanged();
                            }

                            if (fid == 613)//BTS stock suspension
                            {
                                Controller.WELSAVONotificationsManager.HandleBTSStockSuspensionResumption(instrument, oldValue, value);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }
                }
                else
                {
                    // A field seen for the first time raises ValueChanged only, with no blink and
                    // none of the field-specific events.
                    instrument.Fields.Add(fid, value);
                    instrument.ValueChanged(fid);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Resolves 'market,segment,key', for example '1,2,ABC' to
        /// Markets[1].MarketSegments[2].Instruments['ABC']. The key token is used untrimmed, and
        /// any parse failure, missing token or unknown ID returns null without logging.
        /// </summary>
        public Instrument GetInstrument(string stringized)
        {
            Instrument instr;

            try
            {
                string[] tokens = stringized.Split(',');

                instr = Markets[int.Parse(tokens[0])].MarketSegments[int.Parse(tokens[1])].Instruments[tokens[2]];
            }
            catch
            {
                instr = null;
            }
            return instr;
        }

        /// <summary>
        /// Each missing level throws KeyNotFoundException, which becomes null without logging;
        /// unlike the update methods, this does not trim the key.
        /// </summary>
        public Instrument GetInstrument(int marketID, int marketSegmentID, string instrKey)
        {
            Instrument instr;

            try
            {                
                instr = Markets[marketID].MarketSegments[marketSegmentID].Instruments[instrKey];
            }
            catch
            {
                instr = null;
            }
            return instr;
        }

        /// <summary>
        /// An instrument is created only when marketID and marketSegmentID are already keys, and
        /// null is returned otherwise. An existing instrument with the same key is replaced, and
        /// fields 601 and 602 are set directly to instrCode, so no ValueChanged or NewInstrument
        /// event fires.
        /// </summary>
        public Instrument CreateInstrument(int marketID, int marketSegmentID, string instrKey,string instrCode)
        {
            Market market = null;
            MarketSegment marketSegment = null;
            Instrument instr = null;

            try
            {
                if (Markets.TryGetValue(marketID, out market))
                {
                    if (market == null)
                    {
                        market = new Market(marketID, "Unknown");
                        Markets[marketID] = market;
                    }

                    if (market.MarketSegments.TryGetValue(marketSegmentID, out marketSegment))
                    {
                        if (marketSegment == null)
                        {
                            marketSegment = new MarketSegment(marketSegmentID, market);
                            market.MarketSegments[marketSegmentID] = marketSegment;
                        }

                        instr = new Instrument(marketSegment, instrKey);
                        marketSegment.Instruments[instrKey] = instr;
                        instr.Fields[601] = instrCode;
                        instr.Fields[602] = instrCode;
                    }
                }
                                
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return instr;
        }


        /// <summary>
        /// TryGetValue at each level turns any missing ID or key into null without an exception;
        /// only a null instrKey throws, and it is logged.
        /// </summary>
        public Instrument GetInstrumentWithNoException(int marketID, int marketSegmentID, string instrKey)
        {            
            Market market = null;
            MarketSegment marketSegment = null;
            Instrument instr = null;

            try
            {
                if (Markets.TryGetValue(marketID, out market))
                {
                    if (market != null)
                    {
                        if (market.MarketSegments.TryGetValue(marketSegmentID, out marketSegment))
                        {
                            if (marketSegment != null)
                            {
                                marketSegment.Instruments.TryGetValue(instrKey, out instr);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return instr;
        }

        /// <summary>
        /// This placeholder from the constructor is flagged IsSpecial and belongs to no segment's
        /// Instruments.
        /// </summary>
        public Instrument EmptyInstrument
        {
            get
            {
                return emptyInstrument;
            }
        }
    }

    /// <summary>
    /// The ID and name are fixed at construction, and callers fill the segments dictionary through
    /// MarketSegments.
    /// </summary>
    public class Market
    {
        /// <summary>
        /// Market IDs the formulae test Instrument.MarketID against.
        /// </summary>
        public const int BTSID = WELSAVOConstants.Markets.KlseBts;
        public const int SCOREID = WELSAVOConstants.Markets.KlseScore;

        public Market(int marketID, string name)
        {
            this.marketID = marketID;
            marketName = name;
        }

        Dictionary<int, MarketSegment> marketSegments = new Dictionary<int, MarketSegment>();
        int marketID = -1;
        string marketName;

        public string MarketName
        {
            get
            {
                return marketName;
            }
        }

        public int MarketID
        {
            get
            {
                return marketID;
            }
        }

        public Dictionary<int, MarketSegment> MarketSegments
        {
            get
            {
                return marketSegments;
            }
        }

        public override string ToString()
        {
            return marketName.Trim();
        }
    }

    /// <summary>
    /// Owns its instruments by key and raises the events the cache triggers when an instrument is
    /// added or a scoreboard field changes.
    /// </summary>
    public class MarketSegment
    {
        /// <summary>
        /// Segment IDs the formulae test against; odd lots are loaded into segment 4
        /// (WELSAVOWebServiceDataOperations.LoadOddLots).
        /// </summary>
        public const int MainID = WELSAVOConstants.MarketSegments.NormalStock;
        public const int IndiceMainID = WELSAVOConstants.MarketSegments.Index;
        public const int OddLotID = 4;

        Dictionary<string, Instrument> instruments = new Dictionary<string, Instrument>();

        /// <summary>
        /// Each raiser checks for subscribers first; only NewInstrumentAdded catches handler
        /// exceptions, while the other two let them reach the caller.
        /// </summary>
        public event EventHandler ScoreBoardValueChange;
        public event EventHandler ChildInstrumentValueChange;
        public event EventHandler NewInstrument;
        public void NewInstrumentAdded(string key)
        {
            try
            {
                if (NewInstrument != null)
                {
                    NewInstrument(this, new NewInstrumentEventArgs(key));
                }
            }
            catch(Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public void ScoreBoardValueChanged()
        {
            if (ScoreBoardValueChange != null)
            {
                // Handlers receive null as the event args.
                ScoreBoardValueChange(this, null);
            }
        }

        public void ChildInstrumentValueChanged(Instrument childInstrument, BlinkCellEventArgs e)
        {
            if (ChildInstrumentValueChange != null)
            {
                // The child instrument, not this segment, is passed as the sender.
                ChildInstrumentValueChange(childInstrument, e);
            }
        }

        public Dictionary<string, Instrument> Instruments
        {
            get
            {
                return instruments;
            }
        }

        public MarketSegment(int marketSegmentID, Market market)
        {
            this.marketSegmentID = marketSegmentID;
            this.market = market;
        }

        int marketSegmentID = -1;

        Market market = null;

        /// <summary>
        /// Both field lists stay null unless assigned, which the cache's constructor does for only
        /// a few segments.
        /// </summary>
        int[] trackingFields = null;

        int[] allAvailableFields = null;

        public Market Market
        {
            get
            {
                return market;
            }
        }

        public int MarketSegmentID
        {
            get
            {
                return marketSegmentID;
            }

        }

        public int[] TrackingFields
        {
            get
            {
                return trackingFields;
            }
            set
            {
                trackingFields = value;
            }
        }

        public int[] AllAvailableFields
        {
            get
            {
                return allAvailableFields;
            }
            set
            {
                allAvailableFields = value;
            }
        }
    }
}
