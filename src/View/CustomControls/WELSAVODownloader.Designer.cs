namespace FenneDor.View.CustomControls
{
    partial class WELSAVODownloader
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
            this.label1 = new System.Windows.Forms.Label();
            this.profileComboBox = new System.Windows.Forms.ComboBox();
            this.updateButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.spacesWidthLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.fieldsGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.sortByComboBox = new System.Windows.Forms.ComboBox();
            this.descRadioButton = new System.Windows.Forms.RadioButton();
            this.ascRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.secondSortByComboBox = new System.Windows.Forms.ComboBox();
            this.desc2RadioButton = new System.Windows.Forms.RadioButton();
            this.asc2RadioButton = new System.Windows.Forms.RadioButton();
            this.moveItemDown = new System.Windows.Forms.Button();
            this.moveItemUpButton = new System.Windows.Forms.Button();
            this.includeHeadersCheckBox = new System.Windows.Forms.CheckBox();
            this.spacesWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.fieldWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.fieldsDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fieldComboBox = new System.Windows.Forms.ComboBox();
            this.fieldWidthLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.downloadButton = new System.Windows.Forms.Button();
            this.saveProfileButton = new System.Windows.Forms.Button();
            this.typeGroupBox = new System.Windows.Forms.GroupBox();
            this.separatorTextBox = new System.Windows.Forms.TextBox();
            this.sepratedByRadioButton = new System.Windows.Forms.RadioButton();
            this.fixedLengthRadioButton = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.postDownloadProgramTextBox = new System.Windows.Forms.TextBox();
            this.browsePostDownloaderProgramButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.fieldsGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spacesWidthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldWidthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsDataGridView)).BeginInit();
            this.typeGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Profile";
            // 
            // profileComboBox
            // 
            this.profileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.profileComboBox.FormattingEnabled = true;
            this.profileComboBox.Location = new System.Drawing.Point(59, 82);
            this.profileComboBox.Name = "profileComboBox";
            this.profileComboBox.Size = new System.Drawing.Size(186, 21);
            this.profileComboBox.TabIndex = 1;
            this.profileComboBox.SelectedIndexChanged += new System.EventHandler(this.profileComboBox_SelectedIndexChanged);
            // 
            // updateButton
            // 
            this.updateButton.Image = global::FenneDor.Properties.Resources.reload;
            this.updateButton.Location = new System.Drawing.Point(384, 38);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(26, 24);
            this.updateButton.TabIndex = 16;
            this.updateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Image = global::FenneDor.Properties.Resources.edit_remove;
            this.deleteButton.Location = new System.Drawing.Point(351, 39);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(26, 24);
            this.deleteButton.TabIndex = 15;
            this.deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // addButton
            // 
            this.addButton.Image = global::FenneDor.Properties.Resources.edit_add;
            this.addButton.Location = new System.Drawing.Point(320, 39);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(26, 24);
            this.addButton.TabIndex = 12;
            this.addButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // spacesWidthLabel
            // 
            this.spacesWidthLabel.AutoSize = true;
            this.spacesWidthLabel.Location = new System.Drawing.Point(248, 25);
            this.spacesWidthLabel.Name = "spacesWidthLabel";
            this.spacesWidthLabel.Size = new System.Drawing.Size(43, 13);
            this.spacesWidthLabel.TabIndex = 14;
            this.spacesWidthLabel.Text = "Spaces";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Field";
            // 
            // fieldsGroupBox
            // 
            this.fieldsGroupBox.Controls.Add(this.groupBox1);
            this.fieldsGroupBox.Controls.Add(this.groupBox4);
            this.fieldsGroupBox.Controls.Add(this.moveItemDown);
            this.fieldsGroupBox.Controls.Add(this.moveItemUpButton);
            this.fieldsGroupBox.Controls.Add(this.includeHeadersCheckBox);
            this.fieldsGroupBox.Controls.Add(this.updateButton);
            this.fieldsGroupBox.Controls.Add(this.spacesWidthNumericUpDown);
            this.fieldsGroupBox.Controls.Add(this.deleteButton);
            this.fieldsGroupBox.Controls.Add(this.fieldWidthNumericUpDown);
            this.fieldsGroupBox.Controls.Add(this.addButton);
            this.fieldsGroupBox.Controls.Add(this.fieldsDataGridView);
            this.fieldsGroupBox.Controls.Add(this.label3);
            this.fieldsGroupBox.Controls.Add(this.fieldComboBox);
            this.fieldsGroupBox.Controls.Add(this.fieldWidthLabel);
            this.fieldsGroupBox.Controls.Add(this.spacesWidthLabel);
            this.fieldsGroupBox.Location = new System.Drawing.Point(21, 171);
            this.fieldsGroupBox.Name = "fieldsGroupBox";
            this.fieldsGroupBox.Size = new System.Drawing.Size(447, 352);
            this.fieldsGroupBox.TabIndex = 2;
            this.fieldsGroupBox.TabStop = false;
            this.fieldsGroupBox.Text = " Fields ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.sortByComboBox);
            this.groupBox1.Controls.Add(this.descRadioButton);
            this.groupBox1.Controls.Add(this.ascRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(127, 272);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(314, 34);
            this.groupBox1.TabIndex = 33;
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "1st Sort By";
            // 
            // sortByComboBox
            // 
            this.sortByComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.sortByComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.sortByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sortByComboBox.FormattingEnabled = true;
            this.sortByComboBox.Location = new System.Drawing.Point(73, 10);
            this.sortByComboBox.Name = "sortByComboBox";
            this.sortByComboBox.Size = new System.Drawing.Size(108, 21);
            this.sortByComboBox.Sorted = true;
            this.sortByComboBox.TabIndex = 22;
            // 
            // descRadioButton
            // 
            this.descRadioButton.AutoSize = true;
            this.descRadioButton.Location = new System.Drawing.Point(250, 11);
            this.descRadioButton.Name = "descRadioButton";
            this.descRadioButton.Size = new System.Drawing.Size(50, 17);
            this.descRadioButton.TabIndex = 25;
            this.descRadioButton.Text = "Desc";
            this.descRadioButton.UseVisualStyleBackColor = true;
            // 
            // ascRadioButton
            // 
            this.ascRadioButton.AutoSize = true;
            this.ascRadioButton.Checked = true;
            this.ascRadioButton.Location = new System.Drawing.Point(196, 11);
            this.ascRadioButton.Name = "ascRadioButton";
            this.ascRadioButton.Size = new System.Drawing.Size(43, 17);
            this.ascRadioButton.TabIndex = 24;
            this.ascRadioButton.TabStop = true;
            this.ascRadioButton.Text = "Asc";
            this.ascRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.secondSortByComboBox);
            this.groupBox4.Controls.Add(this.desc2RadioButton);
            this.groupBox4.Controls.Add(this.asc2RadioButton);
            this.groupBox4.Location = new System.Drawing.Point(127, 310);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(314, 34);
            this.groupBox4.TabIndex = 32;
            this.groupBox4.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 14);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 13);
            this.label6.TabIndex = 27;
            this.label6.Text = "2nd Sort By";
            // 
            // secondSortByComboBox
            // 
            this.secondSortByComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.secondSortByComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.secondSortByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.secondSortByComboBox.FormattingEnabled = true;
            this.secondSortByComboBox.Location = new System.Drawing.Point(73, 10);
            this.secondSortByComboBox.Name = "secondSortByComboBox";
            this.secondSortByComboBox.Size = new System.Drawing.Size(108, 21);
            this.secondSortByComboBox.Sorted = true;
            this.secondSortByComboBox.TabIndex = 26;
            // 
            // desc2RadioButton
            // 
            this.desc2RadioButton.AutoSize = true;
            this.desc2RadioButton.Location = new System.Drawing.Point(250, 10);
            this.desc2RadioButton.Name = "desc2RadioButton";
            this.desc2RadioButton.Size = new System.Drawing.Size(50, 17);
            this.desc2RadioButton.TabIndex = 29;
            this.desc2RadioButton.Text = "Desc";
            this.desc2RadioButton.UseVisualStyleBackColor = true;
            // 
            // asc2RadioButton
            // 
            this.asc2RadioButton.AutoSize = true;
            this.asc2RadioButton.Checked = true;
            this.asc2RadioButton.Location = new System.Drawing.Point(196, 11);
            this.asc2RadioButton.Name = "asc2RadioButton";
            this.asc2RadioButton.Size = new System.Drawing.Size(43, 17);
            this.asc2RadioButton.TabIndex = 28;
            this.asc2RadioButton.TabStop = true;
            this.asc2RadioButton.Text = "Asc";
            this.asc2RadioButton.UseVisualStyleBackColor = true;
            // 
            // moveItemDown
            // 
            this.moveItemDown.Image = global::FenneDor.Properties.Resources.onedownarrow;
            this.moveItemDown.Location = new System.Drawing.Point(415, 178);
            this.moveItemDown.Name = "moveItemDown";
            this.moveItemDown.Size = new System.Drawing.Size(26, 25);
            this.moveItemDown.TabIndex = 22;
            this.moveItemDown.UseVisualStyleBackColor = true;
            this.moveItemDown.Click += new System.EventHandler(this.moveItemDown_Click);
            // 
            // moveItemUpButton
            // 
            this.moveItemUpButton.Image = global::FenneDor.Properties.Resources.oneuparrow;
            this.moveItemUpButton.Location = new System.Drawing.Point(415, 147);
            this.moveItemUpButton.Name = "moveItemUpButton";
            this.moveItemUpButton.Size = new System.Drawing.Size(26, 25);
            this.moveItemUpButton.TabIndex = 21;
            this.moveItemUpButton.UseVisualStyleBackColor = true;
            this.moveItemUpButton.Click += new System.EventHandler(this.moveItemUpButton_Click);
            // 
            // includeHeadersCheckBox
            // 
            this.includeHeadersCheckBox.AutoSize = true;
            this.includeHeadersCheckBox.Location = new System.Drawing.Point(17, 322);
            this.includeHeadersCheckBox.Name = "includeHeadersCheckBox";
            this.includeHeadersCheckBox.Size = new System.Drawing.Size(104, 17);
            this.includeHeadersCheckBox.TabIndex = 21;
            this.includeHeadersCheckBox.Text = "Include Headers";
            this.includeHeadersCheckBox.UseVisualStyleBackColor = true;
            // 
            // spacesWidthNumericUpDown
            // 
            this.spacesWidthNumericUpDown.Location = new System.Drawing.Point(251, 42);
            this.spacesWidthNumericUpDown.Name = "spacesWidthNumericUpDown";
            this.spacesWidthNumericUpDown.Size = new System.Drawing.Size(63, 20);
            this.spacesWidthNumericUpDown.TabIndex = 19;
            this.spacesWidthNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // fieldWidthNumericUpDown
            // 
            this.fieldWidthNumericUpDown.Location = new System.Drawing.Point(182, 42);
            this.fieldWidthNumericUpDown.Name = "fieldWidthNumericUpDown";
            this.fieldWidthNumericUpDown.Size = new System.Drawing.Size(63, 20);
            this.fieldWidthNumericUpDown.TabIndex = 18;
            this.fieldWidthNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // fieldsDataGridView
            // 
            this.fieldsDataGridView.AllowUserToDeleteRows = false;
            this.fieldsDataGridView.AllowUserToResizeRows = false;
            this.fieldsDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fieldsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.fieldsDataGridView.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.fieldsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.fieldsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            this.fieldsDataGridView.Location = new System.Drawing.Point(17, 79);
            this.fieldsDataGridView.MultiSelect = false;
            this.fieldsDataGridView.Name = "fieldsDataGridView";
            this.fieldsDataGridView.ReadOnly = true;
            this.fieldsDataGridView.RowHeadersVisible = false;
            this.fieldsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.fieldsDataGridView.Size = new System.Drawing.Size(392, 191);
            this.fieldsDataGridView.TabIndex = 17;
            this.fieldsDataGridView.SelectionChanged += new System.EventHandler(this.fieldsDataGridView_SelectionChanged);
            this.fieldsDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.fieldsDataGridView_CellContentClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Field";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Width";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Spaces";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // fieldComboBox
            // 
            this.fieldComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.fieldComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.fieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fieldComboBox.FormattingEnabled = true;
            this.fieldComboBox.Location = new System.Drawing.Point(17, 42);
            this.fieldComboBox.Name = "fieldComboBox";
            this.fieldComboBox.Size = new System.Drawing.Size(159, 21);
            this.fieldComboBox.TabIndex = 8;
            // 
            // fieldWidthLabel
            // 
            this.fieldWidthLabel.AutoSize = true;
            this.fieldWidthLabel.Location = new System.Drawing.Point(179, 26);
            this.fieldWidthLabel.Name = "fieldWidthLabel";
            this.fieldWidthLabel.Size = new System.Drawing.Size(35, 13);
            this.fieldWidthLabel.TabIndex = 13;
            this.fieldWidthLabel.Text = "Width";
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(393, 595);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "&Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // downloadButton
            // 
            this.downloadButton.Location = new System.Drawing.Point(312, 595);
            this.downloadButton.Name = "downloadButton";
            this.downloadButton.Size = new System.Drawing.Size(75, 23);
            this.downloadButton.TabIndex = 4;
            this.downloadButton.Text = "&Download";
            this.downloadButton.UseVisualStyleBackColor = true;
            this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
            // 
            // saveProfileButton
            // 
            this.saveProfileButton.Image = global::FenneDor.Properties.Resources.filesave;
            this.saveProfileButton.Location = new System.Drawing.Point(251, 80);
            this.saveProfileButton.Name = "saveProfileButton";
            this.saveProfileButton.Size = new System.Drawing.Size(26, 24);
            this.saveProfileButton.TabIndex = 13;
            this.saveProfileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.saveProfileButton.UseVisualStyleBackColor = true;
            this.saveProfileButton.Click += new System.EventHandler(this.saveProfileButton_Click);
            // 
            // typeGroupBox
            // 
            this.typeGroupBox.Controls.Add(this.separatorTextBox);
            this.typeGroupBox.Controls.Add(this.sepratedByRadioButton);
            this.typeGroupBox.Controls.Add(this.fixedLengthRadioButton);
            this.typeGroupBox.Location = new System.Drawing.Point(21, 113);
            this.typeGroupBox.Name = "typeGroupBox";
            this.typeGroupBox.Size = new System.Drawing.Size(447, 41);
            this.typeGroupBox.TabIndex = 20;
            this.typeGroupBox.TabStop = false;
            this.typeGroupBox.Text = " Type ";
            // 
            // separatorTextBox
            // 
            this.separatorTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.separatorTextBox.Location = new System.Drawing.Point(251, 12);
            this.separatorTextBox.Name = "separatorTextBox";
            this.separatorTextBox.Size = new System.Drawing.Size(31, 22);
            this.separatorTextBox.TabIndex = 2;
            // 
            // sepratedByRadioButton
            // 
            this.sepratedByRadioButton.AutoSize = true;
            this.sepratedByRadioButton.Location = new System.Drawing.Point(162, 14);
            this.sepratedByRadioButton.Name = "sepratedByRadioButton";
            this.sepratedByRadioButton.Size = new System.Drawing.Size(89, 17);
            this.sepratedByRadioButton.TabIndex = 1;
            this.sepratedByRadioButton.TabStop = true;
            this.sepratedByRadioButton.Text = "Separated By";
            this.sepratedByRadioButton.UseVisualStyleBackColor = true;
            this.sepratedByRadioButton.CheckedChanged += new System.EventHandler(this.sepratedByRadioButton_CheckedChanged);
            // 
            // fixedLengthRadioButton
            // 
            this.fixedLengthRadioButton.AutoSize = true;
            this.fixedLengthRadioButton.Location = new System.Drawing.Point(47, 14);
            this.fixedLengthRadioButton.Name = "fixedLengthRadioButton";
            this.fixedLengthRadioButton.Size = new System.Drawing.Size(86, 17);
            this.fixedLengthRadioButton.TabIndex = 0;
            this.fixedLengthRadioButton.TabStop = true;
            this.fixedLengthRadioButton.Text = "Fixed Length";
            this.fixedLengthRadioButton.UseVisualStyleBackColor = true;
            this.fixedLengthRadioButton.CheckedChanged += new System.EventHandler(this.fixedLengthRadioButton_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(153, 13);
            this.label4.TabIndex = 21;
            this.label4.Text = "Post Download Script/Program";
            // 
            // postDownloadProgramTextBox
            // 
            this.postDownloadProgramTextBox.Location = new System.Drawing.Point(172, 19);
            this.postDownloadProgramTextBox.Name = "postDownloadProgramTextBox";
            this.postDownloadProgramTextBox.Size = new System.Drawing.Size(236, 20);
            this.postDownloadProgramTextBox.TabIndex = 22;
            // 
            // browsePostDownloaderProgramButton
            // 
            this.browsePostDownloaderProgramButton.Location = new System.Drawing.Point(414, 18);
            this.browsePostDownloaderProgramButton.Name = "browsePostDownloaderProgramButton";
            this.browsePostDownloaderProgramButton.Size = new System.Drawing.Size(27, 22);
            this.browsePostDownloaderProgramButton.TabIndex = 23;
            this.browsePostDownloaderProgramButton.Text = "...";
            this.browsePostDownloaderProgramButton.UseVisualStyleBackColor = true;
            this.browsePostDownloaderProgramButton.Click += new System.EventHandler(this.browsePostDownloaderProgramButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.postDownloadProgramTextBox);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.browsePostDownloaderProgramButton);
            this.groupBox2.Location = new System.Drawing.Point(21, 532);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(447, 46);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Post Download ";
            // 
            // WELSAVODownloader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.typeGroupBox);
            this.Controls.Add(this.saveProfileButton);
            this.Controls.Add(this.downloadButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.profileComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.fieldsGroupBox);
            this.Name = "WELSAVODownloader";
            this.Size = new System.Drawing.Size(488, 636);
            this.Load += new System.EventHandler(this.WELSAVODownloader_Load);
            this.fieldsGroupBox.ResumeLayout(false);
            this.fieldsGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spacesWidthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldWidthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsDataGridView)).EndInit();
            this.typeGroupBox.ResumeLayout(false);
            this.typeGroupBox.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox profileComboBox;
        private System.Windows.Forms.Button updateButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Label spacesWidthLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox fieldsGroupBox;
        private System.Windows.Forms.NumericUpDown spacesWidthNumericUpDown;
        private System.Windows.Forms.NumericUpDown fieldWidthNumericUpDown;
        private System.Windows.Forms.DataGridView fieldsDataGridView;
        private System.Windows.Forms.ComboBox fieldComboBox;
        private System.Windows.Forms.Label fieldWidthLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button downloadButton;
        private System.Windows.Forms.Button saveProfileButton;
        private System.Windows.Forms.GroupBox typeGroupBox;
        private System.Windows.Forms.RadioButton sepratedByRadioButton;
        private System.Windows.Forms.RadioButton fixedLengthRadioButton;
        private System.Windows.Forms.TextBox separatorTextBox;
        private System.Windows.Forms.CheckBox includeHeadersCheckBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox sortByComboBox;
        private System.Windows.Forms.RadioButton ascRadioButton;
        private System.Windows.Forms.RadioButton descRadioButton;
        private System.Windows.Forms.Button moveItemDown;
        private System.Windows.Forms.Button moveItemUpButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox postDownloadProgramTextBox;
        private System.Windows.Forms.Button browsePostDownloaderProgramButton;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox secondSortByComboBox;
        private System.Windows.Forms.RadioButton desc2RadioButton;
        private System.Windows.Forms.RadioButton asc2RadioButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
