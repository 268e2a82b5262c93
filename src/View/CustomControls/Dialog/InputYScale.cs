/*
 * Collects a maximum and a minimum price for a chart and hands them on through the OK and Reset
 * events. Handlers of those events read MaxPrice and MinPrice. OK checks the range first; Reset
 * passes the values on unchecked.
 */
using System;
using System.Windows.Forms;

namespace FenneDor.View.CustomControls.Dialog
{
    /// <summary>
    /// Asks for the highest and lowest price of a chart's price scale. The chart applies the
    /// range on OK or clears its manual scale on Reset, and closes the dialog in both handlers;
    /// Cancel closes it here.
    /// </summary>
    public class InputYScale : UserControl
    {
        private Label maxLabel;
        private NumericUpDown maxNumericUpDown;
        private Label minLabel;
        private NumericUpDown minNumericUpDown;
        private Button okButton;
        private Button resetButton;
        private Button cancelButton;

        public InputYScale()
        {
            InitializeComponent();
        }

        public event EventHandler OK;
        public event EventHandler Reset;

        public decimal MaxPrice
        {
            get { return maxNumericUpDown.Value; }
            set { maxNumericUpDown.Value = Clamp(maxNumericUpDown, value); }
        }

        public decimal MinPrice
        {
            get { return minNumericUpDown.Value; }
            set { minNumericUpDown.Value = Clamp(minNumericUpDown, value); }
        }

        /// <summary>
        /// NumericUpDown rejects values outside its range, so values are clamped first. With both
        /// boxes limited to 0..1000000000, a negative price becomes 0.
        /// </summary>
        private static decimal Clamp(NumericUpDown box, decimal value)
        {
            return Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        private void InitializeComponent()
        {
            this.maxLabel = new Label();
            this.maxNumericUpDown = new NumericUpDown();
            this.minLabel = new Label();
            this.minNumericUpDown = new NumericUpDown();
            this.okButton = new Button();
            this.resetButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.maxNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minNumericUpDown)).BeginInit();
            this.SuspendLayout();

            this.maxLabel.AutoSize = true;
            this.maxLabel.Location = new System.Drawing.Point(12, 17);
            this.maxLabel.Text = "Maximum price";

            this.maxNumericUpDown.DecimalPlaces = 3;
            this.maxNumericUpDown.Increment = 0.005M;
            this.maxNumericUpDown.Maximum = 1000000000;
            this.maxNumericUpDown.Location = new System.Drawing.Point(100, 15);
            this.maxNumericUpDown.Size = new System.Drawing.Size(100, 20);
            this.maxNumericUpDown.TabIndex = 0;

            this.minLabel.AutoSize = true;
            this.minLabel.Location = new System.Drawing.Point(12, 46);
            this.minLabel.Text = "Minimum price";

            this.minNumericUpDown.DecimalPlaces = 3;
            this.minNumericUpDown.Increment = 0.005M;
            this.minNumericUpDown.Maximum = 1000000000;
            this.minNumericUpDown.Location = new System.Drawing.Point(100, 44);
            this.minNumericUpDown.Size = new System.Drawing.Size(100, 20);
            this.minNumericUpDown.TabIndex = 1;

            this.okButton.Location = new System.Drawing.Point(12, 80);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "&OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);

            this.resetButton.Location = new System.Drawing.Point(93, 80);
            this.resetButton.Size = new System.Drawing.Size(75, 23);
            this.resetButton.TabIndex = 3;
            this.resetButton.Text = "&Reset";
            this.resetButton.Click += new EventHandler(this.resetButton_Click);

            this.cancelButton.Location = new System.Drawing.Point(174, 80);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.maxLabel);
            this.Controls.Add(this.maxNumericUpDown);
            this.Controls.Add(this.minLabel);
            this.Controls.Add(this.minNumericUpDown);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "InputYScale";
            this.Size = new System.Drawing.Size(262, 116);
            this.Load += new EventHandler(this.InputYScale_Load);
            ((System.ComponentModel.ISupportInitialize)(this.maxNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void InputYScale_Load(object sender, EventArgs e)
        {
            ((Form)this.Parent).AcceptButton = okButton;
            ((Form)this.Parent).CancelButton = cancelButton;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Equal prices are refused too, so a maximum and minimum of 10 and 10 keep the dialog
            // open.
            if (MaxPrice <= MinPrice)
            {
                MessageBox.Show("The maximum price must be above the minimum price");
                maxNumericUpDown.Focus();
                return;
            }
            if (OK != null)
                OK(this, null);
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            // Reset is raised whatever the boxes hold, without the range check.
            if (Reset != null)
                Reset(this, null);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Parent.Dispose();
        }
    }
}
