/*
 * Shows a fixed-size dialog with a fixed message above a read-only, scrollable text box of error
 * details and a single Close button. Callers fill the details through ErrorDetail before showing
 * it. The Close button is both the accept and the cancel button, so Enter and Escape also close
 * the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenneDor.View
{
    /// <summary>
    /// Shown for an error nothing else caught, with its details ready to copy.
    /// </summary>
    public class WELSAVOExceptionMessageBox : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.TextBox errorDetailTextBox;
        private System.Windows.Forms.Button closeButton;

        public WELSAVOExceptionMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The error text shown to the user.
        /// </summary>
        public string ErrorDetail
        {
            get { return errorDetailTextBox.Text; }
            // Word wrap is off and both scroll bars are on, so long lines such as stack frames
            // stay whole and scroll sideways.
            set { errorDetailTextBox.Text = value; }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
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
            this.messageLabel = new System.Windows.Forms.Label();
            this.errorDetailTextBox = new System.Windows.Forms.TextBox();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 9);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(456, 30);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "FenneDor has met an error it cannot recover from and will close. Please contact PELVOVEX Customer Support with the following information:";
            // 
            // errorDetailTextBox
            // 
            this.errorDetailTextBox.Location = new System.Drawing.Point(12, 42);
            this.errorDetailTextBox.Multiline = true;
            this.errorDetailTextBox.Name = "errorDetailTextBox";
            this.errorDetailTextBox.ReadOnly = true;
            this.errorDetailTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.errorDetailTextBox.Size = new System.Drawing.Size(456, 200);
            this.errorDetailTextBox.TabIndex = 1;
            this.errorDetailTextBox.WordWrap = false;
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(393, 250);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // WELSAVOExceptionMessageBox
            // 
            this.AcceptButton = this.closeButton;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(480, 285);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.errorDetailTextBox);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WELSAVOExceptionMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Application Error";
            this.ResumeLayout(false);
        }
    }
}
