using System;
using System.Drawing;
using System.Windows.Forms;

using FenneDor.Globals;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Plain dialog frame around one content control. The content is the direct child, so it can
    /// cast Parent to this form and close it with Parent.Dispose(), or with Parent.Hide() to show
    /// the same dialog again later.
    /// </summary>
    public class WELSAVODialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Control content;
        private bool shownBefore = false;
        private bool closingModal = false;

        public WELSAVODialog(Control content, string title)
        {
            InitializeComponent();

            this.content = content;
            this.Text = title;

            // The frame takes the content's own size; a docked content follows the frame instead.
            this.ClientSize = content.Size;
            content.Location = new Point(0, 0);
            this.Controls.Add(content);
            if (content.Dock == DockStyle.None)
            {
                content.SizeChanged += new EventHandler(content_SizeChanged);
            }

            // The dialogs that run before the main window exists are the application's only
            // window, so they need a taskbar entry; later ones belong to the main window.
            this.ShowInTaskbar = (WELSAVOGlobals.mainWindow == null);

            ApplyTransparency();
        }

        /// <summary>
        /// Uses the dialog transparency chosen in the settings dialog.
        /// </summary>
        private void ApplyTransparency()
        {
            if (WELSAVOGlobals.uiConfigCache.WELSAVODialogTransparencyEnabled)
            {
                this.Opacity = WELSAVOGlobals.uiConfigCache.WELSAVODialogOpacity;
            }
            else
            {
                this.Opacity = 1.0;
            }
        }

        void content_SizeChanged(object sender, EventArgs e)
        {
            this.ClientSize = content.Size;
        }

        /// <summary>
        /// A dialog shown again after Hide() picks up a transparency setting changed meanwhile.
        /// The first showing keeps what the constructor set, so a content may preview its own.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                if (shownBefore)
                {
                    ApplyTransparency();
                }
                shownBefore = true;
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Mono leaves the other windows disabled when a modal dialog is hidden or disposed
        /// instead of closed, and the contents end their dialog with Parent.Hide() or
        /// Parent.Dispose(). So a modal dialog is closed first (which keeps it for reuse), and
        /// disposed only once its modal loop is over.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (!value && Modal && Visible && !closingModal)
            {
                closingModal = true;
                try
                {
                    Close();
                }
                finally
                {
                    closingModal = false;
                }
                return;
            }
            base.SetVisibleCore(value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Modal && Visible && IsHandleCreated)
            {
                Close();
                BeginInvoke(new MethodInvoker(Dispose));
                return;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WELSAVODialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = FenneDor.Properties.Resources.fisicon_32x32;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WELSAVODialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
