using System;
using System.Collections.Generic;
using System.Windows.Forms;

using FenneDor.Config.FieldDefinitions;
using FenneDor.Config.GridViewDefinitions;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls.Dialog
{
    public partial class CustomizeStandardGridView : UserControl, IComparer<FieldInfo>
    {
        private ListBox availableFieldsListBox;
        private TreeView selectedFieldsTreeView;
        private Button deleteButton;
        private Button renameButton;
        private Button addButton;
        private Button deleteFromTargetButton;
        private Button addToTargetButton;
        private Label label1;
        private Label label2;
        private Button okButton;
        private Button cancelButton;
        private Button moveItemDown;
        private Button moveItemUpButton;
        private Button restoreButton;
        private string uri;
        private int marketID;
        private int marketSegmentID;

	    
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
	    
        private void InitializeComponent()
        {
            availableFieldsListBox = new ListBox();
            selectedFieldsTreeView = new TreeView();
            deleteButton = new Button();
            renameButton = new Button();
            addButton = new Button();
            deleteFromTargetButton = new Button();
            addToTargetButton = new Button();
            label1 = new Label();
            label2 = new Label();
            okButton = new Button();
            cancelButton = new Button();
            moveItemDown = new Button();
            moveItemUpButton = new Button();
            restoreButton = new Button();
            SuspendLayout();
            // 
            // availableFieldsListBox
            // 
            availableFieldsListBox.FormattingEnabled = true;
            availableFieldsListBox.Location = new System.Drawing.Point(18, 91);
            availableFieldsListBox.Name = "availableFieldsListBox";
            availableFieldsListBox.SelectionMode = SelectionMode.MultiExtended;
            availableFieldsListBox.Size = new System.Drawing.Size(186, 290);
            availableFieldsListBox.TabIndex = 0;
            // 
            // selectedFieldsTreeView
            // 
            selectedFieldsTreeView.LabelEdit = true;
            selectedFieldsTreeView.Location = new System.Drawing.Point(249, 91);
            selectedFieldsTreeView.Name = "selectedFieldsTreeView";
            selectedFieldsTreeView.Size = new System.Drawing.Size(186, 290);
            selectedFieldsTreeView.TabIndex = 1;
            // 
            // deleteButton
            // 
            deleteButton.Image = global::FenneDor.Properties.Resources.edit_remove;
            deleteButton.Location = new System.Drawing.Point(284, 389);
            deleteButton.Name = "deleteButton";
            deleteButton.Size = new System.Drawing.Size(29, 23);
            deleteButton.TabIndex = 5;
            deleteButton.UseVisualStyleBackColor = true;
            deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // renameButton
            // 
            renameButton.Image = global::FenneDor.Properties.Resources.edit;
            renameButton.Location = new System.Drawing.Point(319, 389);
            renameButton.Name = "renameButton";
            renameButton.Size = new System.Drawing.Size(29, 23);
            renameButton.TabIndex = 4;
            renameButton.UseVisualStyleBackColor = true;
            renameButton.Click += new System.EventHandler(this.renameButton_Click);
            // 
            // addButton
            // 
            addButton.Image = global::FenneDor.Properties.Resources.edit_add;
            addButton.Location = new System.Drawing.Point(249, 389);
            addButton.Name = "addButton";
            addButton.Size = new System.Drawing.Size(29, 23);
            addButton.TabIndex = 3;
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // deleteFromTargetButton
            // 
            deleteFromTargetButton.Image = global::FenneDor.Properties.Resources.oneleftarrow;
            deleteFromTargetButton.Location = new System.Drawing.Point(210, 236);
            deleteFromTargetButton.Name = "deleteFromTargetButton";
            deleteFromTargetButton.Size = new System.Drawing.Size(33, 23);
            deleteFromTargetButton.TabIndex = 7;
            deleteFromTargetButton.UseVisualStyleBackColor = true;
            deleteFromTargetButton.Click += new System.EventHandler(this.deleteFromTargetButton_Click);
            // 
            // addToTargetButton
            // 
            addToTargetButton.Image = global::FenneDor.Properties.Resources.onerightarrow;
            addToTargetButton.Location = new System.Drawing.Point(210, 194);
            addToTargetButton.Name = "addToTargetButton";
            addToTargetButton.Size = new System.Drawing.Size(33, 25);
            addToTargetButton.TabIndex = 6;
            addToTargetButton.UseVisualStyleBackColor = true;
            addToTargetButton.Click += new System.EventHandler(this.addToTargetButton_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(246, 73);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(79, 13);
            label1.TabIndex = 8;
            label1.Text = "Selected Fields";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(15, 73);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(80, 13);
            label2.TabIndex = 9;
            label2.Text = "Available Fields";
            // 
            // okButton
            // 
            okButton.Location = new System.Drawing.Point(279, 443);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 10;
            okButton.Text = "&OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            cancelButton.Location = new System.Drawing.Point(360, 443);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 11;
            cancelButton.Text = "&Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // moveItemDown
            // 
            moveItemDown.Image = global::FenneDor.Properties.Resources.onedownarrow;
            moveItemDown.Location = new System.Drawing.Point(441, 234);
            moveItemDown.Name = "moveItemDown";
            moveItemDown.Size = new System.Drawing.Size(33, 25);
            moveItemDown.TabIndex = 13;
            moveItemDown.UseVisualStyleBackColor = true;
            moveItemDown.Click += new System.EventHandler(this.moveItemDown_Click);
            // 
            // moveItemUpButton
            // 
            moveItemUpButton.Image = global::FenneDor.Properties.Resources.oneuparrow;
            moveItemUpButton.Location = new System.Drawing.Point(441, 194);
            moveItemUpButton.Name = "moveItemUpButton";
            moveItemUpButton.Size = new System.Drawing.Size(33, 25);
            moveItemUpButton.TabIndex = 12;
            moveItemUpButton.UseVisualStyleBackColor = true;
            moveItemUpButton.Click += new System.EventHandler(this.moveItemUpButton_Click);
            // 
            // restoreButton
            // 
            restoreButton.Location = new System.Drawing.Point(18, 443);
            restoreButton.Name = "restoreButton";
            restoreButton.Size = new System.Drawing.Size(77, 23);
            restoreButton.TabIndex = 14;
            restoreButton.Text = "Restore";
            restoreButton.UseVisualStyleBackColor = true;
            restoreButton.Click += new System.EventHandler(this.restoreButton_Click);
            // 
            // CustomizeStandardGridView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add((restoreButton));
            this.Controls.Add((moveItemDown));
            this.Controls.Add((moveItemUpButton));
            this.Controls.Add((cancelButton));
            this.Controls.Add((okButton));
            this.Controls.Add((label2));
            this.Controls.Add((label1));
            this.Controls.Add((deleteFromTargetButton));
            this.Controls.Add((addToTargetButton));
            this.Controls.Add((deleteButton));
            this.Controls.Add((renameButton));
            this.Controls.Add((addButton));
            this.Controls.Add((selectedFieldsTreeView));
            this.Controls.Add((availableFieldsListBox));
            Name = "CustomizeStandardGridView";
            Size = new System.Drawing.Size(485, 484);
            Load += new System.EventHandler(this.CustomizeStandardGridView_Load);
            ResumeLayout(false);
            PerformLayout();

        }

        public string Uri
        {
            get { return uri; }
            set { uri = value; }
        }

        public int MarketID
        {
            get { return marketID; }
            set { marketID = value; }
        }

        public int MarketSegmentID
        {
            get { return marketSegmentID; }
            set { marketSegmentID = value; }
        }
        
        class FieldInfoTreeNode : TreeNode
        {
            StdDataGridViewColumnInfo fieldInfo;

            public FieldInfoTreeNode(StdDataGridViewColumnInfo fieldInfo)
            {
                this.fieldInfo = fieldInfo;
                this.Text = fieldInfo.HeaderText;
            }

            public StdDataGridViewColumnInfo FieldInfo
            {
                get
                {
                    return fieldInfo;
                }
            }

            public string Text
            {
                get
                {
                    return fieldInfo.HeaderText;
                }
                set
                {
                    fieldInfo.HeaderText = value;
                    base.Text = value;
                }
            }

        }



        class ModeInfoTreeNode : TreeNode
        {
            StdDataGridViewModeInfo modeInfo;

            public ModeInfoTreeNode(StdDataGridViewModeInfo modeInfo)
            {
                this.modeInfo = modeInfo;
                this.Text = modeInfo.Name;
            }

            public StdDataGridViewModeInfo ModeInfo
            {
                get
                {
                    return modeInfo;
                }
            }

            public string Text
            {
                get
                {
                    return modeInfo.Name;
                }
                set
                {
                    modeInfo.Name = value;
                    base.Text = value;
                }
            }
            

        }
    }
}
