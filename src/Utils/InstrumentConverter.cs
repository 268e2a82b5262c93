/*
 * Moves a user's cached instruments from one market to another by rewriting each instrument's key
 * and looking it up again in the market data cache. ConvertInstruments walks the favourites
 * collections, the portfolio page summaries and the quotes ticker list held in the user data
 * cache. It passes every instrument to GetConvertedInstrument, which picks btsToScoreCode or
 * scoreToBtsCode by direction. An instrument that cannot be converted is kept as it was. Each
 * stage has its own try/catch that only logs, so a failure in one list does not stop the others.
 */
using System;
using System.Collections.Generic;
using FenneDor.Data.Market;
using FenneDor.Commons.Exceptions;
using FenneDor.Globals;
using FenneDor.Data.User.Favorites;
using FenneDor.Data.User.Portfolio;

namespace FenneDor.Utils
{
    class InstrumentConverter
    {
        /// <summary>
        /// Updates the three user lists in place; only the pairs 101 to 1 and 1 to 101 change
        /// anything, and any other pair leaves every instrument as it is.
        /// </summary>
        public static void ConvertInstruments(int fromMarketID,int toMarketID)
        {
            try
            {
                try
                {
                    foreach (FavoritesCollection colFav in WELSAVOGlobals.userDataCache.FavoriteCollectionsList.Values)
                    {
                        try
                        {
                            // The replacement list is built in full before Clear, so an exception
                            // while converting leaves this collection as it was, and
                            // CollectionChanged is raised only when every step succeeds.
                            List<Instrument> instrLst = new List<Instrument>();
                            foreach (Instrument instr in colFav.Instruments)
                            {
                                // An instrument with no counterpart in the target market (a null
                                // result) stays in this watchlist unchanged, as a holding does.
                                Instrument convInstr = GetConvertedInstrument(instr, fromMarketID, toMarketID);
                                if (convInstr != null)                            
                                    instrLst.Add(convInstr);                           
                                else
                                    instrLst.Add(instr);
                            }
                            colFav.Instruments.Clear();
                            foreach (Instrument instr in instrLst) colFav.Instruments.Add(instr);
                            colFav.CollectionChanged();
                        }
                        catch (Exception ex)
                        {
                            WELSAVOExceptions.LogToConsole(ex);                        
                        }
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                
                try
                {
                    foreach (PortfolioPageSummary pgSmry in WELSAVOGlobals.userDataCache.PortfolioPageSummaryList)
                    {
                        try
                        {
                            // Holdings are replaced one at a time, so an exception partway leaves
                            // the earlier ones converted and skips both change notifications for
                            // this page.
                            foreach (PortfolioInstrument pInstr in pgSmry.PortfolioInstrumentList)
                            {
                                Instrument convInstr = GetConvertedInstrument(pInstr.Instrument, fromMarketID, toMarketID);
                                // A holding whose lookup returns null keeps its old instrument
                                // rather than being removed.
                                if (convInstr != null)                                
                                    pInstr.Instrument = convInstr;                                
                            }
                            pgSmry.InstrumentValueChanged();
                            pgSmry.PortfolioInstrumentListChanged();
                        }
                        catch (Exception ex)
                        {
                            WELSAVOExceptions.LogToConsole(ex);                            
                        }
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }

                try
                {
                    // Unlike the other lists, this one has no per-item try and no change
                    // notification, so one exception ends the whole ticker pass.
                    foreach (FenneDor.Data.User.QuotesTicker.QuotesTickerDataUnit instr in WELSAVOGlobals.userDataCache.QuotesTickerInstrList)
                    {
                        Instrument convInstr = GetConvertedInstrument(instr.Instrument, fromMarketID, toMarketID);
                        if (convInstr != null) instr.Instrument = convInstr;
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// In segment 2 it parses the four characters after the first three as an integer, so
        /// "ABC0042Z" gives "0042", then 42, then "42" with the leading zeros dropped. In other
        /// segments it removes every "MYN" and "-". A null, short or non-numeric key is logged and
        /// yields "".
        /// </summary>
        private static String btsToScoreCode(String code,int marketSegmentID)
        {
            try
            {
                if (marketSegmentID == 2)
                {
                    int scoreCodeInt = int.Parse(code.Substring(3, 4));
                    return scoreCodeInt.ToString();
                }
                else
                {
                    return (code.Replace("MYN","").Replace("-",""));
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Reverses btsToScoreCode. In segment 2, PrependChar is asked for 4 - code.Length zeros,
        /// so "42" asks for two, and "MYX" goes in front. The result is only a prefix: the first
        /// market 1 segment 2 key met during enumeration that starts with it is returned, or "" if
        /// none does. In other segments AppendChar is asked for enough dashes to reach 12
        /// characters, so "ABC" becomes "MYNABC" and asks for six.
        /// </summary>
        private static String scoreToBtsCode(String code, int marketSegmentID)
        {
            try
            {
                if (marketSegmentID == 2)
                {
                    String finalKey = "MYX" + StringUtils.PrependChar( code, '0', 4 - code.Length);
                    foreach (string fullKey in WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[2].Instruments.Keys)
                    {
                        if (fullKey.StartsWith(finalKey)) return fullKey;                        
                    }
                }
                else
                {
                    String finalKey = "MYN" + code;
                    finalKey = StringUtils.AppendChar(finalKey, '-', 12 - finalKey.Length );
                    return finalKey;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Returns the input unchanged when it is null, belongs to another market or the direction
        /// is not handled. Otherwise it returns the cache lookup under the converted key and the
        /// same segment ID, which may be null. An exception returns whatever was held, normally the
        /// input.
        /// </summary>
        private static Instrument GetConvertedInstrument(Instrument instr,int fromMarketID, int toMarketID)
        {
            Instrument convrtdInstrument = instr;
            try
            {

                if (instr == null || instr.MarketID != fromMarketID)
                    return convrtdInstrument;

                if (fromMarketID == 101 && toMarketID == 1)
                {
                    string convrtdKey = scoreToBtsCode(instr.Key, instr.MarketSegment.MarketSegmentID);
                    convrtdInstrument = WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(1, instr.MarketSegment.MarketSegmentID, convrtdKey);
                }

                if (fromMarketID == 1 && toMarketID == 101)
                {
                    string convrtdKey = btsToScoreCode(instr.Key, instr.MarketSegment.MarketSegmentID);
                    convrtdInstrument = WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(101, instr.MarketSegment.MarketSegmentID, convrtdKey);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
                
            }
            return convrtdInstrument;
        }
    }
}
