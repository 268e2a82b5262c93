/*
 * Builds calculated worksheet columns from the raw field dictionary of each instrument. Init fills
 * six static code tables. It then registers a value delegate and a display delegate per field ID
 * for market IDs 0, 1 and 5, stored in FieldInfo objects held by
 * WELSAVOGlobals.definitions.FeedFieldsInfoList. Each getter takes an Instrument and reads its
 * Fields by numeric ID, sometimes through definitions.GetFieldValue or through related instruments
 * in the global market caches. When data is missing it returns null, an empty string or a zero,
 * depending on the getter. Init indexes FeedFieldsInfoList by those market IDs directly, so their
 * entries must exist before it runs.
 */
using System;
using System.Collections.Generic;
using FenneDor.Commons.Exceptions;
using FenneDor.Config.FieldDefinitions;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using FenneDor.Config.FilterConditionDefinitions;

namespace FenneDor.Config.FormulaeDefinitions
{
    /// <summary>
    /// Every member is static. The code tables live in static dictionaries and the column
    /// definitions in the shared WELSAVOGlobals.definitions object, so nothing here needs an
    /// instance.
    /// </summary>
    class WELSAVOFormulaeDefinitions
    {
        /// <summary>
        /// Maps a single-character year code to a four-digit year string. It stays empty until Init
        /// has run.
        /// </summary>
        private static Dictionary<string, string> elvenixMaturityYearMap = new Dictionary<string, string>();
        /// <summary>
        /// Maps a single-character month code to a zero-padded two-digit month. "1" to "9" are
        /// months one to nine, and "A", "B" and "C" are months ten to twelve.
        /// </summary>
        private static Dictionary<string, string> elvenixMaturityMonthMap = new Dictionary<string, string>();
        /// <summary>
        /// Maps a zero-padded two-digit month, "01" to "12", to a one-letter month code.
        /// </summary>
        private static Dictionary<string, string> symbolFuturesMonthMap = new Dictionary<string, string>();
        /// <summary>
        /// Uses the same single-character month keys as elvenixMaturityMonthMap, mapped to the
        /// letters "A" to "L" in month order.
        /// </summary>
        private static Dictionary<string, string> symbolCallOptionMonthMap = new Dictionary<string, string>();
        /// <summary>
        /// Uses the same month keys again, mapped to "M" to "X", so any month gets a different
        /// letter here than in the call table.
        /// </summary>
        private static Dictionary<string, string> symbolPutOptionMonthMap = new Dictionary<string, string>();
        /// <summary>
        /// Uses the same year keys as elvenixMaturityYearMap, with two-digit years as values.
        /// </summary>
        private static Dictionary<string, string> symbolMaturityYearMap = new Dictionary<string, string>();

        /// <summary>
        /// Every table entry and field registration is assigned through an indexer. Calling Init
        /// again therefore overwrites the same keys instead of adding duplicates, and a repeated
        /// registration of an existing market/field pair only swaps its delegates.
        /// </summary>
        public static void Init()
        {
            #region ELVENIX Maturity
            // Keys run "1" to "9" and then "A" to "Z", 35 entries in all. Each key maps to the
            // year after the previous key's year, so the table is one continuous run of years
            // starting from the "1" entry.
            elvenixMaturityYearMap["1"] = "1991";
            elvenixMaturityYearMap["2"] = "1992";
            elvenixMaturityYearMap["3"] = "1993";
            elvenixMaturityYearMap["4"] = "1994";
            elvenixMaturityYearMap["5"] = "1995";
            elvenixMaturityYearMap["6"] = "1996";
            elvenixMaturityYearMap["7"] = "1997";
            elvenixMaturityYearMap["8"] = "1998";
            elvenixMaturityYearMap["9"] = "1999";
            elvenixMaturityYearMap["A"] = "2000";
            elvenixMaturityYearMap["B"] = "2001";
            elvenixMaturityYearMap["C"] = "2002";
            elvenixMaturityYearMap["D"] = "2003";
            elvenixMaturityYearMap["E"] = "2004";
            elvenixMaturityYearMap["F"] = "2005";
            elvenixMaturityYearMap["G"] = "2006";
            elvenixMaturityYearMap["H"] = "2007";
            elvenixMaturityYearMap["I"] = "2008";
            elvenixMaturityYearMap["J"] = "2009";
            elvenixMaturityYearMap["K"] = "2010";
            elvenixMaturityYearMap["L"] = "2011";
            elvenixMaturityYearMap["M"] = "2012";
            elvenixMaturityYearMap["N"] = "2013";
            elvenixMaturityYearMap["O"] = "2014";
            elvenixMaturityYearMap["P"] = "2015";
            elvenixMaturityYearMap["Q"] = "2016";
            elvenixMaturityYearMap["R"] = "2017";
            elvenixMaturityYearMap["S"] = "2018";
            elvenixMaturityYearMap["T"] = "2019";
            elvenixMaturityYearMap["U"] = "2020";
            elvenixMaturityYearMap["V"] = "2021";
            elvenixMaturityYearMap["W"] = "2022";
            elvenixMaturityYearMap["X"] = "2023";
            elvenixMaturityYearMap["Y"] = "2024";
            elvenixMaturityYearMap["Z"] = "2025";


            // Month codes past 9 continue with letters, so "A" is month 10 and "C" is month 12.
            // The values are zero-padded strings, not numbers.
            elvenixMaturityMonthMap["1"] = "01";
            elvenixMaturityMonthMap["2"] = "02";
            elvenixMaturityMonthMap["3"] = "03";
            elvenixMaturityMonthMap["4"] = "04";
            elvenixMaturityMonthMap["5"] = "05";
            elvenixMaturityMonthMap["6"] = "06";
            elvenixMaturityMonthMap["7"] = "07";
            elvenixMaturityMonthMap["8"] = "08";
            elvenixMaturityMonthMap["9"] = "09";
            elvenixMaturityMonthMap["A"] = "10";
            elvenixMaturityMonthMap["B"] = "11";
            elvenixMaturityMonthMap["C"] = "12";

            // Keys here are zero-padded two-digit months such as "03", unlike the single-character
            // keys of the other month tables. A code from elvenixMaturityMonthMap can therefore be
            // passed through this table to get a letter: "3" gives "03", which gives "H".
            symbolFuturesMonthMap["01"] = "F";
            symbolFuturesMonthMap["02"] = "G";
            symbolFuturesMonthMap["03"] = "H";
            symbolFuturesMonthMap["04"] = "J";
            symbolFuturesMonthMap["05"] = "K";
            symbolFuturesMonthMap["06"] = "M";
            symbolFuturesMonthMap["07"] = "N";
            symbolFuturesMonthMap["08"] = "Q";
            symbolFuturesMonthMap["09"] = "U";
            symbolFuturesMonthMap["10"] = "V";
            symbolFuturesMonthMap["11"] = "X";
            symbolFuturesMonthMap["12"] = "Z";

            // Assigns twelve consecutive letters to the twelve single-character month codes: "1"
            // gives "A", and "A" (month 10) gives "J".
            symbolCallOptionMonthMap["1"] = "A";
            symbolCallOptionMonthMap["2"] = "B";
            symbolCallOptionMonthMap["3"] = "C";
            symbolCallOptionMonthMap["4"] = "D";
            symbolCallOptionMonthMap["5"] = "E";
            symbolCallOptionMonthMap["6"] = "F";
            symbolCallOptionMonthMap["7"] = "G";
            symbolCallOptionMonthMap["8"] = "H";
            symbolCallOptionMonthMap["9"] = "I";
            symbolCallOptionMonthMap["A"] = "J";
            symbolCallOptionMonthMap["B"] = "K";
            symbolCallOptionMonthMap["C"] = "L";

            // Continues the letter run where the call table stops: "1" gives "M" and "C" (month
            // 12) gives "X". Call and put letters therefore never overlap.
            symbolPutOptionMonthMap["1"] = "M";
            symbolPutOptionMonthMap["2"] = "N";
            symbolPutOptionMonthMap["3"] = "O";
            symbolPutOptionMonthMap["4"] = "P";
            symbolPutOptionMonthMap["5"] = "Q";
            symbolPutOptionMonthMap["6"] = "R";
            symbolPutOptionMonthMap["7"] = "S";
            symbolPutOptionMonthMap["8"] = "T";
            symbolPutOptionMonthMap["9"] = "U";
            symbolPutOptionMonthMap["A"] = "V";
            symbolPutOptionMonthMap["B"] = "W";
            symbolPutOptionMonthMap["C"] = "X";

            // Two-digit form of the same year code as elvenixMaturityYearMap. "A" gives "00", not a
            // four-digit year.
            symbolMaturityYearMap["1"] = "91";
            symbolMaturityYearMap["2"] = "92";
            symbolMaturityYearMap["3"] = "93";
            symbolMaturityYearMap["4"] = "94";
            symbolMaturityYearMap["5"] = "95";
            symbolMaturityYearMap["6"] = "96";
            symbolMaturityYearMap["7"] = "97";
            symbolMaturityYearMap["8"] = "98";
            symbolMaturityYearMap["9"] = "99";
            symbolMaturityYearMap["A"] = "00";
            symbolMaturityYearMap["B"] = "01";
            symbolMaturityYearMap["C"] = "02";
            symbolMaturityYearMap["D"] = "03";
            symbolMaturityYearMap["E"] = "04";
            symbolMaturityYearMap["F"] = "05";
            symbolMaturityYearMap["G"] = "06";
            symbolMaturityYearMap["H"] = "07";
            symbolMaturityYearMap["I"] = "08";
            symbolMaturityYearMap["J"] = "09";
            symbolMaturityYearMap["K"] = "10";
            symbolMaturityYearMap["L"] = "11";
            symbolMaturityYearMap["M"] = "12";
            symbolMaturityYearMap["N"] = "13";
            symbolMaturityYearMap["O"] = "14";
            symbolMaturityYearMap["P"] = "15";
            symbolMaturityYearMap["Q"] = "16";
            symbolMaturityYearMap["R"] = "17";
            symbolMaturityYearMap["S"] = "18";
            symbolMaturityYearMap["T"] = "19";
            symbolMaturityYearMap["U"] = "20";
            symbolMaturityYearMap["V"] = "21";
            symbolMaturityYearMap["W"] = "22";
            symbolMaturityYearMap["X"] = "23";
            symbolMaturityYearMap["Y"] = "24";
            symbolMaturityYearMap["Z"] = "25";

            #endregion

            #region News

            // News rows are market 0. Passing a null value delegate with a display delegate sets
            // only GetDisplayValue, so field 1005 keeps whatever GetValue the FieldInfo
            // constructor gave it and is shown through GetDisplayNewsDateTime.
            NewForumulaField(0, 1005, "NEWS_DATETIME", "NewsDateTime", typeof(System.String), null, GetDisplayNewsDateTime);
            // This is registered under field 1008, but GetNewsSourceName reads field 1007 and
            // turns the numeric source ID there into a name.
            NewForumulaField(0, 1008, "NEWS_SOURCE_NAME", "NewsSource", typeof(System.String), GetNewsSourceName, null);
            // The generic short and long name getters switch on instr.MarketID, so one delegate
            // serves news, CTP and futures rows alike.
            NewForumulaField(0, 602, "INSTR_SHORT_NAME", "Symbol", typeof(System.String), GetGenericShortName, null);
            NewForumulaField(0, 603, "INSTR_LONG_NAME", "LongName", typeof(System.String), GetGenericLongName, null);
            // Field 504 on market 0 is registered again further down with the same getter, and
            // that second call changes nothing.
            NewForumulaField(0, 504, "FIN_YEAR", "Year", typeof(System.String), GetGenericFinYear, null);
            NewForumulaField(0, 302, "QUARTER", "Quarter", typeof(System.String), GetNewsFinQuarter, null);
            NewForumulaField(0, 775, "ENTITLEMENT_TYPE", "EntType", typeof(System.String), GetNewsEntType, null);
            NewForumulaField(0, 777, "ENTITLEMENT_IND", "EntInd", typeof(System.String), GetNewsEntInd, null);

            #endregion
            #region Bursa

            // Market 1 registrations start here. Where a field appears twice for market 1, the
            // later non-null delegate is the one kept.
            NewForumulaField(1, 601, "INSTR_CODE", "Code", typeof(System.String), GetCTPInstrCode, null);
            NewForumulaField(1, 602, "INSTR_SHORT_NAME", "Symbol", typeof(System.String), GetCTPInstrShortName, null);
            NewForumulaField(1, 621, "SECTOR", "Sector", typeof(System.String), GetCTPSector, null);
            NewForumulaField(1, 104, "MCAP", "MCap", typeof(System.Single), GetMCap, null);
            NewForumulaField(1, 605, "INSTR_TYPE", "Type", typeof(System.String), GetKLSEInstrType, null);
            NewForumulaField(1, 617, "INSTR_TYPE_CODE", "TypeCode", typeof(System.String), GetKLSEInstrTypeCode, null);
            NewForumulaField(1, 610, "INSTR_STLMNT_DELAY_TYPE", "Delivery", typeof(System.Single), GetCTP1bSettlementDelayType, null);
            // Fields 12 and 181 share the name "RANGE". They are still separate entries because
            // Fields is keyed by numeric ID, not by name.
            NewForumulaField(1, 12, "RANGE", "Range", typeof(System.String), GetRange, null);
            NewForumulaField(1, 181, "RANGE", "Range", typeof(System.String), GetPercentRange, null);
            NewForumulaField(1, 11, "AVG_PRICE", "Avg", typeof(System.String), GetAveragePrice, null);
            NewForumulaField(1, 180, "PCT_CHANGE", "%Change", typeof(System.Single), GetPercentChange, null);
            NewForumulaField(1, 625, "INSTR_EXCH_NAME", "Exch", typeof(System.Single), GetExchangeName, null);
            NewForumulaField(1, 102, "PE", "PE", typeof(System.Single), GetPE, null);
            NewForumulaField(1, 106, "GDY", "GDY", typeof(System.Single), GetGDY, null);

            // Fields 424 and 427 both take their data from raw field 424. The warrant getters
            // return it only when the symbol lacks "-L", and the ICULS getters only when it has
            // it, so the two value getters serve disjoint sets of rows.
            NewForumulaField(1, 424, "MATURITY_DATE", "Maturity", typeof(System.String), GetCTP1bWarrantsMaturity, GetCTP1bWarrantsDisplayMaturity);
            NewForumulaField(0, 424, "MATURITY_DATE", "Maturity", typeof(System.String), GetCTP1bWarrantsMaturity, GetCTP1bWarrantsDisplayMaturity);
            // Fields 19 and 44 likewise both read raw field 19, split by the same "-L" test on the
            // symbol.
            NewForumulaField(1, 19, "STRIKE_PRICE", "ExPrice", typeof(System.String), GetCTP1bWarrantsExPrice, null);
            NewForumulaField(0, 19, "STRIKE_PRICE", "ExPrice", typeof(System.String), GetCTP1bWarrantsExPrice, null);
            NewForumulaField(1, 427, "ICULS_MATURITY_DATE", "ICULSMaturity", typeof(System.String), GetCTP1bICULSMaturity, GetCTP1bICULSDisplayMaturity);
            NewForumulaField(0, 427, "ICULS_MATURITY_DATE", "ICULSMaturity", typeof(System.String), GetCTP1bICULSMaturity, GetCTP1bICULSDisplayMaturity);
            NewForumulaField(1, 44, "ICULS_CONV_PRICE", "ICULSConvPrice", typeof(System.String), GetCTP1bICULSConvPrice, null);
            NewForumulaField(0, 44, "ICULS_CONV_PRICE", "ICULSConvPrice", typeof(System.String), GetCTP1bICULSConvPrice, null);

            NewForumulaField(1, 184, "VOL_SHARES", "Vol(Shares)", typeof(System.Single), GetVolShares, null);
            NewForumulaField(1, 182, "PCT_VOL_LOT", "%Vol", typeof(System.Single), GetPctVolLot, null);
            // These registrations are display-only: the trade and TP time stamps are formatted
            // from raw fields 401 and 414.
            NewForumulaField(1, 401, "TRADE_DATE_TIME", "TradeDateTime", typeof(System.String), null, GetDisplayTradeDateTime);
            NewForumulaField(1, 414, "TP_DATE_TIME", "TPDateTime", typeof(System.String), null, GetDisplayTPDateTime);
            NewForumulaField(1, 403, "TRADE_DATE", "TradeDate", typeof(System.String), GetTradeDate, null);
            // The last price falls back to field 8 when the stored last trade price is zero or
            // missing; see GetKLSEScoreLast.
            NewForumulaField(1, 1, "TRADE_PRICE", "Last", typeof(System.Single), GetKLSEScoreLast, null);
            NewForumulaField(1, 9, "PRICE_CHANGE", "Change", typeof(System.Single), GetKLSEScoreChange, null);
            // This repeats the market 1 registration of field 625 a few lines above with the same
            // getter, so it has no effect.
            NewForumulaField(1, 625, "INSTR_EXCH_NAME", "Exch", typeof(System.Single), GetExchangeName, null);
            NewForumulaField(1, 85, "FIVE_DAY_CHANGE", "5day", typeof(System.Single), Get5DayChange, null);
            NewForumulaField(1, 303, "SHARES", "Shares", typeof(System.Single), GetSharesInShares, null);
            NewForumulaField(1, 618, "BOARD_CODE", "BoardCode", typeof(System.String), GetCTPInstrBoardCode, null);
            NewForumulaField(1, 620, "SECTOR_CODE", "SectorCode", typeof(System.String), GetCTPInstrSectorCode, null);
            // Field 619 shows a board name looked up through the board code in field 618, rather
            // than reading 619 from the row itself.
            NewForumulaField(1, 619, "BOARD_DESC", "Board", typeof(System.String), GetBTSBoardName, null);
            // Field 621 already exists from the GetCTPSector registration above. It therefore
            // keeps the name "SECTOR" and header "Sector" from there, even though this call passes
            // "BOARD_DESC" and "Board".
            NewForumulaField(1, 621, "BOARD_DESC", "Board", typeof(System.String), GetBTSSectorName, null);
            NewForumulaField(1, 612, "INSTR_REMARKS", "Remarks", typeof(System.String), GetBTSRemarks, null);
            NewForumulaField(1, 614, "INSTR_ORDER_ENTRY_REMARKS", "O.E", typeof(System.String), GetBTSOE, null);
            // Day value and OMMT value are computed the same way for markets 1 and 0, and both
            // getters return boxed long values.
            NewForumulaField(1, 10, "DAY_VAL", "Val", typeof(System.Single), GetGenericVal, null);
            NewForumulaField(0, 10, "DAY_VAL", "Val", typeof(System.Single), GetGenericVal, null);
            NewForumulaField(1, 23, "OMMT_VAL", "OMMTVal", typeof(System.Single), GetBTSOMMTVal, null);
            NewForumulaField(0, 23, "OMMT_VAL", "OMMTVal", typeof(System.Single), GetBTSOMMTVal, null);
            // Non-OMMT volume and value subtract the OMMT part from the day totals; see
            // GetNonOMMTVol and GetNonOMMTVal.
            NewForumulaField(1, 223, "NON_OMMT_VOL", "NVol", typeof(System.Int64), GetNonOMMTVol, null);
            NewForumulaField(0, 223, "NON_OMMT_VOL", "NVol", typeof(System.Int64), GetNonOMMTVol, null);
            NewForumulaField(1, 24, "NON_OMMT_VAL", "NVol", typeof(System.Double), GetNonOMMTVal, null);
            NewForumulaField(0, 24, "NON_OMMT_VAL", "NVol", typeof(System.Double), GetNonOMMTVal, null);
            NewForumulaField(1, 121, "IDSS_VAL", "IDSSVal", typeof(System.Int64), GetIDSSVal, null);
            NewForumulaField(0, 121, "IDSS_VAL", "IDSSVal", typeof(System.Int64), GetIDSSVal, null);
            
            // Fields 801 and 803 both read raw field 801. One returns the code itself, the other a
            // word chosen from it.
            NewForumulaField(1, 801, "SYARIAH_FTSE", "SyariahFTSE", typeof(System.String), GetCTPFTSESyariah, null);
            NewForumulaField(1, 803, "SYARIAH_FTSE", "SyariahFTSE", typeof(System.String), GetCTPFTSESyariahDescr, null);
            NewForumulaField(1, 804, "SYARIAH_SC", "SyariahSC", typeof(System.String), GetCTPSCSyariahDescr, null);
            // There are three PE/GDY pairs, each dividing by or into a different raw field pair:
            // 101/103, 109/111 and 110/112.
            NewForumulaField( 1, 113, "PE_LQ", "PE", typeof(System.Single), GetPELQ, null);
            NewForumulaField(1, 115, "GDY_LQ", "GDY", typeof(System.Single), GetGDYLQ, null);
            NewForumulaField(1, 114, "PE_Y", "PE", typeof(System.Single), GetPEY, null);
            NewForumulaField(1, 116, "GDY_Y", "GDY", typeof(System.Single), GetGDYY, null);

            // Market 0 mirrors most market 1 fields with the same getters. There are two
            // differences: field 180 uses GetKLSEScorePercentChange here, measured against field 8
            // instead of the last close, and field 12 is declared Single here but String for
            // market 1.
            NewForumulaField(0, 1, "TRADE_PRICE", "Last", typeof(System.Single), GetKLSEScoreLast, null);
            NewForumulaField(0, 9, "PRICE_CHANGE", "Change", typeof(System.Single), GetKLSEScoreChange, null);
            NewForumulaField(0, 182, "PCT_VOL_LOT", "%Vol", typeof(System.Single), GetPctVolLot, null);
            NewForumulaField(0, 184, "VOL_SHARES", "Vol(Shares)", typeof(System.Single), GetVolShares, null);
            NewForumulaField(0, 104, "MCAP", "MCap", typeof(System.Single), GetMCap, null);
            NewForumulaField(0, 12, "RANGE", "Range", typeof(System.Single), GetRange, null);
            NewForumulaField(0, 11, "AVG_PRICE", "Avg", typeof(System.Single), GetAveragePrice, null);
            NewForumulaField(0, 180, "PCT_Change", "%Change", typeof(System.Single), GetKLSEScorePercentChange, null);
            NewForumulaField(0, 102, "PE", "PE", typeof(System.Single), GetPE, null);
            NewForumulaField(0, 106, "GDY", "GDY", typeof(System.Single), GetGDY, null);
            NewForumulaField(0, 625, "INSTR_EXCH_NAME", "Exch", typeof(System.Single), GetExchangeName, null);
            NewForumulaField(0, 85, "FIVE_DAY_CHANGE", "5day", typeof(System.Single), Get5DayChange, null);
            NewForumulaField(0, 303, "SHARES", "Shares", typeof(System.Single), GetSharesInShares, null);
            NewForumulaField(0, 181, "RANGE", "Range", typeof(System.String), GetPercentRange, null);
            NewForumulaField(0, 113, "PE_LQ", "PE", typeof(System.Single), GetPELQ, null);
            NewForumulaField(0, 115, "GDY_LQ", "GDY", typeof(System.Single), GetGDYLQ, null);
            NewForumulaField(0, 114, "PE_Y", "PE", typeof(System.Single), GetPEY, null);
            NewForumulaField(0, 116, "GDY_Y", "GDY", typeof(System.Single), GetGDYY, null);
            NewForumulaField(0, 801, "SYARIAH_FTSE", "SyariahFTSE", typeof(System.String), GetCTPFTSESyariah, null);
            NewForumulaField(0, 803, "SYARIAH_FTSE", "SyariahFTSE", typeof(System.String), GetCTPFTSESyariahDescr, null);
            NewForumulaField(0, 804, "SYARIAH_SC", "SyariahSC", typeof(System.String), GetCTPSCSyariahDescr, null);
            NewForumulaField(0, 401, "TRADE_DATE_TIME", "TradeDateTime", typeof(System.String), null, GetDisplayTradeDateTime);
            NewForumulaField(0, 414, "TP_DATE_TIME", "TPDateTime", typeof(System.String), null, GetDisplayTPDateTime);
            // Day volume uses GetGenericDayVol, which sums constituents for BTS index rows and
            // returns DAY_VOL otherwise.
            NewForumulaField(1, 204, "DAY_VOL", "Vol", typeof(System.Int64), GetGenericDayVol, null);
            NewForumulaField(0, 204, "DAY_VOL", "Vol", typeof(System.Int64), GetGenericDayVol, null);

            // Each date column pairs a value delegate that returns yyyyMMdd text with a display
            // delegate that returns the stored dd-MM-yyyy text unchanged.
            NewForumulaField(1, 577, "EX_DATE", "ExDate", typeof(System.String), GetExDate, GetExDisplayDate);
            NewForumulaField(1, 576, "LODGEMENT_DATE", "LodgementDate", typeof(System.String), GetLodgementDate, GetLodgementDisplayDate);
            NewForumulaField(1, 578, "PAYMENT_DATE", "PaymentDate", typeof(System.String), GetPaymentDate, GetPaymentDisplayDate);
            // Suspension and requotation dates are registered for market 1 only.
            NewForumulaField(1, 571, "SUSPENSION_DATE", "SuspDate", typeof(System.String), GetSuspensionDate, GetSuspensionDisplayDate);
            NewForumulaField(1, 573, "REQUOTATION_DATE", "ReqtDate", typeof(System.String), GetRequotationDate, GetRequotationDisplayDate);


            // Warrant and CBBC measures, computed from ratio fields 288 and 289, field 19, field
            // 43 and the price of the underlying instrument.
            NewForumulaField(1, 662, "CONV_RATIO", "ConvRatio", typeof(System.String), GetConvRatio, null);
            // DTM is declared Int32, and GetDTM returns a boxed int.
            NewForumulaField(1, 287, "DTM", "DTM", typeof(System.Int32), GetDTM, null);
            NewForumulaField(1, 86, "PREMIUM", "Premium", typeof(System.Single), GetCBBCPremium, null);
            NewForumulaField(1, 87, "GEARING", "Gearing", typeof(System.Single), GetCBBCGearing, null);
            NewForumulaField(1, 88, "INTRINSIC_VALUE", "IntrinsicValue", typeof(System.Single), GetCBBCIntrinsicValue, null);
            NewForumulaField(1, 18, "SETTLE_PRICE", "Settle", typeof(System.Single), GetCBBCSettlePrice, null);
            NewForumulaField(0, 662, "CONV_RATIO", "ConvRatio", typeof(System.String), GetConvRatio, null);
            NewForumulaField(0, 287, "DTM", "DTM", typeof(System.Int32), GetDTM, null);
            NewForumulaField(0, 86, "PREMIUM", "Premium", typeof(System.Single), GetCBBCPremium, null);
            NewForumulaField(0, 87, "GEARING", "Gearing", typeof(System.Single), GetCBBCGearing, null);
            NewForumulaField(0, 88, "INTRINSIC_VALUE", "IntrinsicValue", typeof(System.Single), GetCBBCIntrinsicValue, null);
            NewForumulaField(0, 18, "SETTLE_PRICE", "Settle", typeof(System.Single), GetCBBCSettlePrice, null);
            // FYE keeps the raw field 501 value and displays it as dd-MMM-yy.
            NewForumulaField(0, 501, "FYE", "FYE", typeof(System.String), GetFYE, GetDisplayFYE);
            NewForumulaField(1, 501, "FYE", "FYE", typeof(System.String), GetFYE, GetDisplayFYE);
            NewForumulaField(0, 504, "FIN_YEAR", "Year", typeof(System.String), GetGenericFinYear, null);
            // For market 1, field 504 takes the year from field 501. The market 0 registration
            // reads field 504 itself.
            NewForumulaField(1, 504, "FIN_YEAR", "Year", typeof(System.String), GetFYEYear, null);
            NewForumulaField(0, 577, "EX_DATE", "ExDate", typeof(System.String), GetExDate, GetExDisplayDate);
            NewForumulaField(0, 576, "LODGEMENT_DATE", "LodgementDate", typeof(System.String), GetLodgementDate, GetLodgementDisplayDate);
            NewForumulaField(0, 578, "PAYMENT_DATE", "PaymentDate", typeof(System.String), GetPaymentDate, GetPaymentDisplayDate);
            // The listing date has only a display delegate, which turns stored yyyyMMdd text into
            // dd-MM-yyyy.
            NewForumulaField(0, 500, "LISTED_DATE", "Listed", typeof(System.String), null, GetListedDisplayDate);
            NewForumulaField(1, 500, "LISTED_DATE", "Listed", typeof(System.String), null, GetListedDisplayDate);

            #endregion

            #region Brida

            // These are the index weight and contribution columns. For fields 185 and 186, market
            // 1 uses the BTS getters, which filter by index membership, and market 0 uses the
            // KLSEScore getters, which do not. Fields 188 and 189 use the BTS getters on both
            // markets.
            NewForumulaField(1, 185, "CI_WEIGHTED", "CIWeighted", typeof(System.String), GetBTSCIWeighted, null);
            NewForumulaField(1, 186, "CI_CONTR", "CIContrb", typeof(System.String), GetBTSCIContrb, null);
            // The currency rate uses the same lookup for markets 0 and 1, falling back to 1.0.
            NewForumulaField(0, 187, "CRNCY_RATE", "CrncyRate", typeof(System.Single), GetCrncyRate, null);
            NewForumulaField(1, 187, "CRNCY_RATE", "CrncyRate", typeof(System.Single), GetCrncyRate, null);
            NewForumulaField(0, 185, "CI_WEIGHTED", "CIWeighted", typeof(System.String), GetKLSEScoreCIWeighted, null);
            NewForumulaField(0, 186, "CI_CONTR", "CIContrb", typeof(System.String), GetKLSEScoreCIContrb, null);
            NewForumulaField(0, 612, "INSTR_REMARKS", "Remarks", typeof(System.String), GetBTSRemarks, null);
            NewForumulaField(0, 614, "INSTR_ORDER_ENTRY_REMARKS", "O.E", typeof(System.String), GetBTSOE, null);
            NewForumulaField(1, 188, "I_WEIGHTED", "IWeighted", typeof(System.String), GetBTSIWeighted, null);
            NewForumulaField(0, 188, "I_WEIGHTED", "IWeighted", typeof(System.String), GetBTSIWeighted, null);
            NewForumulaField(1, 189, "I_CONTR", "IContrb", typeof(System.String), GetBTSIContrb, null);
            NewForumulaField(0, 189, "I_CONTR", "IContrb", typeof(System.String), GetBTSIContrb, null);

            #endregion
            #region Elvenix

            // Futures rows are market 5.
            NewForumulaField(5, 9, "PRICE_CHANGE", "Change", typeof(System.Single), GetElvenixChange, null);
            // The instrument type is a constant for every market 5 row.
            NewForumulaField(5, 605, "INSTR_TYPE", "Type", typeof(System.String), GetELVENIXInstrumentType, null);
            // The symbol getter serves as both the value and the display delegate.
            NewForumulaField(5, 602, "INSTR_SHORT_NAME", "Symbol", typeof(System.String), GetELVENIXInstrumentName, GetELVENIXInstrumentName);
            // Fields 424 and 430 share the same raw maturity value and differ only in display:
            // MM-yyyy versus a month abbreviation and year.
            NewForumulaField(5, 424, "MATURITY_DATE", "Maturity", typeof(System.String), GetELVENIXMaturity, GetELVENIXMaturityDisplay);
            NewForumulaField(5, 430, "MATURITY_MONTH_YEAR", "Month-Year", typeof(System.String), GetELVENIXMaturity, GetELVENIXMaturityMonthYearDisplay);
            // Volume and open interest also cover special "_TOTAL" rows, which are summed from
            // their matching contracts.
            NewForumulaField(5, 204, "DAY_VOL", "Vol", typeof(System.Int64), GetELVENIXVol, null);
            NewForumulaField(5, 218, "OPEN_INT", "OpenInt", typeof(System.Int32), GetELVENIXOpenInt, null);
            // The first long name combines a product description with the maturity. LongName2 uses
            // a separate description picked from the instrument key.
            NewForumulaField(5, 603, "INSTR_LONG_NAME", "LongName", typeof(System.String), GetELVENIXLongName, null);
            NewForumulaField(5, 616, "INSTR_LONG_NAME2", "LongName2", typeof(System.String), GetELVENIXLongName2, null);
            NewForumulaField(5, 180, "PCT_CHANGE", "%Change", typeof(System.Single), GetElvenixPercentChange, null);
            // The average price reuses GetAveragePrice, so futures rows get day value over day
            // volume with no scaling.
            NewForumulaField(5, 11, "AVG_PRICE", "Avg", typeof(System.Single), GetAveragePrice, null);
            #endregion
        }

        #region Helper Methods

        /// <summary>
        /// Adds or updates the column definition for one field ID in one market's field list. A
        /// null delegate leaves the existing delegate untouched, so a display-only call never
        /// clears a value delegate set earlier.
        /// </summary>
        private static void NewForumulaField(
            int marketID,
            int fid,
            string name,
            string defaultHeaderText,
            Type dataType,
            FieldInfo.GetValueDelegate getValue,
            FieldInfo.GetValueDelegate getDisplayValue)
        {
            // A FieldInfo is created only the first time a market/fid pair is seen. Later calls
            // for the same pair keep the first name, header and type and only replace the
            // delegates. So when a pair is registered twice, the later non-null delegate wins. For
            // example, market 1 fid 621 ends with GetBTSSectorName, not GetCTPSector.
            if (!WELSAVOGlobals.definitions.FeedFieldsInfoList[marketID].Fields.ContainsKey(fid))
            {
                WELSAVOGlobals.definitions.FeedFieldsInfoList[marketID].Fields[fid] = new FieldInfo(fid, name, defaultHeaderText, dataType);
            }

            if (getValue != null)
            {
                WELSAVOGlobals.definitions.FeedFieldsInfoList[marketID].Fields[fid].GetValue = getValue;
            }

            if (getDisplayValue != null)
            {
                WELSAVOGlobals.definitions.FeedFieldsInfoList[marketID].Fields[fid].GetDisplayValue = getDisplayValue;
            }
        }


        #endregion

        #region News

        /// <summary>
        /// Turns the 14-digit stamp in field 1005 into "dd/MM/yyyy HH:mm:ss". Missing or blank
        /// input gives null. A stamp of any other length, or with non-digits, makes ParseExact
        /// throw, which is logged and also gives null.
        /// </summary>
        public static object GetDisplayNewsDateTime(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(1005) ||
                    instr.Fields[1005] == null || instr.Fields[1005].ToString().Trim() == "")
                {
                    return null;
                }

                string createTime = instr.Fields[1005].ToString().Trim();
                // ParseExact needs the whole trimmed string to match yyyyMMddHHmmss exactly. The
                // trim removes surrounding spaces that would otherwise fail the match.
                DateTime dt = DateTime.ParseExact(createTime, "yyyyMMddHHmmss", null);
                return dt.ToString("dd/MM/yyyy HH:mm:ss");
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Parses field 1007 as an integer source ID and asks WELSAVONewsView2 for its name. Text
        /// that is not an integer throws inside the try, is logged, and yields null.
        /// </summary>
        public static object GetNewsSourceName(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(1007) ||
                    instr.Fields[1007] == null || instr.Fields[1007].ToString().Trim() == "")
                {
                    return null;
                }

                int sourceValueID = int.Parse(instr.Fields[1007].ToString().Trim());
                return WELSAVONewsView2.GetSourceName(sourceValueID);

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Dispatches on market: 0 uses the news lookup into market 1, 1 uses the CTP getter, and 5
        /// uses the futures getter. Any other market, or a null instrument, gives an empty string.
        /// </summary>
        public static object GetGenericShortName(Instrument instr)
        {
            if (instr == null)
            {
                return "";
            }
            switch (instr.MarketID)
            {
                case 0:
                    return GetNewsInstrShortName(instr);
                case 1:
                    return GetCTPInstrShortName(instr);
                case 5:
                    return GetELVENIXInstrumentName(instr);
            }
            return "";
        }

        /// <summary>
        /// Market 0 has no case here, so news rows get an empty long name even though their short
        /// name is looked up.
        /// </summary>
        public static object GetGenericLongName(Instrument instr)
        {
            if (instr == null)
            {
                return "";
            }
            switch (instr.MarketID)
            {
                case 1:
                    return GetCTPInstrLongName(instr);
                case 5:
                    return GetELVENIXLongName(instr);
            }
            return "";

        }

        /// <summary>
        /// News rows carry only an instrument code. This finds the market 1 instrument with that
        /// code through marketDataMap.GetInstrumentFromCode and returns that instrument's ToString
        /// text. A missing code or no match gives an empty string.
        /// </summary>
        public static object GetNewsInstrShortName(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.INSTR_CODE) ||
                    instr.Fields[FieldIDs.INSTR_CODE] == null || instr.Fields[FieldIDs.INSTR_CODE].ToString().Trim() == "")
                {
                    return "";
                }

                string instrCode = instr.Fields[FieldIDs.INSTR_CODE].ToString().Trim();

                Instrument ctpInstr = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, instrCode);
                if (ctpInstr != null)
                {
                    return ctpInstr.ToString();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return "";
        }

        /// <summary>
        /// Returns field 504 trimmed, or an empty string when it is absent, null or blank.
        /// Exceptions are logged and also give an empty string.
        /// </summary>
        public static object GetNewsFinYear(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(504) ||
                    instr.Fields[504] == null || instr.Fields[504].ToString().Trim() == "")
                {
                    return "";
                }
                return instr.Fields[504].ToString().Trim();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return "";
        }

        /// <summary>
        /// Follows the same pattern as GetNewsFinYear, for field 302.
        /// </summary>
        public static object GetNewsFinQuarter(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(302) ||
                    instr.Fields[302] == null || instr.Fields[302].ToString().Trim() == "")
                {
                    return "";
                }
                return instr.Fields[302].ToString().Trim();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return "";
        }

        /// <summary>
        /// Follows the same pattern as GetNewsFinYear, for field 775.
        /// </summary>
        public static object GetNewsEntType(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(775) ||
                    instr.Fields[775] == null || instr.Fields[775].ToString().Trim() == "")
                {
                    return "";
                }
                return instr.Fields[775].ToString().Trim();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return "";
        }

        /// <summary>
        /// Follows the same pattern as GetNewsFinYear, for field 777.
        /// </summary>
        public static object GetNewsEntInd(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(777) ||
                    instr.Fields[777] == null || instr.Fields[777].ToString().Trim() == "")
                {
                    return "";
                }
                return instr.Fields[777].ToString().Trim();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return "";
        }

        #endregion

        #region CTP

        /// <summary>
        /// Returns the stored last-price object unchanged unless it is missing, null or parses to
        /// zero. In that case it returns the object in field 8, or 0f if field 8 is absent. With
        /// LAST at 0 and field 8 at 1.25, the result is 1.25 from field 8.
        /// </summary>
        public static object GetKLSEScoreLast(Instrument instr)
        {
            if (instr == null)
            {
                return null;
            }
            // The zero test parses the field's text form, so it works whether the feed stored a
            // float or a numeric string.
            if (instr.Fields.ContainsKey(FieldIDs.LAST) && instr.Fields[FieldIDs.LAST] != null &&
                    float.Parse(instr.Fields[FieldIDs.LAST].ToString()) != 0)
            {
                return instr.Fields[FieldIDs.LAST];
            }
            else
            {
                //Use settlement
                if (instr.Fields.ContainsKey(8))
                {
                    return instr.Fields[8];
                }
                else
                {
                    return 0f;
                }
            }
        }

        /// <summary>
        /// Segment 1 to 5 rows read field 602 from the row itself. Segment 6 rows read it from the
        /// main-segment BTS instrument whose key is "MYN" plus the row's key from index 3 on, so
        /// key "XYZ0001" maps to "MYN0001". Rows in other segments, and segment 1 to 5 rows without
        /// field 602, give null.
        /// </summary>
        public static object GetCTPInstrShortName(Instrument instr)
        {
            if (instr == null)
            {
                return null;
            }
            if (instr.MarketSegment.MarketSegmentID == 1 ||
                instr.MarketSegment.MarketSegmentID == 2 ||
                instr.MarketSegment.MarketSegmentID == 3 ||
                instr.MarketSegment.MarketSegmentID == 4 ||
                instr.MarketSegment.MarketSegmentID == 5)
            {
                if (instr.Fields.ContainsKey(602))
                {
                    return instr.Fields[602];
                }
            }
            if (instr.MarketSegment.MarketSegmentID == 6)
            {
                Instrument ctpInstr = WELSAVOGlobals.marketDataCache.GetInstrument(Market.BTSID, MarketSegment.MainID, "MYN" + instr.Key.Substring(3));
                if (ctpInstr.Fields.ContainsKey(602))
                {
                    return ctpInstr.Fields[602];
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the same segment rules as GetCTPInstrShortName, for field 603.
        /// </summary>
        public static object GetCTPInstrLongName(Instrument instr)
        {
            if (instr == null)
            {
                return null;
            }
            if (instr.MarketSegment.MarketSegmentID == 1 ||
                instr.MarketSegment.MarketSegmentID == 2 ||
                instr.MarketSegment.MarketSegmentID == 3 ||
                instr.MarketSegment.MarketSegmentID == 4 ||
                instr.MarketSegment.MarketSegmentID == 5)
            {
                if (instr.Fields.ContainsKey(603))
                {
                    return instr.Fields[603];
                }
            }
            if (instr.MarketSegment.MarketSegmentID == 6)
            {
                Instrument ctpInstr = WELSAVOGlobals.marketDataCache.GetInstrument(Market.BTSID, MarketSegment.MainID, "MYN" + instr.Key.Substring(3));
                if (ctpInstr.Fields.ContainsKey(603))
                {
                    return ctpInstr.Fields[603];
                }
            }
            return null;
        }

        /// <summary>
        /// Computes a stock's index weight as last close × field 301 × 100 / CumulativeMCapScore /
        /// 10000. With close 2.0, field 301 at 500 and a cumulative score of 1000, that is 2 × 500
        /// × 100 / 1000 / 10000 = 0.01. A zero cumulative score returns null before any division,
        /// and missing inputs return 0.0.
        /// </summary>
        public static object GetKLSEScoreCIWeighted(Instrument instr)
        {
            object ret = 0.0;

            if (instr == null || WELSAVOGlobals.marketDataMap.CumulativeMCapScore == 0.0)
            {
                return null;
            }

            // Both inputs come through definitions.GetFieldValue and are unboxed as float and
            // long, so they must be boxed with exactly those types for the casts to succeed.
            object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST_CLOSE, instr);
            object sharesInThousand = WELSAVOGlobals.definitions.GetFieldValue(301, instr);
            object nominal = 100;

            if (price != null && sharesInThousand != null && nominal != null)
            {
                ret = (float)price * ((long)sharesInThousand) * (int)nominal / WELSAVOGlobals.marketDataMap.CumulativeMCapScore / 10000.0;
            }

            return ret;
        }

        /// <summary>
        /// Computes the points a stock contributes to the index: index close × (last − last close)
        /// × field 301 × 100 / CumulativeMCapScore / 1000000. With index close 1500, a 0.1 price
        /// move, field 301 at 1000 and a cumulative score of 1500, that is 1500 × 0.1 × 1000 × 100
        /// / 1500 / 1000000 = 0.01.
        /// </summary>
        public static object GetKLSEScoreCIContrb(Instrument instr)
        {
            object ret = 0.0;

            if (instr == null || WELSAVOGlobals.marketDataMap.CumulativeMCapScore == 0.0)
            {
                return null;
            }

            object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);
            object priceClose = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST_CLOSE, instr);
            object sharesInThousand = WELSAVOGlobals.definitions.GetFieldValue(301, instr);
            object nominal = 100;
            // The index close is read by key from instrument "200" in market 101, segment 2.
            Instrument fbmklci = WELSAVOGlobals.marketDataCache.Markets[101].MarketSegments[2].Instruments["200"];
            object fbmklciPriceClose = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST_CLOSE, fbmklci);

            if (price != null && priceClose != null && sharesInThousand != null && nominal != null && fbmklciPriceClose != null)
            {
                ret = (float)fbmklciPriceClose * ((float)price - (float)priceClose) * (long)sharesInThousand * (int)nominal / WELSAVOGlobals.marketDataMap.CumulativeMCapScore / 1000000.0;
            }

            return ret;
        }

        /// <summary>
        /// Uses the same weight formula as GetKLSEScoreCIWeighted, but divides by
        /// FBMKLCICumulativeMCapBTS and applies only to rows that OnlyKLCICompositionBts accepts.
        /// Other rows get 0.0, while a zero cumulative value still gives null. Exceptions are
        /// swallowed and leave the initial 0.0.
        /// </summary>
        public static object GetBTSCIWeighted(Instrument instr)
        {
            object ret = 0.0;

            try
            {
                if (instr == null || WELSAVOGlobals.marketDataMap.FBMKLCICumulativeMCapBTS == 0.0)
                {
                    return null;
                }

                // The membership filter runs before any field is read, so non-member rows skip the
                // field lookups.
                if (!WELSAVOFilterConditionDefinitions.OnlyKLCICompositionBts(instr))
                {
                    return 0.0;
                }

                object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST_CLOSE, instr);
                object sharesInThousand = WELSAVOGlobals.definitions.GetFieldValue(301, instr);
                object nominal = 100;

                if (price != null && sharesInThousand != null && nominal != null)
                {
                    //Note: sharesInThousand need to multiply by 'nominal' to change the unit of measurement from 100^3 (1M*100) to 100^2 (10K*100), 
                    //since mktCap and indexmktCap only has 2decimals
                    ret = (float)price * ((long)sharesInThousand) * (int)nominal / WELSAVOGlobals.marketDataMap.FBMKLCICumulativeMCapBTS / 10000.0;
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Contribution counterpart of GetBTSCIWeighted. It uses the same membership filter and
        /// cumulative value, with the index close taken from instrument "MYX020000000" in market
        /// 1's index segment.
        /// </summary>
        public static object GetBTSCIContrb(Instrument instr)
        {
            object ret = 0.0;

            try
            {
                if (instr == null || WELSAVOGlobals.marketDataMap.FBMKLCICumulativeMCapBTS == 0.0)
                {
                    return null;
                }

                if (!WELSAVOFilterConditionDefinitions.OnlyKLCICompositionBts(instr))
                {
                    return 0.0;
                }

                object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);
                object priceClose = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST_CLOSE, instr);
                object sharesInThousand = WELSAVOGlobals.definitions.GetFieldValue(301, instr);
                object nominal = 100;
                Instrument fbmklciBts = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[MarketSegment.IndiceMainID].Instruments["MYX020000000"];
                object fbmklciPriceClose = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST_CLOSE, fbmklciBts);

                if (price != null && priceClose != null && sharesInThousand != null && nominal != null && fbmklciPriceClose != null)
                {
                    //Note: sharesInThousand need to multiply by 'nominal' to change the unit of measurement from 100^3 (1M*100) to 100^2 (10K*100), 
                    //since mktCap and indexmktCap only has 2decimals
                    ret = (float)fbmklciPriceClose * ((float)price - (float)priceClose) * (long)sharesInThousand * (int)nominal / WELSAVOGlobals.marketDataMap.FBMKLCICumulativeMCapBTS / 1000000.0;
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Computes the weight against FBMT100CumulativeMCapBTS for rows that OnlyIndexFBM100Bts
        /// accepts, and is otherwise identical to GetBTSCIWeighted.
        /// </summary>
        public static object GetBTSIWeighted(Instrument instr)
        {
            object ret = 0.0;

            try
            {
                if (instr == null || WELSAVOGlobals.marketDataMap.FBMT100CumulativeMCapBTS == 0.0)
                {
                    return null;
                }

                if (!WELSAVOFilterConditionDefinitions.OnlyIndexFBM100Bts(instr))
                {
                    return 0.0;
                }

                object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST_CLOSE, instr);
                object sharesInThousand = WELSAVOGlobals.definitions.GetFieldValue(301, instr);
                object nominal = 100;

                if (price != null && sharesInThousand != null && nominal != null)
                {
                    //Note: sharesInThousand need to multiply by 'nominal' to change the unit of measurement from 100^3 (1M*100) to 100^2 (10K*100), 
                    //since mktCap and indexmktCap only has 2decimals
                    ret = (float)price * ((long)sharesInThousand) * (int)nominal / WELSAVOGlobals.marketDataMap.FBMT100CumulativeMCapBTS / 10000.0;
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Computes the contribution against FBMT100CumulativeMCapBTS, with the index close taken
        /// from instrument "MYX086100009" in market 1's index segment.
        /// </summary>
        public static object GetBTSIContrb(Instrument instr)
        {
            object ret = 0.0;

            try
            {
                if (instr == null || WELSAVOGlobals.marketDataMap.FBMT100CumulativeMCapBTS == 0.0)
                {
                    return null;
                }

                if (!WELSAVOFilterConditionDefinitions.OnlyIndexFBM100Bts(instr))
                {
                    return 0.0;
                }

                object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);
                object priceClose = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST_CLOSE, instr);
                object sharesInThousand = WELSAVOGlobals.definitions.GetFieldValue(301, instr);
                object nominal = 100;
                Instrument fbmklciBts = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[MarketSegment.IndiceMainID].Instruments["MYX086100009"];
                object fbmklciPriceClose = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST_CLOSE, fbmklciBts);

                if (price != null && priceClose != null && sharesInThousand != null && nominal != null && fbmklciPriceClose != null)
                {
                    //Note: sharesInThousand need to multiply by 'nominal' to change the unit of measurement from 100^3 (1M*100) to 100^2 (10K*100), 
                    //since mktCap and indexmktCap only has 2decimals
                    ret = (float)fbmklciPriceClose * ((float)price - (float)priceClose) * (long)sharesInThousand * (int)nominal / WELSAVOGlobals.marketDataMap.FBMT100CumulativeMCapBTS / 1000000.0;
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Looks up the currency code from field 608 among the market 1 segment 9 instruments and
        /// returns that instrument's last value as stored. Any miss or exception returns 1.0 as a
        /// boxed double, so rows without a currency match behave as if the rate were one.
        /// </summary>
        public static object GetCrncyRate(Instrument instr)
        {
            try
            {
                // A null code here skips straight to the 1.0 default.
                object code = WELSAVOGlobals.definitions.GetFieldValueWithNoException(608, instr);
                if (code != null)
                {
                    if (WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[9].Instruments.ContainsKey(code.ToString()))
                    {
                        Instrument crncyInstr = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[9].Instruments[code.ToString()];
                        if (crncyInstr != null)
                        {
                            if (crncyInstr.Fields.ContainsKey(FieldIDs.LAST))
                            {
                                return crncyInstr.Fields[FieldIDs.LAST];
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }

            return 1.0;
        }
        /// <summary>
        /// Applies the same segment rules as GetCTPInstrShortName, for the instrument code field.
        /// </summary>
        public static object GetCTPInstrCode(Instrument instr)
        {
            if (instr == null)
            {
                return null;
            }
            if (instr.MarketSegment.MarketSegmentID == 1 ||
                instr.MarketSegment.MarketSegmentID == 2 ||
                instr.MarketSegment.MarketSegmentID == 3 ||
                instr.MarketSegment.MarketSegmentID == 4 ||
                instr.MarketSegment.MarketSegmentID == 5)
            {
                if (instr.Fields.ContainsKey(FieldIDs.INSTR_CODE))
                {
                    return instr.Fields[FieldIDs.INSTR_CODE];
                }
            }
            if (instr.MarketSegment.MarketSegmentID == 6)
            {
                Instrument ctpInstr = WELSAVOGlobals.marketDataCache.GetInstrument(Market.BTSID, MarketSegment.MainID, "MYN" + instr.Key.Substring(3));
                if (ctpInstr.Fields.ContainsKey(FieldIDs.INSTR_CODE))
                {
                    return ctpInstr.Fields[FieldIDs.INSTR_CODE];
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the same segment rules as GetCTPInstrShortName, for board code field 618.
        /// </summary>
        public static object GetCTPInstrBoardCode(Instrument instr)
        {
            if (instr == null)
            {
                return null;
            }
            if (instr.MarketSegment.MarketSegmentID == 1 ||
                instr.MarketSegment.MarketSegmentID == 2 ||
                instr.MarketSegment.MarketSegmentID == 3 ||
                instr.MarketSegment.MarketSegmentID == 4 ||
                instr.MarketSegment.MarketSegmentID == 5)
            {
                if (instr.Fields.ContainsKey(618))
                {
                    return instr.Fields[618];
                }
            }
            if (instr.MarketSegment.MarketSegmentID == 6)
            {
                Instrument ctpInstr = WELSAVOGlobals.marketDataCache.GetInstrument(Market.BTSID, MarketSegment.MainID, "MYN" + instr.Key.Substring(3));
                if (ctpInstr.Fields.ContainsKey(618))
                {
                    return ctpInstr.Fields[618];
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the same segment rules as GetCTPInstrShortName, for sector code field 620.
        /// </summary>
        public static object GetCTPInstrSectorCode(Instrument instr)
        {
            if (instr == null)
            {
                return null;
            }
            if (instr.MarketSegment.MarketSegmentID == 1 ||
                instr.MarketSegment.MarketSegmentID == 2 ||
                instr.MarketSegment.MarketSegmentID == 3 ||
                instr.MarketSegment.MarketSegmentID == 4 ||
                instr.MarketSegment.MarketSegmentID == 5)
            {
                if (instr.Fields.ContainsKey(620))
                {
                    return instr.Fields[620];
                }
            }
            if (instr.MarketSegment.MarketSegmentID == 6)
            {
                Instrument ctpInstr = WELSAVOGlobals.marketDataCache.GetInstrument(Market.BTSID, MarketSegment.MainID, "MYN" + instr.Key.Substring(3));
                if (ctpInstr.Fields.ContainsKey(620))
                {
                    return ctpInstr.Fields[620];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the row's own field 621 as text, with no segment remapping.
        /// </summary>
        public static object GetCTPSector(Instrument instr)
        {
            if (instr == null || !instr.Fields.ContainsKey(621))
            {
                return null;
            }

            return instr.Fields[621].ToString();
        }

        /// <summary>
        /// Resolves a board name in two steps: the board code in field 618 keys an instrument in
        /// market 1 segment 11, and that instrument's field 619 holds the name. A row without a
        /// code gives null. A code with no board instrument, or a board instrument with no name,
        /// gives an empty string.
        /// </summary>
        public static object GetBTSBoardName(Instrument instr)
        {
            if (instr == null || !instr.Fields.ContainsKey(618) || instr.Fields[618] == null)
            {
                return null;
            }

            // The code is used untrimmed, unlike the sector code in GetBTSSectorName, so it must
            // match the segment 11 key exactly, padding included.
            string boardCode = instr.Fields[618].ToString();

            object val;
            Instrument boardInstr;
            if (WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[11].Instruments.TryGetValue(boardCode, out boardInstr) && boardInstr != null)
            {
                if (boardInstr.Fields.TryGetValue(619, out val))
                {
                    return val.ToString();
                }
            }

            return "";
        }

        /// <summary>
        /// Uses the same two-step lookup as GetBTSBoardName: the trimmed sector code from field 620
        /// keys an instrument in market 1 segment 12, and its field 621 holds the name.
        /// </summary>
        public static object GetBTSSectorName(Instrument instr)
        {
            if (instr == null || !instr.Fields.ContainsKey(620) || instr.Fields[620] == null)
            {
                return null;
            }

            string sectorCode = instr.Fields[620].ToString().Trim();

            object val;
            Instrument sectorInstr;
            if (WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[12].Instruments.TryGetValue(sectorCode, out sectorInstr) && sectorInstr != null)
            {
                if (sectorInstr.Fields.TryGetValue(621, out val))
                {
                    return val.ToString();
                }
            }

            return "";
        }

        /// <summary>
        /// Derives a status label from field 613, falling back to field 606. The checks run in
        /// order and later ones override earlier ones: a second character of S, R or G gives HALT,
        /// RESR or FROZEN; a trimmed "I" gives SUSP; "A" or blank gives ACTV. For "AS" the result
        /// is HALT. For " I" the second character matches nothing, and the trim then gives SUSP.
        /// </summary>
        public static object GetBTSRemarks(Instrument instr)
        {
            string result = "";

            try
            {
                if (instr != null)
                {
                    string val;
                    if (instr.Fields.ContainsKey(613) && instr.Fields[613] != null)
                    {
                        val = instr.Fields[613].ToString();
                        if (val.Length > 1)
                        {
                            switch (val[1])
                            {
                                case 'S': result = "HALT"; break;
                                case 'R': result = "RESR"; break;
                                case 'G': result = "FROZEN"; break;
                            }
                        }
                        if (val.Trim() == "I")
                        {
                            result = "SUSP";
                        }
                        if (val.Trim() == "A" || val.Trim() == "")
                        {
                            result = "ACTV";
                        }
                    }
                    // Field 606 is consulted only when field 613 produced no label. A trimmed "S"
                    // there means SUSP.
                    if (result == "" && instr.Fields.ContainsKey(606) && instr.Fields[606] != null)
                    {
                        val = instr.Fields[606].ToString().Trim();
                        if (val == "S")
                        {
                            result = "SUSP";
                        }
                    }
                }

            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Reads the first character of the same field 613 whose second character GetBTSRemarks
        /// uses. 'I' gives "X", and anything else gives an empty string.
        /// </summary>
        public static object GetBTSOE(Instrument instr)
        {
            string result = "";
            try
            {
                if (instr != null && instr.Fields.ContainsKey(613) && instr.Fields[613] != null)
                {
                    string val = instr.Fields[613].ToString();
                    if (val.Length > 0)
                    {
                        switch (val[0])
                        {
                            case 'I': result = "X"; break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;

        }

        /// <summary>
        /// Returns the text of field 801, or "N" when it is missing or null.
        /// </summary>
        public static object GetCTPFTSESyariah(Instrument instr)
        {
            if (instr == null || !instr.Fields.ContainsKey(801) || instr.Fields[801] == null)
            {
                return "N";
            }
            return instr.Fields[801].ToString();
        }
        /// <summary>
        /// Only a trimmed "Y" in field 801 counts as Syariah. Any other present value, blank
        /// included, gives Non-Syariah, and a missing field gives an empty string.
        /// </summary>
        public static object GetCTPFTSESyariahDescr(Instrument instr)
        {
            if (instr == null || !instr.Fields.ContainsKey(801) || instr.Fields[801] == null)
            {
                return "";
            }
            string syariah = instr.Fields[801].ToString();
            if (syariah.Trim() == "Y")
            {
                syariah = "Syariah";
            }
            else
            {
                syariah = "Non-Syariah";
            }
            return syariah;
        }
        /// <summary>
        /// Applies the same rule to field 802, with "S" as the matching code.
        /// </summary>
        public static object GetCTPSCSyariahDescr(Instrument instr)
        {
            if (instr == null || !instr.Fields.ContainsKey(802) || instr.Fields[802] == null)
            {
                return "";
            }

            string syariah = instr.Fields[802].ToString();
            if (syariah.Trim() == "S")
            {
                syariah = "Syariah";
            }
            else
            {
                syariah = "Non-Syariah";
            }
            return syariah;
        }

        /// <summary>
        /// Returns the last price minus field 64, rounded to three places, so 2.150 − 2.000 gives
        /// 0.15. Missing inputs return a boxed int 0 rather than a float, and an exception returns
        /// null.
        /// </summary>
        public static object Get5DayChange(Instrument instr)
        {
            try
            {
                if (instr == null || WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr) == null ||
                    !instr.Fields.ContainsKey(64) || instr.Fields[64] == null)
                {
                    return 0;
                }
                // GetFieldValue runs again here; the first call only served the null check.
                return (float)Math.Round((float)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr) - (float)instr.Fields[64], 3);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns raw field 424 for warrants. The symbol from field 602 decides the instrument
        /// kind: a symbol containing "-L" gets null here and is served by GetCTP1bICULSMaturity
        /// instead.
        /// </summary>
        public static object GetCTP1bWarrantsMaturity(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(424) ||
                    instr.Fields[424] == null || instr.Fields[424].ToString() == "")
                {
                    return null;
                }
                // The cast needs GetFieldValue to return a string or null. Any other type throws,
                // is logged, and yields null.
                string symbol = (string)WELSAVOGlobals.definitions.GetFieldValue(602, instr);
                if (symbol != null && symbol.Contains("-L"))
                {
                    return null;
                }
                return instr.Fields[424];
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Formats the first eight characters of the warrant maturity, read as yyyyMMdd, as
        /// dd-MM-yyyy. A null maturity gives an empty string, and so does a value that is too short
        /// or is not a date, via the catch.
        /// </summary>
        public static object GetCTP1bWarrantsDisplayMaturity(Instrument instr)
        {
            try
            {
                string warrantsMaturity = (string)GetCTP1bWarrantsMaturity(instr);
                if (warrantsMaturity == null)
                {
                    return "";
                }

                //MYN64806990	1	33016000-G	20070710 00.00.49	1.2400	1.2400	1.2400	0.0000	0.0000	0	1.2400	0.0000	20081231000000	0.9500	20090131	T0OU21000000
                //MYN39106990	1	34002000-G	20070710 00.00.49	0.3400	0.3400	0.3400	0.0000	0.0000	0	0.3400	0.0000	20081231000000	0.3600	20090326	T0P51U100000
                //MYN54106990	1	34007000-L	20070710 00.00.49	0.0200	0.0200	0.0200	0.0000	0.0000	0	0.0200	0.0000	20081231000000	0.2100	20090225	T0OUM0100000

                return DateTime.ParseExact(warrantsMaturity.Substring(0, 8), "yyyyMMdd", null).ToString("dd-MM-yyyy");
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Returns field 19 for rows whose symbol lacks "-L". GetCTP1bICULSConvPrice returns the
        /// same field for rows whose symbol has it.
        /// </summary>
        public static object GetCTP1bWarrantsExPrice(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(19) ||
                    instr.Fields[19] == null || instr.Fields[19].ToString() == "")
                {
                    return null;
                }
                string symbol = (string)WELSAVOGlobals.definitions.GetFieldValue(602, instr);
                if (symbol != null && symbol.Contains("-L"))
                {
                    return null;
                }
                return instr.Fields[19];
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        //Same maturity date field but different symbol... since it is different symbol (comparing to warrants), 
        //we dont have to check whether the current instrument is a warrant or not.
        public static object GetCTP1bICULSMaturity(Instrument instr)
        {
            // Mirror image of GetCTP1bWarrantsMaturity: field 424 is returned only when the symbol
            // contains "-L". A null symbol gives null here, while the warrant getter returns the
            // date for it.
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(424) ||
                    instr.Fields[424] == null || instr.Fields[424].ToString() == "")
                {
                    return null;
                }
                string symbol = (string)WELSAVOGlobals.definitions.GetFieldValue(602, instr);
                if (symbol != null && symbol.Contains("-L"))
                {
                    return instr.Fields[424];
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Applies the same formatting as GetCTP1bWarrantsDisplayMaturity to the ICULS maturity.
        /// </summary>
        public static object GetCTP1bICULSDisplayMaturity(Instrument instr)
        {
            try
            {
                string warrantsMaturity = (string)GetCTP1bICULSMaturity(instr);
                if (warrantsMaturity == null)
                {
                    return "";
                }

                //MYN64806990	1	33016000-G	20070710 00.00.49	1.2400	1.2400	1.2400	0.0000	0.0000	0	1.2400	0.0000	20081231000000	0.9500	20090131	T0OU21000000
                //MYN39106990	1	34002000-G	20070710 00.00.49	0.3400	0.3400	0.3400	0.0000	0.0000	0	0.3400	0.0000	20081231000000	0.3600	20090326	T0P51U100000
                //MYN54106990	1	34007000-L	20070710 00.00.49	0.0200	0.0200	0.0200	0.0000	0.0000	0	0.0200	0.0000	20081231000000	0.2100	20090225	T0OUM0100000

                return DateTime.ParseExact(warrantsMaturity.Substring(0, 8), "yyyyMMdd", null).ToString("dd-MM-yyyy");
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Returns field 19 for "-L" rows only. Other rows, and any exception, give null.
        /// </summary>
        public static object GetCTP1bICULSConvPrice(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(19) ||
                    instr.Fields[19] == null || instr.Fields[19].ToString() == "")
                {
                    return null;
                }
                string symbol = (string)WELSAVOGlobals.definitions.GetFieldValue(602, instr);
                if (symbol != null && symbol.Contains("-L"))
                {
                    return instr.Fields[19];
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Divides day volume by ten, to one decimal, so 12345 becomes 1234.5. DAY_VOL must be a
        /// boxed long for the unboxing cast to succeed.
        /// </summary>
        public static object GetVolShares(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.DAY_VOL) || instr.Fields[FieldIDs.DAY_VOL] == null)
                {
                    return null;
                }
                return (float)Math.Round((long)instr.Fields[FieldIDs.DAY_VOL] / 10.0, 1);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return null;
        }

        /// <summary>
        /// Subtracts the OMMT volume in field 222, counted as 0 when absent, from day volume: 5000
        /// − 1200 = 3800. Field 222 is unboxed as int and DAY_VOL as long, and the result is boxed
        /// as long.
        /// </summary>
        public static object GetNonOMMTVol(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.DAY_VOL) || instr.Fields[FieldIDs.DAY_VOL] == null)
                {
                    return null;
                }
                long dayVol = (long)instr.Fields[FieldIDs.DAY_VOL];
                int ommtVol = 0;
                if (instr.Fields.ContainsKey(222) && instr.Fields[222] != null)
                {
                    ommtVol = (int)instr.Fields[222];
                }

                return (long)(dayVol - ommtVol);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return null;
        }

        /// <summary>
        /// Subtracts the OMMT_VAL result from the DAY_VAL result, both taken from
        /// definitions.GetFieldValue and unboxed as long. A null or non-long result throws, is
        /// logged, and returns null.
        /// </summary>
        public static object GetNonOMMTVal(Instrument instr)
        {
            try
            {
                long dayVal = (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VAL, instr);
                long ommtVal = (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.OMMT_VAL, instr);
                return dayVal - ommtVal;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return null;
        }



        /// <summary>
        /// Converts the dd-MM-yyyy ex-date in field 577 to yyyyMMdd, whose text order matches
        /// calendar order. Missing or empty input gives null. A value in another format throws in
        /// ParseExact and is logged.
        /// </summary>
        public static object GetExDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return null;
                }
                object val = null;
                // The (string) cast expects field 577 to be stored as text; any other type throws
                // and is caught.
                if (instr.Fields.TryGetValue(577, out val) && (val != null) && ((string)val != ""))
                {
                    return DateTime.ParseExact((string)val, "dd-MM-yyyy", null).ToString("yyyyMMdd");
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns field 577 exactly as stored, so the display keeps dd-MM-yyyy while the value
        /// delegate gives yyyyMMdd.
        /// </summary>
        public static object GetExDisplayDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return "";
                }
                object val = null;
                if (instr.Fields.TryGetValue(577, out val) && (val != null) && ((string)val != ""))
                {
                    return val;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Applies the same conversion as GetExDate to field 576.
        /// </summary>
        public static object GetLodgementDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return null;
                }
                object val = null;

                if (instr.Fields.TryGetValue(576, out val) && (val != null) && ((string)val != ""))
                {
                    return DateTime.ParseExact((string)val, "dd-MM-yyyy", null).ToString("yyyyMMdd");
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns raw field 576 for display, or an empty string when it is missing.
        /// </summary>
        public static object GetLodgementDisplayDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return "";
                }
                object val = null;

                if (instr.Fields.TryGetValue(576, out val) && (val != null) && ((string)val != ""))
                {
                    return val;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Applies the same conversion as GetExDate to field 578.
        /// </summary>
        public static object GetPaymentDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return null;
                }
                object val = null;
                if (instr.Fields.TryGetValue(578, out val) && (val != null) && ((string)val != ""))
                {
                    return DateTime.ParseExact((string)val, "dd-MM-yyyy", null).ToString("yyyyMMdd");
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns raw field 578 for display, or an empty string when it is missing.
        /// </summary>
        public static object GetPaymentDisplayDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return "";
                }
                object val = null;
                if (instr.Fields.TryGetValue(578, out val) && (val != null) && ((string)val != ""))
                {
                    return val;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Runs the opposite way from the other date getters: field 500 is stored as yyyyMMdd and
        /// displayed as dd-MM-yyyy. Any failure, including a bad format, gives an empty string
        /// without logging.
        /// </summary>
        public static object GetListedDisplayDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return "";
                }

                object val = null;
                if (instr.Fields.TryGetValue(500, out val) && (val != null) && ((string)val != ""))
                {
                    return DateTime.ParseExact((string)val, "yyyyMMdd", null).ToString("dd-MM-yyyy");
                }

                return "";
            }
            catch
            {}
            return "";
        }

        /// <summary>
        /// Applies the same conversion as GetExDate to field 571.
        /// </summary>
        public static object GetSuspensionDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return null;
                }
                object val = null;
                if (instr.Fields.TryGetValue(571, out val) && (val != null) && ((string)val != ""))
                {
                    return DateTime.ParseExact((string)val, "dd-MM-yyyy", null).ToString("yyyyMMdd");
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns raw field 571. It gives an empty string when the field is absent but null when
        /// an exception is caught, as GetRequotationDisplayDate does. The ex, lodgement and payment
        /// display getters return an empty string in both cases.
        /// </summary>
        public static object GetSuspensionDisplayDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return "";
                }
                object val = null;
                if (instr.Fields.TryGetValue(571, out val) && (val != null) && ((string)val != ""))
                {
                    return val;
                }
                return "";
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Applies the same conversion as GetExDate to field 573.
        /// </summary>
        public static object GetRequotationDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return null;
                }
                object val = null;
                if (instr.Fields.TryGetValue(573, out val) && (val != null) && ((string)val != ""))
                {
                    return DateTime.ParseExact((string)val, "dd-MM-yyyy", null).ToString("yyyyMMdd");
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns raw field 573, with the same empty-string and null outcomes as
        /// GetSuspensionDisplayDate.
        /// </summary>
        public static object GetRequotationDisplayDate(Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return "";
                }
                object val = null;
                if (instr.Fields.TryGetValue(573, out val) && (val != null) && ((string)val != ""))
                {
                    return val;
                }
                return "";
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Joins fields 288 and 289 with a colon, so 5 and 1 give "5:1". Either field missing gives
        /// an empty string.
        /// </summary>
        public static object GetConvRatio(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(288) || instr.Fields[288] == null ||
                    !instr.Fields.ContainsKey(289) || instr.Fields[289] == null)
                {
                    return "";
                }

                return instr.Fields[288].ToString() + ":" + instr.Fields[289].ToString();
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Counts the days from today to the date in the first eight characters of field 424, read
        /// as yyyyMMdd. The int cast truncates TotalDays toward zero, so a date ten days ahead
        /// gives 10 and past dates give negative counts. Missing, blank or unparsable values give
        /// 0.
        /// </summary>
        public static object GetDTM(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(424) ||
                    instr.Fields[424] == null || instr.Fields[424].ToString().Trim().Length == 0)
                {
                    return 0;
                }
                return (int)DateTime.ParseExact(instr.Fields[424].ToString().Substring(0, 8), "yyyyMMdd", null).Subtract(DateTime.Today).TotalDays;
            }
            catch (Exception ex)
            {
                // Errors here go to Console.WriteLine directly instead of
                // WELSAVOExceptions.LogToConsole.
                Console.WriteLine(ex.Message + "\n" + ex.StackTrace);
            }
            return 0;
        }

        /// <summary>
        /// Subtracts field 43 from field 19 as floats, so 1.50 − 1.20 gives about 0.30, subject to
        /// float rounding. Missing fields or a cast failure give 0f.
        /// </summary>
        public static object GetCBBCPremium(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(19) || instr.Fields[19] == null ||
                    !instr.Fields.ContainsKey(43) || instr.Fields[43] == null)
                {
                    return 0f;
                }
                return (float)instr.Fields[19] - (float)instr.Fields[43];
            }
            catch
            {
            }
            return 0f;
        }

        /// <summary>
        /// Computes gearing as underlying price / own price × field 288 / field 289, evaluated left
        /// to right in float, so there is no integer division. With 6.00, 0.30, 1 and 2: 6 / 0.3 =
        /// 20, × 1 = 20, / 2 = 10.
        /// </summary>
        public static object GetCBBCGearing(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.INSTR_CODE) ||
                    instr.Fields[FieldIDs.INSTR_CODE] == null || instr.Fields[FieldIDs.INSTR_CODE].ToString().Length < 4 ||
                    !instr.Fields.ContainsKey(288) || instr.Fields[288] == null ||
                    !instr.Fields.ContainsKey(289) || instr.Fields[289] == null)
                {
                    return 0f;
                }

                string code = instr.Fields[FieldIDs.INSTR_CODE].ToString();
                // The key of the underlying is "MYN" plus the first four characters of the code
                // plus "-----". Code "1234C5" looks for "MYN1234-----" in the same market segment.
                string underlyingCode = "MYN" + code.Substring(0, 4) + "-----";

                Instrument underlyingInstr = null;
                // If no underlying matches, the method falls through to 0f.
                if (instr.MarketSegment.Instruments.TryGetValue(underlyingCode, out underlyingInstr) && underlyingInstr != null)
                {
                    float cbbcPrice = (float)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);
                    float underlyingPrice = (float)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, underlyingInstr);
                    int AE = (int)instr.Fields[288];
                    int WE = (int)instr.Fields[289];
                    // A zero own price yields float infinity rather than an exception.
                    return underlyingPrice / cbbcPrice * AE / WE;
                }
            }
            catch
            {
            }
            return 0f;
        }

        /// <summary>
        /// Computes a per-unit value: (underlying − field 19) for class codes 052 and 054, and
        /// (field 19 − underlying) for 053 and 055, each divided by field 288 / field 289. With
        /// underlying 6.00, field 19 at 5.00 and ratio 1:2, (6.00 − 5.00) / 0.5 = 2.0. Other class
        /// codes give 0f.
        /// </summary>
        public static object GetCBBCIntrinsicValue(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.INSTR_CODE) ||
                    instr.Fields[FieldIDs.INSTR_CODE] == null || instr.Fields[FieldIDs.INSTR_CODE].ToString().Length < 4 ||
                    !instr.Fields.ContainsKey(288) || instr.Fields[288] == null ||
                    !instr.Fields.ContainsKey(289) || instr.Fields[289] == null ||
                    !instr.Fields.ContainsKey(605) || instr.Fields[605] == null ||
                    !instr.Fields.ContainsKey(19) || instr.Fields[19] == null)
                {
                    return 0f;
                }

                string code = instr.Fields[FieldIDs.INSTR_CODE].ToString();
                string underlyingCode = "MYN" + code.Substring(0, 4) + "-----";

                Instrument underlyingInstr = null;
                if (instr.MarketSegment.Instruments.TryGetValue(underlyingCode, out underlyingInstr) && underlyingInstr != null)
                {
                    float cbbcWarrantCover = (float)instr.Fields[19];
                    float underlyingPrice = (float)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, underlyingInstr);
                    int AE = (int)instr.Fields[288];
                    int WE = (int)instr.Fields[289];
                    string classCode = instr.Fields[605].ToString().Trim();

                    // The (float) cast on AE makes the ratio floating point. Integer division
                    // would turn 1 / 2 into 0.
                    if (classCode == "052" || classCode == "054")
                    {
                        //Bull
                        return (underlyingPrice - cbbcWarrantCover) / ((float)AE / WE);
                    }
                    else if (classCode == "053" || classCode == "055")
                    {
                        //Bear
                        return (cbbcWarrantCover - underlyingPrice) / ((float)AE / WE);
                    }
                }
            }
            catch
            {
            }
            return 0f;
        }

        /// <summary>
        /// Returns the last close when the last price has reached field 43 in the class's
        /// direction, or when the current time is at or past 17:00:00 on the date in field 424.
        /// Otherwise it returns 0f. Reaching field 43 means at or below it for 052/054 and at or
        /// above it for 053/055. A 052 row at 1.10 with field 43 at 1.20 returns its close.
        /// </summary>
        public static object GetCBBCSettlePrice(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.LAST_CLOSE) ||
                    !instr.Fields.ContainsKey(43) || instr.Fields[43] == null ||
                    !instr.Fields.ContainsKey(605) || instr.Fields[605] == null ||
                    !instr.Fields.ContainsKey(424) || instr.Fields[424] == null)
                {
                    return 0f;
                }

                float instrPrice = (float)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);
                float cover = (float)instr.Fields[43];
                string classCode = instr.Fields[605].ToString().Trim();

                // The double negation reduces to (level reached || !(now < date + "170000")). The
                // text comparison orders times correctly only when field 424 is exactly eight
                // digits, so that both sides are fourteen-digit stamps.
                if (!(!(((classCode == "052" || classCode == "054" ) && instrPrice <= cover) || ((classCode == "053" || classCode == "055") && instrPrice >= cover)) &&
                    DateTime.Now.ToString("yyyyMMddHHmmss").CompareTo(instr.Fields[424].ToString() + "170000") < 0))
                {
                    return (float)instr.Fields[FieldIDs.LAST_CLOSE];
                }
            }
            catch
            {
            }
            return 0f;
        }

        /// <summary>
        /// Divides field 301 by 1000.0 and returns a boxed double, so 2500000 becomes 2500.0.
        /// </summary>
        public static object GetSharesInShares(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(301) || instr.Fields[301] == null)
                {
                    return null;
                }
                return (long)instr.Fields[301] / 1000.0;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Computes day volume × 10000 / field 301, to three places, so 500 against 1000000 gives
        /// 5.0. A zero field 301 returns null before the division.
        /// </summary>
        public static object GetPctVolLot(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.DAY_VOL) || instr.Fields[FieldIDs.DAY_VOL] == null ||
                    !instr.Fields.ContainsKey(301) || instr.Fields[301] == null || (long)instr.Fields[301] == 0)
                {
                    return null;
                }
                return (float)Math.Round((long)instr.Fields[FieldIDs.DAY_VOL] * 10000.0 / (long)instr.Fields[301],3);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Performs the same computation as GetVolShares: day volume divided by ten, to one
        /// decimal.
        /// </summary>
        public static object GetPctVolShares(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.DAY_VOL) || instr.Fields[FieldIDs.DAY_VOL] == null)
                {
                    return null;
                }
                return (float)Math.Round((long)instr.Fields[FieldIDs.DAY_VOL] / 10.0, 1);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Takes characters 8 to 13 of field 401's value from GetFieldValue, which is the HHmmss
        /// part of a yyyyMMddHHmmss stamp. Shorter text throws and gives an empty string.
        /// </summary>
        public static object GetTradeTime(Instrument instr)
        {
            try
            {
                string tradeDateTime = WELSAVOGlobals.definitions.GetFieldValue(401, instr).ToString();
                return tradeDateTime.Substring(8, 6);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Returns field 401 as a full stamp. Five-digit and six-digit time-only values are padded
        /// and prefixed with today's date, so "93000" becomes today's yyyyMMdd followed by
        /// "093000". Other lengths pass through unchanged.
        /// </summary>
        public static object GetTradeDateTime(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(401) ||
                    instr.Fields[401] == null || instr.Fields[401].ToString().Trim() == "")
                {
                    return null;
                }

                string tradeDateTime = instr.Fields[401].ToString().Trim();

                //in situation whereby CTP segment sign is different or from TP segment, eg. if only given HHMMSS so we need to add date to avoid parsing error
                if (tradeDateTime.Length == 5)
                {
                    tradeDateTime = "0" + tradeDateTime; //add 0 to make HHMMSS length
                }
                if (tradeDateTime.Length == 6)
                {
                    tradeDateTime = DateTime.Today.ToString("yyyyMMdd") + tradeDateTime; //date+time:HHMMSS
                }

                return tradeDateTime;

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return "";
        }

        /// <summary>
        /// Formats field 401 from GetFieldValue as "dd/MM/yyyy HH:mm:ss". A null value, or anything
        /// that is not a 14-digit stamp, ends in the catch and gives an empty string.
        /// </summary>
        public static object GetTradeDisplayDateTime(Instrument instr)
        {
            try
            {
                string tradeDateTime = WELSAVOGlobals.definitions.GetFieldValue(401, instr).ToString();
                return DateTime.ParseExact(tradeDateTime, "yyyyMMddHHmmss", null).ToString("dd/MM/yyyy HH:mm:ss");
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Uses the same parse as GetTradeDisplayDateTime but keeps only the time part.
        /// </summary>
        public static object GetTradeDisplayTime(Instrument instr)
        {
            try
            {
                string tradeDateTime = WELSAVOGlobals.definitions.GetFieldValue(401, instr).ToString();
                return DateTime.ParseExact(tradeDateTime, "yyyyMMddHHmmss", null).ToString("HH:mm:ss");
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return "";
        }

        /// <summary>
        /// Ignores the instrument and returns today's date as yyyyMMdd, so every row shows the same
        /// trade date.
        /// </summary>
        public static object GetTradeDate(Instrument instr)
        {
            try
            {
                return DateTime.Today.ToString("yyyyMMdd");
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Works like GetDisplayNewsDateTime but reads field 401 and puts the time first, as
        /// "HH:mm:ss dd/MM/yyyy". It reads the raw field, not the padded form from
        /// GetTradeDateTime, so a time-only value fails the parse and gives null.
        /// </summary>
        public static object GetDisplayTradeDateTime(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(401) ||
                    instr.Fields[401] == null || instr.Fields[401].ToString().Trim() == "")
                {
                    return null;
                }

                string tradeDateTime = instr.Fields[401].ToString().Trim();
                DateTime dt = DateTime.ParseExact(tradeDateTime, "yyyyMMddHHmmss", null);
                return dt.ToString("HH:mm:ss dd/MM/yyyy");
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Applies the same formatting as GetDisplayTradeDateTime to field 414.
        /// </summary>
        public static object GetDisplayTPDateTime(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(414) ||
                    instr.Fields[414] == null || instr.Fields[414].ToString().Trim() == "")
                {
                    return null;
                }

                string tradeDateTime = instr.Fields[414].ToString().Trim();
                DateTime dt = DateTime.ParseExact(tradeDateTime, "yyyyMMddHHmmss", null);
                return dt.ToString("HH:mm:ss dd/MM/yyyy");
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Market 0 reads field 504 directly; every other market takes the year from field 501.
        /// </summary>
        public static object GetGenericFinYear(Instrument instr)
        {
            if (instr == null)
            {
                return "";
            }
            if (instr.MarketID == 0)
            {
                return GetNewsFinYear(instr);
            }

            return GetFYEYear(instr);
        }

        /// <summary>
        /// Returns the first four characters of field 501 when it is exactly eight characters long.
        /// Any other length gives an empty string.
        /// </summary>
        public static object GetFYEYear(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(501) || instr.Fields[501] == null)
                {
                    return "";
                }

                string fye = instr.Fields[501].ToString();

                if (fye.Length == 8)
                {
                    return fye.Substring(0, 4);
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return "";
        }

        /// <summary>
        /// Returns raw field 501, or an empty string when it is missing or null.
        /// </summary>
        public static object GetFYE(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(501) || instr.Fields[501] == null)
                {
                    return "";
                }
                return instr.Fields[501];
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return "";
        }

        /// <summary>
        /// Displays the yyyyMMdd value in field 501 as dd-MMM-yy. The month abbreviation follows
        /// the current culture because no format provider is given.
        /// </summary>
        public static object GetDisplayFYE(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(501) ||
                    instr.Fields[501] == null || instr.Fields[501].ToString().Trim() == "")
                {
                    return "";
                }

                string fye = instr.Fields[501].ToString();
                return DateTime.ParseExact(fye, "yyyyMMdd", null).ToString("dd-MMM-yy");

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return "";
        }

        /// <summary>
        /// Divides the last price by field 101 and rounds to three places, so 2.40 / 0.30 gives
        /// 8.0. A zero or missing field 101 gives 0f, and a negative ratio is clamped to 0.
        /// </summary>
        public static object GetPE(Instrument instr)
        {
            object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);


            if (instr == null || price == null ||
                !instr.Fields.ContainsKey(101) || instr.Fields[101] == null ||
                (float)instr.Fields[101] == 0)
            {
                return 0f;
            }
            float result = (float)Math.Round(((float)price / (float)instr.Fields[101]), 3);
            // The conditional's type is float, so the 0 branch is also returned as a boxed float.
            return result > 0 ? result : 0;
        }

        /// <summary>
        /// Works like GetPE with field 109 as the divisor.
        /// </summary>
        public static object GetPELQ(Instrument instr)
        {
            object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);


            if (instr == null || price == null ||
                !instr.Fields.ContainsKey(109) || instr.Fields[109] == null ||
                (float)instr.Fields[109] == 0)
            {
                return 0f;
            }
            float result = (float)Math.Round(((float)price / (float)instr.Fields[109]), 3);
            return result > 0 ? result : 0;
        }

        /// <summary>
        /// Works like GetPE with field 110 as the divisor.
        /// </summary>
        public static object GetPEY(Instrument instr)
        {
            object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);


            if (instr == null || price == null ||
                !instr.Fields.ContainsKey(110) || instr.Fields[110] == null ||
                (float)instr.Fields[110] == 0)
            {
                return 0f;
            }
            float result = (float)Math.Round(((float)price / (float)instr.Fields[110]), 3);
            return result > 0 ? result : 0;
        }

        /// <summary>
        /// Expresses field 103 as a percentage of the last price: 0.12 / 2.40 × 100 = 5.0. A zero
        /// or missing price gives 0f.
        /// </summary>
        public static object GetGDY(Instrument instr)
        {
            object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);

            if (instr == null || !instr.Fields.ContainsKey(103) || price == null ||
                instr.Fields[103] == null || (float)price == 0)
            {
                return 0f;
            }
            else
                return (float)Math.Round((float)instr.Fields[103] / (float)price * 100, 3);
        }

        /// <summary>
        /// Works like GetGDY with field 111.
        /// </summary>
        public static object GetGDYLQ(Instrument instr)
        {
            object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);

            if (instr == null || !instr.Fields.ContainsKey(111) || price == null ||
                instr.Fields[111] == null || (float)price == 0)
            {
                return 0f;
            }
            else
                return (float)Math.Round((float)instr.Fields[111] / (float)price * 100, 3);
        }

        /// <summary>
        /// Works like GetGDY with field 112. Its fallback is a boxed double 0.0, where GetGDY and
        /// GetGDYLQ return float 0f.
        /// </summary>
        public static object GetGDYY(Instrument instr)
        {
            object price = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);

            if (instr == null || !instr.Fields.ContainsKey(112) || price == null ||
                instr.Fields[112] == null || (float)price == 0)
            {
                return 0.0;
            }
            else
                return (float)Math.Round((float)instr.Fields[112] / (float)price * 100, 3);
        }

        /// <summary>
        /// Divides day volume by the lot size from field 300, or 100 when absent, using integer
        /// division, so 1250 / 100 gives 12. Missing volume gives 0L. An exception, such as a zero
        /// lot size, gives null.
        /// </summary>
        public static object GetVolLots(Instrument instr)
        {
            try
            {
                object vol = null;
                object lot = null;

                if (instr.Fields.ContainsKey(FieldIDs.DAY_VOL))
                {
                    vol = instr.Fields[FieldIDs.DAY_VOL];
                }
                else
                {
                    return 0L;
                }

                if (instr.Fields.ContainsKey(300))
                {
                    lot = instr.Fields[300];
                }
                else
                {
                    //default lot size
                    lot = 100;
                }
                return (long)vol / (int)lot;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Returns the name of the instrument's Market object. A null instrument throws inside the
        /// try and gives null.
        /// </summary>
        public static object GetExchangeName(Instrument instr)
        {
            try
            {
                return instr.Market.MarketName;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Computes change over last close × 100, to three places: 0.05 / 2.00 × 100 = 2.5. A zero
        /// close, missing values or any exception give 0f.
        /// </summary>
        public static object GetPercentChange(Instrument instr)
        {
            try
            {
                object change = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.CHANGE, instr);
                object close = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST_CLOSE, instr);

                // The non-short-circuit & evaluates both sides, but each side is a plain null
                // test, so the outcome equals &&.
                if (change != null & close != null)
                {
                    if ((float)close == 0)
                    {
                        return 0f;
                    }

                    return (float)Math.Round((float)change / (float)close * 100, 3);
                }

            }
            catch (Exception)
            {

            }
            return 0f;
        }

        /// <summary>
        /// Maps the trimmed field 610 code: "1" gives BuyIn, "2" gives D, "3" gives R and "4" gives
        /// I. Any other value, a missing field or an exception gives null.
        /// </summary>
        public static object GetCTP1bSettlementDelayType(Instrument instr)
        {
            try
            {
                if (!instr.Fields.ContainsKey(610) || instr.Fields[610] == null)
                {
                    return null;
                }
                string isSharePreferenceWarrant = instr.Fields[610].ToString().Trim();

                if (isSharePreferenceWarrant == "1")
                {
                    return "BuyIn";
                }
                if (isSharePreferenceWarrant == "2")
                {
                    return "D";
                }
                if (isSharePreferenceWarrant == "3")
                {
                    return "R";
                }
                if (isSharePreferenceWarrant == "4")
                {
                    return "I";
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Index-segment rows get last minus last close, read straight from Fields. Other rows get
        /// last minus field 8, both taken through GetFieldValue. Either way the result is rounded
        /// to three places, so 2.15 − 2.10 gives 0.05.
        /// </summary>
        public static object GetKLSEScoreChange(Instrument instr)
        {
            try
            {
                if (instr.MarketSegment.MarketSegmentID == MarketSegment.IndiceMainID)
                {
                    if (instr == null || !instr.Fields.ContainsKey(FieldIDs.LAST) || !instr.Fields.ContainsKey(FieldIDs.LAST_CLOSE))
                    {
                        return null;
                    }
                    return (float)Math.Round((float)instr.Fields[FieldIDs.LAST] - (float)instr.Fields[FieldIDs.LAST_CLOSE], 3);
                }
                else
                {
                    object last = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr);
                    object refPrice = WELSAVOGlobals.definitions.GetFieldValue(8, instr);

                    if (instr == null || last == null || refPrice == null)
                    {
                        return null;
                    }
                    return (float)Math.Round((float)last - (float)refPrice, 3);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Computes change over field 8 × 100, to three places. A zero field 8 or missing inputs
        /// give null.
        /// </summary>
        public static object GetKLSEScorePercentChange(Instrument instr)
        {
            try
            {
                object change = WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.CHANGE, instr);
                object refPrice = WELSAVOGlobals.definitions.GetFieldValue(8, instr);


                if (change != null && refPrice != null)
                {
                    if ((float)refPrice != 0)
                    {
                        return (float)Math.Round((float)change / (float)refPrice * 100, 3);
                    }
                }
            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Computes last price × field 301 / 1000000, to three places: 2.00 × 5000000 / 1000000 =
        /// 10.0. The product is computed in float, which keeps about seven significant digits.
        /// </summary>
        public static object GetMCap(Instrument instr)
        {
            try
            {
                if (instr == null || WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr) == null ||
                    !instr.Fields.ContainsKey(301) || instr.Fields[301] == null)
                {
                    return null;
                }
                return (float)Math.Round((float)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.LAST, instr) * (long)instr.Fields[301] / 1000000f, 3);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Subtracts field 6 from field 5. Math.Round promotes the float difference to double, so
        /// the result is a boxed double: 2.10 − 1.95 gives about 0.15.
        /// </summary>
        public static object GetRange(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(5) || instr.Fields[5] == null ||
                    !instr.Fields.ContainsKey(6) || instr.Fields[6] == null)
                {
                    return null;
                }
                return Math.Round((float)instr.Fields[5] - (float)instr.Fields[6], 3);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// BTS index rows sum their constituents, and SCORE index rows return their own DAY_VOL
        /// through GetKLSEScoreIndexVol. Other rows return DAY_VOL, or 0L when it is missing or
        /// null.
        /// </summary>
        public static object GetGenericDayVol(Instrument instr)
        {
            //Special KLSEScore and BTS stuff

            if (instr.MarketID == Market.BTSID && instr.MarketSegment.MarketSegmentID == MarketSegment.IndiceMainID)
            {
                return GetBTSIndexVol(instr);
            }

            if (instr.MarketID == Market.SCOREID && instr.MarketSegment.MarketSegmentID == MarketSegment.IndiceMainID)
            {
                return GetKLSEScoreIndexVol(instr);
            }

            object ret;
            if (instr.Fields.TryGetValue(FieldIDs.DAY_VOL, out ret) && ret != null)
            {
                return ret;
            }
            return 0L;
        }

        /// <summary>
        /// Multiplies day value by the lot size (field 300, or 100 when absent), rounds to one
        /// decimal, then rounds to a whole number away from zero. The two steps matter: 2.46
        /// becomes 2.5 and then 3, where a single rounding would give 2. A missing DAY_VAL or any
        /// exception gives 0L.
        /// </summary>
        public static object GetBTSNormalLotVal(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.DAY_VAL) || instr.Fields[FieldIDs.DAY_VAL] == null)
                {
                    return 0L;
                }

                int lot = 100;
                if (instr.Fields.ContainsKey(300) && instr.Fields[300] != null)
                {
                    lot = (int)instr.Fields[300];
                }

                // DAY_VAL must be a boxed double and field 300 a boxed int for the casts to
                // succeed. A cast failure ends in the catch and gives 0L.
                double ret = Math.Round((double)instr.Fields[FieldIDs.DAY_VAL] * lot, 1);
                ret = Math.Round(ret, MidpointRounding.AwayFromZero);
                return (long)ret;
            }
            catch (Exception)
            {
            }

            return 0L;

        }

        /// <summary>
        /// Parses the text form of OMMT_VAL, so any stored numeric type works, then multiplies by
        /// 100 with the same two-step rounding: "12.345" gives 1234.5 and then 1235.
        /// </summary>
        public static object GetBTSOMMTVal(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.OMMT_VAL) || instr.Fields[FieldIDs.OMMT_VAL] == null)
                {
                    return 0L;
                }

                //similar to KLSE, multiply by 100
                double ret = Math.Round(double.Parse(instr.Fields[FieldIDs.OMMT_VAL].ToString()) * 100.0, 1);
                ret = Math.Round(ret, MidpointRounding.AwayFromZero);
                return (long)ret;
            }
            catch (Exception)
            {
            }

            return 0L;

        }

        /// <summary>
        /// Performs the same computation as GetBTSOMMTVal on IDSS_VAL.
        /// </summary>
        public static object GetIDSSVal(Instrument instr) //IDSS value (ommt and normal lot together as one)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.IDSS_VAL) || instr.Fields[FieldIDs.IDSS_VAL] == null)
                {
                    return 0L;
                }

                //similar to KLSE, multiply by 100
                double ret = Math.Round(double.Parse(instr.Fields[FieldIDs.IDSS_VAL].ToString()) * 100.0, 1);
                ret = Math.Round(ret, MidpointRounding.AwayFromZero);
                return (long)ret;
            }
            catch (Exception)
            {
            }

            return 0L;

        }

        /// <summary>
        /// BTS main and odd-lot rows use GetBTSNormalLotVal, and BTS index rows sum their
        /// constituents. Other rows round DAY_VAL with the same two steps but without a lot
        /// multiplier, and DAY_VAL must be a boxed double for them.
        /// </summary>
        public static object GetGenericVal(Instrument instr)
        {
            try
            {
                object ret;
                if (instr.MarketID == Market.BTSID && (instr.MarketSegment.MarketSegmentID == MarketSegment.MainID || instr.MarketSegment.MarketSegmentID == MarketSegment.OddLotID))
                {
                    return GetBTSNormalLotVal(instr);
                }
                else if (instr.MarketID == Market.BTSID && instr.MarketSegment.MarketSegmentID == MarketSegment.IndiceMainID)
                {
                    return GetBTSIndexVal(instr);
                }

                if (instr.Fields.TryGetValue(FieldIDs.DAY_VAL, out ret) && ret != null)
                {
                    double rounded = Math.Round((double)ret, 1);
                    rounded = Math.Round(rounded, MidpointRounding.AwayFromZero);
                    return (long)rounded;
                }
                return 0L;
            }
            catch (Exception)
            {
            }
            return 0L;

        }

        /// <summary>
        /// C# requires an out argument to be assigned, so when TryGetValue returns normally its
        /// written value replaces the 0L start value, even on a miss.
        /// </summary>
        private static object GetKLSEScoreIndexVol(Instrument instr)
        {
            object ret = 0L;

            try
            {
                instr.Fields.TryGetValue(FieldIDs.DAY_VOL, out ret);
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Sums DAY_VOL from GetFieldValue over the codes listed for this index key in
        /// marketDataMap.BTSIndexConstituents, looking up each code in the BTS main segment. Codes
        /// with no instrument are skipped. An exception stops the loop and returns the sum so far,
        /// and an index with no constituent list gives 0.
        /// </summary>
        private static object GetBTSIndexVol(Instrument instr)
        {
            long ret = 0;

            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey(instr.Key))
                {
                    List<string> consts = WELSAVOGlobals.marketDataMap.BTSIndexConstituents[instr.Key];
                    for (int i = 0; i < consts.Count; i++)
                    {
                        string code = consts[i];
                        Instrument constInstr = WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(Market.BTSID, MarketSegment.MainID, code);
                        if (constInstr != null)
                        {
                            long vol = (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, constInstr);
                            ret += vol;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// Performs the same walk as GetBTSIndexVol but sums DAY_VAL; each constituent's value must
        /// come back as a boxed long.
        /// </summary>
        private static object GetBTSIndexVal(Instrument instr)
        {
            long ret = 0;

            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey(instr.Key))
                {
                    List<string> consts = WELSAVOGlobals.marketDataMap.BTSIndexConstituents[instr.Key];
                    for (int i = 0; i < consts.Count; i++)
                    {
                        string code = consts[i];
                        Instrument constInstr = WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(Market.BTSID, MarketSegment.MainID, code);
                        if (constInstr != null)
                        {
                            long val = (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VAL, constInstr);
                            ret += val;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// Computes field 5 minus field 6, over field 6, as a fraction rather than a percentage:
        /// (2.10 − 2.00) / 2.00 = 0.05. A zero or missing field 6 gives 0f. Otherwise the result is
        /// a boxed double from Math.Round.
        /// </summary>
        public static object GetPercentRange(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(5) || instr.Fields[5] == null ||
                    !instr.Fields.ContainsKey(6) || instr.Fields[6] == null || (float)instr.Fields[6] == 0)
                {
                    return 0f;
                }
                return Math.Round(((float)instr.Fields[5] - (float)instr.Fields[6]) / (float)instr.Fields[6], 3);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Divides day value by day volume, then by 100: 250000 / 1000 / 100 = 2.5. A zero or
        /// missing volume gives null.
        /// </summary>
        public static object GetKLSEScoreAveragePrice(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.DAY_VOL) || instr.Fields[FieldIDs.DAY_VOL] == null ||
                    (long)instr.Fields[FieldIDs.DAY_VOL] == 0 || !instr.Fields.ContainsKey(FieldIDs.DAY_VAL) || instr.Fields[FieldIDs.DAY_VAL] == null)
                {
                    return null;
                }
                return (float)Math.Round(((double)instr.Fields[FieldIDs.DAY_VAL] / (long)instr.Fields[FieldIDs.DAY_VOL]) / 100.0, 3);


            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Divides day value by day volume without the /100 scaling: 2500 / 1000 = 2.5. Any missing
        /// input, a zero volume or an exception gives 0f.
        /// </summary>
        public static object GetAveragePrice(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.DAY_VOL) || instr.Fields[FieldIDs.DAY_VOL] == null ||
                    (long)instr.Fields[FieldIDs.DAY_VOL] == 0 || !instr.Fields.ContainsKey(FieldIDs.DAY_VAL) || instr.Fields[FieldIDs.DAY_VAL] == null)
                {
                    return 0f;
                }
                return (float)Math.Round((double)instr.Fields[FieldIDs.DAY_VAL] / (long)instr.Fields[FieldIDs.DAY_VOL], 3);


            }
            catch (Exception)
            {
                return 0f;
            }
        }

        /// <summary>
        /// Returns raw field 605, or null when it is absent.
        /// </summary>
        public static object GetKLSEInstrTypeCode(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(605)) return null;

                return instr.Fields[605];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Maps the trimmed class code in field 605 to a description. Codes not listed come back as
        /// the trimmed code itself.
        /// </summary>
        public static object GetKLSEInstrType(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(605) ||
                    instr.Fields[605] == null) return null;

                string classCode = instr.Fields[605].ToString().Trim();
                string desc = classCode;

                switch (classCode)
                {
                    case "041":
                        desc = "ORDINARY A-SHARE";
                        break;
                    case "057":
                        desc = "RIGHTS";
                        break;
                    case "058":
                        desc = "ORDINARY A-SHARE-FOREIGN";
                        break;
                    case "059":
                        desc = "RIGHTS-FOREIGN";
                        break;
                    case "042":
                        desc = "PREFERENCE";
                        break;
                    case "043":
                        desc = "PROPERTY TRUST";
                        break;
                    case "044":
                        desc = "CLOSE END FUND";
                        break;
                    case "045":
                        desc = "CALL WARRANT";
                        break;
                    case "056":
                        desc = "CALL WARRANT-FOREIGN";
                        break;
                    case "046":
                        desc = "LOAN STOCKS";
                        break;
                    case "047":
                        desc = "LOAN NOTES";
                        break;
                    case "048":
                        desc = "BONDS";
                        break;
                    case "049":
                        desc = "DEBENTURES";
                        break;
                    case "050":
                        desc = "PUT WARRANT";
                        break;
                    case "060":
                        desc = "PUT WARRANT-FOREIGN";
                        break;
                    case "052":
                        desc = "CBBC CALL/BULL";
                        break;
                    case "053":
                        desc = "CBBC PUT/BEAR";
                        break;
                    case "054":
                        desc = "CBBC CALL/BULL (FOREIGN)";
                        break;
                    case "055":
                        desc = "CBBC PUT/BEAR (FOREIGN)";
                        break;
                    case "068":
                        desc = "INDEX";
                        break;
                    case "069":
                        desc = "BASKET CALL WARRANT";
                        break;
                    case "070":
                        desc = "BASKET PUT WARRANT";
                        break;
                    case "071":
                        desc = "CONVENTIONAL-MGS";
                        break;
                    case "072":
                        desc = "CONVENTIONAL-GG";
                        break;
                    case "073":
                        desc = "CONVENTIONAL-PDS";
                        break;
                    case "074":
                        desc = "ISLAMIC-GII";
                        break;
                    case "075":
                        desc = "ISLAMIC-GG";
                        break;
                    case "076":
                        desc = "ISLAMIC-PDS";
                        break;
                    case "248":
                        desc = "WARRANTS TSR";
                        break;
                    case "263":
                        desc = "ETF";
                        break;
                    case "300":
                        desc = "ORDINARY";
                        break;
                    case "301":
                        desc = "ORDINARY-FOREIGN";
                        break;
                    case "302":
                        desc = "LEAP MARKET ORDINARY SHARE";
                        break;
                    case "303":
                        desc = "LEAP MARKET ORDINARY SHARE-FOREIGN";
                        break;
                }
                return desc;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
                return null;
            }
        }

        #endregion

        #region ELVENIX
        /// <summary>
        /// Returns the last price minus field 18, to three places, only for rows with a non-zero
        /// day volume. A row with no trades gives null instead of a change.
        /// </summary>
        public static object GetElvenixChange(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.LAST) ||
                    !instr.Fields.ContainsKey(18) || !instr.Fields.ContainsKey(FieldIDs.DAY_VOL) ||
                    instr.Fields[FieldIDs.DAY_VOL] == null || (long)instr.Fields[FieldIDs.DAY_VOL] == 0)
                {
                    return null;
                }
                return (float)Math.Round((float)instr.Fields[FieldIDs.LAST] - (float)instr.Fields[18], 3);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Applies the same day-volume guard as GetElvenixChange before computing the percentage.
        /// </summary>
        public static object GetElvenixPercentChange(Instrument instr)
        {
            try
            {
                if (instr == null || !instr.Fields.ContainsKey(FieldIDs.LAST) ||
                    !instr.Fields.ContainsKey(18) || !instr.Fields.ContainsKey(FieldIDs.DAY_VOL) ||
                    instr.Fields[FieldIDs.DAY_VOL] == null || (long)instr.Fields[FieldIDs.DAY_VOL] == 0)
                {
                    return null;
                }
                // A percentage: (2510 - 2500) / 2500 * 100 = 0.4. A zero in field 18 gives a
                // float infinity or NaN rather than an exception.
                return (float)Math.Round(((float)instr.Fields[FieldIDs.LAST] - (float)instr.Fields[18]) / (float)instr.Fields[18] * 100, 3);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Rows whose key contains "TOTAL" are labelled "TOTAL". Other rows show their instrument
        /// code text, or an empty string when there is none.
        /// </summary>
        public static object GetELVENIXInstrumentName(Instrument instr)
        {
            if (instr.Key.Contains("TOTAL"))
            {
                return "TOTAL";
            }

            if (instr != null && instr.Fields.ContainsKey(FieldIDs.INSTR_CODE) && instr.Fields[FieldIDs.INSTR_CODE] != null)
            {
                return instr.Fields[FieldIDs.INSTR_CODE].ToString();
            }

            return "";
        }

        /// <summary>
        /// Returns "Futures" regardless of the instrument passed.
        /// </summary>
        public static object GetELVENIXInstrumentType(Instrument instr)
        {
            return "Futures";
        }

        /// <summary>
        /// Returns raw field 424, or null when it is absent.
        /// </summary>
        public static object GetELVENIXMaturity(Instrument instr)
        {
            string result = null;
            try
            {
                if (instr == null)
                {
                    return null;
                }
                else if (instr.Fields.ContainsKey(424) && instr.Fields[424] != null)
                {
                    return instr.Fields[424];
                }
            }
            catch (Exception)
            {
                return result;
            }
            return result;
        }

        /// <summary>
        /// Takes characters 4–5 as the month and 0–3 as the year, so a value beginning yyyyMM is
        /// shown as MM-yyyy. Characters after the sixth are ignored, and a null maturity gives
        /// null.
        /// </summary>
        public static object GetELVENIXMaturityDisplay(Instrument instr)
        {
            string elvenixMaturity = (string)WELSAVOGlobals.definitions.GetFieldValue(424, instr);
            if (elvenixMaturity == null)
            {
                return null;
            }
            return elvenixMaturity.Substring(4, 2) + "-" + elvenixMaturity.Substring(0, 4);
        }

        /// <summary>
        /// Field 424 must parse as yyyyMM. It is then shown as a culture-dependent month
        /// abbreviation and the year; anything else gives an empty string.
        /// </summary>
        public static object GetELVENIXMaturityMonthYearDisplay(Instrument instr)
        {
            string elvenixMaturity = (string)WELSAVOGlobals.definitions.GetFieldValue(424, instr);
            if (elvenixMaturity == null || elvenixMaturity == "")
            {
                return "";
            }
            else
            {
                try
                {
                    return DateTime.ParseExact(elvenixMaturity, "yyyyMM", null).ToString("MMM-yyyy");
                }
                catch
                {
                }
            }
            return "";
        }

        /// <summary>
        /// Ordinary rows get their DAY_VOL as a long. A special row with one of the listed "_TOTAL"
        /// keys instead gets the sum of DAY_VOL over the non-special instruments in market 5
        /// segment 1 that the matching WELSAVOFilterConditionDefinitions predicate accepts. An
        /// exception gives 0L.
        /// </summary>
        public static object GetELVENIXVol(Instrument instr)
        {
            long result = 0;
            try
            {
                if (instr == null)
                {
                    return 0L;
                }
                else if (instr.IsSpecial)
                {
                    if (instr.Key == "MYFCPO_TOTAL")
                    {
                        long specialResult = 0;
                        // Each total walks the whole segment, so its cost grows with the number of
                        // instruments there.
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            // Special rows are skipped, so a total does not add itself or another
                            // total.
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXFcpo(tempInstr))
                                {
                                    // DAY_VOL from GetFieldValue must be a boxed long. A null or
                                    // other type throws, and the catch then returns 0 for the
                                    // whole total.
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFPKO_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXFpko(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFKB3_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXKlibor(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFKLI_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXFkli(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYOKLI_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXOkli(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFMGS_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXMgs(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFMG3_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXMg3(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFMG5_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXMg5(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFMGA_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXMga(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFAIR_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfAir(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFAMM_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfAmm(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFBRS_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfBrs(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFBST_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfBst(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFGEN_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfGen(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFIOI_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfIoi(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFRHB_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfRhb(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFSGB_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfSgb(tempInstr))
                                {
                                    specialResult = specialResult + (long)WELSAVOGlobals.definitions.GetFieldValue(FieldIDs.DAY_VOL, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                }

                // Ordinary rows, and special rows whose key is not listed, return their own
                // DAY_VOL or 0L.
                if (instr.Fields.ContainsKey(FieldIDs.DAY_VOL))
                {
                    return (long)instr.Fields[FieldIDs.DAY_VOL];
                }
                else
                {
                    return 0L;
                }
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// Open-interest counterpart of GetELVENIXVol. It uses the same "_TOTAL" keys and
        /// predicates, summing field 218, unboxed as int, into a long.
        /// </summary>
        public static object GetELVENIXOpenInt(Instrument instr)
        {
            long result = 0;
            try
            {
                if (instr == null)
                {
                    return 0;
                }
                else if (instr.IsSpecial)
                {
                    if (instr.Key == "MYFCPO_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXFcpo(tempInstr))
                                {
                                    // A null or non-int field 218 on any matching row throws, and
                                    // the catch returns 0 for the whole total.
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFPKO_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXFpko(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFKB3_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXKlibor(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFKLI_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXFkli(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYOKLI_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXOkli(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFMGS_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXMgs(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFMG3_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXMg3(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFMG5_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXMg5(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFMGA_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXMga(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFAIR_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfAir(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFAMM_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfAmm(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFBRS_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfBrs(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFBST_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfBst(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFGEN_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfGen(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFIOI_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfIoi(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFRHB_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfRhb(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                    else if (instr.Key == "MYFSGB_TOTAL")
                    {
                        long specialResult = 0;
                        foreach (Instrument tempInstr in WELSAVOGlobals.marketDataCache.Markets[5].MarketSegments[1].Instruments.Values)
                        {
                            if (!tempInstr.IsSpecial)
                            {
                                if (WELSAVOFilterConditionDefinitions.ELVENIXSsfSgb(tempInstr))
                                {
                                    specialResult = specialResult + (int)WELSAVOGlobals.definitions.GetFieldValue(218, tempInstr);
                                }
                            }
                        }
                        return specialResult;
                    }
                }

                // A missing 218 returns boxed int 0, unlike GetELVENIXVol, which returns 0L.
                if (instr.Fields.ContainsKey(218))
                {
                    return instr.Fields[218];
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// Builds a description from the first four characters of the instrument code, then appends
        /// " - " and the MM-yyyy maturity from GetELVENIXMaturityDisplay. An "FCPO" code with a
        /// maturity gives "Crude Palm Oil Futures - MM-yyyy". An unknown prefix leaves the
        /// description empty, so only " - " and the maturity remain.
        /// </summary>
        public static object GetELVENIXLongName(Instrument instr)
        {
            string result = "";
            try
            {
                string elvenixInstrCode = "";
                if (instr != null && instr.Fields.ContainsKey(FieldIDs.INSTR_CODE) && instr.Fields[FieldIDs.INSTR_CODE] != null)
                {
                    elvenixInstrCode = instr.Fields[FieldIDs.INSTR_CODE].ToString();
                }
                string elvenixPrefix = "";
                if (elvenixInstrCode.Length >= 4)
                {
                    elvenixPrefix = elvenixInstrCode.Substring(0, 4);
                }

                switch (elvenixPrefix)
                {
                    case "FMG3":
                        result = "3-Yr M'sian Gov Securities Futures";
                        break;
                    case "FMG5":
                        result = "5-Yr M'sian Gov Securities Futures";
                        break;
                    case "FMGA":
                        result = "10-Yr M'sian Gov Securities Futures";
                        break;
                    case "FAMM":
                        result = "AMMB HOLDINGS BHD Futures";
                        break;
                    case "FAIR":
                        result = "AIRASIA BHD Futures";
                        break;
                    case "FBST":
                        result = "BERJAYA SPORTS TOTO BHD Futures";
                        break;
                    case "FBRS":
                        result = "BURSA MALAYSIA BHD Futures";
                        break;
                    case "FCPO":
                        result = "Crude Palm Oil Futures";
                        break;
                    case "FGEN":
                        result = "GENTING BHD Futures";
                        break;
                    case "FIOI":
                        result = "IOI CORPORATION BHD Futures";
                        break;
                    case "FKLI":
                        result = "FTSE Bursa Malaysia KLCI Futures";
                        break;
                    case "OKLI":
                        result = "FTSE Bursa Malaysia KLCI Options";
                        break;
                    case "FKB3":
                        result = "3 Month KLIBOR Futures";
                        break;
                    case "FMAX":
                        result = "MAXIS COMMUNICATIONS BHD Futures";
                        break;
                    case "FPKO":
                        result = "Crude Palm Kernel Oil Futures";
                        break;
                    case "FRHB":
                        result = "RHB CAPITAL BHD Futures";
                        break;
                    case "FSGB":
                        result = "SCOMI GROUP BHD Futures";
                        break;
                    case "FTEL":
                        result = "TELEKOM MALAYSIA BHD Futures";
                        break;
                    case "FUPO":
                        result = "USD Crude Palm Oil Futures";
                        break;
                    case "FGLD":
                        result = "Cash-settled Gold Futures";
                        break;
                    case "FPOL":
                        result = "RBD Palm Olein Futures";
                        break;
                }

                // An exception from the maturity display, such as one from a value shorter than
                // six characters, is swallowed below, and the description built so far is
                // returned.
                string elvenixMaturity = (string)GetELVENIXMaturityDisplay(instr);
                if (elvenixMaturity != null && elvenixMaturity.Trim() != "")
                {
                    result = result + " - " + elvenixMaturity;
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Picks a description from characters 2 to 5 of the key, not the code, so "MYFCPO_TOTAL"
        /// yields "FCPO". Keys shorter than six characters throw and give an empty string, as do
        /// prefixes that are not listed.
        /// </summary>
        public static object GetELVENIXLongName2(Instrument instr)
        {
            string result = "";
            try
            {
                switch (instr.Key.Substring(2, 4))
                {
                    case "FMG3":
                        result = "3 yrs Msian Govern Bonds - MGS";
                        break;
                    case "FMG5":
                        result = "5 yrs Msian Govern Bonds - MGS";
                        break;
                    case "FMGA":
                        result = ">10 yrs Msian Govern Bonds - MGS";
                        break;
                    case "FAMM":
                        result = "AMMB Holdings Bhd - SSF";
                        break;
                    case "FAIR":
                        result = "AirAsia Bhd - SSF";
                        break;
                    case "FBST":
                        result = "Berjaya Sports TOTO Bhd - SSF";
                        break;
                    case "FBRS":
                        result = "Bursa Malaysia Bhd - SSF";
                        break;
                    case "FCPO":
                        result = "Crude Palm Oil - CPO Commodity";
                        break;
                    case "FGEN":
                        result = "Genting Bhd - SSF";
                        break;
                    case "FIOI":
                        result = "IOI Corporation Bhd - SSF";
                        break;
                    case "FKLI":
                        result = "Index Futures - KLOFFE";
                        break;
                    case "OKLI":
                        result = "Index Options - KLOFFE";
                        break;
                    case "FKB3":
                        result = "KL 3mths interbank rates - KLIBOR";
                        break;
                    case "FMAX":
                        result = "Maxis Communications Bhd - SSF";
                        break;
                    case "FPKO":
                        result = "Palm Kernel Oil - PKO Commodity";
                        break;
                    case "FRHB":
                        result = "RHB Capital Bhd - SSF";
                        break;
                    case "FSGB":
                        result = "Scomi Group Bhd - SSF";
                        break;
                    case "FTEL":
                        result = "Telekom Malaysia - SSF";
                        break;
                    case "FUPO":
                        result = "USD Crude Palm Oil - FUPO Commodity";
                        break;
                }
            }
            catch
            {
            }
            return result;
        }


        #endregion

    }


}
