namespace Card_Builder.Card_Data
{
  partial class CardData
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

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.cmsCardMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.duplicateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.extractToImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.cdvCardData = new Card_Builder.Utilities.CardDataViewer();
      this.btnDuplicate = new System.Windows.Forms.Button();
      this.btnEdit = new System.Windows.Forms.Button();
      this.btnDelete = new System.Windows.Forms.Button();
      this.btnAdd = new System.Windows.Forms.Button();
      this.cbCardType = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.pbPreview = new System.Windows.Forms.PictureBox();
      this.cbTemplate = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
      this.subWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.cardsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.whatIsThisWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ttHover = new System.Windows.Forms.ToolTip(this.components);
      this.cmsCardMenu.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
      this.mainMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // cmsCardMenu
      // 
      this.cmsCardMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.cmsCardMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem1,
            this.duplicateToolStripMenuItem1,
            this.deleteToolStripMenuItem1,
            this.extractToImageToolStripMenuItem});
      this.cmsCardMenu.Name = "cmsCardMenu";
      this.cmsCardMenu.Size = new System.Drawing.Size(177, 108);
      // 
      // editToolStripMenuItem1
      // 
      this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
      this.editToolStripMenuItem1.Size = new System.Drawing.Size(176, 26);
      this.editToolStripMenuItem1.Text = "Edit";
      this.editToolStripMenuItem1.Click += new System.EventHandler(this.editToolStripMenuItem1_Click);
      // 
      // duplicateToolStripMenuItem1
      // 
      this.duplicateToolStripMenuItem1.Name = "duplicateToolStripMenuItem1";
      this.duplicateToolStripMenuItem1.Size = new System.Drawing.Size(176, 26);
      this.duplicateToolStripMenuItem1.Text = "Duplicate";
      this.duplicateToolStripMenuItem1.Click += new System.EventHandler(this.duplicateToolStripMenuItem1_Click);
      // 
      // deleteToolStripMenuItem1
      // 
      this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
      this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(176, 26);
      this.deleteToolStripMenuItem1.Text = "Delete";
      this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
      // 
      // extractToImageToolStripMenuItem
      // 
      this.extractToImageToolStripMenuItem.Name = "extractToImageToolStripMenuItem";
      this.extractToImageToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
      this.extractToImageToolStripMenuItem.Text = "Extract To File";
      this.extractToImageToolStripMenuItem.Click += new System.EventHandler(this.extractToImageToolStripMenuItem_Click);
      // 
      // splitContainer1
      // 
      this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.Location = new System.Drawing.Point(0, 28);
      this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
      this.splitContainer1.Panel1.Controls.Add(this.cdvCardData);
      this.splitContainer1.Panel1.Controls.Add(this.btnDuplicate);
      this.splitContainer1.Panel1.Controls.Add(this.btnEdit);
      this.splitContainer1.Panel1.Controls.Add(this.btnDelete);
      this.splitContainer1.Panel1.Controls.Add(this.btnAdd);
      this.splitContainer1.Panel1.Controls.Add(this.cbCardType);
      this.splitContainer1.Panel1.Controls.Add(this.label1);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
      this.splitContainer1.Panel2.Controls.Add(this.pbPreview);
      this.splitContainer1.Panel2.Controls.Add(this.cbTemplate);
      this.splitContainer1.Panel2.Controls.Add(this.label2);
      this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
      this.splitContainer1.Size = new System.Drawing.Size(581, 505);
      this.splitContainer1.SplitterDistance = 298;
      this.splitContainer1.TabIndex = 1;
      // 
      // cdvCardData
      // 
      this.cdvCardData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cdvCardData.Location = new System.Drawing.Point(12, 46);
      this.cdvCardData.Name = "cdvCardData";
      this.cdvCardData.Size = new System.Drawing.Size(254, 447);
      this.cdvCardData.TabIndex = 6;
      this.cdvCardData.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvCardData_CellMouseDoubleClick);
      this.cdvCardData.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvCardData_CellMouseDown);
      // 
      // btnDuplicate
      // 
      this.btnDuplicate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDuplicate.Enabled = false;
      this.btnDuplicate.Location = new System.Drawing.Point(272, 158);
      this.btnDuplicate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.btnDuplicate.Name = "btnDuplicate";
      this.btnDuplicate.Size = new System.Drawing.Size(23, 23);
      this.btnDuplicate.TabIndex = 5;
      this.btnDuplicate.Text = "☍";
      this.ttHover.SetToolTip(this.btnDuplicate, "Duplicate cards");
      this.btnDuplicate.UseVisualStyleBackColor = true;
      this.btnDuplicate.Click += new System.EventHandler(this.btnDuplicate_Click);
      // 
      // btnEdit
      // 
      this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnEdit.Enabled = false;
      this.btnEdit.Location = new System.Drawing.Point(272, 128);
      this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.btnEdit.Name = "btnEdit";
      this.btnEdit.Size = new System.Drawing.Size(23, 23);
      this.btnEdit.TabIndex = 4;
      this.btnEdit.Text = "✎";
      this.ttHover.SetToolTip(this.btnEdit, "Edit this card");
      this.btnEdit.UseVisualStyleBackColor = true;
      this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
      // 
      // btnDelete
      // 
      this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDelete.Enabled = false;
      this.btnDelete.Location = new System.Drawing.Point(272, 186);
      this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(23, 23);
      this.btnDelete.TabIndex = 3;
      this.btnDelete.Text = "-";
      this.ttHover.SetToolTip(this.btnDelete, "Delete cards");
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // btnAdd
      // 
      this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnAdd.Enabled = false;
      this.btnAdd.Location = new System.Drawing.Point(272, 100);
      this.btnAdd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(23, 23);
      this.btnAdd.TabIndex = 2;
      this.btnAdd.Text = "+";
      this.ttHover.SetToolTip(this.btnAdd, "Add a card");
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
      // 
      // cbCardType
      // 
      this.cbCardType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbCardType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbCardType.FormattingEnabled = true;
      this.cbCardType.Location = new System.Drawing.Point(91, 7);
      this.cbCardType.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.cbCardType.Name = "cbCardType";
      this.cbCardType.Size = new System.Drawing.Size(204, 24);
      this.cbCardType.TabIndex = 1;
      this.ttHover.SetToolTip(this.cbCardType, "Select a card type to which to add cards");
      this.cbCardType.SelectedIndexChanged += new System.EventHandler(this.cbCardType_SelectedIndexChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 10);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(82, 17);
      this.label1.TabIndex = 0;
      this.label1.Text = "Card Type: ";
      // 
      // pbPreview
      // 
      this.pbPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pbPreview.Location = new System.Drawing.Point(11, 49);
      this.pbPreview.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.pbPreview.Name = "pbPreview";
      this.pbPreview.Size = new System.Drawing.Size(261, 445);
      this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pbPreview.TabIndex = 9;
      this.pbPreview.TabStop = false;
      this.pbPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPreview_Paint);
      this.pbPreview.Layout += new System.Windows.Forms.LayoutEventHandler(this.pbPreview_Layout);
      // 
      // cbTemplate
      // 
      this.cbTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbTemplate.Enabled = false;
      this.cbTemplate.FormattingEnabled = true;
      this.cbTemplate.Location = new System.Drawing.Point(84, 7);
      this.cbTemplate.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
      this.cbTemplate.Name = "cbTemplate";
      this.cbTemplate.Size = new System.Drawing.Size(187, 24);
      this.cbTemplate.TabIndex = 8;
      this.ttHover.SetToolTip(this.cbTemplate, "Select a template to preview cards. Use \"Template Builder\" to add card templates");
      this.cbTemplate.SelectedIndexChanged += new System.EventHandler(this.cbTemplate_SelectedIndexChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(7, 10);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(71, 17);
      this.label2.TabIndex = 7;
      this.label2.Text = "Template:";
      // 
      // mainMenuStrip
      // 
      this.mainMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.subWindowToolStripMenuItem,
            this.cardsToolStripMenuItem,
            this.helpToolStripMenuItem});
      this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
      this.mainMenuStrip.Name = "mainMenuStrip";
      this.mainMenuStrip.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
      this.mainMenuStrip.Size = new System.Drawing.Size(581, 28);
      this.mainMenuStrip.TabIndex = 0;
      this.mainMenuStrip.Text = "menuStrip1";
      // 
      // subWindowToolStripMenuItem
      // 
      this.subWindowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem});
      this.subWindowToolStripMenuItem.Name = "subWindowToolStripMenuItem";
      this.subWindowToolStripMenuItem.Size = new System.Drawing.Size(105, 24);
      this.subWindowToolStripMenuItem.Text = "&Sub Window";
      // 
      // closeToolStripMenuItem
      // 
      this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
      this.closeToolStripMenuItem.ShortcutKeyDisplayString = "";
      this.closeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
      this.closeToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
      this.closeToolStripMenuItem.Text = "&Close";
      this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
      // 
      // cardsToolStripMenuItem
      // 
      this.cardsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.editToolStripMenuItem,
            this.duplicateToolStripMenuItem,
            this.deleteToolStripMenuItem});
      this.cardsToolStripMenuItem.Enabled = false;
      this.cardsToolStripMenuItem.Name = "cardsToolStripMenuItem";
      this.cardsToolStripMenuItem.Size = new System.Drawing.Size(58, 24);
      this.cardsToolStripMenuItem.Text = "&Cards";
      // 
      // addToolStripMenuItem
      // 
      this.addToolStripMenuItem.Name = "addToolStripMenuItem";
      this.addToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
      this.addToolStripMenuItem.Size = new System.Drawing.Size(197, 26);
      this.addToolStripMenuItem.Text = "&Add Card";
      this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
      // 
      // editToolStripMenuItem
      // 
      this.editToolStripMenuItem.Enabled = false;
      this.editToolStripMenuItem.Name = "editToolStripMenuItem";
      this.editToolStripMenuItem.Size = new System.Drawing.Size(197, 26);
      this.editToolStripMenuItem.Text = "&Edit Card";
      this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
      // 
      // duplicateToolStripMenuItem
      // 
      this.duplicateToolStripMenuItem.Enabled = false;
      this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
      this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(197, 26);
      this.duplicateToolStripMenuItem.Text = "Dupli&cate Card";
      this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
      // 
      // deleteToolStripMenuItem
      // 
      this.deleteToolStripMenuItem.Enabled = false;
      this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
      this.deleteToolStripMenuItem.Size = new System.Drawing.Size(197, 26);
      this.deleteToolStripMenuItem.Text = "&Delete Card";
      this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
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
      // CardData
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.ClientSize = new System.Drawing.Size(581, 533);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.mainMenuStrip);
      this.MainMenuStrip = this.mainMenuStrip;
      this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
      this.MinimumSize = new System.Drawing.Size(322, 208);
      this.Name = "CardData";
      this.Text = "Card Data";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CardData_FormClosed);
      this.Load += new System.EventHandler(this.CardData_Load);
      this.cmsCardMenu.ResumeLayout(false);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
      this.mainMenuStrip.ResumeLayout(false);
      this.mainMenuStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.MenuStrip mainMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem subWindowToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.Button btnDuplicate;
    private System.Windows.Forms.Button btnEdit;
    private System.Windows.Forms.Button btnDelete;
    private System.Windows.Forms.Button btnAdd;
    private System.Windows.Forms.ComboBox cbCardType;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox cbTemplate;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.PictureBox pbPreview;
    private System.Windows.Forms.ToolStripMenuItem cardsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
    private System.Windows.Forms.ContextMenuStrip cmsCardMenu;
    private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem extractToImageToolStripMenuItem;
    private Card_Builder.Utilities.CardDataViewer cdvCardData;
    private System.Windows.Forms.ToolTip ttHover;
    private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem whatIsThisWindowToolStripMenuItem;
  }
}
