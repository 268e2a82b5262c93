/*
 * Starts the Windows Forms application by installing process-wide exception handlers, initialising
 * logging and global state, and then running a series of modal windows on the same thread. A
 * first-run dialog appears only when the stored client ID is empty; otherwise that ID is copied
 * into the session. After login, the listener starts and the data download begins before the
 * splash screen is shown modally. The download's completion handler closes the splash screen,
 * which lets startup continue to package locks, market filtering and the main window's message
 * loop.
 */
using System;
using System.Windows.Forms;
using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.Globals;
using FenneDor.Utils;
using FenneDor.View.CustomControls.Dialog;
using FenneDor.Commons.Exceptions;

namespace FenneDor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Registered before any initialisation so that failures anywhere in startup reach the
            // fatal-error handler, which logs the error, shows its details and ends the process.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            // Add the event handler for handling UI thread exceptions to the event.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

            #region Write to the application error log text file
            WELSAVOExceptions.Init();
            #endregion

            Application.EnableVisualStyles();

            // Application.Exit does not return from Main, so startup stops here explicitly when
            // initialisation fails.
            if (!WELSAVOGlobals.Init())
            {
                Application.Exit();
                return;
            }

            WELSAVOGlobals.RegisterStockChartX(false);

            try
            {
                string previousClientID = FileUtils.GetClientID();

                //if the clientID text file is blank, go to the FirstRun dialog
                if (previousClientID == "")
                {
                    WELSAVOFirstRun firstRun = new WELSAVOFirstRun();
                    // Application.Run blocks until this window closes, so each dialog finishes
                    // before the next step runs.
                    Application.Run(new View.CustomControls.WELSAVODialog(firstRun, "First Run"));
                    // The flag can be read after Run returns because the dialog object is still
                    // referenced here after its window has closed.
                    if (firstRun.Exit)
                    {
                        Application.Exit();
                        return;
                    }
                }
                else
                {
                    //set to globals
                    WELSAVOGlobals.session.ClientID = previousClientID;
                }

                WELSAVOLogin loginDialog = new WELSAVOLogin();
                View.CustomControls.WELSAVODialog loginWindow = new View.CustomControls.WELSAVODialog(loginDialog, "Login");

                //set the captions of the login window
                loginWindow.Text = "PELVOVEX WELSAVO v" + WELSAVOGlobals.version.ToString();
                    
                Application.Run(loginWindow);

                //quit if the user hit the exit button
                if (loginDialog.Exit)
                {
                    Application.Exit();
                    return;
                }

                //Start the listener
                WELSAVOGlobals.bcfHandler.Start();

                WELSAVOGlobals.splashScreen = new WELSAVOSplashScreen();

                // Subscribed before StartDownload so that an early completion is not missed; the
                // handler closes the splash screen, which is what lets the ShowDialog call below
                // return.
                WELSAVOGlobals.welsavoWebServiceDataDownloader.DownloadComplete += new EventHandler(welsavoWebServiceDataDownloader_DownloadComplete);
                WELSAVOGlobals.welsavoWebServiceDataDownloader.StartDownload();

                //Open splash screen window, splashscreen will be destroyed upon download complete
                WELSAVOGlobals.splashScreen.ShowDialog();

                //Open empty main window
                WELSAVOGlobals.mainWindow = new WELSAVOMainWindow();

                // Runs after the main window exists but before its message loop starts, so the
                // locks and the filtered market list are in place when the window first becomes
                // interactive.
                WELSAVOGlobals.packageManager.PerformInitialLocks();
                WELSAVOGlobals.marketDataCache.PopulateFilteredMarketsListAsPerPackage();
                
                Application.Run(WELSAVOGlobals.mainWindow);
            }
            catch (Exception ex)
            {
                // Exceptions thrown directly on this startup path are shown here, after which Main
                // returns and the application ends; exceptions from event handlers inside running
                // windows go to the thread exception handler instead.
                WELSAVOExceptions.LogToConsole(ex);
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // Defaults to Abort so that if showing the message box throws, the finally block still
            // terminates the process; Retry and Ignore return and let the message loop carry on.
            DialogResult result = DialogResult.Abort;
            try
            {
                result = MessageBox.Show("Uncaught Exception: Please contact PELVOVEX Customer Support with the following information:\n\n" + e.Exception.Message + e.Exception.StackTrace, "Application Error",
                                        MessageBoxButtons.AbortRetryIgnore,
                                        MessageBoxIcon.Hand);
            }
            finally
            {
                if (result == DialogResult.Abort)
                    Environment.Exit(-1);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Exception ex = (Exception)e.ExceptionObject;
                try
                {
                    // A failure while logging is swallowed so the details dialog is still shown.
                    WELSAVOExceptions.LogToConsole("FATAL ERROR", ex);
                }
                catch
                {
                }
                WELSAVOExceptionMessageBox dialog = new WELSAVOExceptionMessageBox();
                dialog.ErrorDetail = ex.Message+"\r\n"+ex.StackTrace;
                dialog.ShowDialog();
            }
            finally
            { 
                // Placed in finally so the process exits with code -1 even if the cast, the
                // logging or the dialog throws.
                Environment.Exit(-1);
            }
        }

        static void welsavoWebServiceDataDownloader_DownloadComplete(object sender, EventArgs e)
        {
            // Closing the splash screen ends its modal ShowDialog in Main.
            WELSAVOGlobals.splashScreen.DisposeSplashScreen();
        }

        
    }
}
