namespace FenneDor.View.CustomControls
{
    partial class WELSAVOAlertEdit
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.symbolComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.exchangeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.browseProgramFileButton = new System.Windows.Forms.Button();
            this.browseSoundFileButton = new System.Windows.Forms.Button();
            this.programFilePathTextBox = new System.Windows.Forms.TextBox();
            this.soundFilePathTextBox = new System.Windows.Forms.TextBox();
            this.messageTextBox = new System.Windows.Forms.TextBox();
            this.executeProgramCheckBox = new System.Windows.Forms.CheckBox();
            this.playSoundCheckBox = new System.Windows.Forms.CheckBox();
            this.showMessageCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.conditionUpdateButton = new System.Windows.Forms.Button();
            this.conditionDeleteButton = new System.Windows.Forms.Button();
            this.conditionAddButton = new System.Windows.Forms.Button();
            this.conditionDataGridView = new System.Windows.Forms.DataGridView();
            this.Field = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Operator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.operatorComboBox = new System.Windows.Forms.ComboBox();
            this.fieldComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.conditionDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.symbolComboBox);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.exchangeComboBox);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(23, 79);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(420, 58);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " Symbol ";
            // 
            // symbolComboBox
            // 
            this.symbolComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.symbolComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.symbolComboBox.FormattingEnabled = true;
            this.symbolComboBox.Location = new System.Drawing.Point(273, 22);
            this.symbolComboBox.Name = "symbolComboBox";
            this.symbolComboBox.Size = new System.Drawing.Size(118, 21);
            this.symbolComboBox.TabIndex = 3;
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
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.browseProgramFileButton);
            this.groupBox2.Controls.Add(this.browseSoundFileButton);
            this.groupBox2.Controls.Add(this.programFilePathTextBox);
            this.groupBox2.Controls.Add(this.soundFilePathTextBox);
            this.groupBox2.Controls.Add(this.messageTextBox);
            this.groupBox2.Controls.Add(this.executeProgramCheckBox);
            this.groupBox2.Controls.Add(this.playSoundCheckBox);
            this.groupBox2.Controls.Add(this.showMessageCheckBox);
            this.groupBox2.Location = new System.Drawing.Point(23, 358);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(420, 161);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Action ";
            // 
            // browseProgramFileButton
            // 
            this.browseProgramFileButton.Location = new System.Drawing.Point(379, 121);
            this.browseProgramFileButton.Name = "browseProgramFileButton";
            this.browseProgramFileButton.Size = new System.Drawing.Size(24, 21);
            this.browseProgramFileButton.TabIndex = 7;
            this.browseProgramFileButton.Text = "...";
            this.browseProgramFileButton.UseVisualStyleBackColor = true;
            this.browseProgramFileButton.Visible = false;
            this.browseProgramFileButton.Click += new System.EventHandler(this.browseProgramFileButton_Click);
            // 
            // browseSoundFileButton
            // 
            this.browseSoundFileButton.Location = new System.Drawing.Point(379, 84);
            this.browseSoundFileButton.Name = "browseSoundFileButton";
            this.browseSoundFileButton.Size = new System.Drawing.Size(24, 21);
            this.browseSoundFileButton.TabIndex = 6;
            this.browseSoundFileButton.Text = "...";
            this.browseSoundFileButton.UseVisualStyleBackColor = true;
            this.browseSoundFileButton.Visible = false;
            // 
            // programFilePathTextBox
            // 
            this.programFilePathTextBox.Location = new System.Drawing.Point(137, 122);
            this.programFilePathTextBox.Name = "programFilePathTextBox";
            this.programFilePathTextBox.Size = new System.Drawing.Size(243, 20);
            this.programFilePathTextBox.TabIndex = 5;
            this.programFilePathTextBox.Visible = false;
            // 
            // soundFilePathTextBox
            // 
            this.soundFilePathTextBox.Location = new System.Drawing.Point(137, 85);
            this.soundFilePathTextBox.Name = "soundFilePathTextBox";
            this.soundFilePathTextBox.Size = new System.Drawing.Size(243, 20);
            this.soundFilePathTextBox.TabIndex = 4;
            this.soundFilePathTextBox.Visible = false;
            this.soundFilePathTextBox.TextChanged += new System.EventHandler(this.soundFilePathTextBox_TextChanged);
            // 
            // messageTextBox
            // 
            this.messageTextBox.Location = new System.Drawing.Point(137, 17);
            this.messageTextBox.Multiline = true;
            this.messageTextBox.Name = "messageTextBox";
            this.messageTextBox.Size = new System.Drawing.Size(266, 47);
            this.messageTextBox.TabIndex = 3;
            this.messageTextBox.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // executeProgramCheckBox
            // 
            this.executeProgramCheckBox.AutoSize = true;
            this.executeProgramCheckBox.Location = new System.Drawing.Point(20, 125);
            this.executeProgramCheckBox.Name = "executeProgramCheckBox";
            this.executeProgramCheckBox.Size = new System.Drawing.Size(107, 17);
            this.executeProgramCheckBox.TabIndex = 2;
            this.executeProgramCheckBox.Text = "Execute Program";
            this.executeProgramCheckBox.UseVisualStyleBackColor = true;
            this.executeProgramCheckBox.Visible = false;
            this.executeProgramCheckBox.CheckedChanged += new System.EventHandler(this.executeProgramCheckBox_CheckedChanged);
            // 
            // playSoundCheckBox
            // 
            this.playSoundCheckBox.AutoSize = true;
            this.playSoundCheckBox.Location = new System.Drawing.Point(20, 84);
            this.playSoundCheckBox.Name = "playSoundCheckBox";
            this.playSoundCheckBox.Size = new System.Drawing.Size(80, 17);
            this.playSoundCheckBox.TabIndex = 1;
            this.playSoundCheckBox.Text = "Play Sound";
            this.playSoundCheckBox.UseVisualStyleBackColor = true;
            this.playSoundCheckBox.CheckedChanged += new System.EventHandler(this.playSoundCheckBox_CheckedChanged);
            // 
            // showMessageCheckBox
            // 
            this.showMessageCheckBox.AutoSize = true;
            this.showMessageCheckBox.Location = new System.Drawing.Point(20, 19);
            this.showMessageCheckBox.Name = "showMessageCheckBox";
            this.showMessageCheckBox.Size = new System.Drawing.Size(99, 17);
            this.showMessageCheckBox.TabIndex = 0;
            this.showMessageCheckBox.Text = "Show Message";
            this.showMessageCheckBox.UseVisualStyleBackColor = true;
            this.showMessageCheckBox.CheckedChanged += new System.EventHandler(this.showMessageCheckBox_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.conditionUpdateButton);
            this.groupBox1.Controls.Add(this.conditionDeleteButton);
            this.groupBox1.Controls.Add(this.conditionAddButton);
            this.groupBox1.Controls.Add(this.conditionDataGridView);
            this.groupBox1.Controls.Add(this.valueTextBox);
            this.groupBox1.Controls.Add(this.operatorComboBox);
            this.groupBox1.Controls.Add(this.fieldComboBox);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(23, 143);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(420, 200);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Condition ";
            // 
            // conditionUpdateButton
            // 
            this.conditionUpdateButton.Image = global::FenneDor.Properties.Resources.reload;
            this.conditionUpdateButton.Location = new System.Drawing.Point(384, 34);
            this.conditionUpdateButton.Name = "conditionUpdateButton";
            this.conditionUpdateButton.Size = new System.Drawing.Size(26, 24);
            this.conditionUpdateButton.TabIndex = 6;
            this.conditionUpdateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.conditionUpdateButton.UseVisualStyleBackColor = true;
            this.conditionUpdateButton.Click += new System.EventHandler(this.conditionUpdateButton_Click);
            // 
            // conditionDeleteButton
            // 
            this.conditionDeleteButton.Image = global::FenneDor.Properties.Resources.edit_remove;
            this.conditionDeleteButton.Location = new System.Drawing.Point(354, 34);
            this.conditionDeleteButton.Name = "conditionDeleteButton";
            this.conditionDeleteButton.Size = new System.Drawing.Size(26, 24);
            this.conditionDeleteButton.TabIndex = 5;
            this.conditionDeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.conditionDeleteButton.UseVisualStyleBackColor = true;
            this.conditionDeleteButton.Click += new System.EventHandler(this.conditionDeleteButton_Click);
            // 
            // conditionAddButton
            // 
            this.conditionAddButton.Image = global::FenneDor.Properties.Resources.edit_add;
            this.conditionAddButton.Location = new System.Drawing.Point(323, 34);
            this.conditionAddButton.Name = "conditionAddButton";
            this.conditionAddButton.Size = new System.Drawing.Size(26, 24);
            this.conditionAddButton.TabIndex = 4;
            this.conditionAddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.conditionAddButton.UseVisualStyleBackColor = true;
            this.conditionAddButton.Click += new System.EventHandler(this.conditionAddButton_Click);
            // 
            // conditionDataGridView
            // 
            this.conditionDataGridView.AllowUserToDeleteRows = false;
            this.conditionDataGridView.AllowUserToResizeRows = false;
            this.conditionDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.conditionDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.conditionDataGridView.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.conditionDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.conditionDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Field,
            this.Operator,
            this.Value});
            this.conditionDataGridView.Location = new System.Drawing.Point(20, 71);
            this.conditionDataGridView.Name = "conditionDataGridView";
            this.conditionDataGridView.RowHeadersVisible = false;
            this.conditionDataGridView.Size = new System.Drawing.Size(383, 113);
            this.conditionDataGridView.TabIndex = 7;
            this.conditionDataGridView.SelectionChanged += new System.EventHandler(this.conditionDataGridView_SelectionChanged);
            // 
            // Field
            // 
            this.Field.HeaderText = "Field";
            this.Field.Name = "Field";
            this.Field.ReadOnly = true;
            // 
            // Operator
            // 
            this.Operator.HeaderText = "Operator";
            this.Operator.Name = "Operator";
            this.Operator.ReadOnly = true;
            // 
            // Value
            // 
            this.Value.HeaderText = "Value";
            this.Value.Name = "Value";
            this.Value.ReadOnly = true;
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new System.Drawing.Point(229, 37);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(82, 20);
            this.valueTextBox.TabIndex = 3;
            // 
            // operatorComboBox
            // 
            this.operatorComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.operatorComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.operatorComboBox.FormattingEnabled = true;
            this.operatorComboBox.Location = new System.Drawing.Point(93, 36);
            this.operatorComboBox.Name = "operatorComboBox";
            this.operatorComboBox.Size = new System.Drawing.Size(130, 21);
            this.operatorComboBox.TabIndex = 2;
            // 
            // fieldComboBox
            // 
            this.fieldComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.fieldComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.fieldComboBox.FormattingEnabled = true;
            this.fieldComboBox.Location = new System.Drawing.Point(20, 37);
            this.fieldComboBox.Name = "fieldComboBox";
            this.fieldComboBox.Size = new System.Drawing.Size(67, 21);
            this.fieldComboBox.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(226, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Value";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(79, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Operator";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Field";
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(368, 536);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(287, 536);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // WELSAVOAlertEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "WELSAVOAlertEdit";
            this.Size = new System.Drawing.Size(474, 611);
            this.Load += new System.EventHandler(this.WELSAVOAlertEdit_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.conditionDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox symbolComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox exchangeComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button conditionUpdateButton;
        private System.Windows.Forms.Button conditionDeleteButton;
        private System.Windows.Forms.Button conditionAddButton;
        private System.Windows.Forms.DataGridView conditionDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn Field;
        private System.Windows.Forms.DataGridViewTextBoxColumn Operator;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.TextBox valueTextBox;
        private System.Windows.Forms.ComboBox operatorComboBox;
        private System.Windows.Forms.ComboBox fieldComboBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TextBox messageTextBox;
        private System.Windows.Forms.CheckBox executeProgramCheckBox;
        private System.Windows.Forms.CheckBox playSoundCheckBox;
        private System.Windows.Forms.CheckBox showMessageCheckBox;
        private System.Windows.Forms.Button browseSoundFileButton;
        private System.Windows.Forms.TextBox programFilePathTextBox;
        private System.Windows.Forms.TextBox soundFilePathTextBox;
        private System.Windows.Forms.Button browseProgramFileButton;
        private FenneDor.Data.User.Alert.WELSAVOAlert welsavoAlert;
    }
}
