/*
 * Runs a borderless start-up window with a logo, a fixed message and a progress bar. Worker-side
 * calls write the volatile fields and, once the handle exists, queue the UI work with BeginInvoke.
 * OnLoad and OnShown then apply anything written before that.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenneDor.View
{
    /// <summary>
    /// Shown modally while the start-up data downloads. Progress and DisposeSplashScreen are
    /// called from the download worker, possibly before this window has a handle, so both pass
    /// their work to the window's own thread.
    /// </summary>
    public class WELSAVOSplashScreen : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.ProgressBar progressBar;

        /// <summary>
        /// Written by the worker thread and read on the UI thread in ShowProgress. The Progress
        /// setter keeps it within 0 to 100.
        /// </summary>
        private volatile int progress = 0;
        private volatile bool disposeRequested = false;

        public WELSAVOSplashScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Percentage of the download done, 0 to 100.
        /// </summary>
        public int Progress
        {
            get { return progress; }
            set
            {
                // The bar keeps its default 0 to 100 range, so clamping prevents an out-of-range
                // Value. For example, 150 becomes 100 and -5 becomes 0.
                progress = Math.Max(0, Math.Min(100, value));
                // Before the handle exists the value is only stored; OnLoad shows it.
                if (IsHandleCreated)
                {
                    // The call is queued without waiting. ShowProgress reads the field when it
                    // runs, so it shows the latest stored value.
                    BeginInvoke(new MethodInvoker(ShowProgress));
                }
            }
        }

        /// <summary>
        /// Closes the splash screen, which returns from its ShowDialog.
        /// </summary>
        public void DisposeSplashScreen()
        {
            disposeRequested = true;
            // Before the handle exists the request is only stored; OnShown closes the window.
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(Close));
            }
        }

        private void ShowProgress()
        {
            progressBar.Value = progress;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Applies a value that was stored while no handle existed yet.
            ShowProgress();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (disposeRequested)
            {
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = FenneDor.Properties.Resources.welsavo_logo;
            this.logoPictureBox.Location = new System.Drawing.Point(10, 10);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(380, 120);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logoPictureBox.TabIndex = 0;
            this.logoPictureBox.TabStop = false;
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(10, 140);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(380, 18);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "Loading market data, please wait...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(10, 162);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(380, 18);
            this.progressBar.TabIndex = 2;
            // 
            // WELSAVOSplashScreen
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 190);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = FenneDor.Properties.Resources.fisicon_32x32;
            this.Name = "WELSAVOSplashScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WELSAVO";
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
