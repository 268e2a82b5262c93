namespace FenneDor.View.CustomControls.Dialog
{
    partial class WELSAVOInstrumentConverter
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btsToScoreRadioButton = new System.Windows.Forms.RadioButton();
            this.scoreToBtsRadioButton = new System.Windows.Forms.RadioButton();
            this.convertButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btsToScoreRadioButton);
            this.groupBox1.Controls.Add(this.scoreToBtsRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(9, 88);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(282, 138);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "  Please Select Conversion Type  ";
            // 
            // btsToScoreRadioButton
            // 
            this.btsToScoreRadioButton.AutoSize = true;
            this.btsToScoreRadioButton.Location = new System.Drawing.Point(71, 81);
            this.btsToScoreRadioButton.Name = "btsToScoreRadioButton";
            this.btsToScoreRadioButton.Size = new System.Drawing.Size(89, 17);
            this.btsToScoreRadioButton.TabIndex = 1;
            this.btsToScoreRadioButton.TabStop = true;
            this.btsToScoreRadioButton.Text = "BTS to Score";
            this.btsToScoreRadioButton.UseVisualStyleBackColor = true;
            // 
            // scoreToBtsRadioButton
            // 
            this.scoreToBtsRadioButton.AutoSize = true;
            this.scoreToBtsRadioButton.Location = new System.Drawing.Point(71, 48);
            this.scoreToBtsRadioButton.Name = "scoreToBtsRadioButton";
            this.scoreToBtsRadioButton.Size = new System.Drawing.Size(89, 17);
            this.scoreToBtsRadioButton.TabIndex = 0;
            this.scoreToBtsRadioButton.TabStop = true;
            this.scoreToBtsRadioButton.Text = "Score to BTS";
            this.scoreToBtsRadioButton.UseVisualStyleBackColor = true;
            // 
            // convertButton
            // 
            this.convertButton.Location = new System.Drawing.Point(127, 235);
            this.convertButton.Name = "convertButton";
            this.convertButton.Size = new System.Drawing.Size(80, 23);
            this.convertButton.TabIndex = 2;
            this.convertButton.Text = "Con&vert";
            this.convertButton.UseVisualStyleBackColor = true;
            this.convertButton.Click += new System.EventHandler(this.convertButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(211, 235);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // InstrumentConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.convertButton);
            this.Controls.Add(this.groupBox1);
            this.Name = "InstrumentConverter";
            this.Size = new System.Drawing.Size(301, 275);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton btsToScoreRadioButton;
        private System.Windows.Forms.RadioButton scoreToBtsRadioButton;
        private System.Windows.Forms.Button convertButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
