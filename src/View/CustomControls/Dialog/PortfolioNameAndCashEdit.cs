/*
 * Lets a user enter a portfolio name and an optional initial cash amount inside a hosting
 * WELSAVODialog, and reports the outcome through the Accept and Cancel events and the Cancelled
 * flag. Key filters on both text boxes limit what can be typed, and okButton_Click checks the text
 * before raising Accept. Callers read PortfolioName and InitialCash after Accept. InitialCash
 * parses the text again, with the invariant culture, on every read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;


namespace FenneDor.View.CustomControls.Dialog
{
	/// <summary>
	/// Summary description for CreateNewPortfolio.
	/// </summary>
	public class PortfolioNameAndCashEdit : UserControl
	{
		#region Private Properties and Data
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label portfolioNameLabel;
		private TextBox portfolioNameTextBox;
		private Label initialCashLabel;
		private TextBox initialCashTextBox;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Starts true, so a dialog closed any way other than a successful OK click still reads as
		/// cancelled; only okButton_Click sets it false.
		/// </summary>
		private bool cancelled = true;
		#endregion

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.portfolioNameLabel = new System.Windows.Forms.Label();
            this.portfolioNameTextBox = new System.Windows.Forms.TextBox();
            this.initialCashLabel = new System.Windows.Forms.Label();
            this.initialCashTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(181, 141);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(100, 141);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // portfolioNameLabel
            // 
            this.portfolioNameLabel.AutoSize = true;
            this.portfolioNameLabel.Location = new System.Drawing.Point(18, 69);
            this.portfolioNameLabel.Name = "portfolioNameLabel";
            this.portfolioNameLabel.Size = new System.Drawing.Size(76, 13);
            this.portfolioNameLabel.TabIndex = 5;
            this.portfolioNameLabel.Text = "Portfolio Name";
            // 
            // portfolioNameTextBox
            // 
            this.portfolioNameTextBox.Location = new System.Drawing.Point(100, 66);
            this.portfolioNameTextBox.Name = "portfolioNameTextBox";
            this.portfolioNameTextBox.Size = new System.Drawing.Size(157, 20);
            this.portfolioNameTextBox.TabIndex = 1;
            this.portfolioNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.portfolioNameTextBox_KeyPress);
            // 
            // initialCashLabel
            // 
            this.initialCashLabel.AutoSize = true;
            this.initialCashLabel.Location = new System.Drawing.Point(18, 104);
            this.initialCashLabel.Name = "initialCashLabel";
            this.initialCashLabel.Size = new System.Drawing.Size(58, 13);
            this.initialCashLabel.TabIndex = 8;
            this.initialCashLabel.Text = "Initial Cash";
            // 
            // initialCashTextBox
            // 
            this.initialCashTextBox.Location = new System.Drawing.Point(100, 101);
            this.initialCashTextBox.Name = "initialCashTextBox";
            this.initialCashTextBox.Size = new System.Drawing.Size(75, 20);
            this.initialCashTextBox.TabIndex = 2;
            this.initialCashTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.initialCashTextBox_KeyPress);
            // 
            // PortfolioNameAndCashEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.initialCashTextBox);
            this.Controls.Add(this.initialCashLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.portfolioNameLabel);
            this.Controls.Add(this.portfolioNameTextBox);
            this.Name = "PortfolioNameAndCashEdit";
            this.Size = new System.Drawing.Size(281, 178);
            this.Load += new System.EventHandler(this.PortfolioNameAndCash_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Constructor used by Designer
		/// </summary>
		public PortfolioNameAndCashEdit()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		#endregion
		#region Events

		/// <summary>
		/// Expects the control to be hosted directly in a WELSAVODialog; any other parent makes
		/// this cast throw.
		/// </summary>
		private void PortfolioNameAndCash_Load(object sender, EventArgs e)
		{
			((WELSAVODialog)this.Parent).AcceptButton = okButton;
			((WELSAVODialog)this.Parent).CancelButton = cancelButton;
		}

		private void okButton_Click(object sender, EventArgs e) 
		{
			// Cannot have empty Portfolio Name
			if (portfolioNameTextBox.Text.Trim() == "") 
			{
				// The name is trimmed before the check, so a name of only whitespace is refused
				// too. Focus goes back to the box with its text selected so it can be retyped at
				// once.
				MessageBox.Show("Please enter Portfolio name");
				portfolioNameTextBox.SelectAll();
				portfolioNameTextBox.Focus();
			}
			else
			{
                // An empty cash box passes this check and later reads as 0 through InitialCash.
                if (initialCashTextBox.Text.Trim() != "")
                {
                    try
                    {
                        // The key filter still lets through text such as "1.2.3", so the parse is
                        // what rejects it. Parsing uses the invariant culture, matching the '.' key filter.
                        float.Parse(initialCashTextBox.Text.Trim(), CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        MessageBox.Show("Please enter valid cash value");
                        initialCashTextBox.SelectAll();
                        initialCashTextBox.Focus();
                        return;
                    }
                }
				// Set before Accept is raised so its handlers already see Cancelled as false;
				// unlike the cancel path, this path does not dispose the parent.
				cancelled = false;
				if (Accept != null)
					Accept(this, null);

			}
		}
		
		private void cancelButton_Click(object sender, EventArgs e) 
		{
			cancelled = true;
			if (Cancel != null)
				Cancel(this, null);			
			// The hosting dialog is disposed only after the Cancel handlers have run, so they can
			// still read the control's values.
			this.Parent.Dispose();
		}
		#endregion
		#region Public Properties and Methods

		public event EventHandler Accept;
		public event EventHandler Cancel;

		public bool Cancelled 
		{ 
			get 
			{ 
				return cancelled; 
			}
		}

		public string PortfolioName 
		{
			get
			{
				return this.portfolioNameTextBox.Text;
			}
			set
			{
				this.portfolioNameTextBox.Text = value;
			}
		}
		public float InitialCash 
		{
			get
			{
                // Stays 0 when the box is empty or its text does not parse; for example "12.50"
                // yields 12.5 and "1.2.3" yields 0.
                float cash = 0.0f;
                try
                {
                    if (initialCashTextBox.Text.Trim() != "")
                    {
                        cash = float.Parse(initialCashTextBox.Text.Trim(), CultureInfo.InvariantCulture);
                    }
                }
                catch { }
                return cash; 
			}
			set
			{
				// Written with the invariant culture so the decimal separator is '.', as the key
				// filter and the parse expect; for example 1500.5 becomes "1500.5".
				this.initialCashTextBox.Text = value.ToString(CultureInfo.InvariantCulture);
			}
		}
		#endregion
		private void portfolioNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			char ch = e.KeyChar;
			// Marking a key handled drops it. Letters, digits, whitespace and control characters
			// such as Backspace pass through, so punctuation cannot be typed into the name.
			e.Handled = !Char.IsLetterOrDigit(ch) && !Char.IsWhiteSpace(ch) && !Char.IsControl(ch);
		}

		private void initialCashTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			char ch = e.KeyChar;
            // Only digits, '.' and control characters pass, so signs and thousands separators
            // cannot be typed.
            e.Handled = !Char.IsDigit(ch) && ch != '.' && !Char.IsControl(ch);
		}
	}
}
