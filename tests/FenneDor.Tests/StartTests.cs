using System.IO;
using System.Windows.Forms;
using FenneDor.Globals;
using FenneDor.Utils;
using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dialog;
using Xunit;

namespace FenneDor.Tests
{
    /// <summary>The program's start: first run, login, main window (its close and restore: WorksheetTests).</summary>
    [Collection("Program")]
    public class StartTests
    {
        private readonly ProgramFixture program;

        public StartTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void FirstRunStoresTheClientIdThatTheNextStartReads()
        {
            // Once the client ID file is removed, an empty result is expected, so the later
            // equality shows the value came from what the Continue handler stored.
            File.Delete(WELSAVOConstants.Paths.GetApplicationBasePath(WELSAVOConstants.Paths.WELSAVO_CLIENT_ID));
            Assert.Equal("", FileUtils.GetClientID());

            WELSAVOFirstRun firstRun = new WELSAVOFirstRun();
            WELSAVODialog dialog = new WELSAVODialog(firstRun, "First Run");
            Drive.Field<TextBox>(firstRun, "clientIDTextBox").Text = StandInServer.ClientID;
            Reflect.Click(firstRun, "continueButton_Click");

            Assert.True(dialog.IsDisposed);
            Assert.False(firstRun.Exit);
            Assert.Equal(StandInServer.ClientID, FileUtils.GetClientID());
        }

        [Fact]
        public void LoginSetsTheUserFetchesTheFeaturesAndSavesThePassword()
        {
            WELSAVOGlobals.session.ClientID = StandInServer.ClientID;
            WELSAVOGlobals.session.FeatureIDList.Clear();
            WELSAVOLogin login = new WELSAVOLogin();
            WELSAVODialog dialog = new WELSAVODialog(login, "Login");
            Drive.Field<TextBox>(login, "userNameTextBox").Text = StandInServer.User;
            Drive.Field<TextBox>(login, "passwordTextBox").Text = StandInServer.Password;
            Drive.Field<CheckBox>(login, "savePasswordCheckBox").Checked = true;
            Reflect.Click(login, "loginButton_Click");

            Assert.True(dialog.IsDisposed);
            Assert.False(login.Exit);
            Assert.Equal(StandInServer.User, WELSAVOGlobals.userLoginName);
            Assert.Contains(50, WELSAVOGlobals.session.FeatureIDList);
            Assert.Equal(StandInServer.Password, WELSAVOGlobals.userDataCache.GetSavedPassword(StandInServer.User));
        }

        /// <summary>
        /// Builds the window in the same order as ProgramFixture.EnsureMainWindow: window, package
        /// locks, filtered markets. It always replaces the global window and shows it.
        /// </summary>
        private static WELSAVOMainWindow OpenMainWindow()
        {
            WELSAVOGlobals.mainWindow = new WELSAVOMainWindow();
            WELSAVOGlobals.packageManager.PerformInitialLocks();
            WELSAVOGlobals.marketDataCache.PopulateFilteredMarketsListAsPerPackage();
            WELSAVOGlobals.mainWindow.Show();
            Application.DoEvents();
            return WELSAVOGlobals.mainWindow;
        }

        [Fact]
        public void WithoutFeaturesTheGatedCommandsAreLocked()
        {
            // Logging in gives the session its full feature list; it is copied to held and
            // cleared, so the window is built with no features.
            program.EnsureLoggedIn();
            int[] held = WELSAVOGlobals.session.FeatureIDList.ToArray();
            WELSAVOGlobals.session.FeatureIDList.Clear();
            WELSAVOMainWindow window = OpenMainWindow();
            try
            {
                foreach (string item in new[] { "portfolioToolStripMenuItem", "downloaderToolStripMenuItem", "alertsToolStripMenuItem", "newWorksheetToolStripMenuItem" })
                {
                    Assert.False(Drive.Field<ToolStripMenuItem>(window, item).Enabled, item);
                }
            }
            finally
            {
                // Restoring in finally keeps later tests in the collection from seeing a
                // feature-less session, even when an assertion fails.
                window.Close();
                WELSAVOGlobals.session.FeatureIDList.AddRange(held);
            }
        }
    }
}
