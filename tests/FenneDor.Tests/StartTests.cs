using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenneDor.Globals;
using FenneDor.Utils;
using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dialog;
using Xunit;

namespace FenneDor.Tests
{
    /// <summary>The program's start: first run, login, main window, close and restore.</summary>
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
            File.Delete(WELSAVOConstants.Paths.GetApplicationBasePath(WELSAVOConstants.Paths.WELSAVO_CLIENT_ID));
            Assert.Equal("", FileUtils.GetClientID());

            WELSAVOFirstRun firstRun = new WELSAVOFirstRun();
            WELSAVODialog dialog = new WELSAVODialog(firstRun, "First Run");
            Reflect.Field<TextBox>(firstRun, "clientIDTextBox").Text = StandInServer.ClientID;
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
            Reflect.Field<TextBox>(login, "userNameTextBox").Text = StandInServer.User;
            Reflect.Field<TextBox>(login, "passwordTextBox").Text = StandInServer.Password;
            Reflect.Field<CheckBox>(login, "savePasswordCheckBox").Checked = true;
            Reflect.Click(login, "loginButton_Click");

            Assert.True(dialog.IsDisposed);
            Assert.False(login.Exit);
            Assert.Equal(StandInServer.User, WELSAVOGlobals.userLoginName);
            Assert.Contains(50, WELSAVOGlobals.session.FeatureIDList);
            Assert.Equal(StandInServer.Password, WELSAVOGlobals.userDataCache.GetSavedPassword(StandInServer.User));
        }

        private static WELSAVOMainWindow OpenMainWindow()
        {
            WELSAVOGlobals.mainWindow = new WELSAVOMainWindow();
            WELSAVOGlobals.packageManager.PerformInitialLocks();
            WELSAVOGlobals.marketDataCache.PopulateFilteredMarketsListAsPerPackage();
            WELSAVOGlobals.mainWindow.Show();
            Application.DoEvents();
            return WELSAVOGlobals.mainWindow;
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }

        [Fact]
        public void WithoutFeaturesTheGatedCommandsAreLocked()
        {
            program.EnsureLoggedIn();
            int[] held = WELSAVOGlobals.session.FeatureIDList.ToArray();
            WELSAVOGlobals.session.FeatureIDList.Clear();
            WELSAVOMainWindow window = OpenMainWindow();
            try
            {
                foreach (string item in new[] { "portfolioToolStripMenuItem", "downloaderToolStripMenuItem", "alertsToolStripMenuItem", "newWorksheetToolStripMenuItem" })
                {
                    Assert.False(Reflect.Field<ToolStripMenuItem>(window, item).Enabled, item);
                }
            }
            finally
            {
                window.Close();
                WELSAVOGlobals.session.FeatureIDList.AddRange(held);
            }
        }

        [Fact]
        public void AQuoteGridOpensWithRowsAndTheWorksheetsComeBackAtTheNextStart()
        {
            program.EnsureLoggedIn();
            WELSAVOMainWindow window = OpenMainWindow();
            Assert.True(Reflect.Field<ToolStripMenuItem>(window, "portfolioToolStripMenuItem").Enabled);
            Control view = window.NewView(null, "Quotes", "fisview:///stddatagrid/ctp1b/quotes");
            Assert.IsType<WELSAVOBlinkableStandardDataGridView>(view);
            Assert.True(((DataGridView)view).RowCount > 500);
            window.Close();
            Assert.True(File.Exists(WELSAVOConstants.Paths.GetUserSettingPath(WELSAVOConstants.Paths.WELSAVO_OPEN_WORKSHEETS_METAINFO)));

            window = OpenMainWindow();
            try
            {
                Assert.NotEmpty(Descendants(window).OfType<WELSAVOBlinkableStandardDataGridView>());
            }
            finally
            {
                window.Close();
            }
        }
    }
}
