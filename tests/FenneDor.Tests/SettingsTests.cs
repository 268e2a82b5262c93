/*
 * Drives the program's settings code the way a user would and checks what it writes to the test
 * run's user folder and reads back at a simulated next start. Each test starts logged in with the
 * main window shown. Most tests change something, then call Close, which saves through the main
 * window's close and opens a fresh window, and then StartAgain, which swaps in a new user data
 * cache and window, runs the checks, and puts the originals back. The finally blocks reset values
 * and close again, so the saved files match what the next test expects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using FenneDor.Config.ConnectionInfoDefinitions;
using FenneDor.Config.GridViewDefinitions;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Data.Ui;
using FenneDor.Data.User;
using FenneDor.Data.User.Alert;
using FenneDor.Data.User.Favorites;
using FenneDor.Data.User.Portfolio;
using FenneDor.Data.User.QuotesTicker;
using FenneDor.Globals;
using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dialog;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace FenneDor.Tests
{
    /// <summary>
    /// The user's saved settings and their backups, saved logins, the settings dialog, the
    /// instrument converter and the main window's tools (factory grids, charting module, proxy).
    /// </summary>
    [Collection("Program")]
    public class SettingsTests
    {
        /// <summary>
        /// View URI of the standard quotes grid. It is the key into the grid definition lists and
        /// the address handed to GetViewControl.
        /// </summary>
        private const string Quotes = "fisview:///stddatagrid/ctp1b/quotes";

        /// <summary>
        /// The fixture shared by every test in the Program collection. It holds the user folder and
        /// the server that all tests use.
        /// </summary>
        private readonly ProgramFixture program;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test begins with the fixture's login
        /// checked and a main window shown.
        /// </summary>
        public SettingsTests(ProgramFixture program)
        {
            this.program = program;
            LogIn(program);
            program.EnsureMainWindow(true);
        }

        #region Helpers (DownloaderTests uses them too)

        /// <summary>The fixture's login, again if another test has logged in otherwise since.</summary>
        internal static void LogIn(ProgramFixture program)
        {
            // EnsureLoggedIn runs the login and the start-up download only once per fixture. The
            // check below catches a session that a later test replaced.
            program.EnsureLoggedIn();
            // Feature 51 lies in AllFeatures (1 to 200). A session without it, or with another
            // client ID, cannot be the fixture's all-features login.
            if (WELSAVOGlobals.session.ClientID != StandInServer.ClientID || !WELSAVOGlobals.session.FeatureIDList.Contains(51))
            {
                Assert.True(WELSAVOWebServiceDataOperations.Authenticate(StandInServer.ClientID, StandInServer.User, StandInServer.Password));
                // Feature IDs are fetched again after authenticating, as EnsureLoggedIn does, so
                // the session's feature list is filled again.
                WELSAVOWebServiceDataOperations.GetWELSAVOPackageFeatureIDs();
            }
        }

        /// <summary>Reads and closes the next message box; its text goes to the list returned.</summary>
        internal static List<string> AnswerMessageBoxes()
        {
            // The list is empty when returned and fills only when a message box appears. Callers
            // therefore read it after the action that raises the box.
            List<string> texts = new List<string>();
            Drive.WhenMessage(texts.Add);
            return texts;
        }

        /// <summary>
        /// Closes the main window as the user does (its close saves the user settings and stops
        /// the feed; it asks nothing), then opens the next one as the program's start does.
        /// </summary>
        internal static void Close(ProgramFixture program)
        {
            // Closing a shown, non-modal form disposes it. That makes the EnsureMainWindow call
            // below build a new window, lock the package and filter the markets again.
            program.EnsureMainWindow(true).Close();
            // Lets the close and its settings save run through the message loop before the next
            // window is built.
            Application.DoEvents();
            program.EnsureMainWindow(true);
        }

        /// <summary>
        /// A next start: a new user data cache loaded at login (LoadUserSettings, as the start-up
        /// download does) and a new main window (whose load reads the global settings); check runs
        /// on them, then the test run's own cache and window come back.
        /// </summary>
        internal static void StartAgain(Action check)
        {
            // Saved here so the finally block can restore them; every later test relies on the
            // fixture's own cache and window.
            WELSAVOUserDataCache cache = WELSAVOGlobals.userDataCache;
            WELSAVOMainWindow window = WELSAVOGlobals.mainWindow;
            WELSAVOGlobals.userDataCache = new WELSAVOUserDataCache();
            try
            {
                // Loads from the files on disk, so the checks see only what was saved, not the old
                // cache's memory.
                WELSAVOGlobals.userDataCache.LoadUserSettings();
                WELSAVOGlobals.mainWindow = new WELSAVOMainWindow();
                // Showing the window runs its load, which applies the global settings that the
                // checks compare.
                WELSAVOGlobals.mainWindow.Show();
                Application.DoEvents();
                check();
            }
            finally
            {
                // The temporary window is disposed and its cache's ticker entries and alerts are
                // cleared and deactivated, so nothing from the temporary cache stays live after
                // the original cache returns.
                WELSAVOGlobals.mainWindow.Dispose();
                WELSAVOGlobals.userDataCache.ClearQuotesTickerInstrList();
                foreach (WELSAVOAlert alert in WELSAVOGlobals.userDataCache.Alerts)
                {
                    alert.Deactivate();
                }
                WELSAVOGlobals.userDataCache = cache;
                WELSAVOGlobals.mainWindow = window;
            }
        }

        /// <summary>
        /// Close saves the current state and StartAgain reads it back into new objects.
        /// </summary>
        internal static void SaveAndStartAgain(ProgramFixture program, Action check)
        {
            Close(program);
            StartAgain(check);
        }

        #endregion

        [Fact]
        public void UserSettingsAreSavedAtCloseAndComeBackAtTheNextLogin()
        {
            // Captures the cache, window, instrument, ticker visibility and grid colour first, so
            // the finally block can undo each change.
            WELSAVOUserDataCache cache = WELSAVOGlobals.userDataCache;
            WELSAVOMainWindow window = WELSAVOGlobals.mainWindow;
            window.Show();
            Instrument instr = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, "1001");
            // The menu click below toggles the ticker, so the value expected after the restart is
            // the opposite of its visibility now.
            bool tickerShown = !window.quotesTicker.Visible;
            Color back = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.BackColor;
            try
            {
                Reflect.Click(window, "quotesTickerToolStripMenuItem_Click");
                Reflect.Click(window.quotesTicker, "dockBottomToolStripMenuItem_Click");
                // Speed is set to 2 and one click on faster raises it to 3, the value asserted
                // after the restart.
                window.quotesTicker.Speed = 2;
                Reflect.Click(window.quotesTicker, "fasterToolStripMenuItem_Click");
                cache.AddInstrumentToQuotesTicker(instr);
                Reflect.Click(window, "statusbarToolStripMenuItem_Click");
                cache.NewFavoriteCollection("Kept");
                cache.AddFavoriteInstrument("Kept", instr);
                WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.BackColor = Color.Navy;

                // The close writes QuotesTicker.xml and the other user files, which the edit below
                // then changes on disk.
                Close(program);
                // A ticker entry of an instrument no longer listed, before the saved one, is skipped.
                string ticker = WELSAVOConstants.Paths.GetUserSettingPath("QuotesTicker.xml");
                // Replace inserts the unknown entry before each saved Instrument element. If the
                // unknown entry were kept, or loading stopped at it, the last loaded entry would
                // not be instr.
                File.WriteAllText(ticker, File.ReadAllText(ticker).Replace("<Instrument ", "<Instrument MarketID=\"1\" MarketSegmentID=\"1\" InstrKey=\"MYN9997-----\" /><Instrument "));
                StartAgain(() =>
                {
                    // The user file sits under the user base, then WELSAVO, then the login name.
                    Assert.True(File.Exists(Path.Combine(program.UserBase, "WELSAVO", StandInServer.User, "QuotesTicker.xml")));
                    WELSAVOMainWindow next = WELSAVOGlobals.mainWindow;
                    Assert.Equal(tickerShown, next.quotesTicker.Visible);
                    Assert.Equal(DockStyle.Bottom, next.quotesTicker.Dock);
                    Assert.Equal(3, next.quotesTicker.Speed);
                    // Assert.Same shows the reload resolves the saved entry to the instrument
                    // object already in the market map, not to a copy.
                    Assert.Same(instr, WELSAVOGlobals.userDataCache.QuotesTickerInstrList.Last().Instrument);
                    Assert.False(next.StatusbarVisible);
                    Assert.Equal(new[] { instr }, WELSAVOGlobals.userDataCache.GetFavoriteCollection("Kept").Instruments);
                    Assert.Equal(Color.Navy.ToArgb(), WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.BackColor.ToArgb());
                });
            }
            finally
            {
                // The changes are undone in memory and then saved by Close, so later tests start
                // from a ticker set to Top and speed 5, a visible status bar and the old grid
                // colour.
                cache.RemoveFavoriteCollection("Kept");
                cache.ClearQuotesTickerInstrList();
                cache.QuotesTickerDock = DockStyle.Top;
                cache.QuotesTickerSpeed = 5;
                WELSAVOGlobals.mainWindow.StatusbarVisible = true;
                WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.BackColor = back;
                Close(program);
            }
        }

        [Fact]
        public void AnUnknownSavedFavoriteIsAskedAboutDroppedOnYesAndKeptOnNo()
        {
            // Favorites.xml as an earlier session left it, with two instruments no longer listed
            File.WriteAllText(WELSAVOConstants.Paths.GetUserSettingPath("Favorites.xml"), "<?xml version=\"1.0\"?><Favorites><Collection Name=\"Delisted\">"
                + "<Instrument MarketID=\"1\" MarketSegmentID=\"10\" InstrKey=\"MYN9997-----\" />"
                + "<Instrument MarketID=\"1\" MarketSegmentID=\"10\" InstrKey=\"MYN9998-----\" /></Collection></Favorites>");
            // Question texts in the order they were asked. Each should name the unknown key it is
            // about.
            List<string> asked = new List<string>();
            // Only the yes/yes-to-all/no/no-to-all dialog is answered here; other forms are left
            // alone.
            Func<Form, bool> question = f => f is YesYesToAllNoNoToAllDialog;
            // The second handler is registered from inside the first, so the first question gets
            // yes and the second gets no, whichever order the dialogs appear in.
            Drive.WhenShown(question, f =>
            {
                asked.Add(Drive.Field<Label>(f, "messageLabel").Text);
                Reflect.Click(f, "yesButton_Click");
                Drive.WhenShown(question, g =>
                {
                    asked.Add(Drive.Field<Label>(g, "messageLabel").Text);
                    Reflect.Click(g, "noButton_Click");
                });
            });
            try
            {
                // LoadUserSettings in StartAgain reads the file written above and raises the two
                // questions.
                StartAgain(() =>
                {
                    Assert.Equal(2, asked.Count);
                    Assert.Contains("MYN9997-----", asked[0]);
                    Assert.Contains("MYN9998-----", asked[1]);
                    // Yes dropped the first instrument and No kept the second under its saved key,
                    // so the collection holds only that key.
                    Assert.Equal(new[] { "MYN9998-----" }, WELSAVOGlobals.userDataCache.GetFavoriteCollection("Delisted").Instruments.Select(i => i.Key));
                });
            }
            finally
            {
                // Saving here writes the current cache, so the file written above does not carry
                // into later tests.
                Close(program);
            }
        }

        [Fact]
        public void EachSaveKeepsThePreviousCopyOfAChangedFileAndAVersionsFirstRunZipsTheSettings()
        {
            WELSAVOUserDataCache cache = WELSAVOGlobals.userDataCache;
            // The live file and its single backup copy sit at separate paths from the Paths
            // helpers.
            string file = WELSAVOConstants.Paths.GetUserSettingPath("QuotesTicker.xml");
            string backup = WELSAVOConstants.Paths.GetUserSettingBackupPath("QuotesTicker.xml");
            try
            {
                // Two saves with different speeds (7, then 8) make sure the file changed, so the
                // second save has a previous copy to keep.
                cache.QuotesTickerSpeed = 7;
                Close(program);
                cache.QuotesTickerSpeed = 8;
                Close(program);
                // The archive name has the second of the save.
                System.Threading.Thread.Sleep(1100);
                // After the speed-8 save, the file holds that save and the backup holds the
                // speed-7 version. These are the values the third save should move along.
                string saved = File.ReadAllText(file);
                string previousBackup = File.ReadAllText(backup);
                string backups = Path.Combine(program.UserBase, "WELSAVO", StandInServer.User, "Backup");
                // Archives already present, so the new one can be found with Except after the next
                // save.
                string[] archives = Directory.GetFiles(backups, "QuotesTicker.xml.*");
                cache.QuotesTickerSpeed = 9;
                Close(program);

                // The speed-9 save moved the speed-8 file into the backup, and the backup it
                // replaced went into exactly one new timestamped archive.
                Assert.Equal(saved, File.ReadAllText(backup));
                Assert.Equal(previousBackup, File.ReadAllText(Directory.GetFiles(backups, "QuotesTicker.xml.*").Except(archives).Single()));

                // The first-run archive is named with the program version. Deleting it makes the
                // StartAgain below create it anew.
                string zip = WELSAVOConstants.Paths.GetUserSettingBackupPath("FirstRun" + WELSAVOGlobals.version + ".zip");
                File.Delete(zip);
                StartAgain(() =>
                {
                    using (ZipFile archive = new ZipFile(zip))
                    using (StreamReader reader = new StreamReader(archive.GetInputStream(archive.GetEntry("QuotesTicker.xml"))))
                    {
                        // The zip holds the same QuotesTicker.xml as the live file, along with
                        // GlobalSettings.xml.
                        Assert.Equal(File.ReadAllText(file), reader.ReadToEnd());
                        Assert.NotNull(archive.GetEntry("GlobalSettings.xml"));
                    }
                });
            }
            finally
            {
                // Speed 5 is saved back for the tests that follow.
                cache.QuotesTickerSpeed = 5;
                Close(program);
            }
        }

        [Fact]
        public void ASavedPasswordIsStoredEncryptedFilledInAtTheNextLoginAndForgotten()
        {
            WELSAVOUserDataCache cache = WELSAVOGlobals.userDataCache;
            // SavePassword keeps the login in memory and SavePasswords writes it to the
            // application settings folder, not the per-user one.
            cache.SavePassword(StandInServer.User, StandInServer.Password);
            cache.SavePasswords();
            string saved = File.ReadAllText(WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVOSavedPasswords.xml"));
            // The last login name is stored readable, while the password and a plain User
            // attribute for this login must not appear in the file.
            Assert.Contains("LastLogin=\"" + StandInServer.User + "\"", saved);
            Assert.DoesNotContain(StandInServer.Password, saved);
            Assert.DoesNotContain("User=\"" + StandInServer.User + "\"", saved);

            try
            {
                // The next start reads the saved logins (WELSAVOGlobals.Init) before the login dialog.
                WELSAVOGlobals.userDataCache = new WELSAVOUserDataCache();
                // A fresh cache loads only from the saved file, so the dialog below can fill in
                // nothing from memory.
                WELSAVOGlobals.userDataCache.LoadSavedPasswords();
                WELSAVOLogin login = new WELSAVOLogin();
                WELSAVODialog dialog = new WELSAVODialog(login, "Login");
                dialog.Show();
                // The login dialog fills the user, password and save-password box from the loaded
                // logins.
                Assert.Equal(StandInServer.User, Drive.Field<TextBox>(login, "userNameTextBox").Text);
                Assert.Equal(StandInServer.Password, Drive.Field<TextBox>(login, "passwordTextBox").Text);
                Assert.True(Drive.Field<CheckBox>(login, "savePasswordCheckBox").Checked);

                // Forget clears the password field and disables itself, since nothing saved is
                // left to forget.
                Reflect.Click(login, "forgetButton_Click");
                Assert.Equal("", Drive.Field<TextBox>(login, "passwordTextBox").Text);
                Assert.False(Drive.Field<Button>(login, "forgetButton").Enabled);
                dialog.Dispose();
                // Saving after forget and loading into a new cache shows the forget reached the
                // file. The password is gone, but the last login stays.
                WELSAVOGlobals.userDataCache.SavePasswords();
                WELSAVOGlobals.userDataCache = new WELSAVOUserDataCache();
                WELSAVOGlobals.userDataCache.LoadSavedPasswords();
                Assert.Equal("", WELSAVOGlobals.userDataCache.GetSavedPassword(StandInServer.User));
                Assert.Equal(StandInServer.User, WELSAVOGlobals.userDataCache.GetLastLogin());
            }
            finally
            {
                WELSAVOGlobals.userDataCache = cache;
            }
        }

        [Fact]
        public void ALoginWithoutSavingThePasswordOffersItsUserAtTheNextLogin()
        {
            WELSAVOUserDataCache cache = WELSAVOGlobals.userDataCache;
            try
            {
                // An empty cache starts the test with no saved logins.
                WELSAVOGlobals.userDataCache = new WELSAVOUserDataCache();
                WELSAVOLogin login = new WELSAVOLogin();
                // The login control is hosted in a dialog that is never shown; the click below
                // still runs against the server.
                new WELSAVODialog(login, "Login");
                Drive.Field<TextBox>(login, "userNameTextBox").Text = StandInServer.User;
                Drive.Field<TextBox>(login, "passwordTextBox").Text = StandInServer.Password;
                Reflect.Click(login, "loginButton_Click");
                // A successful login leaves Exit false.
                Assert.False(login.Exit);
                // No save-password box was ticked, so what is saved is only the last login.
                WELSAVOGlobals.userDataCache.SavePasswords();

                WELSAVOGlobals.userDataCache = new WELSAVOUserDataCache();
                WELSAVOGlobals.userDataCache.LoadSavedPasswords();
                login = new WELSAVOLogin();
                WELSAVODialog dialog = new WELSAVODialog(login, "Login");
                dialog.Show();
                // The next dialog offers the user name but leaves the password empty.
                Assert.Equal(StandInServer.User, Drive.Field<TextBox>(login, "userNameTextBox").Text);
                Assert.Equal("", Drive.Field<TextBox>(login, "passwordTextBox").Text);
                dialog.Dispose();
            }
            finally
            {
                WELSAVOGlobals.userDataCache = cache;
            }
        }

        [Fact]
        public void TheSettingsDialogAppliesTransparencyAndTitlebarsAtOnceAndSavesThem()
        {
            WELSAVOUiConfigCache ui = WELSAVOGlobals.uiConfigCache;
            // A separate host form holds a worksheet panel, so the title bar can be checked
            // without the main window's layout.
            Form host = new Form();
            host.Size = new Size(800, 600);
            WELSAVOWorksheetBasePanel panel = new WELSAVOWorksheetBasePanel();
            host.Controls.Add(panel);
            host.Show();
            try
            {
                WELSAVOWorksheetViewContainer container = new WELSAVOWorksheetViewContainer(panel, "Quotes", null);
                container.ChildControl = WELSAVOUiController.GetViewControl(Quotes, "Quotes", container);
                Control titleBar = Drive.Field<Control>(container, "titleBar");
                // Before the settings change, the title bar is visible.
                Assert.True(titleBar.Visible);

                WELSAVOSettings settings = new WELSAVOSettings();
                WELSAVODialog dialog = new WELSAVODialog(settings, "Settings");
                dialog.Show();
                Drive.Field<CheckBox>(settings, "enableTransparencyCheckBox").Checked = true;
                Drive.Field<TrackBar>(settings, "transparencyTrackBar").Value = 20;
                // A scroll handler only runs from code here, so it is clicked after the value is
                // set. The open dialog's opacity changes at once, before OK.
                Reflect.Click(settings, "transparencyTrackBar_Scroll");
                Assert.Equal(0.93, dialog.Opacity, 2);
                Drive.Field<RadioButton>(settings, "alwaysHiddenRadioButton").Checked = true;
                Reflect.Click(settings, "okButton_Click");

                // OK closes the settings dialog and applies the title bar setting to open views
                // straight away.
                Assert.True(dialog.IsDisposed);
                Assert.False(titleBar.Visible);
                // A dialog built after OK takes the saved opacity, 0.94, not the 0.93 the scroll
                // gave the open dialog.
                Assert.Equal(0.94, new WELSAVODialog(new Label(), "Next").Opacity, 2);

                Close(program);
                // The values are reset in memory after Close has saved them, so LoadGlobalSettings
                // can only restore them from the file.
                ui.WELSAVODialogTransparencyEnabled = false;
                ui.WELSAVODialogOpacity = 1;
                ui.WELSAVOWorksheetViewTitlebarVisibility = WELSAVOWorksheetViewTitlebarVisibility.AutoHideAfterFewSeconds;
                WELSAVOGlobals.userDataCache.LoadGlobalSettings();
                Assert.True(ui.WELSAVODialogTransparencyEnabled);
                Assert.Equal(0.94, ui.WELSAVODialogOpacity, 2);
                Assert.Equal(WELSAVOWorksheetViewTitlebarVisibility.AlwaysHidden, ui.WELSAVOWorksheetViewTitlebarVisibility);
            }
            finally
            {
                // The host form is closed and the defaults are saved again through Close, so later
                // dialogs and views are not transparent or without title bars.
                host.Close();
                ui.WELSAVODialogTransparencyEnabled = false;
                ui.WELSAVODialogOpacity = 1;
                ui.WELSAVOWorksheetViewTitlebarVisibility = WELSAVOWorksheetViewTitlebarVisibility.AutoHideAfterFewSeconds;
                Close(program);
            }
        }

        [Fact]
        public void TheConverterMovesFavoritesPortfolioAndTickerBetweenBtsAndScore()
        {
            // The feed carries the Score counters (market 101) of the BTS shares and indices, and their trades.
            Drive.EnsureFeedRunning();
            // The trade price is fed for code 1015 and the test waits until the Score copy shows
            // it. Later, the ticker unit's Last proves the converter moved the live instrument,
            // not just the key.
            Drive.FeedTrade(program.Server, "1015", "9.45");
            MarketSegment scoreShares = WELSAVOGlobals.marketDataCache.Markets[101].MarketSegments[1];
            Assert.True(Drive.WaitFor(() => scoreShares.Instruments.ContainsKey("1015") && 9.45f.Equals(scoreShares.Instruments["1015"].Fields[1])));
            Instrument score = scoreShares.Instruments["1015"];
            Instrument scoreOther = scoreShares.Instruments["1023"];
            Instrument scoreIndex = WELSAVOGlobals.marketDataCache.Markets[101].MarketSegments[2].Instruments["200"];
            Instrument bts = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, "1015");
            Instrument btsOther = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, "1023");
            // Three pairs are set up: a share, a second share and an index. Each has a BTS
            // instrument and its Score counterpart.
            Instrument btsIndex = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[2].Instruments["MYX020000000"];
            // A sector has no Score counterpart: it stays in the watchlist as it is.
            Instrument sector = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[12].Instruments.Values.First();
            WELSAVOUserDataCache cache = WELSAVOGlobals.userDataCache;
            FavoritesCollection favorites = cache.NewFavoriteCollection("Converted");
            cache.AddFavoriteInstrument("Converted", bts);
            cache.AddFavoriteInstrument("Converted", btsOther);
            cache.AddFavoriteInstrument("Converted", btsIndex);
            cache.AddFavoriteInstrument("Converted", sector);
            // One holding in a new portfolio page and one ticker entry, both on the BTS share, are
            // followed through the conversion.
            PortfolioPageSummary page = cache.CreateNewPortfolioPageSummary("Converted");
            PortfolioInstrument holding = new PortfolioInstrument();
            holding.Instrument = bts;
            page.AddNewPortfolioInstrument(holding);
            cache.ClearQuotesTickerInstrList();
            cache.AddInstrumentToQuotesTicker(bts);
            // Single also proves the ticker list held nothing but this entry after the clear.
            QuotesTickerDataUnit unit = cache.QuotesTickerInstrList.Single();
            try
            {
                WELSAVOInstrumentConverter converter = new WELSAVOInstrumentConverter();
                new WELSAVODialog(converter, "Instrument Converter").Show();
                Drive.Field<RadioButton>(converter, "btsToScoreRadioButton").Checked = true;
                List<string> messages = AnswerMessageBoxes();
                Reflect.Click(converter, "convertButton_Click");
                Assert.Equal(new[] { "Conversion Finished!" }, messages);
                // Favorites keep their order. Each BTS entry is replaced in place and the sector
                // keeps its slot.
                Assert.Equal(new[] { score, scoreOther, scoreIndex, sector }, favorites.Instruments);
                // The holding and the ticker unit are the same objects as before the conversion;
                // only the instrument they point to changes.
                Assert.Same(score, holding.Instrument);
                Assert.Same(score, unit.Instrument);
                Assert.Equal(9.45f, unit.Last);

                Drive.Field<RadioButton>(converter, "scoreToBtsRadioButton").Checked = true;
                messages = AnswerMessageBoxes();
                Reflect.Click(converter, "convertButton_Click");
                Assert.Equal(new[] { "Conversion Finished!" }, messages);
                // Converting back restores the original BTS instruments in the same order, so the
                // conversion runs both ways.
                Assert.Equal(new[] { bts, btsOther, btsIndex, sector }, favorites.Instruments);
                Assert.Same(bts, holding.Instrument);
                Assert.Same(bts, unit.Instrument);
                Reflect.Click(converter, "cancelButton_Click");
            }
            finally
            {
                cache.RemoveFavoriteCollection("Converted");
                // DeletePortfolioPageSummary takes a position, so the page's index is looked up
                // first.
                cache.DeletePortfolioPageSummary(cache.PortfolioPageSummaryList.IndexOf(page));
                cache.ClearQuotesTickerInstrList();
            }
        }

        [Fact]
        public void RestoreFactorySettingsUndoesACustomizationMadeWithoutAUserGridFile()
        {
            // Without a user grid file, the loaded user grid list comes from the factory settings.
            File.Delete(WELSAVOConstants.Paths.GetUserSettingPath("WELSAVOStdGridViews.xml"));
            WELSAVOGlobals.definitions.LoadUserStdDataGridViewInfoList();
            // Column count of the quotes grid's first mode in the factory setting, the baseline
            // for the checks below.
            int columns = WELSAVOGlobals.definitions.StdGridViewInfoListFactorySetting[Quotes].Modes[0].Columns.Count;

            CustomizeStandardGridView customize = new CustomizeStandardGridView(1, 1, Quotes);
            new WELSAVODialog(customize, "Customize").Show();
            TreeView tree = Drive.Field<TreeView>(customize, "selectedFieldsTreeView");
            // Selects the first field under the first node, the column to remove.
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Reflect.Click(customize, "deleteFromTargetButton_Click");
            Reflect.Click(customize, "okButton_Click");
            Assert.Equal(columns - 1, WELSAVOGlobals.definitions.StdGridViewInfoList[Quotes].Modes[0].Columns.Count);
            // The user list lost one column while the factory list kept them all, so the two lists
            // do not share the grid object.
            Assert.Equal(columns, WELSAVOGlobals.definitions.StdGridViewInfoListFactorySetting[Quotes].Modes[0].Columns.Count);

            List<string> messages = AnswerMessageBoxes();
            WELSAVOGlobals.RestoreFactorySettings();
            Assert.Equal(new[] { "Successfully restored the Factory Settings" }, messages);
            Assert.Equal(columns, WELSAVOGlobals.definitions.StdGridViewInfoList[Quotes].Modes[0].Columns.Count);
            // After the restore the column count matches again, but through a separate object, so
            // a later customization cannot change the factory setting.
            Assert.NotSame(WELSAVOGlobals.definitions.StdGridViewInfoListFactorySetting[Quotes], WELSAVOGlobals.definitions.StdGridViewInfoList[Quotes]);
        }

        [Fact]
        public void AGridWithoutModesKeepsItsColumnsThroughSaveAndLoad()
        {
            const string uri = "fisview:///stddatagrid/ctp1b/plain";
            // This grid definition has columns but no modes; its columns live on the definition
            // itself.
            StdDataGridViewInfo plain = new StdDataGridViewInfo(new Version(1, 0, 0, 0), "Plain", uri, 1, 1, false, 602, SortOrder.Ascending, 0, false, -1, "");
            plain.Columns.Add(new StdDataGridViewColumnInfo(602, "Symbol", 80));
            plain.Columns.Add(new StdDataGridViewColumnInfo(1, "Last", 60));
            WELSAVOGlobals.definitions.StdGridViewInfoList[uri] = plain;
            try
            {
                // Close saves the user grid file and the load right after it reads the file back.
                Close(program);
                WELSAVOGlobals.definitions.LoadUserStdDataGridViewInfoList();
                StdDataGridViewInfo loaded = WELSAVOGlobals.definitions.StdGridViewInfoList[uri];
                // Both the field IDs and the widths come back in their saved order.
                Assert.Equal(new[] { 602, 1 }, loaded.Columns.Select(c => c.FID));
                Assert.Equal(new[] { 80, 60 }, loaded.Columns.Select(c => c.Width));
            }
            finally
            {
                // Removing the grid and saving again keeps it out of the user file for later
                // tests.
                WELSAVOGlobals.definitions.StdGridViewInfoList.Remove(uri);
                Close(program);
            }
        }

        [Fact]
        public void RegisteringTheChartingModuleReportsThatNoModuleFileIsThere()
        {
            List<string> messages = AnswerMessageBoxes();
            // The output folder has no StockChartX.ocx, so registration answers with a message
            // that names the file.
            WELSAVOGlobals.RegisterStockChartX(true);
            Assert.Contains("StockChartX.ocx", messages.Single());
        }

        [Fact]
        public void TheProxySettingsGoToTheWebService()
        {
            ProxySettings settings = WELSAVOGlobals.proxySettings;
            // A proxy with host, port and login exercises every field that ApplyProxySettings
            // reads.
            settings.UseProxy = true;
            settings.ProxyHost = "127.0.0.1";
            settings.ProxyPort = 3128;
            settings.ProxyUser = "proxyuser";
            settings.ProxyPassword = "proxypassword";
            try
            {
                WELSAVOGlobals.ApplyProxySettings();
                WebProxy proxy = Assert.IsType<WebProxy>(WELSAVOGlobals.webService.Proxy);
                // The proxy address is built from host and port as an http URI.
                Assert.Equal(new Uri("http://127.0.0.1:3128/"), proxy.Address);
                NetworkCredential credentials = (NetworkCredential)proxy.Credentials;
                Assert.Equal("proxyuser", credentials.UserName);
                Assert.Equal("proxypassword", credentials.Password);

                settings.UseProxy = false;
                WELSAVOGlobals.ApplyProxySettings();
                // With UseProxy off, the web service gets no proxy at all.
                Assert.Null(WELSAVOGlobals.webService.Proxy);
            }
            finally
            {
                // Turning the proxy off again lets later tests reach the server directly.
                settings.UseProxy = false;
                WELSAVOGlobals.ApplyProxySettings();
            }
        }
    }
}
