namespace Card_Builder.Exports
{
    partial class ExportByDeck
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbDeck = new System.Windows.Forms.ComboBox();
            this.lblCardCount = new System.Windows.Forms.Label();
            this.chkOpenDirectory = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPaperHeight = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPaperWidth = new System.Windows.Forms.TextBox();
            this.chkPaper = new System.Windows.Forms.CheckBox();
            this.chkSingle = new System.Windows.Forms.CheckBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtBrowse = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ttHover = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(177, 263);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Enabled = false;
            this.btnExport.Location = new System.Drawing.Point(96, 263);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 28);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 17);
            this.label1.TabIndex = 4;
            this.label1.Text = "Deck:";
            // 
            // cbDeck
            // 
            this.cbDeck.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeck.FormattingEnabled = true;
            this.cbDeck.Location = new System.Drawing.Point(12, 29);
            this.cbDeck.Name = "cbDeck";
            this.cbDeck.Size = new System.Drawing.Size(237, 24);
            this.cbDeck.TabIndex = 5;
            this.ttHover.SetToolTip(this.cbDeck, "Select a deck to export");
            this.cbDeck.SelectedIndexChanged += new System.EventHandler(this.cbDeck_SelectedIndexChanged);
            // 
            // lblCardCount
            // 
            this.lblCardCount.Location = new System.Drawing.Point(9, 56);
            this.lblCardCount.Name = "lblCardCount";
            this.lblCardCount.Size = new System.Drawing.Size(240, 23);
            this.lblCardCount.TabIndex = 7;
            this.lblCardCount.Text = "label3";
            this.lblCardCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkOpenDirectory
            // 
            this.chkOpenDirectory.AutoSize = true;
            this.chkOpenDirectory.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkOpenDirectory.Checked = true;
            this.chkOpenDirectory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOpenDirectory.Location = new System.Drawing.Point(12, 231);
            this.chkOpenDirectory.Name = "chkOpenDirectory";
            this.chkOpenDirectory.Size = new System.Drawing.Size(234, 21);
            this.chkOpenDirectory.TabIndex = 28;
            this.chkOpenDirectory.Text = "Open Export Directory On Finish";
            this.ttHover.SetToolTip(this.chkOpenDirectory, "Check to open the directory containing the image files in the file manager when the export completes");
            this.chkOpenDirectory.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(36, 206);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(116, 17);
            this.label5.TabIndex = 27;
            this.label5.Text = "Paper Height(in):";
            // 
            // txtPaperHeight
            // 
            this.txtPaperHeight.Enabled = false;
            this.txtPaperHeight.Location = new System.Drawing.Point(158, 203);
            this.txtPaperHeight.Name = "txtPaperHeight";
            this.txtPaperHeight.Size = new System.Drawing.Size(73, 22);
            this.txtPaperHeight.TabIndex = 26;
            this.ttHover.SetToolTip(this.txtPaperHeight, "The height of the pages to print the card in inches");
            this.txtPaperHeight.TextChanged += new System.EventHandler(this.txtPaperHeight_TextChanged);
            this.txtPaperHeight.Leave += new System.EventHandler(this.txtPaperHeight_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(36, 178);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(111, 17);
            this.label4.TabIndex = 25;
            this.label4.Text = "Paper Width(in):";
            // 
            // txtPaperWidth
            // 
            this.txtPaperWidth.Enabled = false;
            this.txtPaperWidth.Location = new System.Drawing.Point(158, 175);
            this.txtPaperWidth.Name = "txtPaperWidth";
            this.txtPaperWidth.Size = new System.Drawing.Size(73, 22);
            this.txtPaperWidth.TabIndex = 24;
            this.ttHover.SetToolTip(this.txtPaperWidth, "The width of pages to place the cards in inches");
            this.txtPaperWidth.TextChanged += new System.EventHandler(this.txtPaperWidth_TextChanged);
            this.txtPaperWidth.Leave += new System.EventHandler(this.txtPaperWidth_Leave);
            // 
            // chkPaper
            // 
            this.chkPaper.AutoSize = true;
            this.chkPaper.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkPaper.Location = new System.Drawing.Point(15, 154);
            this.chkPaper.Name = "chkPaper";
            this.chkPaper.Size = new System.Drawing.Size(161, 21);
            this.chkPaper.TabIndex = 23;
            this.chkPaper.Text = "Export Paper Images";
            this.ttHover.SetToolTip(this.chkPaper, "Check to export pages with multiple cards on them");
            this.chkPaper.UseVisualStyleBackColor = true;
            this.chkPaper.CheckedChanged += new System.EventHandler(this.chkPaper_CheckedChanged);
            // 
            // chkSingle
            // 
            this.chkSingle.AutoSize = true;
            this.chkSingle.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSingle.Location = new System.Drawing.Point(15, 127);
            this.chkSingle.Name = "chkSingle";
            this.chkSingle.Size = new System.Drawing.Size(162, 21);
            this.chkSingle.TabIndex = 22;
            this.chkSingle.Text = "Export Single Images";
            this.ttHover.SetToolTip(this.chkSingle, "Check to export the cards single image files");
            this.chkSingle.UseVisualStyleBackColor = true;
            this.chkSingle.CheckedChanged += new System.EventHandler(this.chkSingle_CheckedChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(224, 99);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(28, 28);
            this.btnBrowse.TabIndex = 21;
            this.btnBrowse.Text = "...";
            this.ttHover.SetToolTip(this.btnBrowse, "Choose an export location");
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtBrowse
            // 
            this.txtBrowse.Location = new System.Drawing.Point(15, 99);
            this.txtBrowse.Name = "txtBrowse";
            this.txtBrowse.Size = new System.Drawing.Size(203, 22);
            this.txtBrowse.TabIndex = 20;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 17);
            this.label3.TabIndex = 19;
            this.label3.Text = "Export Location:";
            // 
            // ExportByDeck
            // 
            this.AcceptButton = this.btnExport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(264, 298);
            this.Controls.Add(this.chkOpenDirectory);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtPaperHeight);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtPaperWidth);
            this.Controls.Add(this.chkPaper);
            this.Controls.Add(this.chkSingle);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtBrowse);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblCardCount);
            this.Controls.Add(this.cbDeck);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportByDeck";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Export By Deck";
            this.Load += new System.EventHandler(this.ExportByDeck_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbDeck;
        private System.Windows.Forms.Label lblCardCount;
        private System.Windows.Forms.CheckBox chkOpenDirectory;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtPaperHeight;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPaperWidth;
        private System.Windows.Forms.CheckBox chkPaper;
        private System.Windows.Forms.CheckBox chkSingle;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtBrowse;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolTip ttHover;
    }
}
