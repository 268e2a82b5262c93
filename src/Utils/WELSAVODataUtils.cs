/*
 * Helpers that turn raw field strings into typed values and work out trading-session facts for
 * instruments. GetTypeCastedData picks a numeric type from the field id, and
 * GetPriceComparisonWithPrevClose compares a field against a reference field chosen by market.
 * IsMarketHoliday scans holiday instruments in the shared WELSAVOGlobals.marketDataCache.
 * UpdateTimePeriods calls it when a period passes the session close, to roll forward to the next
 * trading day. InitDayStartTime and GetMarketCloseTime hold session times per market, and for
 * market 5 per product code, taken as the four characters of the instrument key from index 2. A
 * wrapper gives instruments a combo-box display string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Market;

namespace FenneDor.Utils
{
    /** Utility functions for data retrieved from iCode.
    */
	public class WELSAVODataUtils
	{
        /** This function takes in a string and converts it to based on the fidType. It returns true if conversion is successful.
         */
        public static bool GetTypeCastedData(int fid, String strData, out object typeCastedData)
        {
            // The out parameter must be assigned on every path, including the ones that return
            // false.
            typeCastedData = null;
            // Ids 1 to 400 are numeric fields. Any other id returns the raw string and reports
            // success, and only id 0 trims it first. A null strData throws on Trim here or at id
            // 0, since the method has no catch.
            if (fid > 0 && fid <= 400)
            {
                bool result = false;

                if (strData.Trim() == "")
                {
                    typeCastedData = null;
                    result = false;
                }

                // Type by id: 10 is double, any other id up to 200 is float, 204 and 301 are long,
                // and the remaining ids up to 400 are int. For example, fid 204 with "123" gives a
                // boxed long 123 and true, while fid 250 with "abc" gives false.
                if (fid == 10)
                {
                    double doubleVal;
                    result = Double.TryParse(strData, out doubleVal);
                    // A failed TryParse leaves the value at 0, so the out value is a boxed zero of
                    // the chosen type even when false is returned; parsing follows the current
                    // culture.
                    typeCastedData = doubleVal;
                }
                else if (fid <= 200)
                {
                    float floatVal;
                    result = Single.TryParse(strData, out floatVal);
                    typeCastedData = floatVal;
                }
                else if (fid == 204 || fid == 301)
                {
                    long longVal;
                    result = long.TryParse(strData, out longVal);
                    typeCastedData = longVal;
                }
                else if (fid <= 400)
                {
                    int intVal;
                    result = Int32.TryParse(strData, out intVal);
                    typeCastedData = intVal;
                }
                return result;
            }
            else
            {
                typeCastedData = strData;

                if (fid == 0)
                    typeCastedData = strData.Trim();
            }

            return true;
        }


        /** This function returns -1 if the price is higher than previous trading price, 1 if lower, and 0 if no change
         */
        public static int GetPriceComparisonWithPrevClose(Instrument instr, int fid)
        {
            try
            {
                if (fid == 9)
                {
                    // Field 9 is compared against zero instead of a reference field. Compare
                    // returns a negative number when the first value is smaller, zero when equal
                    // and positive when larger.
                    return Comparer.DefaultInvariant.Compare( WELSAVOGlobals.definitions.GetFieldValue(fid, instr), 0.0f);
                }
                else if (instr.MarketID == 101 || instr.MarketID == 1 || instr.MarketID == 2
                    || instr.MarketID == 3)
                {
                    // Markets 101, 1, 2 and 3 use field 8 as the reference and market 5 uses field
                    // 18. Other markets, or a missing reference field, fall through and return 0.
                    if (instr.Fields.ContainsKey(8))
                    {
                        return Comparer.DefaultInvariant.Compare(WELSAVOGlobals.definitions.GetFieldValue(fid, instr), instr.Fields[8]);
                    }
                }
                else if (instr.MarketID == 5)
                {
                    if (instr.Fields.ContainsKey(18))
                    {
                        return Comparer.DefaultInvariant.Compare(WELSAVOGlobals.definitions.GetFieldValue(fid, instr), instr.Fields[18]);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure, including values that cannot be compared, is logged and reported as
                // 0.
                WELSAVOExceptions.LogToConsole(exception);
            }

            return 0;
        }

        /** This function takes in a market ID and determine if it's a public holiday for the market by comparing it with public holiday (talagd) instrument cache.
         *  It also checks on weekends
         */
        public static bool IsMarketHoliday(Int32 marketID, DateTime dateTime)
        {
            bool isHoliday = false;
            try
            {
                // Weekends count as holidays without consulting the cache, so day-rolling loops
                // skip from Friday to Monday.
                if (dateTime.DayOfWeek == DayOfWeek.Saturday || dateTime.DayOfWeek == DayOfWeek.Sunday)
                {
                    isHoliday = true;
                }
                else
                {
                    // Fields 626 and 1061 are indexed directly, so an instrument missing either
                    // one, or a missing market or segment, throws. The exception is logged and the
                    // result found so far is returned.
                    foreach (Instrument instr in WELSAVOGlobals.marketDataCache.Markets[0].MarketSegments[9].Instruments.Values)
                    {
                        // Public holidays are stored in segment 9
                        String sTalagdMarketID = instr.Fields[626].ToString().Trim();
                        if (marketID.ToString() == sTalagdMarketID)
                        {
                            String sTalagdDate = instr.Fields[1061].ToString().Trim();
                            // The stored date must be an exact yyyyMMdd string after trimming. The
                            // loop keeps running after a match, and the result stays true.
                            if (sTalagdDate == dateTime.ToString("yyyyMMdd"))
                            {
                                isHoliday = true;                        
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }

            return isHoliday;
        }

        /** This function takes a 2 DateTime objects and originInstrument, and calculate the correct startTime and endTime based on the end time of the originating instrument
         */
        public static bool UpdateTimePeriods(Instrument instr, ref DateTime startTime, ref DateTime endTime, TimeSpan interval)
        {
            try
            {
                // A null instrument collapses both times to now and returns false, the same as the
                // failure path at the end.
                if (instr == null)
                {
                    startTime = endTime = DateTime.Now;
                    return false;
                }

                // Every branch follows one pattern. If endTime is at or past the session close,
                // startTime moves ahead a day at a time to the next non-holiday and is set to the
                // open time. If endTime falls in the midday break, the period starts at the
                // afternoon reopen on endTime's date. Otherwise the next period starts where the
                // last one ended. In all three cases endTime becomes startTime plus interval.
                switch (instr.MarketID)
                {
                    case 5:      //CPO                    
                        // Substring(2, 4) throws for keys shorter than six characters; the catch
                        // then sets both times to now and returns false.
                        string productCode = instr.Key.Substring(2, 4);
                        switch (productCode)
                        {
                            case "FCPO":
                                // For FCPO, rollover starts from 18:00. The break runs from 12:30
                                // until 15:00, which is the reopen time.
                                if (endTime.Hour > 17)
                                {
                                    // The do-while always moves at least one day, starting from
                                    // startTime and not from endTime, and repeats while
                                    // IsMarketHoliday reports a weekend or listed holiday.
                                    do
                                    {
                                        startTime = startTime.AddDays(1);
                                    } while (IsMarketHoliday(instr.MarketID, startTime));

                                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 10, 30, 0);
                                    endTime = startTime + interval;
                                }
                                else if ((endTime.Hour > 12 || (endTime.Hour ==12 && endTime.Minute >= 30)) && (endTime.Hour < 15))
                                {
                                    startTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 15, 00, 0);
                                    endTime = startTime + interval;
                                }
                                else
                                {
                                    startTime = endTime;
                                    endTime = endTime + interval;
                                }
                                break;
                            case "FPKO":
                                // For FPKO, rollover starts at 18:05. Open and break times match
                                // FCPO.
                                if (endTime.Hour > 18 || (endTime.Hour == 18 && endTime.Minute >= 05))
                                {
                                    do
                                    {
                                        startTime = startTime.AddDays(1);
                                    } while (IsMarketHoliday(instr.MarketID, startTime));

                                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 10, 30, 0);
                                    endTime = startTime + interval;
                                }
                                else if ((endTime.Hour > 12 || (endTime.Hour == 12 && endTime.Minute >= 30)) && (endTime.Hour < 15))
                                {
                                    startTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 15, 00, 0);
                                    endTime = startTime + interval;
                                }
                                else
                                {
                                    startTime = endTime;
                                    endTime = endTime + interval;
                                }
                                break;
                            case "FKB3":
                            case "FMG3":
                            case "FMG5":
                            case "FMGA":
                                // For these products the close is 17:00, the break runs from 12:30
                                // to 14:29, and the session reopens at 14:30 and opens at 09:00.
                                if (endTime.Hour >= 17)
                                {
                                    do
                                    {
                                        startTime = startTime.AddDays(1);
                                    } while (IsMarketHoliday(instr.MarketID, startTime));

                                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 09, 00, 0);
                                    endTime = startTime + interval;
                                }
                                else if ((endTime.Hour > 12 || (endTime.Hour == 12 && endTime.Minute >= 30)) && (endTime.Hour < 14 || (endTime.Hour == 14 && endTime.Minute < 30)))
                                {
                                    startTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 14, 30, 0);
                                    endTime = startTime + interval;
                                }
                                else
                                {
                                    startTime = endTime;
                                    endTime = endTime + interval;
                                }
                                break;
                            default:
                                // For other market-5 products the close is 17:15, the break runs
                                // from 12:45 to 14:29, and the next day opens at 08:45.
                                if (endTime.Hour > 17 || (endTime.Hour == 17 && endTime.Minute >= 15))
                                {
                                    do
                                    {
                                        startTime = startTime.AddDays(1);
                                    } while (IsMarketHoliday(instr.MarketID, startTime));

                                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 08, 45, 0);
                                    endTime = startTime + interval;
                                }
                                else if ((endTime.Hour > 12 || (endTime.Hour == 12 && endTime.Minute >= 45)) && (endTime.Hour < 14 || (endTime.Hour == 14 && endTime.Minute < 30)))
                                {
                                    startTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 14, 30, 0);
                                    endTime = startTime + interval;
                                }
                                else
                                {
                                    startTime = endTime;
                                    endTime = endTime + interval;
                                }
                                break;
                        }
                        break;                        
                    default:
                        // Other markets close at 17:00. With a 30-minute interval, an endTime of
                        // 12:45 gives 14:30 to 15:00, and an endTime of 17:00 gives 09:00 to 09:30
                        // on the next trading day after startTime.
                        if (endTime.Hour >= 17)
                        {
                            do
                            {
                                startTime = startTime.AddDays(1);
                            } while (IsMarketHoliday(instr.MarketID, startTime));

                            startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 09, 00, 0);
                            endTime = startTime + interval;
                        }
                        else if ((endTime.Hour > 12 || (endTime.Hour == 12 && endTime.Minute >= 30)) && (endTime.Hour < 14 || (endTime.Hour == 14 && endTime.Minute < 30)))
                        {
                            startTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 14, 30, 0);
                            endTime = startTime + interval;
                        }
                        else
                        {
                            startTime = endTime;
                            endTime = endTime + interval;
                        }
                        break;
                }
                return true;
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }

            startTime = endTime = DateTime.Now;
            return false;
        }
        
        /** This function takes a DateTime object and originInstrument, and sets startTime to the day start time of the originating instrument's market
         */
        public static bool InitDayStartTime(Instrument instr, ref DateTime startTime)
        {
            try
            {
                if (instr == null)
                    return false;

                // The open times match the ones UpdateTimePeriods uses after a rollover. Only the
                // time of day is replaced, and the date of the incoming startTime is kept.
                switch (instr.MarketID)
                {
                    case 5:      //CPO
                        string productCode = instr.Key.Substring(2, 4);
                        switch (productCode)
                        {
                            case "FCPO":
                            case "FPKO":
                                startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 10, 30, 0);
                                break;
                            case "FKB3":
                            case "FMG3":
                            case "FMG5":
                            case "FMGA":
                                startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 09, 00, 0);
                                break;
                            default:
                                startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 08, 45, 0);
                                break;
                        }
                        break;
                    default:
                        startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 09, 00, 0);
                        break;
                }
                return true;    
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }

            // On a null instrument or a failure, such as a short key, startTime is left unchanged.
            return false;
        }

        /** This function convert CTP ISIN codes to stock code (by stripping MYN and '-')
         */
        public static string GetStockCodeFromCtpIsin(string isin)
        {
            // Every "MYN" and every dash is removed wherever it appears, not only a leading prefix
            // or trailing padding.
            return isin.Replace("MYN", "").Replace("-", "");
        }

        /** This function adds CTP ISin to stock code
         */
        public static string GetCtpIsinFromStockCode(string code)
        {
            string ctpIsin = "MYN" + code;
            // The padding count is 12 minus the prefixed length. For code "1234", "MYN1234" has 7
            // characters, so 5 dashes are requested.
            ctpIsin = StringUtils.AppendChar(ctpIsin, '-', 12 - ctpIsin.Length);

            return ctpIsin;
        }

        /** This function return the market close time for the given instrument market and type
         */
        public static string GetMarketCloseTime(Instrument instr)
        {
            // Times are returned as HHmm strings. They match the rollover thresholds in
            // UpdateTimePeriods, and a null instrument or an unlisted market gets "1700".
            if (instr != null)
            {
                switch (instr.MarketID)
                {
                    case 1:   //KL
                        return "1700";
                    case 5: //CPO
                        {
                            //return cash market end for CPO cash and cpo futures
                            string productCode = instr.Key.Substring(2, 4);
                            switch (productCode)
                            {
                                case "FCPO":
                                    return "1800";
                                case "FPKO":
                                    return "1805";                                
                                case "FKB3":
                                case "FMG3":
                                case "FMG5":
                                case "FMGA":
                                    return "1700";
                                default:
                                    return "1715";    //default is CPO cash     
                            }                            
                        }
                    default:
                        return "1700";
                }
            }
            return "1700";
        }
    }


    /** This class wraps the instrument to provide string representation for use by WindowsForm ComboComponent "DisplayMember"
    */
    public class ELVENIXBandInstrumentWrapper
    {
        /// <summary>
        /// Set only by the constructor, and may be null.
        /// </summary>
        private Instrument instrument;

        public Instrument Instrument
        {
            get { return instrument; }
        }


        public ELVENIXBandInstrumentWrapper(Instrument instr)
        {
            instrument = instr;
        }

        /** This function returns the string representation to be displayed in the combo box. If the contract month is empty, it returns null.
        */
        public override string ToString()
        {
            if (instrument == null)
                return null;
            else
            {
                // Field 615 supplies the display text. The cast requires a string or null; any
                // other returned type throws InvalidCastException.
                String contractMonthStr = (string)(FenneDor.Globals.WELSAVOGlobals.definitions.GetFieldDisplayValue(615, instrument));

                if (contractMonthStr == null || contractMonthStr.Trim() == "")
                    return null;
                else
                    return contractMonthStr;    //month
            }
        }

        /** Function that allow simple comparison of this wrapper. Referral is made to instrument object comparison. The method assume
         *  other are of the same type.
         */
        public override bool Equals(object obj)
        {
            // The exact type must match, so an instance of a subclass never compares equal.
            if (obj == null || obj.GetType() != typeof(ELVENIXBandInstrumentWrapper))
                return false;

            if (obj == this)    //if both are exactly the same;
                return true;

            // Wrappers are equal when they hold the same Instrument reference, and two wrappers
            // holding null are equal.
            return ((object)this.Instrument == (object)((ELVENIXBandInstrumentWrapper)obj).Instrument);
        }

    }
}
