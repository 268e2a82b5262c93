/*
 * A Windows Forms control that edits the trade list of one portfolio instrument, holding each
 * trade as a grid row (date, lots, price, margin, commission, realized profit/loss). The grid ends
 * with a blank placeholder row, and every loop here stops at Rows.Count - 1 to skip it. On load
 * the control fills the exchange list; for a non-empty instrument it also copies the stored trades
 * into the grid and locks exchange and symbol. Add, update and delete change rows and then
 * recompute realized profit/loss and the totals line. OK writes the rows back into the
 * instrument's transaction list and disposes the parent dialog, while Cancel disposes it without
 * writing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Market;
using FenneDor.Data.User.Portfolio;

namespace FenneDor.View.CustomControls {
	public class WELSAVOPortfolioEdit : UserControl {
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button updateButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.DataGridView dataGridView;
		private System.Windows.Forms.TextBox tradingPriceTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DateTimePicker dateTimePicker;
		private System.Windows.Forms.TextBox lotsBoughtSoldTextBox;
		private System.Windows.Forms.TextBox marginPaidRecdTextBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox commissionAndFeesTextBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox totalCommissionAndFeesTextBox;
		private System.Windows.Forms.TextBox totalMarginPaidRecdTextBox;
		private System.Windows.Forms.TextBox totalLotsBoughtSoldTextBox;
		private System.Windows.Forms.TextBox averageTradingPriceTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label totalLabel;
		private System.Windows.Forms.ComboBox symbolComboBox;
		private System.Windows.Forms.ComboBox exchangeComboBox;
		private System.Windows.Forms.TextBox totalRealizedProfitLossTextBox;
		private System.Windows.Forms.DataGridViewTextBoxColumn Date;
		private System.Windows.Forms.DataGridViewTextBoxColumn Operator;
		private System.Windows.Forms.DataGridViewTextBoxColumn Value;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column3;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The instrument being edited, which the constructor receives and OK writes back into; its
		/// IsEmpty flag chooses between new-entry mode and edit mode.
		/// </summary>
		private PortfolioInstrument portfolioInstrument;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Grid columns are added in the order date, lots, price, margin, commission, realized
		/// profit/loss, and all other code reads cells by those positions 0 to 5, so reordering
		/// columns here breaks every cast below.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.symbolComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.exchangeComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.totalRealizedProfitLossTextBox = new System.Windows.Forms.TextBox();
			this.totalLabel = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.totalCommissionAndFeesTextBox = new System.Windows.Forms.TextBox();
			this.commissionAndFeesTextBox = new System.Windows.Forms.TextBox();
			this.totalMarginPaidRecdTextBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.marginPaidRecdTextBox = new System.Windows.Forms.TextBox();
			this.totalLotsBoughtSoldTextBox = new System.Windows.Forms.TextBox();
			this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.averageTradingPriceTextBox = new System.Windows.Forms.TextBox();
			this.lotsBoughtSoldTextBox = new System.Windows.Forms.TextBox();
			this.updateButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.addButton = new System.Windows.Forms.Button();
			this.dataGridView = new System.Windows.Forms.DataGridView();
			this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Operator = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tradingPriceTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.symbolComboBox);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.exchangeComboBox);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Location = new System.Drawing.Point(12, 76);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(801, 58);
			this.groupBox3.TabIndex = 7;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = " Symbol ";
			this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
			// 
			// symbolComboBox
			// 
			this.symbolComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.symbolComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.symbolComboBox.FormattingEnabled = true;
			this.symbolComboBox.Location = new System.Drawing.Point(273, 22);
			this.symbolComboBox.Name = "symbolComboBox";
			this.symbolComboBox.Size = new System.Drawing.Size(118, 21);
			this.symbolComboBox.Sorted = true;
			this.symbolComboBox.TabIndex = 2;
			this.symbolComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.symbolComboBox_KeyPress);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(226, 25);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Symbol";
			// 
			// exchangeComboBox
			// 
			this.exchangeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.exchangeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.exchangeComboBox.FormattingEnabled = true;
			this.exchangeComboBox.Location = new System.Drawing.Point(78, 22);
			this.exchangeComboBox.Name = "exchangeComboBox";
			this.exchangeComboBox.Size = new System.Drawing.Size(115, 21);
			this.exchangeComboBox.Sorted = true;
			this.exchangeComboBox.TabIndex = 1;
			this.exchangeComboBox.SelectedIndexChanged += new System.EventHandler(this.exchangeComboBox_SelectedIndexChanged);
			this.exchangeComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.exchangeComboBox_KeyPress);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(17, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Exchange";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.totalRealizedProfitLossTextBox);
			this.groupBox1.Controls.Add(this.totalLabel);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.totalCommissionAndFeesTextBox);
			this.groupBox1.Controls.Add(this.commissionAndFeesTextBox);
			this.groupBox1.Controls.Add(this.totalMarginPaidRecdTextBox);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.marginPaidRecdTextBox);
			this.groupBox1.Controls.Add(this.totalLotsBoughtSoldTextBox);
			this.groupBox1.Controls.Add(this.dateTimePicker);
			this.groupBox1.Controls.Add(this.averageTradingPriceTextBox);
			this.groupBox1.Controls.Add(this.lotsBoughtSoldTextBox);
			this.groupBox1.Controls.Add(this.updateButton);
			this.groupBox1.Controls.Add(this.deleteButton);
			this.groupBox1.Controls.Add(this.addButton);
			this.groupBox1.Controls.Add(this.dataGridView);
			this.groupBox1.Controls.Add(this.tradingPriceTextBox);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(12, 140);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(801, 315);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Transaction Details ";
			// 
			// totalRealizedProfitLossTextBox
			// 
			this.totalRealizedProfitLossTextBox.Location = new System.Drawing.Point(663, 277);
			this.totalRealizedProfitLossTextBox.Name = "totalRealizedProfitLossTextBox";
			this.totalRealizedProfitLossTextBox.ReadOnly = true;
			this.totalRealizedProfitLossTextBox.Size = new System.Drawing.Size(132, 20);
			this.totalRealizedProfitLossTextBox.TabIndex = 24;
			this.totalRealizedProfitLossTextBox.TabStop = false;
			// 
			// totalLabel
			// 
			this.totalLabel.AutoSize = true;
			this.totalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.totalLabel.Location = new System.Drawing.Point(93, 279);
			this.totalLabel.Name = "totalLabel";
			this.totalLabel.Size = new System.Drawing.Size(39, 15);
			this.totalLabel.TabIndex = 23;
			this.totalLabel.Text = "Total";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(530, 20);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(97, 13);
			this.label7.TabIndex = 14;
			this.label7.Text = "Commission && Fees";
			// 
			// totalCommissionAndFeesTextBox
			// 
			this.totalCommissionAndFeesTextBox.Location = new System.Drawing.Point(545, 277);
			this.totalCommissionAndFeesTextBox.Name = "totalCommissionAndFeesTextBox";
			this.totalCommissionAndFeesTextBox.ReadOnly = true;
			this.totalCommissionAndFeesTextBox.Size = new System.Drawing.Size(112, 20);
			this.totalCommissionAndFeesTextBox.TabIndex = 22;
			this.totalCommissionAndFeesTextBox.TabStop = false;
			// 
			// commissionAndFeesTextBox
			// 
			this.commissionAndFeesTextBox.Location = new System.Drawing.Point(533, 37);
			this.commissionAndFeesTextBox.Name = "commissionAndFeesTextBox";
			this.commissionAndFeesTextBox.Size = new System.Drawing.Size(124, 20);
			this.commissionAndFeesTextBox.TabIndex = 7;
			// 
			// totalMarginPaidRecdTextBox
			// 
			this.totalMarginPaidRecdTextBox.Location = new System.Drawing.Point(410, 277);
			this.totalMarginPaidRecdTextBox.Name = "totalMarginPaidRecdTextBox";
			this.totalMarginPaidRecdTextBox.ReadOnly = true;
			this.totalMarginPaidRecdTextBox.Size = new System.Drawing.Size(129, 20);
			this.totalMarginPaidRecdTextBox.TabIndex = 20;
			this.totalMarginPaidRecdTextBox.TabStop = false;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(398, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 13);
			this.label6.TabIndex = 12;
			this.label6.Text = "Margin paid/recd";
			// 
			// marginPaidRecdTextBox
			// 
			this.marginPaidRecdTextBox.Location = new System.Drawing.Point(401, 37);
			this.marginPaidRecdTextBox.Name = "marginPaidRecdTextBox";
			this.marginPaidRecdTextBox.Size = new System.Drawing.Size(126, 20);
			this.marginPaidRecdTextBox.TabIndex = 6;
			this.marginPaidRecdTextBox.Enter += new System.EventHandler(this.marginPaidRecdTextBox_Enter);
			// 
			// totalLotsBoughtSoldTextBox
			// 
			this.totalLotsBoughtSoldTextBox.Location = new System.Drawing.Point(138, 278);
			this.totalLotsBoughtSoldTextBox.Name = "totalLotsBoughtSoldTextBox";
			this.totalLotsBoughtSoldTextBox.ReadOnly = true;
			this.totalLotsBoughtSoldTextBox.Size = new System.Drawing.Size(129, 20);
			this.totalLotsBoughtSoldTextBox.TabIndex = 18;
			this.totalLotsBoughtSoldTextBox.TabStop = false;
			// 
			// dateTimePicker
			// 
			this.dateTimePicker.CustomFormat = "ddd MMM dd HH:mm";
			this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker.Location = new System.Drawing.Point(20, 35);
			this.dateTimePicker.Name = "dateTimePicker";
			this.dateTimePicker.Size = new System.Drawing.Size(124, 20);
			this.dateTimePicker.TabIndex = 3;
			// 
			// averageTradingPriceTextBox
			// 
			this.averageTradingPriceTextBox.Location = new System.Drawing.Point(273, 277);
			this.averageTradingPriceTextBox.Name = "averageTradingPriceTextBox";
			this.averageTradingPriceTextBox.ReadOnly = true;
			this.averageTradingPriceTextBox.Size = new System.Drawing.Size(131, 20);
			this.averageTradingPriceTextBox.TabIndex = 15;
			this.averageTradingPriceTextBox.TabStop = false;
			// 
			// lotsBoughtSoldTextBox
			// 
			this.lotsBoughtSoldTextBox.Location = new System.Drawing.Point(150, 37);
			this.lotsBoughtSoldTextBox.Name = "lotsBoughtSoldTextBox";
			this.lotsBoughtSoldTextBox.Size = new System.Drawing.Size(117, 20);
			this.lotsBoughtSoldTextBox.TabIndex = 4;
			this.lotsBoughtSoldTextBox.Enter += new System.EventHandler(this.lotsBoughtSoldTextBox_Enter);
			this.lotsBoughtSoldTextBox.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
			// 
			// updateButton
			// 
			this.updateButton.Image = global::FenneDor.Properties.Resources.reload;
			this.updateButton.Location = new System.Drawing.Point(727, 35);
			this.updateButton.Name = "updateButton";
			this.updateButton.Size = new System.Drawing.Size(26, 24);
			this.updateButton.TabIndex = 10;
			this.updateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.updateButton.UseVisualStyleBackColor = true;
			this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.Image = global::FenneDor.Properties.Resources.edit_remove;
			this.deleteButton.Location = new System.Drawing.Point(695, 35);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(26, 24);
			this.deleteButton.TabIndex = 9;
			this.deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// addButton
			// 
			this.addButton.Image = global::FenneDor.Properties.Resources.edit_add;
			this.addButton.Location = new System.Drawing.Point(663, 35);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(26, 24);
			this.addButton.TabIndex = 8;
			this.addButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// dataGridView
			// 
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.AllowUserToResizeColumns = false;
			this.dataGridView.AllowUserToResizeRows = false;
			this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.Date,
				this.Operator,
				this.Value,
				this.Column1,
				this.Column2,
				this.Column3});
			this.dataGridView.Location = new System.Drawing.Point(8, 84);
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.ReadOnly = true;
			this.dataGridView.RowHeadersVisible = false;
			this.dataGridView.Size = new System.Drawing.Size(787, 187);
			this.dataGridView.TabIndex = 7;
			this.dataGridView.TabStop = false;
			this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
			// 
			// Date
			// 
			this.Date.HeaderText = "Date";
			this.Date.Name = "Date";
			this.Date.ReadOnly = true;
			// 
			// Operator
			// 
			this.Operator.HeaderText = "Lots bought/sold";
			this.Operator.Name = "Operator";
			this.Operator.ReadOnly = true;
			// 
			// Value
			// 
			this.Value.HeaderText = "Trading Price";
			this.Value.Name = "Value";
			this.Value.ReadOnly = true;
			// 
			// Column1
			// 
			this.Column1.HeaderText = "Margin paid/recd";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			// 
			// Column2
			// 
			this.Column2.HeaderText = "Commission & Fees";
			this.Column2.Name = "Column2";
			this.Column2.ReadOnly = true;
			// 
			// Column3
			// 
			this.Column3.HeaderText = "Realized Profit/Loss";
			this.Column3.Name = "Column3";
			this.Column3.ReadOnly = true;
			// 
			// tradingPriceTextBox
			// 
			this.tradingPriceTextBox.Location = new System.Drawing.Point(273, 37);
			this.tradingPriceTextBox.Name = "tradingPriceTextBox";
			this.tradingPriceTextBox.Size = new System.Drawing.Size(122, 20);
			this.tradingPriceTextBox.TabIndex = 5;
			this.tradingPriceTextBox.Enter += new System.EventHandler(this.tradingPriceTextBox_Enter);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(270, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(70, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "Trading Price";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(147, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(87, 13);
			this.label4.TabIndex = 4;
			this.label4.Text = "Lots bought/sold";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(18, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(30, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "Date";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(651, 482);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 12;
			this.okButton.Text = "&OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(732, 482);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 13;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// WELSAVOPortfolioEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Name = "WELSAVOPortfolioEdit";
			this.Size = new System.Drawing.Size(826, 520);
			this.Load += new System.EventHandler(this.WELSAVOPortfolioEdit_Load);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.ResumeLayout(false);
		}

		public WELSAVOPortfolioEdit(PortfolioInstrument portfolioInstrument) {
			// Stored before the form is built, because the Load handler later reads it to decide
			// whether to load existing trades.
			this.portfolioInstrument = portfolioInstrument;
			this.InitializeComponent();

			// Full-row, single selection makes SelectedRows[0] the one row that the selection,
			// update and delete handlers work on.
			this.dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView.MultiSelect = false;

			// this is done to fix the data grid view objects to the desired format
			this.dataGridView.Columns[0].DefaultCellStyle.Format = "ddd MMM dd HH:mm";
			// Price shows three decimals, and margin and commission show two; the lots and
			// profit/loss columns keep the default formatting.
			this.dataGridView.Columns[2].DefaultCellStyle.Format = "F3";
			this.dataGridView.Columns[3].DefaultCellStyle.Format = "F2";
			this.dataGridView.Columns[4].DefaultCellStyle.Format = "F2";

			// Selecting a row copies its values into the input boxes, so update edits whatever row
			// is selected.
			this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
			// The four numeric inputs share one keystroke filter; ValidateFields still checks the
			// complete text before any value is parsed.
			this.lotsBoughtSoldTextBox.KeyPress += new KeyPressEventHandler(DecimalNumberValidator_KeyPress);
			this.tradingPriceTextBox.KeyPress += new KeyPressEventHandler(DecimalNumberValidator_KeyPress);
			this.marginPaidRecdTextBox.KeyPress += new KeyPressEventHandler(DecimalNumberValidator_KeyPress);
			this.commissionAndFeesTextBox.KeyPress += new KeyPressEventHandler(DecimalNumberValidator_KeyPress);
		}

		/// <summary>
		/// Converts lots to units in margin auto-fill and in realized profit/loss; for example 2
		/// lots at 1.500 gives a margin of 2 × 1.500 × 100 = 300.00.
		/// </summary>
		private int lotSize = 100; // BURSA lot size = 100 units

		/// <summary>
		/// Shows the stored instrument and disables both combos so it cannot change while editing.
		/// Stored dates are strings in "dd-MM-yyyy HH:mm:ss" form and are parsed back to DateTime,
		/// because later code casts cell 0 to DateTime. An exception, such as a date in another
		/// format, is logged and stops loading at that row without computing totals.
		/// </summary>
		private void LoadPortfolioInstrumentTransactions() {
			try {
				this.exchangeComboBox.SelectedItem = this.portfolioInstrument.Instrument.Market.MarketName;
				// Setting the exchange above fires its change handler, which already fills the
				// symbols; the list is cleared before the refill by market ID so that items are
				// not added twice.
				this.symbolComboBox.Items.Clear();
				string[] shortNames = WELSAVOGlobals.marketDataMap.GetInstrumentShortNames(this.portfolioInstrument.Instrument.MarketID);
				this.symbolComboBox.Items.AddRange(shortNames);
				this.symbolComboBox.SelectedItem = this.portfolioInstrument.Instrument.ToString();
				this.exchangeComboBox.Enabled = false;
				this.symbolComboBox.Enabled = false;

				// load the existing transaction data
				foreach (PortfolioInstrumentTransaction instrumentTransaction in this.portfolioInstrument.InstrumentTransactionList)
					this.dataGridView.Rows.Add(new object[] {DateTime.ParseExact(instrumentTransaction.DateTime, "dd-MM-yyyy HH:mm:ss", null),
				                                             instrumentTransaction.LotsBoughtSold,
				                                             instrumentTransaction.TradePrice,
				                                             instrumentTransaction.MarginPaidReceived,
				                                             instrumentTransaction.CommissionAndFees,
				                                             instrumentTransaction.RealizedProfitLoss});
                // Realized profit/loss is taken as stored for loaded rows and is only summed here,
                // not recalculated.
                this.CalculateAndSetTotalFields();
			} catch (Exception e) {
				WELSAVOExceptions.LogToConsole(e);
			}
		}

		private void dataGridView_SelectionChanged(object sender, EventArgs e) {
			// The placeholder row, or no selection at all, resets the inputs to a blank entry with
			// zero fees. Mono selects a row Rows.Add adds before it fills its cells, so an
			// unfilled row counts as no selection.
			if (this.dataGridView.SelectedRows.Count != 0 && !this.dataGridView.SelectedRows[0].IsNewRow && this.dataGridView.SelectedRows[0].Cells[0].Value != null) {
				// Cells are cast straight to DateTime and float, so every row must hold those
				// types, which load, add and update all store. Text is written with the invariant
				// culture so that ValidateFields and float.Parse read it back the same way.
				this.dateTimePicker.Value = (DateTime) this.dataGridView.SelectedRows[0].Cells[0].Value;
				this.lotsBoughtSoldTextBox.Text = ((float)this.dataGridView.SelectedRows[0].Cells[1].Value).ToString(CultureInfo.InvariantCulture);
				this.tradingPriceTextBox.Text = ((float)this.dataGridView.SelectedRows[0].Cells[2].Value).ToString("F3", CultureInfo.InvariantCulture);
				this.marginPaidRecdTextBox.Text = ((float)this.dataGridView.SelectedRows[0].Cells[3].Value).ToString("F2", CultureInfo.InvariantCulture);
				this.commissionAndFeesTextBox.Text = ((float)this.dataGridView.SelectedRows[0].Cells[4].Value).ToString("F2", CultureInfo.InvariantCulture);
			} else {
				this.dateTimePicker.Value = DateTime.Now;
				this.lotsBoughtSoldTextBox.Text = "";
				this.tradingPriceTextBox.Text = "";
				this.marginPaidRecdTextBox.Text = "";
				this.commissionAndFeesTextBox.Text = "0.00";
			}
		}

		/// <summary>
		/// Filters keystrokes only, so text such as "-" or "1.2.3" can still be typed and is
		/// rejected later by ValidateFields.
		/// </summary>
		private void DecimalNumberValidator_KeyPress(object sender, KeyPressEventArgs e) {
			char keyChar = e.KeyChar;
			//allow digits, backspace and . and -
			e.Handled = !(char.IsDigit(keyChar) || keyChar == '-' || keyChar == '.' || char.IsControl(keyChar));
		}

        private void textBox2_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Preselecting "BURSA-BTS" fires the exchange change handler, which fills the symbol list
        /// for a new entry. ActiveControl is set along with Focus so that the symbol box holds
        /// focus once the control is shown.
        /// </summary>
        private void WELSAVOPortfolioEdit_Load(object sender, EventArgs e)
        {
            try
            {
                string[] marketNames = WELSAVOGlobals.marketDataMap.GetMarketNames();
                this.exchangeComboBox.Items.AddRange(marketNames);
                this.exchangeComboBox.SelectedItem = "BURSA-BTS";
                this.symbolComboBox.Focus();

                this.ActiveControl = symbolComboBox;

                // A non-empty instrument means edit mode: its trades are loaded and the last real
                // row is selected.
                if (!this.portfolioInstrument.IsEmpty)
                {
                    // editing existing portfolio name

                    this.LoadPortfolioInstrumentTransactions();

                    // select the last portfolio instrument transaction data to edit/delete; the
                    // grid's last row is its blank new-row placeholder, and moving the current
                    // cell there drops the first row Mono selected while the rows were added
                    if (this.dataGridView.RowCount > 1)
                        this.dataGridView.CurrentCell = this.dataGridView.Rows[this.dataGridView.RowCount - 2].Cells[0];
                    // In edit mode input starts at the lots box, because exchange and symbol are
                    // locked.
                    this.lotsBoughtSoldTextBox.Focus();
                    this.ActiveControl = lotsBoughtSoldTextBox;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

		/// <summary>
		/// Returns false if any of the four boxes is empty or fails an invariant-culture float
		/// parse that allows thousands separators; "1,000" passes and "-" alone fails. The parsed
		/// values are thrown away, and callers parse again.
		/// </summary>
		private bool ValidateFields() {
			if (this.lotsBoughtSoldTextBox.Text == "" || this.tradingPriceTextBox.Text == "" || this.marginPaidRecdTextBox.Text == "" || this.commissionAndFeesTextBox.Text == "")
				return false;

			float parsedValue;
			if (!float.TryParse(this.lotsBoughtSoldTextBox.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsedValue) || !float.TryParse(this.tradingPriceTextBox.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsedValue) || !float.TryParse(this.marginPaidRecdTextBox.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsedValue) || !float.TryParse(this.commissionAndFeesTextBox.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsedValue))
				return false;

			return true;
		}


		/// <summary>
		/// Turns the exchange name into a market ID, the symbol into an instrument code, and then
		/// fetches the instrument from the market data cache. It returns null if either combo has
		/// no selection or if any lookup throws.
		/// </summary>
		private Instrument GetInstrument() {
			try {
				if (this.exchangeComboBox.SelectedItem == null || this.symbolComboBox.SelectedItem == null)
					return null;
				int marketID = WELSAVOGlobals.marketDataMap.GetMarketID(this.exchangeComboBox.Text);
				string instrumentCode = FenneDor.Globals.WELSAVOGlobals.marketDataMap.GetInstrumentCode(marketID, this.symbolComboBox.Text.Trim());
				Instrument instrument = WELSAVOGlobals.marketDataCache.GetInstrument(marketID, 1, instrumentCode);
				return instrument;
			} catch (Exception e) {
				WELSAVOExceptions.LogToConsole(e);
				return null;
			}
		}

		/// <summary>
		/// Checks run in order: market, then symbol, then at least one real row, and each failure
		/// shows a message and focuses the matching input.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e) {
			if (this.exchangeComboBox.SelectedItem == null) {
				MessageBox.Show("Please select a Market");
				this.exchangeComboBox.Focus();
			} else if (this.symbolComboBox.SelectedItem == null) {
				MessageBox.Show("Please select a Symbol");
				this.symbolComboBox.Focus();
			} else if (this.dataGridView.Rows.Count <= 1) { // only the new-row placeholder
				MessageBox.Show("Please add some transaction data");
				this.lotsBoughtSoldTextBox.Focus();
			} else {
				// Repeats the GetInstrument lookup without its exception handling; a null
				// instrument returns silently and leaves the dialog open.
				int marketID = WELSAVOGlobals.marketDataMap.GetMarketID(this.exchangeComboBox.Text);
				string instrumentCode = FenneDor.Globals.WELSAVOGlobals.marketDataMap.GetInstrumentCode(marketID, this.symbolComboBox.Text.Trim());
				Instrument instrument = WELSAVOGlobals.marketDataCache.GetInstrument(marketID, 1, instrumentCode);
				if (instrument == null)
					return;

				// overwrite PortfolioInstrument data if editing
				if (!this.portfolioInstrument.IsEmpty) {
					// In edit mode the old list is cleared so that the grid rows replace the
					// stored trades rather than being appended to them.
					this.portfolioInstrument.InstrumentTransactionList.Clear();
				}

				// copy portfolio data from GUI
				this.portfolioInstrument.Instrument = instrument;
				for (int i = 0; i < this.dataGridView.Rows.Count - 1; i++) {
					DataGridViewRow rowEntry = this.dataGridView.Rows[i];
					// Dates go back to the same "dd-MM-yyyy HH:mm:ss" text form that
					// LoadPortfolioInstrumentTransactions parses.
					string dateTime = ((DateTime)rowEntry.Cells[0].Value).ToString("dd-MM-yyyy HH:mm:ss");
					float lotsBoughtSold = (float)rowEntry.Cells[1].Value;
					float tradingPrice = (float)rowEntry.Cells[2].Value;
					float marginPaidRecd = (float)rowEntry.Cells[3].Value;
					float commissionAndFees = (float)rowEntry.Cells[4].Value;
					float realizedProfitLoss = (float)rowEntry.Cells[5].Value;

					// save
					PortfolioInstrumentTransaction piTransaction = new PortfolioInstrumentTransaction();
					piTransaction.DateTime = dateTime;
					piTransaction.LotsBoughtSold = lotsBoughtSold;
					piTransaction.TradePrice = tradingPrice;
					piTransaction.MarginPaidReceived = marginPaidRecd;
					piTransaction.CommissionAndFees = commissionAndFees;
					piTransaction.RealizedProfitLoss = realizedProfitLoss;
					this.portfolioInstrument.InstrumentTransactionList.Add(piTransaction);
				}
				// Marks the instrument as filled, so opening it again runs in edit mode.
				this.portfolioInstrument.IsEmpty = false;

				// close the dialog
				((WELSAVODialog)this.Parent).Dispose();
			}
		}

		/// <summary>
		/// Recomputes every real row in grid order, because a sale's result depends on all the rows
		/// above it; delete and update call this since they can change earlier rows.
		/// </summary>
		private void CalculateSetRealizedProfitLossOfAllTransactions() {
			for (int i = 0; i < this.dataGridView.Rows.Count - 1; i++) {
				this.CalculateSetRealizedProfitLoss(i);
			}
		}

		/// <summary>
		/// Only sales (negative lots) get a nonzero result. Rows above rowIndex build a running
		/// share count and a weighted average cost: buys update both, while sales and zero rows
		/// only lower the count and leave the average cost unchanged. Rows are used in grid order,
		/// not date order.
		/// </summary>
		private void CalculateSetRealizedProfitLoss(int rowIndex) {
			try {
				// An out-of-range index or the placeholder row's index does nothing.
				if (rowIndex < 0 || rowIndex >= this.dataGridView.Rows.Count - 1)
					return;
				float sumShareOwned = 0;
				float avgCostPerShare = 0;
				float selectedRowLotsBoughtSold = (float)this.dataGridView.Rows[rowIndex].Cells[1].Value;
				float selectedRowMarginPaid = (float)this.dataGridView.Rows[rowIndex].Cells[3].Value;
				float realizedProfitLoss = 0;
				if (selectedRowLotsBoughtSold < 0) {
					for (int i = 0; i < rowIndex; i++) {
						float lotsBoughtSold = (float)this.dataGridView.Rows[i].Cells[1].Value;
						float tradingPrice = (float)this.dataGridView.Rows[i].Cells[2].Value;
						float marginPaidRecd = (float)this.dataGridView.Rows[i].Cells[3].Value;

                        if (lotsBoughtSold <= 0)
                        {
                            sumShareOwned += lotsBoughtSold;
                        }
                        else
                        {
                            // Weighted average of the held cost and the new purchase; for example,
                            // 2 lots at 1.000 then 2 lots at 1.500 gives (1.000 × 2 + 1.500 × 2) /
                            // 4 = 1.250.
                            avgCostPerShare = (avgCostPerShare * sumShareOwned + tradingPrice * lotsBoughtSold) / (sumShareOwned + lotsBoughtSold);

                            sumShareOwned += lotsBoughtSold;
                        }

					}
					// Sale proceeds minus average cost. Selling -3 lots at 1.400 has an
					// auto-filled margin of -420, so against an average of 1.250 the result is
					// -(-420 - 1.250 × -3 × 100) = -(-420 + 375) = 45.00.
					realizedProfitLoss = (float)Math.Round(-(selectedRowMarginPaid - avgCostPerShare * selectedRowLotsBoughtSold * this.lotSize), 2);
				}
				// Buys and zero-lot rows are written as 0 here.
				this.dataGridView.Rows[rowIndex].Cells[5].Value = realizedProfitLoss;
			} catch (Exception e) {
				WELSAVOExceptions.LogToConsole(e);
			}
		}

		/// <summary>
		/// The new row goes after the existing data rows and before the placeholder. Since each
		/// row's result depends only on the rows above it, only the new row needs computing.
		/// </summary>
		private void addButton_Click(object sender, EventArgs e) {
			if (!this.ValidateFields()) {
				MessageBox.Show("Please fill-in all fields with valid values");
            } else
            {
				float lotsBoughtSold = float.Parse(this.lotsBoughtSoldTextBox.Text, CultureInfo.InvariantCulture);
				float tradePrice = float.Parse(this.tradingPriceTextBox.Text, CultureInfo.InvariantCulture);
				float marginPaidRecd = float.Parse(this.marginPaidRecdTextBox.Text, CultureInfo.InvariantCulture);

                // A placeholder value that CalculateSetRealizedProfitLoss overwrites straight
                // after the row is added.
                float realizedProfitLoss = 0;


				int index = this.dataGridView.Rows.Add(new object[] {this.dateTimePicker.Value,
				                          lotsBoughtSold,
				                          tradePrice,
				                          marginPaidRecd,
				                          float.Parse(this.commissionAndFeesTextBox.Text, CultureInfo.InvariantCulture),
				                          realizedProfitLoss});

				this.CalculateSetRealizedProfitLoss(index); // in the current add row
				this.CalculateAndSetTotalFields();
				this.ResetUserInputFields();
			}
		}

		/// <summary>
		/// Fills margin as lots × price × lotSize, but only when margin is empty or "0.00" and both
		/// lots and price parse. A typed value is never overwritten, and a sale's negative lots
		/// give a negative margin.
		/// </summary>
		private void marginPaidRecdTextBox_Enter(object sender, EventArgs e) {
			this.marginPaidRecdTextBox.SelectAll();

			// auto-calculate margin paid/recd if required
			float tradingPrice, lotsBoughtSold;
			if (!(this.marginPaidRecdTextBox.Text == "" || this.marginPaidRecdTextBox.Text == "0.00") || this.lotsBoughtSoldTextBox.Text == "" || this.tradingPriceTextBox.Text == "" || !float.TryParse(this.lotsBoughtSoldTextBox.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out lotsBoughtSold) || !float.TryParse(this.tradingPriceTextBox.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tradingPrice))
				return;

			this.marginPaidRecdTextBox.Text = Math.Round(lotsBoughtSold * tradingPrice * this.lotSize, 2).ToString(CultureInfo.InvariantCulture);
		}

		private void lotsBoughtSoldTextBox_Enter(object sender, EventArgs e) {
			this.lotsBoughtSoldTextBox.SelectAll();
		}

		/// <summary>
		/// An empty price is filled from field 1 of the selected instrument's definitions; if there
		/// is no instrument, the box stays empty.
		/// </summary>
		private void tradingPriceTextBox_Enter(object sender, EventArgs e) {
			if (this.tradingPriceTextBox.Text.Trim() == "") {
				Instrument instrument = this.GetInstrument();
				if (instrument != null) {
					this.tradingPriceTextBox.Text = Convert.ToString(WELSAVOGlobals.definitions.GetFieldValue(1, instrument), CultureInfo.InvariantCulture);
				}
			}
			this.tradingPriceTextBox.SelectAll();
		}

		/// <summary>
		/// Uses the same blank values as the no-selection branch of the selection handler, with
		/// commission defaulting to "0.00".
		/// </summary>
		private void ResetUserInputFields() {
			// clear fields
			this.dateTimePicker.Value = DateTime.Now;
			this.lotsBoughtSoldTextBox.Text = "";
			this.tradingPriceTextBox.Text = "";
			this.marginPaidRecdTextBox.Text = "";
			this.commissionAndFeesTextBox.Text = "0.00";

			// focus on first control
			this.lotsBoughtSoldTextBox.Focus();
		}

		/// <summary>
		/// Sums the real rows into the read-only totals line. The average price weights each row's
		/// price by its share of net lots: 2 at 1.0 and -1 at 1.2 give a net of 1, and 2 × 1.0 - 1
		/// × 1.2 = 0.800. When net lots are zero the average is skipped and shows 0.000.
		/// </summary>
		private void CalculateAndSetTotalFields() {
			try {
				float totalLotsBoughtSold = 0;
				float averageTradingPrice = 0;
				float totalMarginPaidRecd = 0;
				float totalCommissionAndFees = 0;
				float totalRealizedProfitLoss = 0;
				// proper summation
				for (int i = 0; i < this.dataGridView.Rows.Count - 1; i++) {
					DataGridViewRow row = this.dataGridView.Rows[i];
					float lotsBoughtSold = (float)row.Cells[1].Value;
					float tradingPrice = (float)row.Cells[2].Value;
					float marginPaidRecd = (float)row.Cells[3].Value;
					float commissionAndFees = (float)row.Cells[4].Value;
					float realizedProfitLoss = (float)row.Cells[5].Value;
					totalLotsBoughtSold += lotsBoughtSold;
					totalMarginPaidRecd += marginPaidRecd;
					totalCommissionAndFees += commissionAndFees;
					totalRealizedProfitLoss += realizedProfitLoss;
				}
				this.totalLotsBoughtSoldTextBox.Text = ((float)Math.Round(totalLotsBoughtSold, 2)).ToString("F2");
				this.totalMarginPaidRecdTextBox.Text = ((float)Math.Round(totalMarginPaidRecd, 2)).ToString("F2");
				this.totalCommissionAndFeesTextBox.Text = ((float)Math.Round(totalCommissionAndFees, 2)).ToString("F2");
				this.totalRealizedProfitLossTextBox.Text = ((float)Math.Round(totalRealizedProfitLoss, 2)).ToString("F2");

				// calculate average
				if (totalLotsBoughtSold != 0) {
					for (int i = 0; i < this.dataGridView.Rows.Count - 1; i++) {
						DataGridViewRow row = this.dataGridView.Rows[i];
						float lotsBoughtSold = (float)row.Cells[1].Value;
						float tradingPrice = (float)row.Cells[2].Value;
						averageTradingPrice += lotsBoughtSold / totalLotsBoughtSold * tradingPrice;
					}
				}
				this.averageTradingPriceTextBox.Text = ((float)Math.Round(averageTradingPrice, 3)).ToString("F3");
			} catch (Exception e) {
				WELSAVOExceptions.LogToConsole(e);
			}
		}

		/// <summary>
		/// Removing a row shifts the cost basis of every later sale, so every row is recomputed
		/// before the totals.
		/// </summary>
		private void deleteButton_Click(object sender, EventArgs e) {
			try {
				if (this.dataGridView.SelectedRows.Count != 0 && !this.dataGridView.SelectedRows[0].IsNewRow) {
					this.dataGridView.Rows.Remove(this.dataGridView.SelectedRows[0]);
					this.CalculateSetRealizedProfitLossOfAllTransactions();
					this.CalculateAndSetTotalFields();
				}
			} catch (Exception ee) {
				WELSAVOExceptions.LogToConsole(ee);
			}
		}

		/// <summary>
		/// Disposes the parent dialog without touching the instrument, so grid changes are
		/// discarded.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e) {
			try {
				this.Parent.Dispose();
			} catch (Exception ee) {
				WELSAVOExceptions.LogToConsole(ee);
			}
		}

		/// <summary>
		/// Needs exactly one real row selected; invalid input returns silently, with no message as
		/// add gives. The row keeps its grid position even if the date changes.
		/// </summary>
		private void updateButton_Click(object sender, EventArgs e) {
			try {
				if (this.dataGridView.SelectedRows.Count == 1 && !this.dataGridView.SelectedRows[0].IsNewRow) {
					if (!this.ValidateFields()) {
						return;
					}
					float lotsBoughtSold = float.Parse(this.lotsBoughtSoldTextBox.Text, CultureInfo.InvariantCulture);
					float tradePrice = float.Parse(this.tradingPriceTextBox.Text, CultureInfo.InvariantCulture);
					float marginPaidRecd = float.Parse(this.marginPaidRecdTextBox.Text, CultureInfo.InvariantCulture);
					// A provisional value for cell 5; the full recompute below replaces it for
					// every row.
					float realizedProfitLoss = (float)Math.Round(lotsBoughtSold * tradePrice * 100f - marginPaidRecd, 2);
					this.dataGridView.SelectedRows[0].SetValues(new object[] {this.dateTimePicker.Value,
					                                      lotsBoughtSold,
					                                      tradePrice,
					                                      marginPaidRecd,
					                                      float.Parse(this.commissionAndFeesTextBox.Text, CultureInfo.InvariantCulture),
					                                      realizedProfitLoss});
					this.CalculateSetRealizedProfitLossOfAllTransactions();
					this.CalculateAndSetTotalFields();
					this.ResetUserInputFields();
				}
			} catch (Exception ee) {
				WELSAVOExceptions.LogToConsole(ee);
			}
		}

		/// <summary>
		/// The symbol list is cleared on every exchange change and refilled only when a market is
		/// actually selected.
		/// </summary>
		private void exchangeComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			try {
				this.symbolComboBox.Items.Clear();
				if (this.exchangeComboBox.SelectedIndex != -1 && exchangeComboBox.SelectedItem != null) {
					int marketID = WELSAVOGlobals.marketDataMap.GetMarketID(this.exchangeComboBox.Text);
					string[] shortNames = FenneDor.Globals.WELSAVOGlobals.marketDataMap.GetInstrumentShortNames(marketID);
					this.symbolComboBox.Items.AddRange(shortNames);
				}
			} catch (Exception ee) {
				WELSAVOExceptions.LogToConsole(ee);
			}
		}

		/// <summary>
		/// Typed characters are upper-cased before the combo receives them; the exchange box does
		/// the same.
		/// </summary>
		private void symbolComboBox_KeyPress(object sender, KeyPressEventArgs e) {
			e.KeyChar = char.ToUpper(e.KeyChar);
		}

		private void exchangeComboBox_KeyPress(object sender, KeyPressEventArgs e) {
			e.KeyChar = char.ToUpper(e.KeyChar);
		}

		private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e) {
		}

		private void helpButton_Click(object sender, EventArgs e) {
		}

		private void groupBox3_Enter(object sender, EventArgs e) {
		}
	}
}
