using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ai.Control;

namespace Card_Builder.Paired_Data {
	partial class PairedData {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.cmsTableMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsColumnMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.duplicateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsImageMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.extractToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lblDataCount = new System.Windows.Forms.Label();
			this.btnRename = new System.Windows.Forms.Button();
			this.btnAddTable = new System.Windows.Forms.Button();
			this.dgvTableData = new PairedDataGridView();
			this.cbDataType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.msPDMenu = new System.Windows.Forms.MenuStrip();
			this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.manageTablesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.columnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.manageColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.whatIsThisWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ttHover = new System.Windows.Forms.ToolTip(this.components);
			this.cmsTableMenu.SuspendLayout();
			this.cmsColumnMenu.SuspendLayout();
			this.cmsImageMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvTableData)).BeginInit();
			this.msPDMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmsTableMenu
			// 
			this.cmsTableMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.cmsTableMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameToolStripMenuItem,
            this.duplicateToolStripMenuItem,
            this.deleteToolStripMenuItem});
			this.cmsTableMenu.Name = "cmsTableMenu";
			this.cmsTableMenu.Size = new System.Drawing.Size(149, 82);
			// 
			// renameToolStripMenuItem
			// 
			this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
			this.renameToolStripMenuItem.Size = new System.Drawing.Size(148, 26);
			this.renameToolStripMenuItem.Text = "Rename";
			this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
			// 
			// duplicateToolStripMenuItem
			// 
			this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
			this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(148, 26);
			this.duplicateToolStripMenuItem.Text = "Duplicate";
			this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(148, 26);
			this.deleteToolStripMenuItem.Text = "Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// cmsColumnMenu
			// 
			this.cmsColumnMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.cmsColumnMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.duplicateToolStripMenuItem1,
            this.deleteToolStripMenuItem1});
			this.cmsColumnMenu.Name = "cmsColumnMenu";
			this.cmsColumnMenu.Size = new System.Drawing.Size(149, 82);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(148, 26);
			this.editToolStripMenuItem.Text = "Edit";
			this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
			// 
			// duplicateToolStripMenuItem1
			// 
			this.duplicateToolStripMenuItem1.Name = "duplicateToolStripMenuItem1";
			this.duplicateToolStripMenuItem1.Size = new System.Drawing.Size(148, 26);
			this.duplicateToolStripMenuItem1.Text = "Duplicate";
			this.duplicateToolStripMenuItem1.Click += new System.EventHandler(this.duplicateToolStripMenuItem1_Click);
			// 
			// deleteToolStripMenuItem1
			// 
			this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
			this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(148, 26);
			this.deleteToolStripMenuItem1.Text = "Delete";
			this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
			// 
			// cmsImageMenu
			// 
			this.cmsImageMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.cmsImageMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem,
            this.extractToFileToolStripMenuItem});
			this.cmsImageMenu.Name = "cmsImageMenu";
			this.cmsImageMenu.Size = new System.Drawing.Size(175, 56);
			this.cmsImageMenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmsImageMenu_Opening);
			// 
			// clearToolStripMenuItem
			// 
			this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
			this.clearToolStripMenuItem.Size = new System.Drawing.Size(174, 26);
			this.clearToolStripMenuItem.Text = "Clear";
			this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
			// 
			// extractToFileToolStripMenuItem
			// 
			this.extractToFileToolStripMenuItem.Name = "extractToFileToolStripMenuItem";
			this.extractToFileToolStripMenuItem.Size = new System.Drawing.Size(174, 26);
			this.extractToFileToolStripMenuItem.Text = "Extract to File";
			this.extractToFileToolStripMenuItem.Click += new System.EventHandler(this.extractToFileToolStripMenuItem_Click);
			// 
			// lblDataCount
			// 
			this.lblDataCount.AutoSize = true;
			this.lblDataCount.Location = new System.Drawing.Point(16, 69);
			this.lblDataCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblDataCount.Name = "lblDataCount";
			this.lblDataCount.Size = new System.Drawing.Size(89, 17);
			this.lblDataCount.TabIndex = 6;
			this.lblDataCount.Text = "lblDataCount";
			// 
			// btnRename
			// 
			this.btnRename.Enabled = false;
			this.btnRename.Location = new System.Drawing.Point(283, 39);
			this.btnRename.Margin = new System.Windows.Forms.Padding(4);
			this.btnRename.Name = "btnRename";
			this.btnRename.Size = new System.Drawing.Size(40, 26);
			this.btnRename.TabIndex = 5;
			this.btnRename.Text = "✎";
			this.ttHover.SetToolTip(this.btnRename, "Rename this table");
			this.btnRename.UseVisualStyleBackColor = true;
			this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
			// 
			// btnAddTable
			// 
			this.btnAddTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAddTable.Location = new System.Drawing.Point(525, 39);
			this.btnAddTable.Margin = new System.Windows.Forms.Padding(4);
			this.btnAddTable.Name = "btnAddTable";
			this.btnAddTable.Size = new System.Drawing.Size(40, 26);
			this.btnAddTable.TabIndex = 4;
			this.btnAddTable.Text = "+";
			this.ttHover.SetToolTip(this.btnAddTable, "Add a new paired data table");
			this.btnAddTable.UseVisualStyleBackColor = true;
			this.btnAddTable.Click += new System.EventHandler(this.btnAddTable_Click);
			// 
			// dgvTableData
			// 
			this.dgvTableData.AllowDrop = true;
			this.dgvTableData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.dgvTableData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvTableData.Location = new System.Drawing.Point(20, 92);
			this.dgvTableData.Margin = new System.Windows.Forms.Padding(4);
			this.dgvTableData.MultiSelect = false;
			this.dgvTableData.Name = "dgvTableData";
			this.dgvTableData.Size = new System.Drawing.Size(547, 427);
			this.dgvTableData.TabIndex = 3;
			this.dgvTableData.DataSourceChanged += new System.EventHandler(this.dgvTableData_DataSourceChanged);
			this.dgvTableData.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgvTableData_DragDrop);
			this.dgvTableData.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgvTableData_DragEnter);
			this.dgvTableData.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTableData_CellClick);
			this.dgvTableData.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTableData_CellEndEdit);
			this.dgvTableData.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvTableData_CellFormatting);
			this.dgvTableData.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvTableData_CellMouseDown);
			this.dgvTableData.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTableData_CellMouseEnter);
			this.dgvTableData.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTableData_CellMouseLeave);
			this.dgvTableData.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTableData_CellValueChanged);
			// 
			// cbDataType
			// 
			this.cbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDataType.FormattingEnabled = true;
			this.cbDataType.Location = new System.Drawing.Point(73, 39);
			this.cbDataType.Margin = new System.Windows.Forms.Padding(4);
			this.cbDataType.Name = "cbDataType";
			this.cbDataType.Size = new System.Drawing.Size(201, 24);
			this.cbDataType.TabIndex = 1;
			this.ttHover.SetToolTip(this.cbDataType, "Select a paired data table\r\n");
			this.cbDataType.SelectedIndexChanged += new System.EventHandler(this.cbDataType_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 43);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Table:";
			// 
			// msPDMenu
			// 
			this.msPDMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.msPDMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.windowToolStripMenuItem,
            this.tableToolStripMenuItem,
            this.columnToolStripMenuItem,
            this.helpToolStripMenuItem});
			this.msPDMenu.Location = new System.Drawing.Point(0, 0);
			this.msPDMenu.Name = "msPDMenu";
			this.msPDMenu.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
			this.msPDMenu.Size = new System.Drawing.Size(581, 28);
			this.msPDMenu.TabIndex = 2;
			this.msPDMenu.Text = "menuStrip1";
			// 
			// windowToolStripMenuItem
			// 
			this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem});
			this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
			this.windowToolStripMenuItem.Size = new System.Drawing.Size(105, 24);
			this.windowToolStripMenuItem.Text = "&Sub Window";
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control)));
			this.closeToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
			this.closeToolStripMenuItem.Text = "&Close";
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			// 
			// tableToolStripMenuItem
			// 
			this.tableToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newTableToolStripMenuItem,
            this.manageTablesToolStripMenuItem});
			this.tableToolStripMenuItem.Name = "tableToolStripMenuItem";
			this.tableToolStripMenuItem.Size = new System.Drawing.Size(56, 24);
			this.tableToolStripMenuItem.Text = "&Table";
			// 
			// newTableToolStripMenuItem
			// 
			this.newTableToolStripMenuItem.Name = "newTableToolStripMenuItem";
			this.newTableToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)));
			this.newTableToolStripMenuItem.Size = new System.Drawing.Size(262, 26);
			this.newTableToolStripMenuItem.Text = "&New Table";
			this.newTableToolStripMenuItem.Click += new System.EventHandler(this.newTableToolStripMenuItem_Click);
			// 
			// manageTablesToolStripMenuItem
			// 
			this.manageTablesToolStripMenuItem.Name = "manageTablesToolStripMenuItem";
			this.manageTablesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)
						| System.Windows.Forms.Keys.Alt)));
			this.manageTablesToolStripMenuItem.Size = new System.Drawing.Size(262, 26);
			this.manageTablesToolStripMenuItem.Text = "&Manage Tables";
			this.manageTablesToolStripMenuItem.Click += new System.EventHandler(this.manageTablesToolStripMenuItem_Click);
			// 
			// columnToolStripMenuItem
			// 
			this.columnToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addColumnToolStripMenuItem,
            this.manageColumnsToolStripMenuItem});
			this.columnToolStripMenuItem.Enabled = false;
			this.columnToolStripMenuItem.Name = "columnToolStripMenuItem";
			this.columnToolStripMenuItem.Size = new System.Drawing.Size(72, 24);
			this.columnToolStripMenuItem.Text = "Column";
			// 
			// addColumnToolStripMenuItem
			// 
			this.addColumnToolStripMenuItem.Name = "addColumnToolStripMenuItem";
			this.addColumnToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control)));
			this.addColumnToolStripMenuItem.Size = new System.Drawing.Size(280, 26);
			this.addColumnToolStripMenuItem.Text = "Add Column";
			this.addColumnToolStripMenuItem.Click += new System.EventHandler(this.addColumnToolStripMenuItem_Click);
			// 
			// manageColumnsToolStripMenuItem
			// 
			this.manageColumnsToolStripMenuItem.Name = "manageColumnsToolStripMenuItem";
			this.manageColumnsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control)
						| System.Windows.Forms.Keys.Alt)));
			this.manageColumnsToolStripMenuItem.Size = new System.Drawing.Size(280, 26);
			this.manageColumnsToolStripMenuItem.Text = "Manage Columns";
			this.manageColumnsToolStripMenuItem.Click += new System.EventHandler(this.manageColumnsToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.whatIsThisWindowToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
			this.helpToolStripMenuItem.Text = "H&elp";
			// 
			// whatIsThisWindowToolStripMenuItem
			// 
			this.whatIsThisWindowToolStripMenuItem.Name = "whatIsThisWindowToolStripMenuItem";
			this.whatIsThisWindowToolStripMenuItem.Size = new System.Drawing.Size(226, 26);
			this.whatIsThisWindowToolStripMenuItem.Text = "&What is this Window?";
			this.whatIsThisWindowToolStripMenuItem.Click += new System.EventHandler(this.whatIsThisWindowToolStripMenuItem_Click);
			// 
			// PairedData
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.ClientSize = new System.Drawing.Size(581, 533);
			this.Controls.Add(this.lblDataCount);
			this.Controls.Add(this.btnRename);
			this.Controls.Add(this.btnAddTable);
			this.Controls.Add(this.dgvTableData);
			this.Controls.Add(this.cbDataType);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.msPDMenu);
			this.MainMenuStrip = this.msPDMenu;
			this.Margin = new System.Windows.Forms.Padding(5);
			this.MinimumSize = new System.Drawing.Size(400, 208);
			this.Name = "PairedData";
			this.Text = "Paired Data";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PairedData_FormClosing);
			this.Load += new System.EventHandler(this.PairedData_Load);
			this.cmsTableMenu.ResumeLayout(false);
			this.cmsColumnMenu.ResumeLayout(false);
			this.cmsImageMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvTableData)).EndInit();
			this.msPDMenu.ResumeLayout(false);
			this.msPDMenu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Label label1;
		private ComboBox cbDataType;
		private MenuStrip msPDMenu;
		private ToolStripMenuItem tableToolStripMenuItem;
		private ToolStripMenuItem windowToolStripMenuItem;
		private ToolStripMenuItem closeToolStripMenuItem;
		private ToolStripMenuItem newTableToolStripMenuItem;
		private DataGridView dgvTableData;
		private ToolStripMenuItem manageTablesToolStripMenuItem;
		private Button btnAddTable;
		private Button btnRename;
		private ContextMenuStrip cmsTableMenu;
		private ToolStripMenuItem renameToolStripMenuItem;
		private ToolStripMenuItem deleteToolStripMenuItem;
		private ToolStripMenuItem columnToolStripMenuItem;
		private ToolStripMenuItem addColumnToolStripMenuItem;
		private ToolStripMenuItem manageColumnsToolStripMenuItem;
		private ToolStripMenuItem duplicateToolStripMenuItem;
		private ContextMenuStrip cmsColumnMenu;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem duplicateToolStripMenuItem1;
		private ToolStripMenuItem deleteToolStripMenuItem1;
		private ContextMenuStrip cmsImageMenu;
		private ToolStripMenuItem clearToolStripMenuItem;
		private ToolStripMenuItem extractToFileToolStripMenuItem;
		private Label lblDataCount;
		private System.Windows.Forms.ToolTip ttHover;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem whatIsThisWindowToolStripMenuItem;
	}
}
