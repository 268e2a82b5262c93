/*
 * Holds the bool filter predicates for three feeds and the Init method that attaches them to
 * custom fields. Init stores each predicate as the GetFilterResult delegate of one custom field in
 * one feed's entry of WELSAVOGlobals.definitions.FeedFieldsInfoList. Each predicate takes one
 * Instrument and reads either its Fields values or lookup tables kept in
 * WELSAVOGlobals.marketDataMap, such as index constituent lists and a contributor array. Init
 * needs the definitions to be built first, and the index filters only return true once those
 * tables are loaded. Many predicates catch their own exceptions, log them and return false.
 */
using System;
using System.Collections.Generic;
using FenneDor.Config.FieldDefinitions;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Market;
namespace FenneDor.Config.FilterConditionDefinitions
{
    /// <summary>
    /// A static-only holder: it keeps no state of its own and relies on the shared WELSAVOGlobals
    /// definitions and market data map for everything it reads or writes.
    /// </summary>
    class WELSAVOFilterConditionDefinitions
    {
        /// <summary>
        /// Each assignment looks up a feed by casting a WELSAVOFeeds value to int and a field by
        /// casting a CustomFields value to int, then replaces that field's GetFilterResult
        /// delegate. The assignments replace rather than add, so running Init again leaves the same
        /// bindings. Every assignment sits in one try block, so the first one that throws (for
        /// example a feed or field index beyond its list, or a null entry) skips all later
        /// assignments, and the earlier ones stay in place.
        /// </summary>
        public static void Init()
        {
            try
            {
                //KLFIS_KLSE
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_ALLCOUNTERS].GetFilterResult = AllCounters;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_ONLYTRADED].GetFilterResult = OnlyTraded;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_ODDLOTS].GetFilterResult = OddLots;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_BUYING_IN].GetFilterResult = BuyingIn;
                // Both status filters for this feed read the SCORE_STATC field, while the BTS
                // status filters bound below read STATC and TRDSP, so a status value that is
                // present on only one feed does not affect the other.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_ALLSUSPENDED].GetFilterResult = KLSEScoreAllSuspended;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_DELISTEDCOUNTERS].GetFilterResult = KLSEScoreDelisted;
                // This slot is bound to AllSyariahCounters, so it applies the Syariah test. The
                // same test is also bound to the slot on the next lines.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_ALLSYARIAH].GetFilterResult = AllSyariahCounters;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_ONLYENTITLEMENTS].GetFilterResult = OnlyEntitlements;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_ALLWARRANTS].GetFilterResult = AllWarrants;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_ONLYSUSPENDED].GetFilterResult = OnlySuspended;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_ALL_SYARIAH_COUNTERS].GetFilterResult = AllSyariahCounters;
                // The KLSE index slots use predicates that look up KLSEIndexConstituents by short
                // string keys and test membership with List.Contains, while the BTS index slots
                // use separate predicates over BTSIndexConstituents with twelve-character keys and
                // BinarySearch.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_KLCI_COMPOSITION].GetFilterResult = OnlyKLCIComposition;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_CONSTRUCTN].GetFilterResult = OnlyIndexCONSTRUCTN;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_CONSUMER].GetFilterResult = OnlyIndexCONSUMER;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FA40].GetFilterResult = OnlyIndexFA40;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FBM100].GetFilterResult = OnlyIndexFBM100;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FBM2BRD].GetFilterResult = OnlyIndexFBM2BRD;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FBM30].GetFilterResult = OnlyIndexFBM30;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FBM70].GetFilterResult = OnlyIndexFBM70;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FBMEMAS].GetFilterResult = OnlyIndexFBMEMAS;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FBMFLG].GetFilterResult = OnlyIndexFBMFLG;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FBMHIJRAH].GetFilterResult = OnlyIndexFBMHIJRAH;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FBMMDQ].GetFilterResult = OnlyIndexFBMMDQ;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FBMSCAP].GetFilterResult = OnlyIndexFBMSCAP;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FBMSHA].GetFilterResult = OnlyIndexFBMSHA;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_FINANCE].GetFilterResult = OnlyIndexFINANCE;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_INDPROD].GetFilterResult = OnlyIndexINDPROD;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_INDUSTRIAL].GetFilterResult = OnlyIndexINDUSTRIAL;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_MINING].GetFilterResult = OnlyIndexMINING;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_PLANTATION].GetFilterResult = OnlyIndexPLANTATION;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_PROPERTY].GetFilterResult = OnlyIndexPROPERTY;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_TECHNOLOGY].GetFilterResult = OnlyIndexTECHNOLOGY;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_INDEX_TRADSERV].GetFilterResult = OnlyIndexTRADSERV;
                // The KLSE board filters read BOARD_CODE through definitions.GetFieldValue and
                // test only its first character, whereas the BTS board filters compare the whole
                // BTS_BOARD value.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_BOARD_MAIN].GetFilterResult = OnlyBoardMain;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_BOARD_2ND].GetFilterResult = OnlyBoard2nd;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_KLSE].Fields[(int)CustomFields.SPEC_BOARD_MESDAQ].GetFilterResult = OnlyBoardMesdaq;
                //KLFIS_BTS
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_SUSPENDED].GetFilterResult = KLSEBtsAllSuspended;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_DELISTEDCOUNTERS].GetFilterResult = KLSEBtsDelisted;

                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_ALLCOUNTERS].GetFilterResult = AllCounters;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_ONLYTRADED].GetFilterResult = OnlyTraded;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_ALLWARRANTS].GetFilterResult = AllWarrants;
                // OnlyDBT is bound only on the BTS feed. It is the one filter here that tests a
                // numeric threshold on an int field.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_ONLYDBT].GetFilterResult = OnlyDBT;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_ALL_SYARIAH_COUNTERS].GetFilterResult = AllSyariahCounters;
                // From here on the BTS index slots each get their own predicate. These predicates
                // need BTSIndexConstituents lists sorted for binary search.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_KLCI_COMPOSITION].GetFilterResult = OnlyKLCICompositionBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_CONSTRUCTN].GetFilterResult = OnlyIndexCONSTRUCTNBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_CONSUMER].GetFilterResult = OnlyIndexCONSUMERBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FA40].GetFilterResult = OnlyIndexFA40Bts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FBM100].GetFilterResult = OnlyIndexFBM100Bts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FBM2BRD].GetFilterResult = OnlyIndexFBM2BRDBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FBM30].GetFilterResult = OnlyIndexFBM30Bts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FBM70].GetFilterResult = OnlyIndexFBM70Bts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FBMEMAS].GetFilterResult = OnlyIndexFBMEMASBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FBMFLG].GetFilterResult = OnlyIndexFBMFLGBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FBMHIJRAH].GetFilterResult = OnlyIndexFBMHIJRAHBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FBMMDQ].GetFilterResult = OnlyIndexFBMMDQBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FBMSCAP].GetFilterResult = OnlyIndexFBMSCAPBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FBMSHA].GetFilterResult = OnlyIndexFBMSHABts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_FINANCE].GetFilterResult = OnlyIndexFINANCEBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_INDPROD].GetFilterResult = OnlyIndexINDPRODBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_INDUSTRIAL].GetFilterResult = OnlyIndexINDUSTRIALBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_MINING].GetFilterResult = OnlyIndexMININGBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_PLANTATION].GetFilterResult = OnlyIndexPLANTATIONBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_PROPERTIES].GetFilterResult = OnlyIndexPROPERTIESBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_TECHNOLOGY].GetFilterResult = OnlyIndexTECHNOLOGYBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_REIT].GetFilterResult = OnlyIndexREITBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_ENERGY].GetFilterResult = OnlyIndexENERGYBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_HEALTHCARE].GetFilterResult = OnlyIndexHEALTHCAREBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_TELECOMMEDIA].GetFilterResult = OnlyIndexTELECOMMEDIABts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_TRANSPORT].GetFilterResult = OnlyIndexTRANSPORTBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_INDEX_UTILITY].GetFilterResult = OnlyIndexUTILITYBts;
                // The six BTS board predicates each compare BTS_BOARD with a single digit string,
                // from "1" to "6". Some of them have names without a Bts suffix but read the same
                // field.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_BOARD_MAIN].GetFilterResult = OnlyMainBoardBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_BOARD_2ND].GetFilterResult = Only2ndBoardBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_BOARD_WARRANTS].GetFilterResult = OnlyWarrantsBoard;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_BOARD_MESDAQ].GetFilterResult = OnlyMesdaqBoardBts;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_BOARD_BONDLOAN].GetFilterResult = OnlyBondLoanBoard;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_BOARD_ETF].GetFilterResult = OnlyETFBoard;

                // Init binds the whole warrant hierarchy, so a slot can select either a composite
                // test (such as AllWarrantsTSR) or one of its local and foreign leaves.
                // AllWarrants, bound above, ORs the top-level composites together.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_WARRANTS_TSR].GetFilterResult = AllWarrantsTSR;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_WARRANTS_TSR_LOCAL].GetFilterResult = AllWarrantsTSRLocal;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_WARRANTS_TSR_FOREIGN].GetFilterResult = AllWarrantsTSRForeign;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_CALL_WARRANTS].GetFilterResult = AllCallWarrants;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_CALL_WARRANTS_LOCAL].GetFilterResult = AllCallWarrantsLocal;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_CALL_WARRANTS_FOREIGN].GetFilterResult = AllCallWarrantsForeign;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_PUT_WARRANTS].GetFilterResult = AllPutWarrants;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_PUT_WARRANTS_LOCAL].GetFilterResult = AllPutWarrantsLocal;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_PUT_WARRANTS_FOREIGN].GetFilterResult = AllPutWarrantsForeign;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_LINK_STRUCTURED_WARRANTS].GetFilterResult = AllLinkStructuredWarrants;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_LINK_STRUCTURED_WARRANTS_LOCAL].GetFilterResult = AllLinkStructuredWarrantsLocal;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_LINK_STRUCTURED_WARRANTS_FOREIGN].GetFilterResult = AllLinkStructuredWarrantsForeign;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_BASKET_CALL_WARRANTS].GetFilterResult = AllBasketCallWarrants;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_BASKET_PUT_WARRANTS].GetFilterResult = AllBasketPutWarrants;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_CBBC_WARRANTS].GetFilterResult = AllCBBCWarrants;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_CBBC_CALL_BULL_WARRANTS].GetFilterResult = AllCBBCCallBullWarrants;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_BTS].Fields[(int)CustomFields.SPEC_BTS_ALL_CBBC_PUT_BEAR_WARRANTS].GetFilterResult = AllCBBCPutBearWarrants;
                //feed 5, ELVENIX
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_ALLCON].GetFilterResult = ELVENIXAllConventional;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_KLIBOR].GetFilterResult = ELVENIXKlibor;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_MGS].GetFilterResult = ELVENIXMgs;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_FCPO].GetFilterResult = ELVENIXFcpo;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_FPKO].GetFilterResult = ELVENIXFpko;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_SSF_AIR].GetFilterResult = ELVENIXSsfAir;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_SSF_AMM].GetFilterResult = ELVENIXSsfAmm;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_SSF_BRS].GetFilterResult = ELVENIXSsfBrs;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_SSF_BST].GetFilterResult = ELVENIXSsfBst;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_SSF_GEN].GetFilterResult = ELVENIXSsfGen;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_SSF_IOI].GetFilterResult = ELVENIXSsfIoi;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_SSF_RHB].GetFilterResult = ELVENIXSsfRhb;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_SSF_SGB].GetFilterResult = ELVENIXSsfSgb;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_SSF_TEL].GetFilterResult = ELVENIXSsfTel;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_FKLI].GetFilterResult = ELVENIXFkli;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_OKLI].GetFilterResult = ELVENIXOkli;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_FUPO].GetFilterResult = ELVENIXFupo;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_MG3].GetFilterResult = ELVENIXMg3;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_MG5].GetFilterResult = ELVENIXMg5;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_MGA].GetFilterResult = ELVENIXMga;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_FGLD].GetFilterResult = ELVENIXFgld;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_FPOL].GetFilterResult = ELVENIXFpol;
                WELSAVOGlobals.definitions.FeedFieldsInfoList[(int)WELSAVOFeeds.KLFIS_ELVENIX].Fields[(int)CustomFields.SPEC_FTIN].GetFilterResult = ELVENIXFtin;
            }
            catch (Exception e)
            {
                // The exception is only logged, so Init returns normally even when part of the
                // wiring is missing. Slots whose assignment was skipped keep whatever delegate
                // they had before.
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// Unlike the other KLSE index filters, this one reads the NAME3 field rather than
        /// instr.Key. It looks the trimmed code up in the FBMKLCIContributors array.
        /// Array.BinarySearch only works when that array is sorted in ascending order under the
        /// default string comparer; if it is unsorted, members can be missed.
        /// </summary>
        public static bool OnlyKLCIComposition(Instrument instr)
        {
            // This variable is declared outside the try block but is only assigned and read inside
            // it.
            string instrCode;
            try
            {
                if (instr == null)
                    return false;

                object codeValue = null;
                // TryGetValue avoids an exception when NAME3 is absent. The null check is still
                // needed because calling ToString on a stored null would throw.
                if (instr.Fields.TryGetValue((int)FieldsEnum.NAME3, out codeValue) && codeValue != null)
                {
                    // Trimming matters for the search: a padded value such as " ABC " would not
                    // equal the array entry "ABC".
                    instrCode = codeValue.ToString().Trim();
                    // BinarySearch returns the index of the match, or a negative bitwise
                    // complement when the code is absent, so ">= 0" means the code is present. A
                    // null array throws ArgumentNullException, which is caught below and gives
                    // false.
                    return Array.BinarySearch(WELSAVOGlobals.marketDataMap.FBMKLCIContributors, instrCode) >= 0;

                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            // Reached when instr has no usable NAME3 value, or after an exception has been logged.
            return false;

        }

        /// <summary>
        /// Returns whether instr.Key appears in the KLSEIndexConstituents list stored under "3".
        /// The KLSE index filters that follow repeat this pattern and differ only in the dictionary
        /// key. A missing key or a null list gives false. List.Contains is a linear scan with
        /// ordinal string equality, so case and padding must match exactly.
        /// </summary>
        public static bool OnlyIndexCONSTRUCTN(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                // TryGetValue needs the whole key to match exactly, so "3" never matches a list
                // stored under "30" or "300". If KLSEIndexConstituents itself is null, the
                // NullReferenceException is caught and logged.
                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("3", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test as OnlyIndexCONSTRUCTN, against the list stored under "1". Because
        /// dictionary lookup needs the whole key to match, the list under "10" is never consulted
        /// here.
        /// </summary>
        public static bool OnlyIndexCONSUMER(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("1", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same linear membership test as OnlyIndexCONSTRUCTN, against the list under "867". No
        /// sorting of the list is needed, unlike the BTS variant of this filter.
        /// </summary>
        public static bool OnlyIndexFA40(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("867", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test on instr.Key, using the list under "861". The list is read each
        /// time the filter is called, so reloading it takes effect on the next call.
        /// </summary>
        public static bool OnlyIndexFBM100(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("861", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "870". A null instr returns false before the
        /// dictionary is touched.
        /// </summary>
        public static bool OnlyIndexFBM2BRD(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("870", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "862". Each call scans the whole list when
        /// the key is absent, so the cost grows with the list length.
        /// </summary>
        public static bool OnlyIndexFBM30(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("862", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "863".
        /// </summary>
        public static bool OnlyIndexFBM70(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("863", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "865".
        /// </summary>
        public static bool OnlyIndexFBMEMAS(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("865", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "866".
        /// </summary>
        public static bool OnlyIndexFBMFLG(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("866", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "869".
        /// </summary>
        public static bool OnlyIndexFBMHIJRAH(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("869", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "871".
        /// </summary>
        public static bool OnlyIndexFBMMDQ(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("871", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "864".
        /// </summary>
        public static bool OnlyIndexFBMSCAP(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("864", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "868".
        /// </summary>
        public static bool OnlyIndexFBMSHA(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("868", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "10". This is a distinct key from "1", so a
        /// code listed only under "1" gives false here.
        /// </summary>
        public static bool OnlyIndexFINANCE(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("10", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "2".
        /// </summary>
        public static bool OnlyIndexINDPROD(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("2", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "300". Lookup is by the exact string, so the
        /// lists under "30" and "3" are separate.
        /// </summary>
        public static bool OnlyIndexINDUSTRIAL(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("300", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "30".
        /// </summary>
        public static bool OnlyIndexMINING(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("30", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "25".
        /// </summary>
        public static bool OnlyIndexPLANTATION(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("25", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "20".
        /// </summary>
        public static bool OnlyIndexPROPERTY(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("20", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "5".
        /// </summary>
        public static bool OnlyIndexTECHNOLOGY(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("5", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same membership test, using the list under "4".
        /// </summary>
        public static bool OnlyIndexTRADSERV(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string instrumentCode = instr.Key;
                List<string> valueList = null;

                if (WELSAVOGlobals.marketDataMap.KLSEIndexConstituents.TryGetValue("4", out valueList) && valueList != null)
                {
                    return valueList.Contains(instrumentCode);
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }

        /// <summary>
        /// BOARD_CODE is resolved through definitions.GetFieldValue instead of being read from
        /// Fields directly. The result is cast to string, and a value of any other type throws
        /// InvalidCastException, which is caught and gives false. The code must have exactly three
        /// characters and start with '1': "123" passes, "12" fails on length, and "223" fails here
        /// but passes OnlyBoard2nd.
        /// </summary>
        public static bool OnlyBoardMain(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string boardCode = (string)WELSAVOGlobals.definitions.GetFieldValue((int)FieldsEnum.BOARD_CODE, instr);

                // The length check guards the character read below and also rejects codes of two
                // or four characters, even when their first character matches.
                if (boardCode != null && boardCode.Length == 3)
                {
                    if (boardCode[0] == '1')
                        return true;
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same three-character BOARD_CODE rule as OnlyBoardMain, but the first character must be
        /// '2'. For example, "200" passes and "2000" fails on length.
        /// </summary>
        public static bool OnlyBoard2nd(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string boardCode = (string)WELSAVOGlobals.definitions.GetFieldValue((int)FieldsEnum.BOARD_CODE, instr);

                if (boardCode != null && boardCode.Length == 3)
                {
                    if (boardCode[0] == '2')
                        return true;
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same three-character BOARD_CODE rule, with '4' as the first character. Codes starting
        /// with '3' match none of the three KLSE board filters.
        /// </summary>
        public static bool OnlyBoardMesdaq(Instrument instr)
        {
            try
            {
                if (instr == null)
                    return false;

                string boardCode = (string)WELSAVOGlobals.definitions.GetFieldValue((int)FieldsEnum.BOARD_CODE, instr);

                if (boardCode != null && boardCode.Length == 3)
                {
                    if (boardCode[0] == '4')
                        return true;
                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }

        /// <summary>
        /// Normalises SCORE_STATC with Trim and ToUpper before comparing, so " s " becomes "S" and
        /// passes. Any other value, including an empty one, fails. There is no null check on instr,
        /// so a null instr or a null field value raises a NullReferenceException that is caught,
        /// logged and turned into false.
        /// </summary>
        public static bool KLSEScoreAllSuspended(Instrument instr)
        {
            string StatusCode;
            try
            {
                // The ContainsKey check returns false quietly for instruments without a status, so
                // that common case is not logged as an exception.
                if (!instr.Fields.ContainsKey((int)FieldsEnum.SCORE_STATC)) return false;

                StatusCode = instr.Fields[(int)FieldsEnum.SCORE_STATC].ToString().Trim().ToUpper();

                return  (StatusCode == "S" || StatusCode == "T");
            
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Same SCORE_STATC normalisation as KLSEScoreAllSuspended, but only "D" passes. A value
        /// like "DS" fails because the whole string is compared.
        /// </summary>
        public static bool KLSEScoreDelisted(Instrument instr)
        {
            string StatusCode;

            try
            {
                if (!instr.Fields.ContainsKey((int)FieldsEnum.SCORE_STATC)) return false;

                StatusCode = instr.Fields[(int)FieldsEnum.SCORE_STATC].ToString().Trim().ToUpper();

                return (StatusCode == "D");
            
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }

        /// <summary>
        /// The BTS counterpart of KLSEScoreDelisted. It reads STATC instead of SCORE_STATC, but
        /// trims, upper-cases and compares with "D" in the same way.
        /// </summary>
        public static bool KLSEBtsDelisted(Instrument instr)
        {
            string StatusCode;

            try
            {
                if (!instr.Fields.ContainsKey((int)FieldsEnum.STATC)) return false;

                StatusCode = instr.Fields[(int)FieldsEnum.STATC].ToString().Trim().ToUpper();

                return (StatusCode == "D");

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// Reads TRDSP, trims and upper-cases it, then accepts exactly "I", "IS" or "AS". For
        /// example, " is" becomes "IS" and passes, while "ISX" fails because only the whole string
        /// is compared.
        /// </summary>
        public static bool KLSEBtsAllSuspended(Instrument instr)
        {
            string StatusCode;
            try
            {
                if (!instr.Fields.ContainsKey((int)FieldsEnum.TRDSP)) return false;

                StatusCode = instr.Fields[(int)FieldsEnum.TRDSP].ToString().Trim().ToUpper();

                return ((StatusCode == "I") || (StatusCode == "IS") || (StatusCode == "AS"));

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }

            return false;
        }
        /// <summary>
        /// The three conditions short-circuit, so the unboxing runs only when DAYS_BEFORE_TRADE is
        /// present and non-null. The (int) unboxing needs a boxed Int32; a boxed long or short
        /// throws InvalidCastException, and nothing in this method catches it. A value of 0 or
        /// below gives false, so 1 passes and 0 does not.
        /// </summary>
        public static bool OnlyDBT(Instrument instr)
        {
            return ((instr.Fields.ContainsKey((int)FieldsEnum.DAYS_BEFORE_TRADE) && instr.Fields[(int)FieldsEnum.DAYS_BEFORE_TRADE] != null) && ((int)instr.Fields[(int)FieldsEnum.DAYS_BEFORE_TRADE] > 0));
        }
        /// <summary>
        /// Tests only that BOARD is present and non-null, without looking at its value, so any
        /// board counts.
        /// </summary>
        public static bool AllCounters(Instrument instr)
        {
            return instr.Fields.ContainsKey((int)FieldsEnum.BOARD) && instr.Fields[(int)FieldsEnum.BOARD] != null;
        }
        /// <summary>
        /// Also requires a non-null BOARD, then compares SYARIAH.ToString() with "S" exactly.
        /// Unlike the status filters there is no trim or case folding, so "s" and "S " both fail.
        /// </summary>
        public static bool AllSyariahCounters(Instrument instr)
        {
            return instr.Fields.ContainsKey((int)FieldsEnum.BOARD) && instr.Fields[(int)FieldsEnum.BOARD] != null
                && instr.Fields.ContainsKey((int)FieldsEnum.SYARIAH) && instr.Fields[(int)FieldsEnum.SYARIAH] != null && instr.Fields[(int)FieldsEnum.SYARIAH].ToString() == "S";
        }
        /// <summary>
        /// A presence test: the instrument passes if either TRADING_PHASE or TRADING_CEASE holds
        /// any non-null value. The values themselves are not inspected, so even an empty string
        /// counts.
        /// </summary>
        public static bool OnlySuspended(Instrument instr)
        {
            return ((instr.Fields.ContainsKey((int)FieldsEnum.TRADING_PHASE) && (instr.Fields[(int)FieldsEnum.TRADING_PHASE] != null))
                || (instr.Fields.ContainsKey((int)FieldsEnum.TRADING_CEASE) && (instr.Fields[(int)FieldsEnum.TRADING_CEASE] != null)));
        }
        /// <summary>
        /// The ContainsKey checks run outside the try block, and the comparison runs inside it.
        /// Unboxing with (float) needs boxed Single values: a boxed double or a stored null throws,
        /// the exception is logged, and result stays false. For example, LAST 1.25f against
        /// YESTERDAYS_CLOSE 1.20f gives true, and equal values give false.
        /// </summary>
        public static bool OnlyGainers(Instrument instr)
        {
            bool result = false;
            if ((!instr.Fields.ContainsKey((int)FieldsEnum.LAST)) || (!instr.Fields.ContainsKey((int)FieldsEnum.YESTERDAYS_CLOSE))) return false;
            try
            {
                result = ((float)instr.Fields[(int)FieldsEnum.LAST] > (float)instr.Fields[(int)FieldsEnum.YESTERDAYS_CLOSE]);
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return result;
        }
        /// <summary>
        /// VOLUME is fetched through definitions.GetFieldValue. A null result means not traded and
        /// gives false.
        /// </summary>
        public static bool OnlyTraded(Instrument instr)
        {
            bool result = false;

            // Filter only trading counter above 0

            object vol = WELSAVOGlobals.definitions.GetFieldValue((int)FieldsEnum.VOLUME, instr);
            if (vol == null) return false;
            // The (long) unboxing needs a boxed Int64, and there is no try/catch around it. A
            // volume of 0 gives false and 500 gives true.
            result = ((long)vol > 0);

            return result;
        }
        /// <summary>
        /// Mirrors OnlyGainers with a strict less-than comparison, so equal prices give false. For
        /// example, LAST 0.95f against YESTERDAYS_CLOSE 1.00f gives true.
        /// </summary>
        public static bool OnlyLosers(Instrument instr)
        {
            bool result = false;
            if ((!instr.Fields.ContainsKey((int)FieldsEnum.LAST)) || (!instr.Fields.ContainsKey((int)FieldsEnum.YESTERDAYS_CLOSE))) return false;
            try
            {
                result = ((float)instr.Fields[(int)FieldsEnum.LAST] < (float)instr.Fields[(int)FieldsEnum.YESTERDAYS_CLOSE]);
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return result;
        }
        /// <summary>
        /// Unlike OnlyGainers and OnlyLosers, this reads both prices through
        /// definitions.GetFieldValue, so a null check takes the place of ContainsKey. The test is
        /// exact float equality: 1.2f against 1.2f passes, but values differing only in their last
        /// bit do not.
        /// </summary>
        public static bool OnlyUnchanged(Instrument instr)
        {
            bool result = false;

            object last = WELSAVOGlobals.definitions.GetFieldValue((int)FieldsEnum.LAST, instr);
            object prevClose = WELSAVOGlobals.definitions.GetFieldValue((int)FieldsEnum.YESTERDAYS_CLOSE, instr);
            if ((last == null) || (prevClose == null)) return false;

            try
            {
                result = ((float)last == (float)prevClose);
            }
            catch (Exception e)
            {

                WELSAVOExceptions.LogToConsole(e);
            }
            return result;
        }


        /// <summary>
        /// ORs the seven top-level warrant categories. Evaluation stops at the first true test, so
        /// the order affects only how much work is done. Each category decides from the characters
        /// at positions 7 and 8 of the trimmed RIC, and each catches its own exceptions and returns
        /// false, so an unusable RIC simply fails every category.
        /// </summary>
        public static bool AllWarrants(Instrument instr)
        {
            bool result;
            try
            {
                result = AllWarrantsTSR(instr) || AllCallWarrants(instr) || AllPutWarrants(instr) || AllLinkStructuredWarrants(instr) || AllBasketCallWarrants(instr) || AllBasketPutWarrants(instr) || AllCBBCWarrants(instr);
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// True when the character at index 7 of the RIC is 'W' and index 8 is either a letter or a
        /// digit. A RIC with 'W' followed by a character that is neither, such as '-', fails both
        /// leaves.
        /// </summary>
        public static bool AllWarrantsTSR(Instrument instr)
        {
            bool result;
            try
            {
                result = AllWarrantsTSRLocal(instr) || AllWarrantsTSRForeign(instr);
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Reads RIC, trims it, and requires 'W' at index 7 followed by a letter at index 8. For
        /// example, "ABCDEFGWX" passes and "ABCDEFGW1" fails here but passes the foreign variant. A
        /// trimmed RIC shorter than nine characters throws IndexOutOfRangeException, which the
        /// catch turns into false.
        /// </summary>
        public static bool AllWarrantsTSRLocal(Instrument instr)
        {
            string val;
            bool result;
            try
            {
                // The guard returns false for a null instr, a missing RIC or a null RIC before any
                // character is indexed.
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                val = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                // Char.IsLetter accepts any Unicode letter, not just A to Z.
                result = (val[7] == 'W' && Char.IsLetter(val[8]));
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Same RIC layout as AllWarrantsTSRLocal, but index 8 must be a digit. For example,
        /// "ABCDEFGW1" passes. Char.IsDigit accepts any Unicode decimal digit.
        /// </summary>
        public static bool AllWarrantsTSRForeign(Instrument instr)
        {
            string val;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                val = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (val[7] == 'W' && Char.IsDigit(val[8]));
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// True when the RIC has 'C' at index 7 and passes either the letter or the digit leaf. The
        /// short-circuit OR skips the foreign test once the local test succeeds.
        /// </summary>
        public static bool AllCallWarrants(Instrument instr)
        {
            bool result;
            try
            {
                result = AllCallWarrantsLocal(instr) || AllCallWarrantsForeign(instr);
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Requires 'C' at index 7 and a letter at index 8. For example, "ABCDEFGCK" passes. RICs
        /// shorter than nine characters end in the catch and give false.
        /// </summary>
        public static bool AllCallWarrantsLocal(Instrument instr)
        {
            string type;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                type = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (type[7] == 'C' && Char.IsLetter(type[8]));
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Requires 'C' at index 7 and a digit at index 8. For example, "ABCDEFGC7" passes.
        /// </summary>
        public static bool AllCallWarrantsForeign(Instrument instr)
        {
            string type;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                type = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (type[7] == 'C' && Char.IsDigit(type[8]));
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// The put family is keyed on 'H' at index 7, not 'P'. Like the other composites, it is the
        /// OR of its local and foreign leaves.
        /// </summary>
        public static bool AllPutWarrants(Instrument instr)
        {
            bool result;
            try
            {
                result = AllPutWarrantsLocal(instr) || AllPutWarrantsForeign(instr);
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Requires 'H' at index 7 and a letter at index 8. For example, "ABCDEFGHQ" passes.
        /// </summary>
        public static bool AllPutWarrantsLocal(Instrument instr)
        {
            string type;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                type = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (type[7] == 'H' && Char.IsLetter(type[8]));
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Requires 'H' at index 7 and a digit at index 8. For example, "ABCDEFGH2" passes.
        /// </summary>
        public static bool AllPutWarrantsForeign(Instrument instr)
        {
            string type;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                type = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (type[7] == 'H' && Char.IsDigit(type[8]));
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// The OR of the two 'S'-at-index-7 leaves below, which split on whether index 8 is a
        /// letter or a digit.
        /// </summary>
        public static bool AllLinkStructuredWarrants(Instrument instr)
        {
            bool result;
            try
            {
                result = AllLinkStructuredWarrantsLocal(instr) || AllLinkStructuredWarrantsForeign(instr);
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Requires 'S' at index 7 and a letter at index 8. For example, "ABCDEFGSM" passes.
        /// </summary>
        public static bool AllLinkStructuredWarrantsLocal(Instrument instr)
        {
            string type;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                type = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (type[7] == 'S' && Char.IsLetter(type[8]));
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Requires 'S' at index 7 and a digit at index 8. For example, "ABCDEFGS4" passes.
        /// </summary>
        public static bool AllLinkStructuredWarrantsForeign(Instrument instr)
        {
            string type;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                type = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (type[7] == 'S' && Char.IsDigit(type[8]));
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Only index 7 is checked, for 'Z'; there is no local or foreign split. An eight-character
        /// RIC such as "ABCDEFGZ" is enough here, whereas the leaf tests that read index 8 need
        /// nine characters.
        /// </summary>
        public static bool AllBasketCallWarrants(Instrument instr)
        {
            string type;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                type = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (type[7] == 'Z');
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Like AllBasketCallWarrants, it looks only at index 7, which must be 'Y'. A RIC of eight
        /// or more characters is enough.
        /// </summary>
        public static bool AllBasketPutWarrants(Instrument instr)
        {
            string type;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                type = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (type[7] == 'Y');
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// True when index 7 of the RIC is 'J' or 'K'. Each half catches its own exceptions, so a
        /// short RIC simply gives false.
        /// </summary>
        public static bool AllCBBCWarrants(Instrument instr)
        {
            bool result;
            try
            {
                result = AllCBBCCallBullWarrants(instr) || AllCBBCPutBearWarrants(instr);
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Only index 7 is tested, for 'J'. Index 8 is ignored, so "ABCDEFGJ" passes.
        /// </summary>
        public static bool AllCBBCCallBullWarrants(Instrument instr)
        {
            string type;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                type = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (type[7] == 'J');
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Only index 7 is tested, for 'K'. For example, "ABCDEFGK" passes.
        /// </summary>
        public static bool AllCBBCPutBearWarrants(Instrument instr)
        {
            string type;
            bool result;
            try
            {
                if ((instr == null) || (!instr.Fields.ContainsKey((int)FieldsEnum.RIC)) || instr.Fields[(int)FieldsEnum.RIC] == null)
                {
                    return false;
                }
                type = instr.Fields[(int)FieldsEnum.RIC].ToString().Trim();
                result = (type[7] == 'K');
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// ENTITLEMENT_FLAG must be present, non-null and non-blank after trimming, so "  " fails.
        /// The instrument must then also have a non-null BOARD, the same condition AllCounters
        /// uses.
        /// </summary>
        public static bool OnlyEntitlements(Instrument instr)
        {
            if (!instr.Fields.ContainsKey((int)FieldsEnum.ENTITLEMENT_FLAG) || instr.Fields[(int)FieldsEnum.ENTITLEMENT_FLAG] == null ||
                    instr.Fields[(int)FieldsEnum.ENTITLEMENT_FLAG].ToString().Trim() == "") return false;
            return instr.Fields.ContainsKey((int)FieldsEnum.BOARD) && instr.Fields[(int)FieldsEnum.BOARD] != null;
        }
        /// <summary>
        /// Both odd-lot fields only need to be present and non-null. Their values are not
        /// inspected, so a zero odd-lot volume still passes.
        /// </summary>
        public static bool OddLots(Instrument instr)
        {
            return instr.Fields.ContainsKey((int)FieldsEnum.ODDLOT_VOLUME) && instr.Fields[(int)FieldsEnum.ODDLOT_VOLUME] != null &&
                instr.Fields.ContainsKey((int)FieldsEnum.NO_OF_ODDLOT_TRADES) && instr.Fields[(int)FieldsEnum.NO_OF_ODDLOT_TRADES] != null;
        }
        /// <summary>
        /// A presence test: any non-null BUYING_IN value passes.
        /// </summary>
        public static bool BuyingIn(Instrument instr)
        {
            return instr.Fields.ContainsKey((int)FieldsEnum.BUYING_IN) && instr.Fields[(int)FieldsEnum.BUYING_IN] != null;
        }

        /// <summary>
        /// Reads the character at index 2 of SEGMENT_CN000 and passes when it is 'N', so "XXN"
        /// passes. There is no key check or try/catch, and a value shorter than three characters
        /// raises IndexOutOfRangeException to the caller.
        /// </summary>
        public static bool CTP1bNormalLots(Instrument instr)
        {
            return (instr.Fields[(int)FieldsEnum.SEGMENT_CN000].ToString()[2] == 'N');
        }

        /// <summary>
        /// The shared NAME3 matcher for the ELVENIX filters. It returns false for a null instr, a
        /// missing or null NAME3, or a code shorter than six characters, and it excludes codes
        /// whose characters at positions 4 and 5 are "CS" or "ST". Otherwise it compares the code's
        /// leading characters with type using ordinal string equality. For example, with type
        /// "FKLI": "FKLIAB" passes, "FKLICS" fails on the exclusion, and "FKL" fails on length.
        /// </summary>
        private static bool ELVENIXInstrOfType(Instrument instr, string type)
        {
            // The empty start value is only a default; it is replaced before any test reads it.
            string instrCode = "";
            if (instr != null)
            {
                if (instr.Fields.ContainsKey((int)FieldsEnum.NAME3) && instr.Fields[(int)FieldsEnum.NAME3] != null)
                {
                    instrCode = instr.Fields[(int)FieldsEnum.NAME3].ToString();
                    // Requiring six characters makes Substring(4, 2) safe. It also keeps
                    // Substring(0, type.Length) within range for every prefix passed in this
                    // class, all of which are four characters or fewer.
                    if (instrCode.Length < 6) return false;
                    if (instrCode.Substring(4, 2) == "CS" || instrCode.Substring(4, 2) == "ST")
                        return false;                    
                    // An empty type takes a zero-length prefix, which always equals "", so every
                    // code that survived the checks above matches.
                    return (instrCode.Substring(0, type.Length) == type);
                }

            }
            return false;
        }

        /// <summary>
        /// instr must be non-null, because IsSpecial is read before the helper's own null check.
        /// Special instruments are rejected first. The empty prefix then accepts every non-special
        /// instrument whose NAME3 has at least six characters and no "CS" or "ST" at positions 4
        /// and 5, so "FCPOAB" passes and "FCPOST" fails.
        /// </summary>
        public static bool ELVENIXAllConventional(Instrument instr)
        {
            if (instr.IsSpecial) return false;
            return ELVENIXInstrOfType(instr, "");
        }

        /// <summary>
        /// The Key comparison runs only when the prefix test fails. It accepts the instrument keyed
        /// exactly "MYFKB3_TOTAL" even if that instrument's NAME3 would fail the helper's length or
        /// exclusion checks.
        /// </summary>
        public static bool ELVENIXKlibor(Instrument instr)
        { 
            return (ELVENIXInstrOfType(instr, "FKB3") || instr.Key == "MYFKB3_TOTAL");
        }

        /// <summary>
        /// Uses the same prefix and aggregate key as ELVENIXOkli, so both return identical results.
        /// Only ELVENIXOkli is wired in Init.
        /// </summary>
        public static bool ELVENIXKloffe(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "OKLI") || instr.Key == "MYOKLI_TOTAL");
        }

        /// <summary>
        /// The FKLI prefix on NAME3, or the exact aggregate key. For example, NAME3 "FKLIAB"
        /// passes, and so does Key "MYFKLI_TOTAL" whatever its NAME3 holds.
        /// </summary>
        public static bool ELVENIXFkli(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FKLI") || instr.Key == "MYFKLI_TOTAL");
        }


        /// <summary>
        /// The same prefix-or-aggregate-key rule, using the FUPO prefix.
        /// </summary>
        public static bool ELVENIXFupo(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FUPO") || instr.Key == "MYFUPO_TOTAL");
        }

        /// <summary>
        /// The same prefix-or-aggregate-key rule, using the FGLD prefix.
        /// </summary>
        public static bool ELVENIXFgld(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FGLD") || instr.Key == "MYFGLD_TOTAL");
        }
        /// <summary>
        /// The same prefix-or-aggregate-key rule, using the FPOL prefix.
        /// </summary>
        public static bool ELVENIXFpol(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FPOL") || instr.Key == "MYFPOL_TOTAL");
        }
        /// <summary>
        /// The same prefix-or-aggregate-key rule, using the FTIN prefix.
        /// </summary>
        public static bool ELVENIXFtin(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FTIN") || instr.Key == "MYFTIN_TOTAL");
        }


        /// <summary>
        /// The OKLI prefix on NAME3, or the exact key "MYOKLI_TOTAL".
        /// </summary>
        public static bool ELVENIXOkli(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "OKLI") || instr.Key == "MYOKLI_TOTAL");
        }

        /// <summary>
        /// The three-character prefix "FMG" also matches every code that the FMG3, FMG5 and FMGA
        /// filters accept, so "FMG3AB" passes both this filter and ELVENIXMg3. No aggregate key is
        /// accepted here.
        /// </summary>
        public static bool ELVENIXMgs(Instrument instr)
        {
            return ELVENIXInstrOfType(instr, "FMG");
        }

        /// <summary>
        /// The four-character prefix narrows the match compared with ELVENIXMgs: "FMG3AB" passes,
        /// but "FMG5AB" does not.
        /// </summary>
        public static bool ELVENIXMg3(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FMG3") || instr.Key == "MYFMG3_TOTAL");
        }
        /// <summary>
        /// Same rule as ELVENIXMg3 with the FMG5 prefix and its aggregate key.
        /// </summary>
        public static bool ELVENIXMg5(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FMG5") || instr.Key == "MYFMG5_TOTAL");
        }

        /// <summary>
        /// Same rule with the FMGA prefix and the exact key "MYFMGA_TOTAL".
        /// </summary>
        public static bool ELVENIXMga(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FMGA") || instr.Key == "MYFMGA_TOTAL");
        }

        /// <summary>
        /// The FCPO prefix on NAME3, or the exact aggregate key "MYFCPO_TOTAL".
        /// </summary>
        public static bool ELVENIXFcpo(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FCPO") || instr.Key == "MYFCPO_TOTAL");
        }

        /// <summary>
        /// The FPKO prefix on NAME3, or the exact aggregate key "MYFPKO_TOTAL".
        /// </summary>
        public static bool ELVENIXFpko(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FPKO") || instr.Key == "MYFPKO_TOTAL");
        }

        /// <summary>
        /// Unlike the per-product filters, this one matches the whole PRODUCT_CODE value rather
        /// than a NAME3 prefix, so "FTELX" fails. Only the key's presence is checked, so a null
        /// stored value would throw from ToString, and nothing here catches it.
        /// </summary>
        public static bool ELVENIXSsf(Instrument instr)
        {
            if(instr.Fields.ContainsKey((int)FieldsEnum.PRODUCT_CODE) && 
                (instr.Fields[(int)FieldsEnum.PRODUCT_CODE].ToString() == "FTEL" || instr.Fields[(int)FieldsEnum.PRODUCT_CODE].ToString() == "FSGB" || instr.Fields[(int)FieldsEnum.PRODUCT_CODE].ToString() == "FRHB" 
                || instr.Fields[(int)FieldsEnum.PRODUCT_CODE].ToString() == "FIOI" || instr.Fields[(int)FieldsEnum.PRODUCT_CODE].ToString() == "FGEN" || instr.Fields[(int)FieldsEnum.PRODUCT_CODE].ToString() == "FSGB"))
                return true;
            return false;
        }

        /// <summary>
        /// The per-product filters from here on match a NAME3 prefix through ELVENIXInstrOfType
        /// rather than PRODUCT_CODE, plus an exact Key fallback.
        /// </summary>
        public static bool ELVENIXSsfAir(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FAIR") || instr.Key == "MYFAIR_TOTAL");
        }

        /// <summary>
        /// The FAMM prefix on NAME3, or the exact Key "MYFAMM_TOTAL".
        /// </summary>
        public static bool ELVENIXSsfAmm(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FAMM") || instr.Key == "MYFAMM_TOTAL");
        }
        /// <summary>
        /// The FBRS prefix on NAME3, or the exact Key "MYFBRS_TOTAL".
        /// </summary>
        public static bool ELVENIXSsfBrs(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FBRS") || instr.Key == "MYFBRS_TOTAL");
        }

        /// <summary>
        /// The FBST prefix on NAME3. The Key fallback here is the exact string "MYBST_TOTAL".
        /// </summary>
        public static bool ELVENIXSsfBst(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FBST") || instr.Key == "MYBST_TOTAL");
        }

        /// <summary>
        /// The FGEN prefix on NAME3, or the exact Key "MYFGEN_TOTAL".
        /// </summary>
        public static bool ELVENIXSsfGen(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FGEN") || instr.Key == "MYFGEN_TOTAL");
        }

        /// <summary>
        /// The FIOI prefix on NAME3, or the exact Key "MYFIOI_TOTAL".
        /// </summary>
        public static bool ELVENIXSsfIoi(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FIOI") || instr.Key == "MYFIOI_TOTAL");
        }

        /// <summary>
        /// The FRHB prefix on NAME3, or the exact Key "MYFRHB_TOTAL".
        /// </summary>
        public static bool ELVENIXSsfRhb(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FRHB") || instr.Key == "MYFRHB_TOTAL");
        }

        /// <summary>
        /// The FSGB prefix on NAME3. The Key fallback here is the exact string "MYSGB_TOTAL".
        /// </summary>
        public static bool ELVENIXSsfSgb(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FSGB") || instr.Key == "MYSGB_TOTAL");
        }

        /// <summary>
        /// The FTEL prefix on NAME3. The Key fallback here is the exact string "MYTEL_TOTAL".
        /// </summary>
        public static bool ELVENIXSsfTel(Instrument instr)
        {
            return (ELVENIXInstrOfType(instr, "FTEL") || instr.Key == "MYTEL_TOTAL");
        }


        /// <summary>
        /// Looks up instr.Key in the BTSIndexConstituents list stored under "MYX020000000".
        /// List.BinarySearch only finds entries reliably when the list is sorted ascending under
        /// the default string comparer. The filter returns false when the key is absent. A null
        /// instr fails on instr.Key, and the exception is logged and gives false.
        /// </summary>
        public static bool OnlyKLCICompositionBts(Instrument instr)
        {
            try
            {
                // ContainsKey followed by the indexer makes two lookups. The pair keeps the
                // indexer from throwing for an absent key.
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX020000000"))
                {
                    // BinarySearch gives a non-negative index on a hit and a negative complement
                    // on a miss, so the ">= 0" comparison is the membership test.
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX020000000"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }

        /// <summary>
        /// Same sorted-list membership test as OnlyKLCICompositionBts, under the key
        /// "MYX000300008". The BTS index filters below all share this shape.
        /// </summary>
        public static bool OnlyIndexCONSTRUCTNBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX000300008"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX000300008"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX000100002". Whatever loads this list must keep it
        /// sorted, or members may be reported missing.
        /// </summary>
        public static bool OnlyIndexCONSUMERBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX000100002"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX000100002"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX086700006". Unlike the KLSE FA40 filter, this one uses
        /// binary search instead of a linear Contains.
        /// </summary>
        public static bool OnlyIndexFA40Bts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX086700006"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX086700006"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX086100009".
        /// </summary>
        public static bool OnlyIndexFBM100Bts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX086100009"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX086100009"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX087000000".
        /// </summary>
        public static bool OnlyIndexFBM2BRDBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX087000000"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX087000000"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX086200007".
        /// </summary>
        public static bool OnlyIndexFBM30Bts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX086200007"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX086200007"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX086300005".
        /// </summary>
        public static bool OnlyIndexFBM70Bts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX086300005"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX086300005"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX086500000".
        /// </summary>
        public static bool OnlyIndexFBMEMASBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX086500000"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX086500000"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX086600008".
        /// </summary>
        public static bool OnlyIndexFBMFLGBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX086600008"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX086600008"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX086900002".
        /// </summary>
        public static bool OnlyIndexFBMHIJRAHBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX086900002"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX086900002"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX087100008".
        /// </summary>
        public static bool OnlyIndexFBMMDQBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX087100008"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX087100008"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX086400003".
        /// </summary>
        public static bool OnlyIndexFBMSCAPBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX086400003"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX086400003"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX086800004".
        /// </summary>
        public static bool OnlyIndexFBMSHABts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX086800004"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX086800004"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX001000003".
        /// </summary>
        public static bool OnlyIndexFINANCEBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX001000003"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX001000003"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX000200000".
        /// </summary>
        public static bool OnlyIndexINDPRODBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX000200000"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX000200000"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX030000008".
        /// </summary>
        public static bool OnlyIndexINDUSTRIALBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX030000008"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX030000008"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX003000001".
        /// </summary>
        public static bool OnlyIndexMININGBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX003000001"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX003000001"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX002500001".
        /// </summary>
        public static bool OnlyIndexPLANTATIONBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX002500001"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX002500001"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX002000002".
        /// </summary>
        public static bool OnlyIndexPROPERTIESBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX002000002"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX002000002"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX000500003".
        /// </summary>
        public static bool OnlyIndexTECHNOLOGYBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX000500003"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX000500003"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX000400006".
        /// </summary>
        public static bool OnlyIndexTRADSERVBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX000400006"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX000400006"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX005000009".
        /// </summary>
        public static bool OnlyIndexREITBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX005000009"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX005000009"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX006100006".
        /// </summary>
        public static bool OnlyIndexENERGYBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX006100006"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX006100006"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX006200004".
        /// </summary>
        public static bool OnlyIndexHEALTHCAREBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX006200004"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX006200004"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX006300002".
        /// </summary>
        public static bool OnlyIndexTELECOMMEDIABts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX006300002"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX006300002"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX006400000".
        /// </summary>
        public static bool OnlyIndexTRANSPORTBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX006400000"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX006400000"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same sorted-list test, under "MYX006500007".
        /// </summary>
        public static bool OnlyIndexUTILITYBts(Instrument instr)
        {
            try
            {
                if (WELSAVOGlobals.marketDataMap.BTSIndexConstituents.ContainsKey("MYX006500007"))
                {
                    return (WELSAVOGlobals.marketDataMap.BTSIndexConstituents["MYX006500007"].BinarySearch(instr.Key)
                        >= 0);
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Passes when BTS_BOARD, converted with ToString, equals "1" exactly. A boxed int 1 and
        /// the string "1" both pass. There is no trimming, so " 1" and "01" fail, unlike the status
        /// filters, which normalise their values.
        /// </summary>
        public static bool OnlyMainBoardBts(Instrument instr)
        {
            try
            {
                if (instr != null && instr.Fields.ContainsKey((int)FieldsEnum.BTS_BOARD)
                    && instr.Fields[(int)FieldsEnum.BTS_BOARD] != null)
                {
                    string keyVal = instr.Fields[(int)FieldsEnum.BTS_BOARD].ToString();
                    return keyVal == "1";
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same whole-value BTS_BOARD comparison as OnlyMainBoardBts, with "2". A value of "20"
        /// fails because the entire string must match.
        /// </summary>
        public static bool Only2ndBoardBts(Instrument instr)
        {
            try
            {
                if (instr != null && instr.Fields.ContainsKey((int)FieldsEnum.BTS_BOARD)
                    && instr.Fields[(int)FieldsEnum.BTS_BOARD] != null)
                {
                    string keyVal = instr.Fields[(int)FieldsEnum.BTS_BOARD].ToString();
                    return keyVal == "2";
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same BTS_BOARD comparison, with "3". This board test is separate from the RIC-based
        /// warrant filters, so an instrument can pass one without the other.
        /// </summary>
        public static bool OnlyWarrantsBoard(Instrument instr)
        {
            try
            {
                if (instr != null && instr.Fields.ContainsKey((int)FieldsEnum.BTS_BOARD)
                    && instr.Fields[(int)FieldsEnum.BTS_BOARD] != null)
                {
                    string keyVal = instr.Fields[(int)FieldsEnum.BTS_BOARD].ToString();
                    return keyVal == "3";
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same BTS_BOARD comparison, with "4".
        /// </summary>
        public static bool OnlyMesdaqBoardBts(Instrument instr)
        {
            try
            {
                if (instr != null && instr.Fields.ContainsKey((int)FieldsEnum.BTS_BOARD)
                    && instr.Fields[(int)FieldsEnum.BTS_BOARD] != null)
                {
                    string keyVal = instr.Fields[(int)FieldsEnum.BTS_BOARD].ToString();
                    return keyVal == "4";
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same BTS_BOARD comparison, with "5".
        /// </summary>
        public static bool OnlyBondLoanBoard(Instrument instr)
        {
            try
            {
                if (instr != null && instr.Fields.ContainsKey((int)FieldsEnum.BTS_BOARD)
                    && instr.Fields[(int)FieldsEnum.BTS_BOARD] != null)
                {
                    string keyVal = instr.Fields[(int)FieldsEnum.BTS_BOARD].ToString();
                    return keyVal == "5";
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
        /// <summary>
        /// Same BTS_BOARD comparison, with "6". A null instr or a missing or null BTS_BOARD gives
        /// false without raising an exception.
        /// </summary>
        public static bool OnlyETFBoard(Instrument instr)
        {
            try
            {
                if (instr != null && instr.Fields.ContainsKey((int)FieldsEnum.BTS_BOARD)
                    && instr.Fields[(int)FieldsEnum.BTS_BOARD] != null)
                {
                    string keyVal = instr.Fields[(int)FieldsEnum.BTS_BOARD].ToString();
                    return keyVal == "6";
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }
    }
}
