using System;
using System.Collections.Generic;
using FenneDor.Plugins;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.View;
using FenneDor.Config;
using FenneDor.Data.User;
using FenneDor.Commons.Exceptions;
using System.Diagnostics;
using System.Windows.Forms;
using FenneDor.Config.ConnectionInfoDefinitions;
using System.Deployment.Application;
using System.IO;
using System.Collections;
using System.Net;
using FenneDor.Data.Ui;
using WELSAVOWebService = FenneDor.WELSAVOWebServices.WELSAVOWebServiceService;

namespace FenneDor.Globals
{
    /// <summary>
    ///  This class contains all the Static objects which service Global requests on the WELSAVO client application
    /// </summary>
    internal class WELSAVOGlobals
    {
        #region Public static variables

        /// <summary>
        /// <see cref="FenneDor.View.WELSAVOMainWindow"/>
        /// </summary>
        public static WELSAVOMainWindow mainWindow;

        /// <summary>
        /// <see cref="FenneDor.View.WELSAVOSplashScreen"/>
        /// </summary>
        public static WELSAVOSplashScreen splashScreen;

        /// <summary>
        /// <see cref="FenneDor.Controller.WELSAVOPackageManager"/>
        /// </summary>
        public static WELSAVOPackageManager packageManager;

        /// <summary>
        /// <see cref="FenneDor.Data.Market.WELSAVOMarketDataCache"/>
        /// </summary>
        public static WELSAVOMarketDataCache marketDataCache;

        /// <summary>
        /// Manages all web service requests. <see cref="FenneDor.Controller.WELSAVOWebServiceDataDownloader"/>
        /// </summary>
        public static WELSAVOWebServiceDataDownloader welsavoWebServiceDataDownloader;

        /// <summary>
        /// Provides data to a Standard DataGridView. <see cref="FenneDor.Controller.WELSAVOStdGridViewDataProvider"/>
        /// </summary>
        public static WELSAVOStdGridViewDataProvider stdGridViewDataProvider;

        /// <summary>
        /// Provides data to a Tracking DataGridView. <see cref="FenneDor.Controller.WELSAVOTrackingGridViewDataProvider"/>
        /// </summary>
        public static WELSAVOTrackingGridViewDataProvider trackingGridViewDataProvider;

        /// <summary>
        /// Provides data to a Queue Prices DataGridView. <see cref="FenneDor.Controller.WELSAVOQueuePricesGridViewDataProvider"/>
        /// </summary>
        public static WELSAVOQueuePricesGridViewDataProvider queuePricesGridViewDataProvider;

        /// <summary>
        /// Provides data to a kNews (Recent Headlines) DataGridView. <see cref="FenneDor.Controller.WELSAVONewsRecentHeadlinesGridViewDataProvider"/>
        /// </summary>
        public static WELSAVONewsRecentHeadlinesGridViewDataProvider newsRecentHeadlinesGridViewDataProvider;

        /// <summary>
        /// Manages all Tracking data downloads. <see cref="FenneDor.Controller.WELSAVOTrackingDataManager"/>
        /// </summary>
        public static WELSAVOTrackingDataManager trackingDataManager;

        /// <summary>
        /// Handles the BCF Plugin. <see cref="FenneDor.Plugins.FISBCFHandler"/>
        /// </summary>
        public static FISBCFHandler bcfHandler;

        /// <summary>
        /// Holds all the UI Configurations for Fields and Symbols within a WELSAVO Worksheet.
        /// <see cref="FenneDor.Data.Ui.WELSAVOUiConfigCache"/>
        /// </summary>
        public static WELSAVOUiConfigCache uiConfigCache;

        /// <summary>
        /// <see cref="FenneDor.Config.WELSAVODefinitions"/>
        /// </summary>
        public static WELSAVODefinitions definitions;

        /// <summary>
        /// Current version of the WELSAVO Client application. In a deployed environment, it picks up the deployed version.
        /// </summary>
        public static Version version;

        /// <summary>
        /// <see cref="FenneDor.Controller.MarketFeaturesShortcutsManager"/>
        /// </summary>
        public static MarketFeaturesShortcutsManager shortcutsManager;

        /// <summary>
        /// Web service used by the WELSAVO Client application
        /// </summary>
        public static WELSAVOWebService webService;

        /// <summary>
        /// User settings that are retrieved on login.
        /// <see cref="FenneDor.Data.User.WELSAVOUserDataCache"/>
        /// </summary>
        public static WELSAVOUserDataCache userDataCache;

        /// <summary>
        /// Session information retrieved on login.
        /// <see cref="FenneDor.Globals.WELSAVOSession"/>
        /// </summary>
        public static WELSAVOSession session = new WELSAVOSession();

        /// <summary>
        /// Proxy settings retrieved on login.
        /// <see cref="FenneDor.Config.ConnectionInfoDefinitions.ProxySettings"/>
        /// </summary>
        public static ProxySettings proxySettings = new ProxySettings();

        /// <summary>
        /// <see cref="FenneDor.Data.Market.WELSAVOMarketDataMap"/>
        /// </summary>
        public static WELSAVOMarketDataMap marketDataMap;

        /// <summary>
        /// <see cref="FenneDor.Controller.FISDDEServer"/>
        /// </summary>
        public static FISDDEServer ddeServer;

        /// <summary>
        /// Username.
        /// </summary>
        public static string userLoginName = "";

        #endregion

        /// <summary>
        /// Initially called by the Main(string[] args) function of the WELSAVO Client application.
        /// Initializes all the static global variables.
        /// Initializes all the definitions and sets up all the symbols information by calling 
        /// <see cref="FenneDor.Config.WELSAVODefinitions.Init()"/>
        /// </summary>
        /// <returns>true if the initialization succeeded, otherwise false</returns>
        public static bool Init()
        {
            try
            {

                // Default version, kept only when the deployment lookup below fails.
                version = new Version("1.6.0.0");

                marketDataCache = new WELSAVOMarketDataCache();
                trackingDataManager = new WELSAVOTrackingDataManager();
                welsavoWebServiceDataDownloader = new WELSAVOWebServiceDataDownloader();
                stdGridViewDataProvider = new WELSAVOStdGridViewDataProvider();
                trackingGridViewDataProvider = new WELSAVOTrackingGridViewDataProvider();
                queuePricesGridViewDataProvider = new WELSAVOQueuePricesGridViewDataProvider();
                newsRecentHeadlinesGridViewDataProvider = new WELSAVONewsRecentHeadlinesGridViewDataProvider();
                bcfHandler = new FISBCFHandler();
                uiConfigCache = new WELSAVOUiConfigCache();
                definitions = new WELSAVODefinitions();
                marketDataMap = new WELSAVOMarketDataMap();

                shortcutsManager = new MarketFeaturesShortcutsManager();
                packageManager = new WELSAVOPackageManager();

                // Must be set before the definition loaders and the saved-password load below,
                // which may read from these base paths.
                WELSAVOConstants.Paths.UserSettingBasePath = Environment.GetFolderPath (Environment.SpecialFolder.Personal);

                try
                {
                    WELSAVOConstants.Paths.ApplicationSettingBasePath = ApplicationDeployment.CurrentDeployment.DataDirectory;
                    version = ApplicationDeployment.CurrentDeployment.CurrentVersion;
                }
                catch (Exception)
                {
                    // Fallback for a run that is not network-deployed: settings are read from the
                    // process working directory, so the result depends on where the client was
                    // started from.
                    WELSAVOConstants.Paths.ApplicationSettingBasePath = Environment.CurrentDirectory;
                } 

                // These loaders run on the instance just created; the static WELSAVODefinitions.Init
                // that follows comes after them in this order.
                definitions.LoadBCFBroadcasterList();
                definitions.LoadWELSAVOFieldInfoList();
                definitions.InitStandardShortcuts();
                definitions.LoadCommonStdDataGridViewInfoList();
                definitions.LoadMarketFeaturesInfoList();
                definitions.LoadNewsSectionsInfoList();

                WELSAVODefinitions.Init();
                WELSAVOUiInitializer.LoadDefaultViewStyle();
                WELSAVOUiInitializer.LoadGridViewStylePresets();
                
                Config.FormulaeDefinitions.WELSAVOFormulaeDefinitions.Init();
                Config.FilterConditionDefinitions.WELSAVOFilterConditionDefinitions.Init();
                WELSAVOUiController.Init();

                userDataCache = new WELSAVOUserDataCache();

                webService = new WELSAVOWebService();
                // Doubles whatever default timeout the generated proxy carries, e.g. 100000 ms
                // becomes 200000 ms.
                webService.Timeout = webService.Timeout*2;

                // Records the configured service URL before anything can change it, so a later
                // caller can return to this address.
                WELSAVOConstants.URLs.welsavoFailsafeWebServiceUrl = webService.Url;

                userDataCache.LoadSavedPasswords();

                // Built last; any exception in the earlier steps means the DDE server is never
                // created and Init returns false.
                ddeServer = new FISDDEServer("WELSAVO");
                

                return true;
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            return false;
        }

        /// <summary>
        /// <see cref="FenneDor.Plugins.FISBCFHandler.Start"/>
        /// </summary>
        public static void StartBCFHandler()
        {
            bcfHandler.Start();
        }

        /// <summary>
        /// <see cref="FenneDor.Plugins.FISBCFHandler.Stop"/>
        /// </summary>
        public static void StopBCFHandler()
        {
            bcfHandler.Stop();
        }

        /// <summary>
        /// Registers the StockChartX control for charting.
        /// </summary>
        /// <param name="showMessage">Whether to show the result of the registration to the user</param>
        public static void RegisterStockChartX(bool showMessage)
        {

            // Built from the working directory, so the control is found only when the client runs
            // from its install folder; a missing file registers nothing and is reported only when
            // asked to show the result.
            string chartingOCX = Environment.CurrentDirectory + "\\StockChartX.ocx";

            if ((new FileInfo(chartingOCX)).Exists == true)
            {
                // Unregisters first so a stale registration from another path is removed before
                // registering again; -S keeps regsvr32 silent.
                Process unregister = Process.Start("regsvr32", "-S -U \"" + chartingOCX + "\"");
                unregister.WaitForExit();

                Process register = Process.Start("regsvr32", "-S \"" + chartingOCX + "\"");
                register.WaitForExit();

                // Registration runs a second time, and only this last process's exit code decides
                // the message shown.
                register = Process.Start("regsvr32", "-S \"" + chartingOCX + "\"");
                register.WaitForExit();

                if (showMessage)
                {
                    if (register.ExitCode != 0)
                    {
                        MessageBox.Show("Error while trying to register the charting module. Please contact PELVOVEX Customer Support.");
                    }
                    else
                    {
                        MessageBox.Show("Successfully registered the charting module.");
                    }
                }
            }
            else if (showMessage)
            {
                MessageBox.Show("The charting module file StockChartX.ocx was not found in " + Environment.CurrentDirectory);
            }


        }

        /// <summary>
        /// Restores the factory settings for all grids
        /// </summary>
        internal static void RestoreFactorySettings()
        {
            try
            {
                // Only entries that have a factory setting are overwritten; any other grid entries
                // stay as they are. Each gets a Clone so later edits do not change the stored
                // factory copy.
                foreach (string uri in definitions.StdGridViewInfoListFactorySetting.Keys)
                {
                    definitions.StdGridViewInfoList[uri] = definitions.StdGridViewInfoListFactorySetting[uri].Clone;
                }
                MessageBox.Show("Successfully restored the Factory Settings");
            }
            catch (Exception ex)
            {
                // A failure can come partway through the loop, leaving some grids restored and
                // others not.
                WELSAVOExceptions.LogToConsole(ex);
                MessageBox.Show("Error while trying to restore the factory settings");
            }
        }

        /// <summary>
        /// Sets up the Proxy to be used for web service request to the PELVOVEX servers
        /// </summary>
        internal static void ApplyProxySettings()
        {
            try
            {
                // Builds a new proxy on each call, so edits to proxySettings take effect only when
                // this method is called again.
                if (WELSAVOGlobals.proxySettings.UseProxy)
                {
                    WebProxy proxy = new WebProxy(WELSAVOGlobals.proxySettings.ProxyHost, WELSAVOGlobals.proxySettings.ProxyPort);
                    // An empty user name means no credentials are sent to the proxy; only an exact
                    // empty string is treated this way.
                    if(WELSAVOGlobals.proxySettings.ProxyUser != "")
                    { 
                        NetworkCredential credentials = new NetworkCredential(WELSAVOGlobals.proxySettings.ProxyUser, WELSAVOGlobals.proxySettings.ProxyPassword);
                        proxy.Credentials = credentials;
                    }
                    WELSAVOGlobals.webService.Proxy = proxy;
                }
                else
                {
                    // A null proxy takes away any proxy set by an earlier call.
                    WELSAVOGlobals.webService.Proxy = null;
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }
    }
}
