namespace FenneDor.View.CustomControls.Dialog {
    partial class WELSAVOHistoricalChartDialog {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.candleStick3DRadioButton = new System.Windows.Forms.RadioButton();
            this.candleStick2DRadioButton = new System.Windows.Forms.RadioButton();
            this.barChartRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.symbolComboBox = new System.Windows.Forms.ComboBox();
            this.marketComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.toDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.fromDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.rangeRadioButton = new System.Windows.Forms.RadioButton();
            this.past52WeeksRadioButton = new System.Windows.Forms.RadioButton();
            this.past30DaysRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.monthlyRadioButton = new System.Windows.Forms.RadioButton();
            this.weeklyRadioButton = new System.Windows.Forms.RadioButton();
            this.dailyRadioButton = new System.Windows.Forms.RadioButton();
            this.loadChartButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(7, 99);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(494, 399);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Load Historical Chart ";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.candleStick3DRadioButton);
            this.groupBox5.Controls.Add(this.candleStick2DRadioButton);
            this.groupBox5.Controls.Add(this.barChartRadioButton);
            this.groupBox5.Location = new System.Drawing.Point(257, 104);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(203, 130);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = " Bar Style ";
            // 
            // candleStick3DRadioButton
            // 
            this.candleStick3DRadioButton.AutoSize = true;
            this.candleStick3DRadioButton.Checked = true;
            this.candleStick3DRadioButton.Location = new System.Drawing.Point(40, 93);
            this.candleStick3DRadioButton.Name = "candleStick3DRadioButton";
            this.candleStick3DRadioButton.Size = new System.Drawing.Size(97, 17);
            this.candleStick3DRadioButton.TabIndex = 2;
            this.candleStick3DRadioButton.TabStop = true;
            this.candleStick3DRadioButton.Text = "&3D Candlestick";
            this.candleStick3DRadioButton.UseVisualStyleBackColor = true;
            // 
            // candleStick2DRadioButton
            // 
            this.candleStick2DRadioButton.AutoSize = true;
            this.candleStick2DRadioButton.Location = new System.Drawing.Point(40, 64);
            this.candleStick2DRadioButton.Name = "candleStick2DRadioButton";
            this.candleStick2DRadioButton.Size = new System.Drawing.Size(97, 17);
            this.candleStick2DRadioButton.TabIndex = 1;
            this.candleStick2DRadioButton.Text = "&2D Candlestick";
            this.candleStick2DRadioButton.UseVisualStyleBackColor = true;
            // 
            // barChartRadioButton
            // 
            this.barChartRadioButton.AutoSize = true;
            this.barChartRadioButton.Location = new System.Drawing.Point(40, 34);
            this.barChartRadioButton.Name = "barChartRadioButton";
            this.barChartRadioButton.Size = new System.Drawing.Size(69, 17);
            this.barChartRadioButton.TabIndex = 0;
            this.barChartRadioButton.Text = "&Bar Chart";
            this.barChartRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.symbolComboBox);
            this.groupBox4.Controls.Add(this.marketComboBox);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Location = new System.Drawing.Point(26, 30);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(434, 58);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = " Instrument ";
            // 
            // symbolComboBox
            // 
            this.symbolComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.symbolComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.symbolComboBox.FormattingEnabled = true;
            this.symbolComboBox.Location = new System.Drawing.Point(260, 25);
            this.symbolComboBox.Name = "symbolComboBox";
            this.symbolComboBox.Size = new System.Drawing.Size(102, 21);
            this.symbolComboBox.Sorted = true;
            this.symbolComboBox.TabIndex = 5;
            this.symbolComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.symbolComboBox_KeyPress);
            // 
            // marketComboBox
            // 
            this.marketComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.marketComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.marketComboBox.FormattingEnabled = true;
            this.marketComboBox.Location = new System.Drawing.Point(88, 25);
            this.marketComboBox.Name = "marketComboBox";
            this.marketComboBox.Size = new System.Drawing.Size(100, 21);
            this.marketComboBox.Sorted = true;
            this.marketComboBox.TabIndex = 4;
            this.marketComboBox.SelectedIndexChanged += new System.EventHandler(this.marketComboBox_SelectedIndexChanged);
            this.marketComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.marketComboBox_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(216, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "&Symbol";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(46, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "M&arket";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.toDateTimePicker);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.fromDateTimePicker);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.rangeRadioButton);
            this.groupBox3.Controls.Add(this.past52WeeksRadioButton);
            this.groupBox3.Controls.Add(this.past30DaysRadioButton);
            this.groupBox3.Location = new System.Drawing.Point(25, 254);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(436, 121);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " Data Range ";
            // 
            // toDateTimePicker
            // 
            this.toDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.toDateTimePicker.Location = new System.Drawing.Point(322, 88);
            this.toDateTimePicker.Name = "toDateTimePicker";
            this.toDateTimePicker.Size = new System.Drawing.Size(95, 20);
            this.toDateTimePicker.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(296, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "&To";
            // 
            // fromDateTimePicker
            // 
            this.fromDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.fromDateTimePicker.Location = new System.Drawing.Point(178, 89);
            this.fromDateTimePicker.Name = "fromDateTimePicker";
            this.fromDateTimePicker.Size = new System.Drawing.Size(98, 20);
            this.fromDateTimePicker.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(142, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "&From";
            // 
            // rangeRadioButton
            // 
            this.rangeRadioButton.AutoSize = true;
            this.rangeRadioButton.Location = new System.Drawing.Point(41, 91);
            this.rangeRadioButton.Name = "rangeRadioButton";
            this.rangeRadioButton.Size = new System.Drawing.Size(57, 17);
            this.rangeRadioButton.TabIndex = 2;
            this.rangeRadioButton.Text = "&Range";
            this.rangeRadioButton.UseVisualStyleBackColor = true;
            this.rangeRadioButton.CheckedChanged += new System.EventHandler(this.rangeRadioButton_CheckedChanged);
            // 
            // past52WeeksRadioButton
            // 
            this.past52WeeksRadioButton.AutoSize = true;
            this.past52WeeksRadioButton.Location = new System.Drawing.Point(41, 60);
            this.past52WeeksRadioButton.Name = "past52WeeksRadioButton";
            this.past52WeeksRadioButton.Size = new System.Drawing.Size(95, 17);
            this.past52WeeksRadioButton.TabIndex = 1;
            this.past52WeeksRadioButton.Text = "Past &52 weeks";
            this.past52WeeksRadioButton.UseVisualStyleBackColor = true;
            // 
            // past30DaysRadioButton
            // 
            this.past30DaysRadioButton.AutoSize = true;
            this.past30DaysRadioButton.Checked = true;
            this.past30DaysRadioButton.Location = new System.Drawing.Point(39, 28);
            this.past30DaysRadioButton.Name = "past30DaysRadioButton";
            this.past30DaysRadioButton.Size = new System.Drawing.Size(86, 17);
            this.past30DaysRadioButton.TabIndex = 0;
            this.past30DaysRadioButton.TabStop = true;
            this.past30DaysRadioButton.Text = "Past 3&0 days";
            this.past30DaysRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.monthlyRadioButton);
            this.groupBox2.Controls.Add(this.weeklyRadioButton);
            this.groupBox2.Controls.Add(this.dailyRadioButton);
            this.groupBox2.Location = new System.Drawing.Point(24, 104);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(205, 130);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Chart Interval Type ";
            // 
            // monthlyRadioButton
            // 
            this.monthlyRadioButton.AutoSize = true;
            this.monthlyRadioButton.Location = new System.Drawing.Point(40, 93);
            this.monthlyRadioButton.Name = "monthlyRadioButton";
            this.monthlyRadioButton.Size = new System.Drawing.Size(62, 17);
            this.monthlyRadioButton.TabIndex = 2;
            this.monthlyRadioButton.Text = "&Monthly";
            this.monthlyRadioButton.UseVisualStyleBackColor = true;
            // 
            // weeklyRadioButton
            // 
            this.weeklyRadioButton.AutoSize = true;
            this.weeklyRadioButton.Location = new System.Drawing.Point(40, 64);
            this.weeklyRadioButton.Name = "weeklyRadioButton";
            this.weeklyRadioButton.Size = new System.Drawing.Size(61, 17);
            this.weeklyRadioButton.TabIndex = 1;
            this.weeklyRadioButton.Text = "&Weekly";
            this.weeklyRadioButton.UseVisualStyleBackColor = true;
            // 
            // dailyRadioButton
            // 
            this.dailyRadioButton.AutoSize = true;
            this.dailyRadioButton.Checked = true;
            this.dailyRadioButton.Location = new System.Drawing.Point(40, 34);
            this.dailyRadioButton.Name = "dailyRadioButton";
            this.dailyRadioButton.Size = new System.Drawing.Size(48, 17);
            this.dailyRadioButton.TabIndex = 0;
            this.dailyRadioButton.TabStop = true;
            this.dailyRadioButton.Text = "&Daily";
            this.dailyRadioButton.UseVisualStyleBackColor = true;
            // 
            // loadChartButton
            // 
            this.loadChartButton.Location = new System.Drawing.Point(345, 517);
            this.loadChartButton.Name = "loadChartButton";
            this.loadChartButton.Size = new System.Drawing.Size(75, 23);
            this.loadChartButton.TabIndex = 1;
            this.loadChartButton.Text = "&Load Chart";
            this.loadChartButton.UseVisualStyleBackColor = true;
            this.loadChartButton.Click += new System.EventHandler(this.loadChartButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(426, 517);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // WELSAVOHistoricalChartDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.loadChartButton);
            this.Controls.Add(this.groupBox1);
            this.Name = "WELSAVOHistoricalChartDialog";
            this.Size = new System.Drawing.Size(512, 553);
            this.Load += new System.EventHandler(this.WELSAVOHistoricalChartDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox symbolComboBox;
        private System.Windows.Forms.ComboBox marketComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton monthlyRadioButton;
        private System.Windows.Forms.RadioButton weeklyRadioButton;
        private System.Windows.Forms.RadioButton dailyRadioButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DateTimePicker toDateTimePicker;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker fromDateTimePicker;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rangeRadioButton;
        private System.Windows.Forms.RadioButton past52WeeksRadioButton;
        private System.Windows.Forms.RadioButton past30DaysRadioButton;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button loadChartButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton candleStick3DRadioButton;
        private System.Windows.Forms.RadioButton candleStick2DRadioButton;
        private System.Windows.Forms.RadioButton barChartRadioButton;
    }
}
