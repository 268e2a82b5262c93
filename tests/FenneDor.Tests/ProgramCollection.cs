using System;
using System.IO;
using System.Linq;
using System.Threading;
using FenneDor.Controller;
using FenneDor.Globals;
using FenneDor.View;
using Xunit;

namespace FenneDor.Tests
{
    /// <summary>The program keeps its state in statics, so its tests run one after another.</summary>
    [CollectionDefinition("Program", DisableParallelization = true)]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>
    /// Runs the program's own start-up load once, from the output folder that holds Config\,
    /// with the user settings in a folder of the test run's own, against the stand-in server with
    /// an account that holds every feature.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public static readonly int[] AllFeatures = Enumerable.Range(1, 200).Concat(new[] { 501, 502, 601, 701, 801 }).ToArray();

        public readonly bool Initialized;
        public readonly string UserBase;
        public readonly StandInServer Server;
        private bool loggedIn;

        public ProgramFixture()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Initialized = WELSAVOGlobals.Init();
            UserBase = Path.Combine(Path.GetTempPath(), "FenneDorTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(UserBase);
            WELSAVOConstants.Paths.UserSettingBasePath = UserBase;
            Server = new StandInServer(AllFeatures);
            WELSAVOGlobals.webService.Url = Server.Url;
        }

        /// <summary>
        /// Logs in with the features and runs the start-up download as Program.Main does after
        /// the login dialog, once.
        /// </summary>
        public void EnsureLoggedIn()
        {
            if (loggedIn)
            {
                return;
            }
            Assert.True(WELSAVOWebServiceDataOperations.Authenticate(StandInServer.ClientID, StandInServer.User, StandInServer.Password));
            WELSAVOWebServiceDataOperations.GetWELSAVOPackageFeatureIDs();
            WELSAVOGlobals.userLoginName = StandInServer.User;
            WELSAVOGlobals.splashScreen = new WELSAVOSplashScreen();
            ManualResetEvent done = new ManualResetEvent(false);
            EventHandler complete = (s, e) => done.Set();
            WELSAVOGlobals.welsavoWebServiceDataDownloader.DownloadComplete += complete;
            WELSAVOGlobals.welsavoWebServiceDataDownloader.StartDownload();
            // The completion comes through the window thread's message loop, as in the program.
            for (int i = 0; i < 2400 && !done.WaitOne(50); i++)
            {
                System.Windows.Forms.Application.DoEvents();
            }
            Assert.True(done.WaitOne(0));
            WELSAVOGlobals.welsavoWebServiceDataDownloader.DownloadComplete -= complete;
            loggedIn = true;
        }

        /// <summary>
        /// The main window as Program.Main builds it after the start-up download: the window, then
        /// the package locks and the package's markets; shown when asked. A window still open from
        /// an earlier test is kept.
        /// </summary>
        public WELSAVOMainWindow EnsureMainWindow(bool show)
        {
            if (WELSAVOGlobals.mainWindow == null || WELSAVOGlobals.mainWindow.IsDisposed)
            {
                WELSAVOGlobals.mainWindow = new WELSAVOMainWindow();
                WELSAVOGlobals.packageManager.PerformInitialLocks();
                WELSAVOGlobals.marketDataCache.PopulateFilteredMarketsListAsPerPackage();
                if (show)
                {
                    WELSAVOGlobals.mainWindow.Show();
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            return WELSAVOGlobals.mainWindow;
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}
