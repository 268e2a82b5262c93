/*
 * Builds per-market lookup tables over the shared market data cache and sums market capitalisation
 * for two contributor lists. Init must run first. It creates one MarketMap per cached market,
 * which indexes that market's segment 1 instruments by trimmed short name and by trimmed
 * ShortReference field, and it registers the scoreboard and blink handlers. The public lookups
 * then resolve names and codes through those maps or straight from the cache, and most of them log
 * errors and return null, "" or -1 instead of throwing. The contributor arrays must be set, or
 * fetched by FetchFBMT100Contributors, before the matching Calculate method runs.
 */
using System;
using System.Collections.Generic;
using FenneDor.WELSAVOWebServices;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using System.Security;
using FenneDor.Config;
using FenneDor.Config.FilterConditionDefinitions;
using FenneDor.Utils;

namespace FenneDor.Data.Market
{
    /// <summary>
    /// Contains (WELSAVO)Client-specific mappings of market data
    /// </summary>
    class WELSAVOMarketDataMap
    {
        #region class MarketMap

        /// <summary>
        /// A pair of lookup tables for one market, built from segment 1 of that cached market; each
        /// build method clears and refills its table, so it can be rerun after the cache changes.
        /// </summary>
        private class MarketMap
        {
            /// <summary>
            /// Cache market ID that both build methods read instruments from.
            /// </summary>
            int id;
            string name;

            /// <summary>
            /// Maps a trimmed short name to the cache key of its instrument; filled by
            /// BuildInstrShortNameToCodeMap.
            /// </summary>
            Dictionary<string, string> instrShortNameToCodeMap;
            /// <summary>
            /// Maps a trimmed ShortReference field value to its instrument, so these keys need not
            /// equal the cache keys.
            /// </summary>
            Dictionary<string, Instrument> codeToInstrumentMap;

            /// <summary>
            /// Map instrument short names to its instrument code
            /// </summary>
            public void BuildInstrShortNameToCodeMap()
            {
                try
                {
                    // Clearing first means the map reflects only the current cache; if the market
                    // or segment lookup then throws, the map is left empty and the error is
                    // logged.
                    instrShortNameToCodeMap.Clear();
                    foreach (KeyValuePair<string, Instrument> kvp in WELSAVOGlobals.marketDataCache.Markets[this.id].MarketSegments[1].Instruments)
                    {
                        // A failure for one instrument, such as a missing short name field, skips
                        // only that instrument.
                        try
                        {
                            // When two instruments share a trimmed short name, the one enumerated
                            // later overwrites the earlier entry.
                            instrShortNameToCodeMap[kvp.Value.Fields[ELVENIX_ClientFieldTags.InstrumentShortName].ToString().Trim()] = kvp.Key;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }

            /// <summary>
            /// Get an instrument
            /// </summary>
            /// <param name="code"></param>
            /// <returns></returns>
            public Instrument GetInstrument(string code)
            {
                Instrument ins = null;
                // A null code throws on Trim; an unknown code leaves ins null, so null is
                // returned.
                codeToInstrumentMap.TryGetValue(code.Trim(), out ins);
                return ins;
            }

            /// <summary>
            /// Map instrument codes to instrument object
            /// </summary>
            public void BuildCodeToInstrumentMap()
            {
                try
                {
                    codeToInstrumentMap.Clear();
                    object o;
                    foreach (Instrument instr in WELSAVOGlobals.marketDataCache.Markets[this.id].MarketSegments[1].Instruments.Values)
                    {
                        // Instruments with no ShortReference value get no entry, so GetInstrument
                        // returns null for them.
                        o = WELSAVOGlobals.definitions.GetFieldValue(ELVENIX_ClientFieldTags.ShortReference, instr);
                        if (o != null)
                        {
                            // Duplicate trimmed references overwrite each other, and the last
                            // instrument enumerated wins.
                            codeToInstrumentMap[o.ToString().Trim()] = instr;
                        }
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }

            /// <summary>
            /// Get instrument code given its short name			
            /// </summary>
            /// <param name="shortName"></param>
            /// <returns></returns>
            public string GetInstrCode(string shortName)
            {
                // The key is not trimmed here, so it must match the stored trimmed short name
                // exactly, case included; an unknown name throws KeyNotFoundException, which
                // GetInstrumentCode catches.
                return instrShortNameToCodeMap[shortName];
            }

            /// <summary>
            /// Get all instrument short names			
            /// </summary>
            public string[] GetInstrShortNames()
            {
                // Copies the keys into a new array of exactly Count entries, so callers can change
                // the array without touching the map.
                string[] codes = new string[instrShortNameToCodeMap.Count];
                instrShortNameToCodeMap.Keys.CopyTo(codes, 0);
                return codes;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="id"></param>
            /// <param name="name"></param>
            public MarketMap(int id, string name)
            {
                this.id = id;
                this.name = name;

                // Both maps start empty until Init calls the two build methods.
                this.instrShortNameToCodeMap = new Dictionary<string, string>();
                this.codeToInstrumentMap = new Dictionary<string, Instrument>();
            }
        }
        #endregion

        // map of market name to market ID
        Dictionary<string, int> marketNameToIDMap = new Dictionary<string, int>();
        // map of market IDs to the corresponding maps
        Dictionary<int, MarketMap> marketMaps = new Dictionary<int, MarketMap>();
        Dictionary<string, List<string>> klseIndexConstituents = new Dictionary<string, List<string>>();
        /// <summary>
        /// Index ISIN to the sorted ISINs of its constituents, filled by LoadBTSIndexComponents.
        /// </summary>
        Dictionary<string, List<string>> btsIndexConstituents = new Dictionary<string, List<string>>();

        //main market score board score
        double cumulativeMCapScore = 0;

        //FBM KLCI and FBM100 contributor list
        private string[] fbmklciContributors;
        private string[] fbmt100Contributors;

        /// <summary>
        /// Returns ID of market given its name
        /// </summary>
        /// <param name="marketName"></param>
        /// <returns></returns>
        public int GetMarketID(string marketName)
        {
            // An empty key means no match was found.
            string key = "";
            foreach (string s in marketNameToIDMap.Keys)
            {
                // Upper-cased forms are compared, so "klse" finds a stored "KLSE"; if several
                // stored names differ only in case, the last one enumerated wins. A null
                // marketName throws here, because this method has no catch.
                if (s.ToUpper() == marketName.ToUpper())
                {
                    key = s;
                }
            }

            // -1 signals an unknown market name to callers.
            if (key != "")
                return marketNameToIDMap[key];
            else
                return -1;
        }

        public Dictionary<string, List<string>> KLSEIndexConstituents
        {
            get { return klseIndexConstituents; }
        }

        public Dictionary<string, List<string>> BTSIndexConstituents
        {
            get { return btsIndexConstituents; }
        }

        public void LoadBTSIndexComponents()
        {
            try
            {
                // Any failure in the call or in the loop is logged, and the indices already stored
                // stay loaded.
                IndexInfo[] indices = WELSAVOGlobals.webService.getBursaIndexConstituents(WELSAVOGlobals.session.SessionID);
                foreach (IndexInfo index in indices)
                {
                    string indexIsin = index.indexIsin;
                    List<string> list = new List<string>();
                    foreach (ConstituentInstrument ci in index.constInstr)
                    {
                        list.Add(ci.instrIsin);
                    }
                    // Each constituent list is sorted with the default string comparer before it
                    // is stored.
                    list.Sort();
                    // On a reload, an index's earlier list is replaced; indices missing from the
                    // new response keep their old lists.
                    btsIndexConstituents[indexIsin] = list;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// The setter stores the given array reference, which CalculateFBMKLCICumulativeMCapBTS
        /// later iterates.
        /// </summary>
        public string[] FBMKLCIContributors
        {
            get { return fbmklciContributors; }
            set { fbmklciContributors = value; }
        }

        public string[] FBMT100Contributors
        {
            get { return fbmt100Contributors; }
            set { fbmt100Contributors = value; }
        }

        public double CumulativeMCapScore
        {
            get { return cumulativeMCapScore; }
        }

        double fbmklciCumulativeMCapBTS = 0;

        /// <summary>
        /// Holds the result of the last CalculateFBMKLCICumulativeMCapBTS run, and 0 before the
        /// first run.
        /// </summary>
        public double FBMKLCICumulativeMCapBTS
        {
            get
            {
                return fbmklciCumulativeMCapBTS;
            }
        }

        double fbmt100CumulativeMCapBTS = 0;

        public double FBMT100CumulativeMCapBTS
        {
            get
            {
                return fbmt100CumulativeMCapBTS;
            }
        }

        public void CalculateFBMKLCICumulativeMCapBTS()
        {
            // Resetting before the loop keeps a rerun from adding to the old total; if an
            // exception stops the loop, the partial sum so far remains.
            fbmklciCumulativeMCapBTS = 0;

            try
            {
                // A null contributor array throws here, the error is logged, and the total stays
                // 0.
                foreach (string code in fbmklciContributors)
                {
                    // Codes are matched against the ShortReference keys of the KL market map, not
                    // against cache keys; unmatched codes are skipped.
                    Instrument instr = marketMaps[BURSA_WELSAVOMarketIDs.KL].GetInstrument(code.Trim());
                    if (instr != null)
                    {
                        // The unboxing casts below need prevClose to be a boxed float and issued
                        // capital a boxed long; any other boxed type throws InvalidCastException
                        // and ends the loop.
                        object prevClose = WELSAVOGlobals.definitions.GetFieldValue(7, instr);
                        object issuedCapital = WELSAVOGlobals.definitions.GetFieldValue(ELVENIX_ClientFieldTags.IssuedCapital, instr);
                        object lotSize = 100;
                        if (prevClose != null && issuedCapital != null && lotSize != null)
                        {
                            // Previous close × issued capital × 100 ÷ 1,000,000; for example 2.50
                            // × 4,000,000 × 100 ÷ 1,000,000 adds 1,000.
                            fbmklciCumulativeMCapBTS += ((float)prevClose * (long)issuedCapital * (Int32)lotSize / 1000000.00);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }



        public void FetchFBMT100Contributors()
        {
            try
            {
                // The stored array is replaced only after the scan completes, so an exception
                // keeps the previous contributor array.
                List<string> fbmt100ContributorsList = new List<string>();

                foreach (Instrument instr in WELSAVOGlobals.marketDataCache.Markets[BURSA_WELSAVOMarketIDs.KL].MarketSegments[1].Instruments.Values)
                {
                    // Stores the cache keys of KL segment 1 instruments that pass the filter,
                    // which is the form CalculateFBMT100CumulativeMCapBTS looks up.
                    if (WELSAVOFilterConditionDefinitions.OnlyIndexFBM100Bts(instr))
                        fbmt100ContributorsList.Add(instr.Key);
                }
                fbmt100Contributors = fbmt100ContributorsList.ToArray();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public void CalculateFBMT100CumulativeMCapBTS()
        {
            // Reset before summing, as in the KLCI calculation, and a null array likewise leaves
            // the total at 0.
            fbmt100CumulativeMCapBTS = 0;

            try
            {
                foreach (string code in fbmt100Contributors)
                {
                    // Unlike the KLCI calculation, codes are resolved here as cache keys in KL
                    // segment 1, and unknown codes give null rather than an exception.
                    Instrument instr = WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(BURSA_WELSAVOMarketIDs.KL, 1, code);
                    if (instr != null)
                    {
                        object prevClose = WELSAVOGlobals.definitions.GetFieldValue(7, instr);
                        object issuedCapital = WELSAVOGlobals.definitions.GetFieldValue(ELVENIX_ClientFieldTags.IssuedCapital, instr);
                        object lotSize = 100;
                        if (prevClose != null && issuedCapital != null && lotSize != null)
                        {
                            // Same formula as the KLCI total, with the same float and long
                            // unboxing requirements.
                            fbmt100CumulativeMCapBTS += ((float)prevClose * (long)issuedCapital * (Int32)lotSize / 1000000.00);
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
        /// Initialize all market data maps
        /// </summary>
        public void Init()
        {
            // Call this only once. A second call throws on the first duplicate market ID, and that
            // error is only logged.
            try
            {
                MarketMap mmap;
                foreach (Market mkt in WELSAVOGlobals.marketDataCache.Markets.Values)
                {
                    // Both maps are built before the MarketMap is registered, so any registered
                    // map is already filled.
                    mmap = new MarketMap(mkt.MarketID, mkt.MarketName);
                    mmap.BuildInstrShortNameToCodeMap();
                    mmap.BuildCodeToInstrumentMap();
                    this.marketMaps.Add(mkt.MarketID, mmap);
                    // Market names must be unique. A duplicate throws, and because the catch is at
                    // the end, every later step is skipped, including the handler subscriptions
                    // and the synthetic instruments.
                    this.marketNameToIDMap.Add(mkt.MarketName, mkt.MarketID);
                }

                // Scoreboard changes on market 5, segment 1 are forwarded to the IsSpecial
                // instruments added below.
                MarketSegment elvenixMainSegment = WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1];
                elvenixMainSegment.ScoreBoardValueChange += new EventHandler(elvenixMainMarketSegment_ScoreBoardValueChange);

                //dummy prices to update the charts of main market main sector index
                string instrCode = "MYFCPO_TOTAL";
                // Each of the 17 synthetic entries is flagged IsSpecial and given only a Code
                // field, so the scoreboard handler can raise value changes on them;
                // Instruments.Add throws if a code already exists in the segment, which ends Init.
                Instrument instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFPKO_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFKB3_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFKLI_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYOKLI_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFMG3_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFMG5_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFMGA_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFAIR_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFAMM_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFBRS_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFBST_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFGEN_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFIOI_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFRHB_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFSGB_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);
                instrCode = "MYFTEL_TOTAL";
                instrument = new Instrument(elvenixMainSegment, instrCode);
                instrument.IsSpecial = true;
                instrument.Fields.Add(FenneDor_FieldTags.Code, instrCode);
                elvenixMainSegment.Instruments.Add(instrCode, instrument);

                FenneDor.WELSAVOWebServices.IndexCodeAndStockCodeBean[] indexCodeAndStockCodeMap = FenneDor.Globals.WELSAVOGlobals.webService.getIndexCodeAndStockCodeMap(FenneDor.Globals.WELSAVOGlobals.session.SessionID);

                #region added for blinking indices
                // Subscription happens once, so only instruments already in KL segment 2 at this
                // point get the blink handler.
                foreach (Instrument ins in WELSAVOGlobals.marketDataCache.Markets[ELVENIXMarketIDs.KL].MarketSegments[2].Instruments.Values)
                {
                    ins.ValueChange += new EventHandler(BTSIndexVolChanged);
                }
                #endregion
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void BTSIndexVolChanged(object sender, EventArgs e)
        {
            try
            {
                // The sender must be an Instrument; any other sender fails the cast, and that
                // error is only logged.
                Instrument ins = (Instrument)sender;
                ins.DoBlink(204);
                ins.DoBlink(10);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void elvenixMainMarketSegment_ScoreBoardValueChange(object sender, EventArgs e)
        {
            // With no try block, an exception here propagates to whatever raised the event.
            MarketSegment ms = (MarketSegment)sender;
            foreach (Instrument instr in ms.Instruments.Values)
            {
                // Only instruments flagged IsSpecial, such as the synthetic totals added in Init,
                // are notified.
                if (instr.IsSpecial == true)
                {
                    instr.ValueChanged(204);
                }
            }
        }

        /// <summary>
        /// Returns instrument given its market and its instrument code
        /// </summary>
        /// <param name="marketID"></param>
        /// <param name="instrCode"></param>
        /// <returns></returns>
        public Instrument GetInstrumentFromCode(int marketID, string instrCode)
        {
            try
            {
                // An unknown market ID or a null code throws inside the try, and the catch turns
                // both into null.
                return marketMaps[marketID].GetInstrument(instrCode);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an instrument's short name given its code.
        /// </summary>
        /// <param name="marketID"></param>
        /// <param name="instrCode"></param>
        /// <returns></returns>
        public string GetInstrumentShortName(int marketID, string instrCode)
        {
            try
            {
                // Reads the Main segment of the cache directly by cache key, without the maps; a
                // missing market, instrument or field is logged and "" is returned.
                return WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[ELVENIXMarketSegmentIDs.Main].Instruments[instrCode].Fields[ELVENIX_ClientFieldTags.InstrumentShortName].ToString();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Returns an instrument's long name given its code.
        /// </summary>
        /// <param name="marketID"></param>
        /// <param name="instrCode"></param>
        /// <returns></returns>
        public string GetInstrumentLongName(int marketID, string instrCode)
        {
            try
            {
                // Same lookup path as GetInstrumentShortName, but it reads the InstrumentName
                // field.
                return WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[ELVENIXMarketSegmentIDs.Main].Instruments[instrCode].Fields[ELVENIX_ClientFieldTags.InstrumentName].ToString();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Get instrument code given market and instrument short name
        /// </summary>
        /// <param name="marketID"></param>
        /// <param name="instrShortName"></param>
        /// <returns></returns>
        public string GetInstrumentCode(int marketID, string instrShortName)
        {
            try
            {
                // An unknown market ID or short name is logged, and "" is returned.
                return marketMaps[marketID].GetInstrCode(instrShortName);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Get array of market names
        /// </summary>
        /// <returns></returns>
        public string[] GetMarketNames()
        {
            // The array is sized from the cache, so it follows the cache's current markets and
            // enumeration order rather than the maps built by Init.
            string[] arr = new string[WELSAVOGlobals.marketDataCache.Markets.Count];

            int i = 0;
            foreach (Market mkt in WELSAVOGlobals.marketDataCache.Markets.Values)
            {
                arr[i++] = mkt.MarketName;
            }
            return arr;
        }

        /// <summary>
        /// Instrument codes per market are not provided; always returns null
        /// </summary>
        /// <param name="marketID"></param>
        /// <returns></returns>
        public string[] GetInstrumentCodes(int marketID)
        {
            return null;
        }

        /// <summary>
        /// Get array of instrument short names given market ID
        /// </summary>
        /// <param name="marketID"></param>
        /// <returns></returns>
        public string[] GetInstrumentShortNames(int marketID)
        {
            // With no try block, an unknown market ID throws KeyNotFoundException to the caller.
            return marketMaps[marketID].GetInstrShortNames();
        }
    }
}
