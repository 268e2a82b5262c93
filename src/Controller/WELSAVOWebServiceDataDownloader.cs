/*
 * Runs the start-up data load on a BackgroundWorker and raises DownloadComplete when it finishes.
 * StartDownload queues DoWork, which checks the session's feature ID list and loads only the data
 * sets whose IDs are present. Along the way it moves the splash screen progress forward in steps
 * up to 100. It then loads user settings, recent news headlines and market holidays for every
 * session. Any exception stops the remaining steps and is logged, and the completed handler still
 * raises DownloadComplete.
 */
using System;
using System.ComponentModel;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

namespace FenneDor.Controller
{
    internal class WELSAVOWebServiceDataDownloader
    {
        /// <summary>
        /// Created and wired once in the constructor; every StartDownload on this instance reuses
        /// it.
        /// </summary>
        private BackgroundWorker webServiceDataDownloaderBackgroundWorker;

        /// <summary>
        /// Raised with null EventArgs, so handlers must not read members of e.
        /// </summary>
        public event EventHandler DownloadComplete;

        /// <summary>
        /// Only wires the handlers; no work starts until StartDownload.
        /// </summary>
        public WELSAVOWebServiceDataDownloader()
        {
            webServiceDataDownloaderBackgroundWorker = new BackgroundWorker();
            webServiceDataDownloaderBackgroundWorker.DoWork += new DoWorkEventHandler(webServiceDataDownloaderBackgroundWorker_DoWork);
            webServiceDataDownloaderBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(webServiceDataDownloaderBackgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// DoWork catches every exception, so e.Error is null here and DownloadComplete fires on
        /// both success and failure.
        /// </summary>
        private void webServiceDataDownloaderBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (DownloadComplete != null) DownloadComplete(this, null);
        }

        public void StartDownload()
        {
            // Returns at once while the load runs on a background thread. RunWorkerAsync throws
            // InvalidOperationException if the worker is still busy from a previous call.
            webServiceDataDownloaderBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs off the calling thread, so everything reached through WELSAVOGlobals here,
        /// including splashScreen.Progress, is touched from a background thread.
        /// </summary>
        private void webServiceDataDownloaderBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {

                // ============================================================
                //   Start preparing data from WebServices has started
                // ============================================================

                // Load boards and sectors info
                if (WELSAVOGlobals.session.FeatureIDList.Contains(101) || WELSAVOGlobals.session.FeatureIDList.Contains(116))
                {
                    // Either ID 101 or 116 triggers both loads, and the snapshot load follows the
                    // boards and sectors load.
                    WELSAVOWebServiceDataOperations.LoadBoardsAndSectorsInfo();
                    WELSAVOGlobals.splashScreen.Progress = 10;

                    WELSAVOWebServiceDataOperations.LoadCTP1bSnapshotDataFromCSV();
                    WELSAVOGlobals.splashScreen.Progress = 30;
                }

                // Prefill elvenix lnstsum
                if (WELSAVOGlobals.session.FeatureIDList.Contains(501) || WELSAVOGlobals.session.FeatureIDList.Contains(502))
                {
                    // IDs 501 or 502 trigger the ELVENIX snapshot, matching the two ELVENIX IDs
                    // used in the package manager's URI table.
                    WELSAVOWebServiceDataOperations.LoadELVENIXSnapshotDataFromCSV();
                    WELSAVOGlobals.splashScreen.Progress = 40;
                }

                // Quote
                if (WELSAVOGlobals.session.FeatureIDList.Contains(101))
                {
                    // ID 101 is checked again here, so a session with 101 runs both this block and
                    // the one above, while 116 alone skips this one.
                    WELSAVOWebServiceDataOperations.LoadCTPFundamentalInfo();
                    WELSAVOGlobals.splashScreen.Progress = 50;
                }

                // Odd Lot
                if (WELSAVOGlobals.session.FeatureIDList.Contains(112))
                    WELSAVOWebServiceDataOperations.LoadOddLots();

                // Set whether or not 112 is present, so a session holding none of the IDs above
                // shows 60 as its first progress value.
                WELSAVOGlobals.splashScreen.Progress = 60;                

                // Buying In
                    if (WELSAVOGlobals.session.FeatureIDList.Contains(113))
                        WELSAVOWebServiceDataOperations.LoadBuyingIn();

                // All Index Listing Downloads
                if (WELSAVOGlobals.session.FeatureIDList.Contains(118))
                    WELSAVOWebServiceDataOperations.LoadIndexInfo();

                // Example: a session holding only 112 and 114 sees progress 60, 75, 80, 90, 100,
                // skipping 10 through 50.
                WELSAVOGlobals.splashScreen.Progress = 75;
                // Daily Block Trades
                if (WELSAVOGlobals.session.FeatureIDList.Contains(114))
                    WELSAVOWebServiceDataOperations.LoadCTPDBTData();


                WELSAVOGlobals.splashScreen.Progress = 80;



                // Index - BTS Constituent
                WELSAVOGlobals.marketDataMap.Init();
                // Init above runs for every session; only the BTS index component load waits on ID
                // 119.
                if (WELSAVOGlobals.session.FeatureIDList.Contains(119))
                    WELSAVOGlobals.marketDataMap.LoadBTSIndexComponents();

                // KLCI Contributors
                if (WELSAVOGlobals.session.FeatureIDList.Contains(121))
                {
                    // With ID 121, the contributors load first and then the cumulative market cap
                    // calculation runs. The FBMT100 fetch and its calculation follow in the same
                    // order.
                    WELSAVOWebServiceDataOperations.LoadFBMKLCIContributors();
                    WELSAVOGlobals.marketDataMap.CalculateFBMKLCICumulativeMCapBTS();

                    WELSAVOGlobals.marketDataMap.FetchFBMT100Contributors();
                    WELSAVOGlobals.marketDataMap.CalculateFBMT100CumulativeMCapBTS();
                }
                WELSAVOGlobals.splashScreen.Progress = 90;

                // ============================================================
                //   Start preparing data from WebServices has finished
                // ============================================================


                // Load user settings from user cache
                WELSAVOGlobals.userDataCache.LoadUserSettings();

                // User settings, news headlines and market holidays load for every session, after
                // all feature-gated steps.
                WELSAVOWebServiceDataOperations.LoadRecentNewsHeadlines();
                WELSAVOWebServiceDataOperations.LoadMarketHolidays();

                // Reached only if nothing above threw; after an exception the splash screen keeps
                // the last value set.
                WELSAVOGlobals.splashScreen.Progress = 100;
            }
            catch (Exception x)
            {
                // The exception is logged and not rethrown, so DownloadComplete still fires with
                // no sign of the failure.
                WELSAVOExceptions.LogToConsole(x);
            }
        }
    }
}
