/*
 * Holds one pixel count for a chart's right margin. The count is offered and read through
 * RightDrawingSpacePixels, and OK is raised for the caller to apply it.
 */
using System;
using System.Windows.Forms;

namespace FenneDor.View.CustomControls.Dialog
{
    /// <summary>
    /// Asks for the blank space, in pixels, kept right of the last bar of a chart. The chart
    /// applies it on OK and closes the dialog; Cancel closes it here.
    /// </summary>
    public class RightDrawingSpace : UserControl
    {
        private Label pixelsLabel;
        private NumericUpDown pixelsNumericUpDown;
        private Button okButton;
        private Button cancelButton;

        public RightDrawingSpace()
        {
            InitializeComponent();
        }

        public event EventHandler OK;

        public int RightDrawingSpacePixels
        {
            get { return (int)pixelsNumericUpDown.Value; }
            set
            {
                // The value is clamped to the box's range of 0..1000 because NumericUpDown rejects
                // anything outside it, so 1200 shows as 1000 and -5 as 0.
                pixelsNumericUpDown.Value = Math.Max(pixelsNumericUpDown.Minimum,
                    Math.Min(pixelsNumericUpDown.Maximum, value));
            }
        }

        private void InitializeComponent()
        {
            this.pixelsLabel = new Label();
            this.pixelsNumericUpDown = new NumericUpDown();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pixelsNumericUpDown)).BeginInit();
            this.SuspendLayout();

            this.pixelsLabel.AutoSize = true;
            this.pixelsLabel.Location = new System.Drawing.Point(12, 17);
            this.pixelsLabel.Text = "Space right of the last bar (pixels)";

            this.pixelsNumericUpDown.Location = new System.Drawing.Point(190, 15);
            this.pixelsNumericUpDown.Maximum = 1000;
            this.pixelsNumericUpDown.Size = new System.Drawing.Size(60, 20);
            this.pixelsNumericUpDown.TabIndex = 0;

            this.okButton.Location = new System.Drawing.Point(94, 50);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "&OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);

            this.cancelButton.Location = new System.Drawing.Point(175, 50);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pixelsLabel);
            this.Controls.Add(this.pixelsNumericUpDown);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "RightDrawingSpace";
            this.Size = new System.Drawing.Size(262, 86);
            this.Load += new EventHandler(this.RightDrawingSpace_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pixelsNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void RightDrawingSpace_Load(object sender, EventArgs e)
        {
            ((Form)this.Parent).AcceptButton = okButton;
            ((Form)this.Parent).CancelButton = cancelButton;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // With no handler attached, OK does nothing and the dialog stays open.
            if (OK != null)
                OK(this, null);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Parent.Dispose();
        }
    }
}
