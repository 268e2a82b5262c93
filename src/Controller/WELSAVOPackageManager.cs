/*
 * Keeps a table from view URI strings to numeric feature IDs, and a set of on/off flags for client
 * features. The constructor fills the table once, and many URIs share one ID, so the table groups
 * views under a feature number. PerformInitialLocks reads the session's feature ID list and first
 * turns a fixed set of main window features off. It then turns back on each one whose ID is
 * present and records it in a private flag that a read-only property exposes. Until
 * PerformInitialLocks has run, every flag reads false, and it needs the global session and main
 * window to be set beforehand.
 */
using System;
using System.Collections.Generic;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

namespace FenneDor.Controller
{
    /// <summary>
    /// Flags start false and change only inside PerformInitialLocks, apart from DDEEnabled, whose
    /// setter lets other code write that flag directly.
    /// </summary>
    internal class WELSAVOPackageManager
    {
        #region Worksheet Multiple Enabled

        /// <summary>
        /// Becomes true only when the session list holds feature ID 1, in the same step that
        /// enables multiple worksheets on the main window.
        /// </summary>
        private bool worksheetMultipleEnabled = false;

        public bool WorksheetMultipleEnabled { get { return worksheetMultipleEnabled; } }

        #endregion

        #region WorksheetMultiSplitEnabled

        /// <summary>
        /// Set by feature ID 2, together with the main window's multiple screen splits.
        /// </summary>
        private bool worksheetMultiSplitEnabled = false;

        public bool WorksheetMultiSplitEnabled { get { return worksheetMultiSplitEnabled; } }

        #endregion

        #region Save Window Content Enabled

        /// <summary>
        /// Set by feature ID 4, which also enables saving view content on the main window.
        /// </summary>
        private bool saveViewContentEnabled = false;

        public bool SaveViewContentEnabled { get { return saveViewContentEnabled; } }

        #endregion

        #region Keyboard Shortcuts Enabled

        private bool keyboardShortcutsEnabled = false;

        #endregion

        #region Quick counter search

        /// <summary>
        /// Set by feature ID 5, alongside the main window's quick counter search.
        /// </summary>
        private bool quickCounterSearchEnabled = false;

        public bool QuickCounterSearchEnabled { get { return quickCounterSearchEnabled; } }

        #endregion

        #region Customize Appearance

        /// <summary>
        /// Set by feature ID 6, which also enables appearance customization in the main window.
        /// </summary>
        private bool customizeAppearanceEnabled = false;

        public bool CustomizeAppearanceEnabled { get { return customizeAppearanceEnabled; } }

        /// <summary>
        /// Set by feature ID 7. Unlike ID 6 it makes no main window call, so this property is the
        /// only place the result shows.
        /// </summary>
        private bool customizeStandardGridViewEnabled = false;

        public bool CustomizeStandardGridViewEnabled { get { return customizeStandardGridViewEnabled; } }

        #endregion

        #region Alert

        /// <summary>
        /// Set by feature ID 49, together with the main window's alert feature.
        /// </summary>
        private bool alertEnabled = false;

        public bool AlertEnabled { get { return alertEnabled; } }

        #endregion

        #region DDE

        /// <summary>
        /// Set by feature ID 52. After the feature loop, a false value here stops the DDE server
        /// and clears the cached DDE setting.
        /// </summary>
        private bool ddeEnabled = false;
        /// <summary>
        /// This is the only flag with a public setter. A write here after PerformInitialLocks
        /// changes the property without calling the main window or touching the DDE server.
        /// </summary>
        public bool DDEEnabled { get { return ddeEnabled; } set { ddeEnabled = value; } }

        #endregion

        #region Price Queue

        /// <summary>
        /// Set only by feature ID 41; no main window method is called for it.
        /// </summary>
        private bool queuePricesEnabled = false;

        public bool QueuePricesEnabled { get { return queuePricesEnabled; } }

        #endregion

        #region Market Data Tracking 1 & 50 days

        /// <summary>
        /// Set by feature IDs 42 and 43 respectively, each independent of the other, with no main
        /// window call.
        /// </summary>
        private bool tracking1DayEnabled = false;
        private bool tracking50DaysEnabled = false;
        public bool Tracking1DayEnabled { get { return tracking1DayEnabled; } }
        public bool Tracking50DaysEnabled { get { return tracking50DaysEnabled; } }

        #endregion

        #region Business Done & Order Activity

        /// <summary>
        /// Set by feature ID 44. Like the other IDs from 41 to 48, it only records a flag and calls
        /// nothing on the main window.
        /// </summary>
        private bool businessDoneEnabled = false;

        public bool BusinessDoneEnabled { get { return businessDoneEnabled; } }

        #endregion

        #region Detailes Page Enabled

        /// <summary>
        /// Set by feature ID 45.
        /// </summary>
        private bool detailesPageEnabled = false;

        public bool DetailesPageEnabled { get { return detailesPageEnabled; } }

        #endregion

        #region Charts enabled

        /// <summary>
        /// Set by feature IDs 46 and 47 respectively.
        /// </summary>
        private bool intradayChartEnabled = false;
        private bool historicalChartEnabled = false;

        public bool IntradayChartEnabled { get { return intradayChartEnabled; } }
        public bool HistoricalChartEnabled { get { return historicalChartEnabled; } }

        #endregion

        #region Favoriate Counter Enabled

        /// <summary>
        /// Set by feature ID 48.
        /// </summary>
        private bool favoriteCounterEnabled = false;

        public bool FavoriteCounterEnabled { get { return favoriteCounterEnabled; } }

        #endregion

        #region Portfolio Manager Enabled

        /// <summary>
        /// Set by feature ID 50, which also enables the portfolio manager on the main window.
        /// </summary>
        private bool portfolioManagerEnabled = false;

        public bool PortfolioManagerEnabled { get { return portfolioManagerEnabled; } }

        #endregion

        #region UriToFeatureIDMapping

        private Dictionary<string, int> uriToFeatureIDMap = new Dictionary<string, int>();

        /// <summary>
        /// Returns the live dictionary rather than a copy, so additions or changes made through
        /// this property alter the table every caller sees.
        /// </summary>
        public Dictionary<string, int> UriToFeatureIDMap { get { return uriToFeatureIDMap; } }

        #endregion

        /// <summary>
        /// Fills the table with fixed entries and reads no session state, so the map is the same
        /// whichever features the session holds.
        /// </summary>
        public WELSAVOPackageManager()
        {
            // Market Data
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/quotes"] = 101;
            // Each line uses the indexer, so a repeated key would silently overwrite the earlier
            // value rather than throw as Add would.
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/mostactive"] = 102;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/topgainers"] = 103;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/toplosers"] = 104;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/mostactive20"] = 105;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/topgainers20"] = 106;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/toplosers20"] = 107;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/syariah"] = 108;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/warrants"] = 109;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/warrantstsr"] = 109;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/warrantstsrlocal"] = 109;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/warrantstsrforeign"] = 109;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/callwarrants"] = 109;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/callwarrantslocal"] = 109;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/callwarrantsforeign"] = 109;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/fundamental"] = 110;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/entitlements"] = 111;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/oddlots"] = 112;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/buyingin"] = 113;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/dbt"] = 114;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/SuspendedCounters"] = 115;
            uriToFeatureIDMap["fisview:///scoreboard/ctp1b/default"] = 116;
            uriToFeatureIDMap["fisview:///detailedscoreboard/ctp1b/default"] = 117;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/AllIndexListing"] = 118;

            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/queueprices"] = 141;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/oddlotbuyingin"] = 190;

            // BTS
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/klcicontr"] = 121;

            // BTS Index All
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indconstrctn"] = 119;
            // All index grid URIs in this block resolve to the single ID 119. That is the same
            // number the downloader checks before loading BTS index components.
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indconsumer"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfa40"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfbm100"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfbm2brd"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfbm30"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfbm70"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfbmemas"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfbmflg"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfbmhijrah"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfbmmdq"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfbmscap"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfbmsha"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indfinance"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indindprod"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indindustrial"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indmining"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indplantation"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indproperty"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indtechnology"] = 119;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/indtradserv"] = 119;

            // All board grids share ID 120.
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/boardmain"] = 120;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/board2nd"] = 120;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/boardwarrants"] = 120;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/boardmesdaq"] = 120;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/boardbondloan"] = 120;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/boardetf"] = 120;

            // These paths have no grid segment and put the market name last. The ELVENIX, bond,
            // forex and world index blocks below repeat this shape with their own IDs.
            uriToFeatureIDMap["fisview:///queueprices/ctp1b"] = 141;
            uriToFeatureIDMap["fisview:///tracking/ctp1b"] = 142;
            uriToFeatureIDMap["fisview:///businessdone/ctp1b"] = 144;
            // The historical chart maps to 147 and the intraday chart to 146, the reverse of the
            // line order; the detail page is 145.
            uriToFeatureIDMap["fisview:///chart/historical/ctp1b"] = 147;
            uriToFeatureIDMap["fisview:///chart/intraday/ctp1b"] = 146;
            uriToFeatureIDMap["fisview:///detailshtml/ctp1b"] = 145;

            // Archived Data
            uriToFeatureIDMap["fisview:///archiveddata/historical/newlisted"] = 122;
            // Archived views split by their third segment: every historical path maps to 122 and
            // every forthcoming path to 123.
            uriToFeatureIDMap["fisview:///archiveddata/historical/delisted"] = 122;
            uriToFeatureIDMap["fisview:///archiveddata/historical/entitlement"] = 122;
            uriToFeatureIDMap["fisview:///archiveddata/historical/suspension"] = 122;
            uriToFeatureIDMap["fisview:///archiveddata/historical/changestock"] = 122;
            uriToFeatureIDMap["fisview:///archiveddata/historical/warrantTSR"] = 122;
            uriToFeatureIDMap["fisview:///archiveddata/historical/historicalOHLCV"] = 122;

            uriToFeatureIDMap["fisview:///archiveddata/forthcoming/newlisted"] = 123;
            uriToFeatureIDMap["fisview:///archiveddata/forthcoming/delisted"] = 123;
            uriToFeatureIDMap["fisview:///archiveddata/forthcoming/entitlement"] = 123;
            uriToFeatureIDMap["fisview:///archiveddata/forthcoming/suspension"] = 123;
            uriToFeatureIDMap["fisview:///archiveddata/forthcoming/changestock"] = 123;
            uriToFeatureIDMap["fisview:///archiveddata/forthcoming/warrantTSR"] = 123;
            // This key uses a biq segment rather than archiveddata, yet it still maps to 123 with
            // the forthcoming group.
            uriToFeatureIDMap["fisview:///biq/forthcoming/warrantTSR"] = 123;

            // User Config
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/customizable1"] = 140;
            // The three ctp1b customizable grids share ID 140.
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/customizable2"] = 140;
            uriToFeatureIDMap["fisview:///stddatagrid/ctp1b/customizable3"] = 140;

            // ELVENIX
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/allconventional"] = 501;

            // Every ELVENIX grid except allconventional maps to 502; allconventional and the
            // ELVENIX detail views use 501.
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/klibor"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/fmg3"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/fmg5"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/fmga"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/fkli"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/okli"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/fcpo"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/fpko"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/fupo"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/ssfair"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/ssfamm"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/ssfbrs"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/ssfbst"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/ssfgen"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/ssfioi"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/ssfrhb"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/ssfsgb"] = 502;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/ssftel"] = 502;

            // The ELVENIX detail views, charts and customizable grids all reuse 501, not a separate
            // per-view feature.
            uriToFeatureIDMap["fisview:///queueprices/elvenix"] = 501;
            uriToFeatureIDMap["fisview:///tracking/elvenix"] = 501;
            uriToFeatureIDMap["fisview:///businessdone/elvenix"] = 501;
            uriToFeatureIDMap["fisview:///chart/historical/elvenix"] = 501;
            uriToFeatureIDMap["fisview:///chart/intraday/elvenix"] = 501;
            uriToFeatureIDMap["fisview:///detailshtml/elvenix"] = 501;

            // ELVENIX customizable grids use 501, whereas the ctp1b customizable grids above use
            // 140.
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/customizable1"] = 501;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/customizable2"] = 501;
            uriToFeatureIDMap["fisview:///stddatagrid/elvenix/customizable3"] = 501;

            // BNM Bond
            uriToFeatureIDMap["fisview:///stddatagrid/bnmbond/obswi"] = 601;
            // Every BNM bond URI, whether a grid or a detail view, maps to 601.
            uriToFeatureIDMap["fisview:///stddatagrid/bnmbond/reposbba"] = 601;
            uriToFeatureIDMap["fisview:///stddatagrid/bnmbond/sbl"] = 601;
            uriToFeatureIDMap["fisview:///stddatagrid/bnmbond/reallotment"] = 601;
            uriToFeatureIDMap["fisview:///stddatagrid/bnmbond/stocksummary"] = 601;
            uriToFeatureIDMap["fisview:///stddatagrid/bnmbond/issuerinfo"] = 601;
            uriToFeatureIDMap["fisview:///stddatagrid/bnmbond/instrumentinfo"] = 601;
            uriToFeatureIDMap["fisview:///stddatagrid/bnmbond/facilitysummary"] = 601;
            uriToFeatureIDMap["fisview:///stddatagrid/bnmbond/stockcouponinfo"] = 601;
            uriToFeatureIDMap["fisview:///stddatagrid/bnmbond/bpi"] = 601;

            // The bond set has no chart entries, unlike the ctp1b and ELVENIX sets, so a chart URI
            // ending in bnmbond finds no key here.
            uriToFeatureIDMap["fisview:///queueprices/bnmbond"] = 601;
            uriToFeatureIDMap["fisview:///tracking/bnmbond"] = 601;
            uriToFeatureIDMap["fisview:///businessdone/bnmbond"] = 601;
            uriToFeatureIDMap["fisview:///detailshtml/bnmbond"] = 601;

            // FX Rate
            uriToFeatureIDMap["fisview:///stddatagrid/forex/spotrates"] = 801;
            // All forex URIs map to 801; there is no queueprices or businessdone entry for forex.
            uriToFeatureIDMap["fisview:///stddatagrid/forex/futurerates"] = 801;
            uriToFeatureIDMap["fisview:///stddatagrid/forex/spotcrossrates"] = 801;
            uriToFeatureIDMap["fisview:///tracking/forex"] = 801;
            uriToFeatureIDMap["fisview:///chart/historical/forex"] = 801;
            uriToFeatureIDMap["fisview:///chart/intraday/forex"] = 801;
            uriToFeatureIDMap["fisview:///detailshtml/forex"] = 801;

            // World Indices:
            uriToFeatureIDMap["fisview:///stddatagrid/wi/majorindices"] = 701;
            // World indices map to 701 and have a historical chart key but no intraday chart key.
            uriToFeatureIDMap["fisview:///tracking/wi"] = 701;
            uriToFeatureIDMap["fisview:///chart/historical/wi"] = 701;
            uriToFeatureIDMap["fisview:///detailshtml/wi"] = 701;

            // News
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=0"] = 81;
            // News keys include the query string, so parameter order and formatting must match
            // exactly. For example, "?categoryID=20&sourceID=1" would miss this entry.
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=20"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=21"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=22"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=26"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=30"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=31"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=32"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=33"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=34"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=35"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=36"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=37"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=38"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=39"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=42"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=43"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=44"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=45"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=46"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=47"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=48"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=49"] = 81;
            uriToFeatureIDMap["fisview:///news/default?sourceID=1&categoryID=50"] = 81;

            // Sources 11 and 10 each have only a category 0 key, mapping to 82 and 85
            // respectively.
            uriToFeatureIDMap["fisview:///news/default?sourceID=11&categoryID=0"] = 82;

            uriToFeatureIDMap["fisview:///news/default?sourceID=10&categoryID=0"] = 85;

            // Source 6 covers categories 0 and 3 through 19, all mapping to 87.
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=0"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=3"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=4"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=5"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=6"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=7"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=8"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=9"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=10"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=11"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=12"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=13"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=14"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=15"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=16"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=17"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=18"] = 87;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=19"] = 87;

            // Keys that join two category numbers with a comma map to -1 instead of 87, so a
            // lookup on them does not return the source 6 feature ID.
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=7,6"] = -1;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=10,3"] = -1;
            uriToFeatureIDMap["fisview:///news/default?sourceID=6&categoryID=11,4"] = -1;
        }

        /// <summary>
        /// Fields are only ever set to true here, never reset. A second call with a shorter list
        /// would leave earlier flags true even though the window calls start again from false.
        /// </summary>
        public void PerformInitialLocks()
        {
            // Any exception, such as one from a null session or main window, is logged and
            // swallowed. Steps already done stay in effect and the rest are skipped.
            try
            {
                // The switch below walks this list. IDs with no case are ignored, and a repeated
                // ID just repeats the same enable call.
                List<int> features = WELSAVOGlobals.session.FeatureIDList;

                // By default, let's lock them all and let our package manager decide what to display and what not to display.
                WELSAVOGlobals.mainWindow.EnableMultipleWorksheets(false);
                WELSAVOGlobals.mainWindow.EnableMultipleScreenSplits(false);
                // The nine false calls in this block pair one-to-one with the nine cases below
                // that call the main window. A new window-backed feature therefore needs both a
                // false call here and a true call in its case.
                WELSAVOGlobals.mainWindow.EnableSaveWELSAVOViewContent(false);
                WELSAVOGlobals.mainWindow.EnableQuickCounterSearch(false);
                WELSAVOGlobals.mainWindow.EnableCustomizeAppearance(false);
                WELSAVOGlobals.mainWindow.EnableWELSAVODownloader(false);
                WELSAVOGlobals.mainWindow.EnableDDE(false);
                WELSAVOGlobals.mainWindow.EnableAlert(false);
                WELSAVOGlobals.mainWindow.EnablePortfolioManager(false);

                // Example: a list of {1, 52, 999} enables multiple worksheets and DDE, ignores
                // 999, and leaves every other window feature off from the step above.
                foreach (int featureID in features)
                {
                    switch (featureID)
                    {
                        case 1:
                            WELSAVOGlobals.mainWindow.EnableMultipleWorksheets(true);
                            worksheetMultipleEnabled = true;
                            break;
                        case 2:
                            WELSAVOGlobals.mainWindow.EnableMultipleScreenSplits(true);
                            worksheetMultiSplitEnabled = true;
                            break;
                        case 4:
                            WELSAVOGlobals.mainWindow.EnableSaveWELSAVOViewContent(true);
                            saveViewContentEnabled = true;
                            break;

                        case 5:
                            WELSAVOGlobals.mainWindow.EnableQuickCounterSearch(true);
                            quickCounterSearchEnabled = true;
                            break;

                        case 6:
                            WELSAVOGlobals.mainWindow.EnableCustomizeAppearance(true);
                            customizeAppearanceEnabled = true;
                            break;

                        case 7:
                            customizeStandardGridViewEnabled = true;
                            break;

                        // ID 51 enables the downloader on the main window but sets no field, so no
                        // property of this class reflects it.
                        case 51:
                            WELSAVOGlobals.mainWindow.EnableWELSAVODownloader(true);
                            break;

                        case 52:
                            WELSAVOGlobals.mainWindow.EnableDDE(true);
                            ddeEnabled = true;
                            break;

                        case 49:
                            WELSAVOGlobals.mainWindow.EnableAlert(true);
                            alertEnabled = true;
                            break;

                        case 41:
                            queuePricesEnabled = true;
                            break;

                        case 42:
                            tracking1DayEnabled = true;
                            break;
                        case 43:
                            tracking50DaysEnabled = true;
                            break;

                        case 44:
                            businessDoneEnabled = true;
                            break;

                        case 45:
                            detailesPageEnabled = true;
                            break;

                        case 46:
                            intradayChartEnabled = true;
                            break;

                        case 47:
                            historicalChartEnabled = true;
                            break;

                        case 48:
                            favoriteCounterEnabled = true;
                            break;

                        case 50:
                            WELSAVOGlobals.mainWindow.EnablePortfolioManager(true);
                            portfolioManagerEnabled = true;
                            break;
                    }
                }

                // Checked after the loop, once every ID has been seen. With no ID 52 in the list,
                // besides the window lock, the server is stopped and the cached UI setting is
                // forced off.
                if (!ddeEnabled)
                {
                    // Stop is called whenever 52 is absent, whether or not anything else has
                    // started the server.
                    WELSAVOGlobals.ddeServer.Stop();
                    WELSAVOGlobals.uiConfigCache.DDEEnabled = false;
                }
            }
            catch (Exception x)
            {
                // Logging is the only handling: the method returns normally and callers get no
                // signal of the failure.
                WELSAVOExceptions.LogToConsole(x);
            }
        }

    }
}
