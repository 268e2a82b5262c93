/*
 * A user control hosted in a WELSAVODialog that asks for a client ID on first run. Continue saves
 * the entered ID through FileUtils and in the session, then disposes the parent dialog. Cancel,
 * and the parent's FormClosing, set Exit, which the host reads afterwards. The Load handler wires
 * the dialog's Enter and Esc buttons and its closing event, then fills the box from the session.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Utils;

namespace FenneDor.View.CustomControls.Dialog
{
	public class WELSAVOFirstRun : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox clientIDTextBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button continueButton;
		
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set by Cancel and by the parent's FormClosing; nothing resets it.
		/// </summary>
		private bool exit = false;

		public WELSAVOFirstRun()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.messageLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.clientIDTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.continueButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.AutoSize = true;
			this.messageLabel.Location = new System.Drawing.Point(13, 25);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.MaximumSize = new Size(260, 0);
			this.messageLabel.Size = new System.Drawing.Size(242, 26);
			this.messageLabel.TabIndex = 0;
			this.messageLabel.Text = "You are running FenneDor for the first time. Please enter your Client ID to continue.";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(13, 70);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Client ID";
			// 
			// clientIDTextBox
			// 
			this.clientIDTextBox.Location = new System.Drawing.Point(66, 67);
			this.clientIDTextBox.Name = "clientIDTextBox";
			this.clientIDTextBox.Size = new System.Drawing.Size(179, 20);
			this.clientIDTextBox.TabIndex = 2;
			this.clientIDTextBox.TextChanged += new System.EventHandler(this.clientIDTextBox_TextChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cancelButton);
			this.groupBox1.Controls.Add(this.continueButton);
			this.groupBox1.Controls.Add(this.clientIDTextBox);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.messageLabel);
			this.groupBox1.Location = new System.Drawing.Point(3, 59);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(275, 149);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(172, 103);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// continueButton
			// 
			this.continueButton.Location = new System.Drawing.Point(91, 103);
			this.continueButton.Name = "continueButton";
			this.continueButton.Size = new System.Drawing.Size(75, 23);
			this.continueButton.TabIndex = 3;
			this.continueButton.Text = "Continue";
			this.continueButton.UseVisualStyleBackColor = true;
			this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
			// 
			// WELSAVOFirstRun
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "WELSAVOFirstRun";
			this.Size = new System.Drawing.Size(290, 211);
			this.Load += new System.EventHandler(this.WELSAVOFirstRun_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		public bool Exit
		{
			get {return (exit);}
		}

		/// <summary>
		/// Gets or sets the client ID.
		/// </summary>
		/// <value>The client ID.</value>
		public string ClientID
		{
			get {return clientIDTextBox.Text;}
			set {clientIDTextBox.Text = value;}
		}

		private void WELSAVOFirstRun_FormClosing(object sender, FormClosingEventArgs e)
		{
			exit = true;
		}

		private void continueButton_Click(object sender, EventArgs e)
		{
			// The ID is saved as typed, without trimming, even though Continue is enabled only
			// when the trimmed text is non-empty.
			string clientID = clientIDTextBox.Text;
			FileUtils.StoreClientID(clientID);

			WELSAVOGlobals.session.ClientID = clientID;

			// Disposing the parent dialog also disposes this control, which is one of its child
			// controls.
			this.Parent.Dispose();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			exit = true;
			this.Parent.Dispose();
		}

		private void groupBox1_Enter(object sender, EventArgs e)
		{
		}
		private void clientIDTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Whitespace-only text keeps Continue disabled.
			if (clientIDTextBox.Text.Trim() != "")
			{
				continueButton.Enabled = true;
			}
			else
			{
				continueButton.Enabled = false;
			}
		}

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>The message.</value>
		public string Message
		{
			get{return messageLabel.Text;}
			set{messageLabel.Text = value;}
		}

		/// <summary>
		/// The parent must be a WELSAVODialog. Enter and Esc map to Continue and Cancel. Continue
		/// starts disabled, and assigning ClientID afterwards fires TextChanged, which re-enables
		/// it when the session already holds an ID.
		/// </summary>
		private void WELSAVOFirstRun_Load(object sender, EventArgs e)
		{
			((WELSAVODialog)this.Parent).FormClosing += new FormClosingEventHandler(WELSAVOFirstRun_FormClosing);
			((WELSAVODialog)this.Parent).AcceptButton = continueButton;
			((WELSAVODialog)this.Parent).CancelButton = cancelButton;
			continueButton.Enabled = false;

			ClientID = WELSAVOGlobals.session.ClientID;
		}
	}
}
