namespace FenneDor.View.CustomControls.Dialog
{
    partial class WELSAVOTrackingEdit 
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
        private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.symbolComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.exchangeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.timespanGroupBox = new System.Windows.Forms.GroupBox();
            this.todayRadioButton = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.toDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.fromDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.pastSoManyDaysNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.onDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.pastSoManyDaysRadioButton = new System.Windows.Forms.RadioButton();
            this.fromDateRadioButton = new System.Windows.Forms.RadioButton();
            this.dateRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.timespanGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pastSoManyDaysNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.symbolComboBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.exchangeComboBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 67);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(353, 74);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Instrument ";
            // 
            // symbolComboBox
            // 
            this.symbolComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.symbolComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.symbolComboBox.FormattingEnabled = true;
            this.symbolComboBox.Location = new System.Drawing.Point(227, 29);
            this.symbolComboBox.Name = "symbolComboBox";
            this.symbolComboBox.Size = new System.Drawing.Size(104, 21);
            this.symbolComboBox.Sorted = true;
            this.symbolComboBox.TabIndex = 2;
            this.symbolComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.symbolComboBox_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(181, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Symbol";
            // 
            // exchangeComboBox
            // 
            this.exchangeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.exchangeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.exchangeComboBox.FormattingEnabled = true;
            this.exchangeComboBox.Location = new System.Drawing.Point(69, 29);
            this.exchangeComboBox.Name = "exchangeComboBox";
            this.exchangeComboBox.Size = new System.Drawing.Size(100, 21);
            this.exchangeComboBox.Sorted = true;
            this.exchangeComboBox.TabIndex = 1;
            this.exchangeComboBox.SelectedIndexChanged += new System.EventHandler(this.exchangeComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Exchange";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(200, 337);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(281, 337);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // timespanGroupBox
            // 
            this.timespanGroupBox.Controls.Add(this.todayRadioButton);
            this.timespanGroupBox.Controls.Add(this.label4);
            this.timespanGroupBox.Controls.Add(this.toDateTimePicker);
            this.timespanGroupBox.Controls.Add(this.fromDateTimePicker);
            this.timespanGroupBox.Controls.Add(this.label3);
            this.timespanGroupBox.Controls.Add(this.pastSoManyDaysNumericUpDown);
            this.timespanGroupBox.Controls.Add(this.onDateTimePicker);
            this.timespanGroupBox.Controls.Add(this.pastSoManyDaysRadioButton);
            this.timespanGroupBox.Controls.Add(this.fromDateRadioButton);
            this.timespanGroupBox.Controls.Add(this.dateRadioButton);
            this.timespanGroupBox.Location = new System.Drawing.Point(3, 161);
            this.timespanGroupBox.Name = "timespanGroupBox";
            this.timespanGroupBox.Size = new System.Drawing.Size(353, 156);
            this.timespanGroupBox.TabIndex = 8;
            this.timespanGroupBox.TabStop = false;
            this.timespanGroupBox.Text = " Time span ";
            // 
            // todayRadioButton
            // 
            this.todayRadioButton.AutoSize = true;
            this.todayRadioButton.Checked = true;
            this.todayRadioButton.Location = new System.Drawing.Point(61, 30);
            this.todayRadioButton.Name = "todayRadioButton";
            this.todayRadioButton.Size = new System.Drawing.Size(55, 17);
            this.todayRadioButton.TabIndex = 11;
            this.todayRadioButton.TabStop = true;
            this.todayRadioButton.Text = "Today";
            this.todayRadioButton.UseVisualStyleBackColor = true;
            this.todayRadioButton.CheckedChanged += new System.EventHandler(this.todayRadioButton_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(205, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "to";
            // 
            // toDateTimePicker
            // 
            this.toDateTimePicker.CustomFormat = "dd/MM/yyyy";
            this.toDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.toDateTimePicker.Location = new System.Drawing.Point(227, 90);
            this.toDateTimePicker.Name = "toDateTimePicker";
            this.toDateTimePicker.Size = new System.Drawing.Size(86, 20);
            this.toDateTimePicker.TabIndex = 7;
            // 
            // fromDateTimePicker
            // 
            this.fromDateTimePicker.CustomFormat = "dd/MM/yyyy";
            this.fromDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.fromDateTimePicker.Location = new System.Drawing.Point(113, 90);
            this.fromDateTimePicker.Name = "fromDateTimePicker";
            this.fromDateTimePicker.Size = new System.Drawing.Size(86, 20);
            this.fromDateTimePicker.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(158, 127);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "days";
            // 
            // pastSoManyDaysNumericUpDown
            // 
            this.pastSoManyDaysNumericUpDown.Location = new System.Drawing.Point(113, 122);
            this.pastSoManyDaysNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.pastSoManyDaysNumericUpDown.Name = "pastSoManyDaysNumericUpDown";
            this.pastSoManyDaysNumericUpDown.Size = new System.Drawing.Size(42, 20);
            this.pastSoManyDaysNumericUpDown.TabIndex = 9;
            this.pastSoManyDaysNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // onDateTimePicker
            // 
            this.onDateTimePicker.CustomFormat = "dd/MM/yyyy";
            this.onDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.onDateTimePicker.Location = new System.Drawing.Point(113, 56);
            this.onDateTimePicker.Name = "onDateTimePicker";
            this.onDateTimePicker.Size = new System.Drawing.Size(86, 20);
            this.onDateTimePicker.TabIndex = 4;
            this.onDateTimePicker.Value = new System.DateTime(2008, 8, 26, 0, 0, 0, 0);
            // 
            // pastSoManyDaysRadioButton
            // 
            this.pastSoManyDaysRadioButton.AutoSize = true;
            this.pastSoManyDaysRadioButton.Location = new System.Drawing.Point(61, 124);
            this.pastSoManyDaysRadioButton.Name = "pastSoManyDaysRadioButton";
            this.pastSoManyDaysRadioButton.Size = new System.Drawing.Size(46, 17);
            this.pastSoManyDaysRadioButton.TabIndex = 8;
            this.pastSoManyDaysRadioButton.Text = "Past";
            this.pastSoManyDaysRadioButton.UseVisualStyleBackColor = true;
            this.pastSoManyDaysRadioButton.CheckedChanged += new System.EventHandler(this.pastSoManyDaysRadioButton_CheckedChanged);
            // 
            // fromDateRadioButton
            // 
            this.fromDateRadioButton.AutoSize = true;
            this.fromDateRadioButton.Location = new System.Drawing.Point(61, 92);
            this.fromDateRadioButton.Name = "fromDateRadioButton";
            this.fromDateRadioButton.Size = new System.Drawing.Size(48, 17);
            this.fromDateRadioButton.TabIndex = 5;
            this.fromDateRadioButton.Text = "From";
            this.fromDateRadioButton.UseVisualStyleBackColor = true;
            this.fromDateRadioButton.CheckedChanged += new System.EventHandler(this.fromDateRadioButton_CheckedChanged);
            // 
            // dateRadioButton
            // 
            this.dateRadioButton.AutoSize = true;
            this.dateRadioButton.Location = new System.Drawing.Point(61, 58);
            this.dateRadioButton.Name = "dateRadioButton";
            this.dateRadioButton.Size = new System.Drawing.Size(48, 17);
            this.dateRadioButton.TabIndex = 3;
            this.dateRadioButton.Text = "Date";
            this.dateRadioButton.UseVisualStyleBackColor = true;
            this.dateRadioButton.CheckedChanged += new System.EventHandler(this.dateRadioButton_CheckedChanged);
            // 
            // WELSAVOTrackingEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.timespanGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "WELSAVOTrackingEdit";
            this.Size = new System.Drawing.Size(363, 376);
            this.Load += new System.EventHandler(this.WELSAVOTrackingEdit_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.timespanGroupBox.ResumeLayout(false);
            this.timespanGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pastSoManyDaysNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox symbolComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox exchangeComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox timespanGroupBox;
        private System.Windows.Forms.RadioButton pastSoManyDaysRadioButton;
        private System.Windows.Forms.RadioButton fromDateRadioButton;
        private System.Windows.Forms.RadioButton dateRadioButton;
        private System.Windows.Forms.DateTimePicker toDateTimePicker;
        private System.Windows.Forms.DateTimePicker fromDateTimePicker;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown pastSoManyDaysNumericUpDown;
        private System.Windows.Forms.DateTimePicker onDateTimePicker;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton todayRadioButton;
    }
}
