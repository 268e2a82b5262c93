/*
 * Shows the dialog transparency and worksheet titlebar settings held in
 * WELSAVOGlobals.uiConfigCache, previews opacity live on the hosting WELSAVODialog, and writes the
 * choices back only when OK is clicked. Load fills the controls from the cache. The checkbox and
 * track bar handlers change the parent's Opacity while the user edits, and both buttons dispose
 * the parent to close it. Every handler casts Parent to WELSAVODialog, so the control must already
 * sit in that dialog before Load or any edit event runs.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using FenneDor.Commons.Exceptions;
using FenneDor.Globals;
namespace FenneDor.View.CustomControls.Dialog
{
    /// <summary>
    /// Settings panel hosted directly inside a WELSAVODialog; handlers cast Parent to that type
    /// and dispose it when closing.
    /// </summary>
    public class WELSAVOSettings : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox enableTransparencyCheckBox;
        private System.Windows.Forms.TrackBar transparencyTrackBar;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton autohideAfterRadioButton;
        private System.Windows.Forms.RadioButton alwaysHiddenRadioButton;
        private System.Windows.Forms.RadioButton alwaysVisibleRadioButton;
        private System.Windows.Forms.NumericUpDown autohideAfterNumericUpDown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.ComponentModel.IContainer components = null;

        public WELSAVOSettings()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.transparencyTrackBar = new System.Windows.Forms.TrackBar();
            this.enableTransparencyCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.autohideAfterNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.autohideAfterRadioButton = new System.Windows.Forms.RadioButton();
            this.alwaysHiddenRadioButton = new System.Windows.Forms.RadioButton();
            this.alwaysVisibleRadioButton = new System.Windows.Forms.RadioButton();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.transparencyTrackBar)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autohideAfterNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.transparencyTrackBar);
            this.groupBox1.Controls.Add(this.enableTransparencyCheckBox);
            this.groupBox1.Location = new System.Drawing.Point(12, 95);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(310, 101);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Transparency ";
            // 
            // transparencyTrackBar
            // 
            this.transparencyTrackBar.Location = new System.Drawing.Point(43, 50);
            this.transparencyTrackBar.Maximum = 100;
            this.transparencyTrackBar.Name = "transparencyTrackBar";
            this.transparencyTrackBar.Size = new System.Drawing.Size(199, 45);
            this.transparencyTrackBar.TabIndex = 2;
            this.transparencyTrackBar.TickFrequency = 5;
            this.transparencyTrackBar.Scroll += new System.EventHandler(this.transparencyTrackBar_Scroll);
            // 
            // enableTransparencyCheckBox
            // 
            this.enableTransparencyCheckBox.AutoSize = true;
            this.enableTransparencyCheckBox.Location = new System.Drawing.Point(53, 27);
            this.enableTransparencyCheckBox.Name = "enableTransparencyCheckBox";
            this.enableTransparencyCheckBox.Size = new System.Drawing.Size(165, 17);
            this.enableTransparencyCheckBox.TabIndex = 1;
            this.enableTransparencyCheckBox.Text = "Enable Dialogs Transparency";
            this.enableTransparencyCheckBox.UseVisualStyleBackColor = true;
            this.enableTransparencyCheckBox.CheckedChanged += new System.EventHandler(this.enableTransparencyCheckBox_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.autohideAfterNumericUpDown);
            this.groupBox2.Controls.Add(this.autohideAfterRadioButton);
            this.groupBox2.Controls.Add(this.alwaysHiddenRadioButton);
            this.groupBox2.Controls.Add(this.alwaysVisibleRadioButton);
            this.groupBox2.Location = new System.Drawing.Point(12, 212);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(310, 138);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Titlebar ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(149, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "For all views, make the titlebar";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(201, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "seconds";
            // 
            // autohideAfterNumericUpDown
            // 
            this.autohideAfterNumericUpDown.Location = new System.Drawing.Point(153, 102);
            this.autohideAfterNumericUpDown.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.autohideAfterNumericUpDown.Name = "autohideAfterNumericUpDown";
            this.autohideAfterNumericUpDown.Size = new System.Drawing.Size(42, 20);
            this.autohideAfterNumericUpDown.TabIndex = 6;
            this.autohideAfterNumericUpDown.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // autohideAfterRadioButton
            // 
            this.autohideAfterRadioButton.AutoSize = true;
            this.autohideAfterRadioButton.Checked = true;
            this.autohideAfterRadioButton.Location = new System.Drawing.Point(53, 102);
            this.autohideAfterRadioButton.Name = "autohideAfterRadioButton";
            this.autohideAfterRadioButton.Size = new System.Drawing.Size(94, 17);
            this.autohideAfterRadioButton.TabIndex = 5;
            this.autohideAfterRadioButton.TabStop = true;
            this.autohideAfterRadioButton.Text = "Autohide after ";
            this.autohideAfterRadioButton.UseVisualStyleBackColor = true;
            // 
            // alwaysHiddenRadioButton
            // 
            this.alwaysHiddenRadioButton.AutoSize = true;
            this.alwaysHiddenRadioButton.Location = new System.Drawing.Point(52, 75);
            this.alwaysHiddenRadioButton.Name = "alwaysHiddenRadioButton";
            this.alwaysHiddenRadioButton.Size = new System.Drawing.Size(95, 17);
            this.alwaysHiddenRadioButton.TabIndex = 4;
            this.alwaysHiddenRadioButton.TabStop = true;
            this.alwaysHiddenRadioButton.Text = "Always Hidden";
            this.alwaysHiddenRadioButton.UseVisualStyleBackColor = true;
            // 
            // alwaysVisibleRadioButton
            // 
            this.alwaysVisibleRadioButton.AutoSize = true;
            this.alwaysVisibleRadioButton.Location = new System.Drawing.Point(53, 48);
            this.alwaysVisibleRadioButton.Name = "alwaysVisibleRadioButton";
            this.alwaysVisibleRadioButton.Size = new System.Drawing.Size(91, 17);
            this.alwaysVisibleRadioButton.TabIndex = 3;
            this.alwaysVisibleRadioButton.TabStop = true;
            this.alwaysVisibleRadioButton.Text = "Always Visible";
            this.alwaysVisibleRadioButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(247, 367);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(165, 367);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // WELSAVOSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "WELSAVOSettings";
            this.Size = new System.Drawing.Size(337, 402);
            this.Load += new System.EventHandler(this.WELSAVOSettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.transparencyTrackBar)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autohideAfterNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #region EventHandlers
        
        private void WELSAVOSettings_Load(object sender, EventArgs e)
        {
            try
            {
                enableTransparencyCheckBox.Checked = WELSAVOGlobals.uiConfigCache.WELSAVODialogTransparencyEnabled;
                // Turns the saved opacity into a slider step, truncated by the cast: 0.85 gives
                // (1.0 - 0.85) / 0.003, about 50. A stored opacity below about 0.7 exceeds the
                // Maximum of 100, so the setter throws and the catch skips the titlebar settings
                // below.
                transparencyTrackBar.Value = (int)((1.0 - WELSAVOGlobals.uiConfigCache.WELSAVODialogOpacity) / 0.003);
                // Called explicitly because the event raised while setting Checked above ran
                // before the track bar was loaded, and no event fires at all when the stored flag
                // is false.
                this.enableTransparencyCheckBox_CheckedChanged(null, null);
                // Caps the preview at 0.99, the value the handlers use for an unchecked box.
                if (((WELSAVODialog)this.Parent).Opacity > 0.99)
                {
                    ((WELSAVODialog)this.Parent).Opacity = 0.99;
                }
                
                // A value outside these three cases leaves the designer default, Autohide after,
                // selected.
                switch (WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibility)
                {

                    case FenneDor.Data.Ui.WELSAVOWorksheetViewTitlebarVisibility.AlwaysVisible:
                        alwaysVisibleRadioButton.Checked = true;
                        break;
                    case FenneDor.Data.Ui.WELSAVOWorksheetViewTitlebarVisibility.AlwaysHidden:
                        alwaysHiddenRadioButton.Checked = true;
                        break;
                    case FenneDor.Data.Ui.WELSAVOWorksheetViewTitlebarVisibility.AutoHideAfterFewSeconds:
                        autohideAfterRadioButton.Checked = true;
                        break;
                }
                // Must lie between 0 and 60, or the setter throws into the catch.
                autohideAfterNumericUpDown.Value = WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarAutoHideTime;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void enableTransparencyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (enableTransparencyCheckBox.Checked)
            {
                // The preview runs from 0.99 at step 0 to 0.69 at step 100, each step lowering
                // opacity by 0.003.
                transparencyTrackBar.Enabled = true;
                ((WELSAVODialog)this.Parent).Opacity = 0.99 - transparencyTrackBar.Value * 0.003;
            }
            else
            {
                transparencyTrackBar.Enabled = false;
                ((WELSAVODialog)this.Parent).Opacity = 0.99;
            }
        }

        private void transparencyTrackBar_Scroll(object sender, EventArgs e)
        {
            ((WELSAVODialog)this.Parent).Opacity = 0.99 - transparencyTrackBar.Value * 0.003;
        }

        #endregion EventHandlers
        
        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (enableTransparencyCheckBox.Checked)
                {
                    WELSAVOGlobals.uiConfigCache.WELSAVODialogTransparencyEnabled = true;
                    // The saved opacity is 0.01 above the preview for the same step: step 50
                    // previews 0.84 and saves 0.85.
                    WELSAVOGlobals.uiConfigCache.WELSAVODialogOpacity = 1.0 - transparencyTrackBar.Value * 0.003;
                }
                else
                {
                    WELSAVOGlobals.uiConfigCache.WELSAVODialogTransparencyEnabled = false;
                    // The slider position is stored even when transparency is off, so Load
                    // restores it next time.
                    WELSAVOGlobals.uiConfigCache.WELSAVODialogOpacity = 1.0 - transparencyTrackBar.Value * 0.003;
                }
                if (alwaysVisibleRadioButton.Checked)
                {
                    WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibility = FenneDor.Data.Ui.WELSAVOWorksheetViewTitlebarVisibility.AlwaysVisible;
                }
                else if (alwaysHiddenRadioButton.Checked)
                {
                    WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibility = FenneDor.Data.Ui.WELSAVOWorksheetViewTitlebarVisibility.AlwaysHidden;
                }
                else
                {
                    WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibility = FenneDor.Data.Ui.WELSAVOWorksheetViewTitlebarVisibility.AutoHideAfterFewSeconds;
                }
                // The box spans 0 to 60 with no decimals, so the cast keeps whole seconds.
                WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarAutoHideTime = (int)autohideAfterNumericUpDown.Value;
                // Disposing the parent closes the dialog, and the previewed opacity goes with it.
                this.Parent.Dispose();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Closes without touching the cache, so any live opacity preview is simply dropped
            // with the dialog.
            this.Parent.Dispose();
        }
    }
}
