namespace Card_Builder.Template_Builder
{
    partial class TemplateBuilder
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
            this.ttHover = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblTemplateCount = new System.Windows.Forms.Label();
            this.btnTemplateDuplicate = new System.Windows.Forms.Button();
            this.btnTemplateDelete = new System.Windows.Forms.Button();
            this.btnTemplateAdd = new System.Windows.Forms.Button();
            this.lbTemplates = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.cbCardType = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnFieldDuplicate = new System.Windows.Forms.Button();
            this.btnFieldDelete = new System.Windows.Forms.Button();
            this.btnFieldEdit = new System.Windows.Forms.Button();
            this.btnFieldAdd = new System.Windows.Forms.Button();
            this.btnFieldDown = new System.Windows.Forms.Button();
            this.btnFieldUp = new System.Windows.Forms.Button();
            this.lbxFields = new System.Windows.Forms.ListBox();
            this.lblFields = new System.Windows.Forms.Label();
            this.txtTemplateName = new System.Windows.Forms.TextBox();
            this.txtCardPpi = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtCardHeight = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCardWidth = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnPreviewLast = new System.Windows.Forms.Button();
            this.btnPreviewNext = new System.Windows.Forms.Button();
            this.pbTemplatePreview = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.subWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.whatIsThisWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTemplatePreview)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 28);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.lblTemplateCount);
            this.splitContainer1.Panel1.Controls.Add(this.btnTemplateDuplicate);
            this.splitContainer1.Panel1.Controls.Add(this.btnTemplateDelete);
            this.splitContainer1.Panel1.Controls.Add(this.btnTemplateAdd);
            this.splitContainer1.Panel1.Controls.Add(this.lbTemplates);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeselectFieldsOnClick);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(582, 521);
            this.splitContainer1.SplitterDistance = 154;
            this.splitContainer1.TabIndex = 1;
            // 
            // lblTemplateCount
            // 
            this.lblTemplateCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblTemplateCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTemplateCount.Location = new System.Drawing.Point(3, 455);
            this.lblTemplateCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTemplateCount.Name = "lblTemplateCount";
            this.lblTemplateCount.Size = new System.Drawing.Size(146, 25);
            this.lblTemplateCount.TabIndex = 10;
            this.lblTemplateCount.Text = "lblTemplateCount";
            this.lblTemplateCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnTemplateDuplicate
            // 
            this.btnTemplateDuplicate.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnTemplateDuplicate.Enabled = false;
            this.btnTemplateDuplicate.Location = new System.Drawing.Point(61, 482);
            this.btnTemplateDuplicate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnTemplateDuplicate.Name = "btnTemplateDuplicate";
            this.btnTemplateDuplicate.Size = new System.Drawing.Size(28, 28);
            this.btnTemplateDuplicate.TabIndex = 2;
            this.btnTemplateDuplicate.Text = "☍";
            this.ttHover.SetToolTip(this.btnTemplateDuplicate, "Duplicate templates");
            this.btnTemplateDuplicate.UseVisualStyleBackColor = true;
            this.btnTemplateDuplicate.Click += new System.EventHandler(this.btnTemplateDuplicate_Click);
            // 
            // btnTemplateDelete
            // 
            this.btnTemplateDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnTemplateDelete.Enabled = false;
            this.btnTemplateDelete.Location = new System.Drawing.Point(95, 482);
            this.btnTemplateDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnTemplateDelete.Name = "btnTemplateDelete";
            this.btnTemplateDelete.Size = new System.Drawing.Size(28, 28);
            this.btnTemplateDelete.TabIndex = 3;
            this.btnTemplateDelete.Text = "-";
            this.ttHover.SetToolTip(this.btnTemplateDelete, "Delete templates");
            this.btnTemplateDelete.UseVisualStyleBackColor = true;
            this.btnTemplateDelete.Click += new System.EventHandler(this.btnTemplateDelete_Click);
            // 
            // btnTemplateAdd
            // 
            this.btnTemplateAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnTemplateAdd.Location = new System.Drawing.Point(27, 482);
            this.btnTemplateAdd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnTemplateAdd.Name = "btnTemplateAdd";
            this.btnTemplateAdd.Size = new System.Drawing.Size(28, 28);
            this.btnTemplateAdd.TabIndex = 1;
            this.btnTemplateAdd.Text = "+";
            this.ttHover.SetToolTip(this.btnTemplateAdd, "Add a template");
            this.btnTemplateAdd.UseVisualStyleBackColor = true;
            this.btnTemplateAdd.Click += new System.EventHandler(this.btnTemplateAdd_Click);
            // 
            // lbTemplates
            // 
            this.lbTemplates.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lbTemplates.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTemplates.FormattingEnabled = true;
            this.lbTemplates.ItemHeight = 20;
            this.lbTemplates.Location = new System.Drawing.Point(3, 33);
            this.lbTemplates.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lbTemplates.Name = "lbTemplates";
            this.lbTemplates.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbTemplates.Size = new System.Drawing.Size(146, 384);
            this.lbTemplates.TabIndex = 0;
            this.ttHover.SetToolTip(this.lbTemplates, "Select a template to edit");
            this.lbTemplates.SelectedIndexChanged += new System.EventHandler(this.lbTemplates_SelectedIndexChanged);
            this.lbTemplates.DataSourceChanged += new System.EventHandler(this.lbTemplates_DataSourceChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "Templates:";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel1.Controls.Add(this.cbCardType);
            this.splitContainer2.Panel1.Controls.Add(this.label9);
            this.splitContainer2.Panel1.Controls.Add(this.label8);
            this.splitContainer2.Panel1.Controls.Add(this.label2);
            this.splitContainer2.Panel1.Controls.Add(this.btnFieldDuplicate);
            this.splitContainer2.Panel1.Controls.Add(this.btnFieldDelete);
            this.splitContainer2.Panel1.Controls.Add(this.btnFieldEdit);
            this.splitContainer2.Panel1.Controls.Add(this.btnFieldAdd);
            this.splitContainer2.Panel1.Controls.Add(this.btnFieldDown);
            this.splitContainer2.Panel1.Controls.Add(this.btnFieldUp);
            this.splitContainer2.Panel1.Controls.Add(this.lbxFields);
            this.splitContainer2.Panel1.Controls.Add(this.lblFields);
            this.splitContainer2.Panel1.Controls.Add(this.txtTemplateName);
            this.splitContainer2.Panel1.Controls.Add(this.txtCardPpi);
            this.splitContainer2.Panel1.Controls.Add(this.label7);
            this.splitContainer2.Panel1.Controls.Add(this.txtCardHeight);
            this.splitContainer2.Panel1.Controls.Add(this.label6);
            this.splitContainer2.Panel1.Controls.Add(this.txtCardWidth);
            this.splitContainer2.Panel1.Controls.Add(this.label5);
            this.splitContainer2.Panel1.Controls.Add(this.label4);
            this.splitContainer2.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeselectFieldsOnClick);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel2.Controls.Add(this.btnPreviewLast);
            this.splitContainer2.Panel2.Controls.Add(this.btnPreviewNext);
            this.splitContainer2.Panel2.Controls.Add(this.pbTemplatePreview);
            this.splitContainer2.Panel2.Controls.Add(this.label3);
            this.splitContainer2.Panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeselectFieldsOnClick);
            this.splitContainer2.Size = new System.Drawing.Size(424, 521);
            this.splitContainer2.SplitterDistance = 141;
            this.splitContainer2.TabIndex = 0;
            // 
            // cbCardType
            // 
            this.cbCardType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbCardType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCardType.FormattingEnabled = true;
            this.cbCardType.Location = new System.Drawing.Point(28, 51);
            this.cbCardType.Name = "cbCardType";
            this.cbCardType.Size = new System.Drawing.Size(54, 24);
            this.cbCardType.TabIndex = 21;
            this.ttHover.SetToolTip(this.cbCardType, "Choose a card type for this template");
            this.cbCardType.SelectedIndexChanged += new System.EventHandler(this.cbCardType_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 78);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(49, 17);
            this.label9.TabIndex = 20;
            this.label9.Text = "Name:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 31);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 17);
            this.label8.TabIndex = 19;
            this.label8.Text = "Card Type:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 17);
            this.label2.TabIndex = 18;
            this.label2.Text = "Template Properties";
            // 
            // btnFieldDuplicate
            // 
            this.btnFieldDuplicate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnFieldDuplicate.Enabled = false;
            this.btnFieldDuplicate.Location = new System.Drawing.Point(54, 454);
            this.btnFieldDuplicate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnFieldDuplicate.Name = "btnFieldDuplicate";
            this.btnFieldDuplicate.Size = new System.Drawing.Size(28, 28);
            this.btnFieldDuplicate.TabIndex = 17;
            this.btnFieldDuplicate.Text = "☍";
            this.ttHover.SetToolTip(this.btnFieldDuplicate, "Duplicate fields");
            this.btnFieldDuplicate.UseVisualStyleBackColor = true;
            this.btnFieldDuplicate.Click += new System.EventHandler(this.btnFieldDuplicate_Click);
            // 
            // btnFieldDelete
            // 
            this.btnFieldDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnFieldDelete.Enabled = false;
            this.btnFieldDelete.Location = new System.Drawing.Point(54, 486);
            this.btnFieldDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnFieldDelete.Name = "btnFieldDelete";
            this.btnFieldDelete.Size = new System.Drawing.Size(28, 28);
            this.btnFieldDelete.TabIndex = 13;
            this.btnFieldDelete.Text = "-";
            this.ttHover.SetToolTip(this.btnFieldDelete, "Delete fields");
            this.btnFieldDelete.UseVisualStyleBackColor = true;
            this.btnFieldDelete.Click += new System.EventHandler(this.btnFieldDelete_Click);
            // 
            // btnFieldEdit
            // 
            this.btnFieldEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnFieldEdit.Enabled = false;
            this.btnFieldEdit.Location = new System.Drawing.Point(54, 422);
            this.btnFieldEdit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnFieldEdit.Name = "btnFieldEdit";
            this.btnFieldEdit.Size = new System.Drawing.Size(28, 28);
            this.btnFieldEdit.TabIndex = 12;
            this.btnFieldEdit.Text = "✎";
            this.ttHover.SetToolTip(this.btnFieldEdit, "Edit this field");
            this.btnFieldEdit.UseVisualStyleBackColor = true;
            this.btnFieldEdit.Click += new System.EventHandler(this.btnFieldEdit_Click);
            // 
            // btnFieldAdd
            // 
            this.btnFieldAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnFieldAdd.Enabled = false;
            this.btnFieldAdd.Location = new System.Drawing.Point(54, 390);
            this.btnFieldAdd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnFieldAdd.Name = "btnFieldAdd";
            this.btnFieldAdd.Size = new System.Drawing.Size(28, 28);
            this.btnFieldAdd.TabIndex = 11;
            this.btnFieldAdd.Text = "+";
            this.ttHover.SetToolTip(this.btnFieldAdd, "Add a new field to this template");
            this.btnFieldAdd.UseVisualStyleBackColor = true;
            this.btnFieldAdd.Click += new System.EventHandler(this.btnFieldAdd_Click);
            // 
            // btnFieldDown
            // 
            this.btnFieldDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnFieldDown.Enabled = false;
            this.btnFieldDown.Location = new System.Drawing.Point(54, 347);
            this.btnFieldDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnFieldDown.Name = "btnFieldDown";
            this.btnFieldDown.Size = new System.Drawing.Size(28, 28);
            this.btnFieldDown.TabIndex = 10;
            this.btnFieldDown.Text = "↓";
            this.ttHover.SetToolTip(this.btnFieldDown, "Move the field down. The field's order\r\ndetermines which fields are on top\r\nof each other.");
            this.btnFieldDown.UseVisualStyleBackColor = true;
            this.btnFieldDown.Click += new System.EventHandler(this.btnFieldDown_Click);
            // 
            // btnFieldUp
            // 
            this.btnFieldUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnFieldUp.Enabled = false;
            this.btnFieldUp.Location = new System.Drawing.Point(54, 315);
            this.btnFieldUp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnFieldUp.Name = "btnFieldUp";
            this.btnFieldUp.Size = new System.Drawing.Size(28, 28);
            this.btnFieldUp.TabIndex = 9;
            this.btnFieldUp.Text = "↑";
            this.ttHover.SetToolTip(this.btnFieldUp, "Move the field up. The field's order\r\ndetermines which fields are on top\r\nof each other.");
            this.btnFieldUp.UseVisualStyleBackColor = true;
            this.btnFieldUp.Click += new System.EventHandler(this.btnFieldUp_Click);
            // 
            // lbxFields
            // 
            this.lbxFields.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lbxFields.Enabled = false;
            this.lbxFields.FormattingEnabled = true;
            this.lbxFields.ItemHeight = 16;
            this.lbxFields.Location = new System.Drawing.Point(7, 315);
            this.lbxFields.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lbxFields.Name = "lbxFields";
            this.lbxFields.Size = new System.Drawing.Size(41, 100);
            this.lbxFields.TabIndex = 8;
            this.ttHover.SetToolTip(this.lbxFields, "Select a template field to edit");
            this.lbxFields.SelectedIndexChanged += new System.EventHandler(this.lbxFields_SelectedIndexChanged);
            this.lbxFields.DataSourceChanged += new System.EventHandler(this.lbxFields_DataSourceChanged);
            this.lbxFields.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbxFields_MouseDoubleClick);
            this.lbxFields.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbxFields_MouseDown);
            // 
            // lblFields
            // 
            this.lblFields.AutoSize = true;
            this.lblFields.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFields.Location = new System.Drawing.Point(4, 296);
            this.lblFields.Name = "lblFields";
            this.lblFields.Size = new System.Drawing.Size(51, 17);
            this.lblFields.TabIndex = 16;
            this.lblFields.Text = "Fields";
            // 
            // txtTemplateName
            // 
            this.txtTemplateName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtTemplateName.Enabled = false;
            this.txtTemplateName.Location = new System.Drawing.Point(28, 97);
            this.txtTemplateName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtTemplateName.Name = "txtTemplateName";
            this.txtTemplateName.Size = new System.Drawing.Size(54, 22);
            this.txtTemplateName.TabIndex = 4;
            this.ttHover.SetToolTip(this.txtTemplateName, "Rename this template");
            this.txtTemplateName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_EnterHandler);
            this.txtTemplateName.Leave += new System.EventHandler(this.txtTemplateName_Leave);
            // 
            // txtCardPpi
            // 
            this.txtCardPpi.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtCardPpi.Enabled = false;
            this.txtCardPpi.Location = new System.Drawing.Point(28, 261);
            this.txtCardPpi.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtCardPpi.Name = "txtCardPpi";
            this.txtCardPpi.Size = new System.Drawing.Size(54, 22);
            this.txtCardPpi.TabIndex = 7;
            this.ttHover.SetToolTip(this.txtCardPpi, "Specify the pixels per inch on this card. \r\nHigher PPIs mean sharper, high-resolution\r\nimages, but the image files will be bigger.");
            this.txtCardPpi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_EnterHandler);
            this.txtCardPpi.Leave += new System.EventHandler(this.txtCardPpi_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 242);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(33, 17);
            this.label7.TabIndex = 13;
            this.label7.Text = "PPI:";
            // 
            // txtCardHeight
            // 
            this.txtCardHeight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtCardHeight.Enabled = false;
            this.txtCardHeight.Location = new System.Drawing.Point(28, 211);
            this.txtCardHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtCardHeight.Name = "txtCardHeight";
            this.txtCardHeight.Size = new System.Drawing.Size(54, 22);
            this.txtCardHeight.TabIndex = 6;
            this.ttHover.SetToolTip(this.txtCardHeight, "Specify the height of the printed card in inches");
            this.txtCardHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_EnterHandler);
            this.txtCardHeight.Leave += new System.EventHandler(this.txtCardHeight_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 192);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 17);
            this.label6.TabIndex = 11;
            this.label6.Text = "Height(in):";
            // 
            // txtCardWidth
            // 
            this.txtCardWidth.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtCardWidth.Enabled = false;
            this.txtCardWidth.Location = new System.Drawing.Point(28, 163);
            this.txtCardWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtCardWidth.Name = "txtCardWidth";
            this.txtCardWidth.Size = new System.Drawing.Size(54, 22);
            this.txtCardWidth.TabIndex = 5;
            this.ttHover.SetToolTip(this.txtCardWidth, "Specify the width of the printed card in inches");
            this.txtCardWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_EnterHandler);
            this.txtCardWidth.Leave += new System.EventHandler(this.txtCardWidth_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 144);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 17);
            this.label5.TabIndex = 9;
            this.label5.Text = "Width(in):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(4, 127);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 17);
            this.label4.TabIndex = 7;
            this.label4.Text = "Card Dimensions";
            // 
            // btnPreviewLast
            // 
            this.btnPreviewLast.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnPreviewLast.Location = new System.Drawing.Point(154, 6);
            this.btnPreviewLast.Name = "btnPreviewLast";
            this.btnPreviewLast.Size = new System.Drawing.Size(28, 28);
            this.btnPreviewLast.TabIndex = 10;
            this.btnPreviewLast.Text = "<";
            this.ttHover.SetToolTip(this.btnPreviewLast, "Preview the previous card. Add cards in \r\n\"Card Data\" to view them here.");
            this.btnPreviewLast.UseVisualStyleBackColor = true;
            this.btnPreviewLast.Click += new System.EventHandler(this.btnPreviewLast_Click);
            // 
            // btnPreviewNext
            // 
            this.btnPreviewNext.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnPreviewNext.Location = new System.Drawing.Point(188, 6);
            this.btnPreviewNext.Name = "btnPreviewNext";
            this.btnPreviewNext.Size = new System.Drawing.Size(28, 28);
            this.btnPreviewNext.TabIndex = 9;
            this.btnPreviewNext.Text = ">";
            this.ttHover.SetToolTip(this.btnPreviewNext, "Preview the next card. Add cards in \r\n\"Card Data\" to view them here.");
            this.btnPreviewNext.UseVisualStyleBackColor = true;
            this.btnPreviewNext.Click += new System.EventHandler(this.btnPreviewNext_Click);
            // 
            // pbTemplatePreview
            // 
            this.pbTemplatePreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pbTemplatePreview.Location = new System.Drawing.Point(3, 40);
            this.pbTemplatePreview.Name = "pbTemplatePreview";
            this.pbTemplatePreview.Size = new System.Drawing.Size(213, 376);
            this.pbTemplatePreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbTemplatePreview.TabIndex = 8;
            this.pbTemplatePreview.TabStop = false;
            this.pbTemplatePreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pbTemplatePreview_Paint);
            this.pbTemplatePreview.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pbCard_MouseDoubleClick);
            this.pbTemplatePreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbCard_MouseDown);
            this.pbTemplatePreview.Resize += new System.EventHandler(this.pbTemplatePreview_Resize);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 20);
            this.label3.TabIndex = 7;
            this.label3.Text = "Preview:";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.subWindowToolStripMenuItem,
            this.templatesToolStripMenuItem,
            this.fieldsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(582, 28);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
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
            this.closeToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W;
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // templatesToolStripMenuItem
            // 
            this.templatesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.duplicateToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.templatesToolStripMenuItem.Name = "templatesToolStripMenuItem";
            this.templatesToolStripMenuItem.Size = new System.Drawing.Size(89, 24);
            this.templatesToolStripMenuItem.Text = "&Templates";
            this.templatesToolStripMenuItem.Click += new System.EventHandler(this.templatesToolStripMenuItem_Click);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T;
            this.addToolStripMenuItem.Size = new System.Drawing.Size(228, 26);
            this.addToolStripMenuItem.Text = "&Add Template";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Enabled = false;
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(228, 26);
            this.duplicateToolStripMenuItem.Text = "Dupli&cate Template";
            this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(228, 26);
            this.deleteToolStripMenuItem.Text = "&Delete Template";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // fieldsToolStripMenuItem
            // 
            this.fieldsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFieldToolStripMenuItem,
            this.editFieldToolStripMenuItem,
            this.duplicateFieldToolStripMenuItem,
            this.deleteFieldToolStripMenuItem});
            this.fieldsToolStripMenuItem.Enabled = false;
            this.fieldsToolStripMenuItem.Name = "fieldsToolStripMenuItem";
            this.fieldsToolStripMenuItem.Size = new System.Drawing.Size(59, 24);
            this.fieldsToolStripMenuItem.Text = "&Fields";
            // 
            // addFieldToolStripMenuItem
            // 
            this.addFieldToolStripMenuItem.Name = "addFieldToolStripMenuItem";
            this.addFieldToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U;
            this.addFieldToolStripMenuItem.Size = new System.Drawing.Size(200, 26);
            this.addFieldToolStripMenuItem.Text = "&Add Field";
            this.addFieldToolStripMenuItem.Click += new System.EventHandler(this.addFieldToolStripMenuItem_Click);
            // 
            // editFieldToolStripMenuItem
            // 
            this.editFieldToolStripMenuItem.Enabled = false;
            this.editFieldToolStripMenuItem.Name = "editFieldToolStripMenuItem";
            this.editFieldToolStripMenuItem.Size = new System.Drawing.Size(200, 26);
            this.editFieldToolStripMenuItem.Text = "&Edit Field";
            this.editFieldToolStripMenuItem.Click += new System.EventHandler(this.editFieldToolStripMenuItem_Click);
            // 
            // duplicateFieldToolStripMenuItem
            // 
            this.duplicateFieldToolStripMenuItem.Enabled = false;
            this.duplicateFieldToolStripMenuItem.Name = "duplicateFieldToolStripMenuItem";
            this.duplicateFieldToolStripMenuItem.Size = new System.Drawing.Size(200, 26);
            this.duplicateFieldToolStripMenuItem.Text = "Dupli&cate Field";
            this.duplicateFieldToolStripMenuItem.Click += new System.EventHandler(this.duplicateFieldToolStripMenuItem_Click);
            // 
            // deleteFieldToolStripMenuItem
            // 
            this.deleteFieldToolStripMenuItem.Enabled = false;
            this.deleteFieldToolStripMenuItem.Name = "deleteFieldToolStripMenuItem";
            this.deleteFieldToolStripMenuItem.Size = new System.Drawing.Size(200, 26);
            this.deleteFieldToolStripMenuItem.Text = "&Delete Field";
            this.deleteFieldToolStripMenuItem.Click += new System.EventHandler(this.deleteFieldToolStripMenuItem_Click);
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
            // TemplateBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.ClientSize = new System.Drawing.Size(582, 549);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(425, 596);
            this.Name = "TemplateBuilder";
            this.Text = "Template Builder";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TemplateBuilder_FormClosed);
            this.Load += new System.EventHandler(this.TemplateBuilder_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeselectFieldsOnClick);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbTemplatePreview)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem subWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbTemplates;
        private System.Windows.Forms.Label lblTemplateCount;
        private System.Windows.Forms.Button btnTemplateDuplicate;
        private System.Windows.Forms.Button btnTemplateDelete;
        private System.Windows.Forms.Button btnTemplateAdd;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pbTemplatePreview;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCardWidth;
        private System.Windows.Forms.TextBox txtCardHeight;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtCardPpi;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtTemplateName;
        private System.Windows.Forms.Label lblFields;
        private System.Windows.Forms.ListBox lbxFields;
        private System.Windows.Forms.Button btnFieldDelete;
        private System.Windows.Forms.Button btnFieldEdit;
        private System.Windows.Forms.Button btnFieldAdd;
        private System.Windows.Forms.Button btnFieldDown;
        private System.Windows.Forms.Button btnFieldUp;
        private System.Windows.Forms.ToolStripMenuItem templatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fieldsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addFieldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editFieldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteFieldToolStripMenuItem;
        private System.Windows.Forms.Button btnPreviewLast;
        private System.Windows.Forms.Button btnPreviewNext;
        private System.Windows.Forms.Button btnFieldDuplicate;
        private System.Windows.Forms.ToolStripMenuItem duplicateFieldToolStripMenuItem;
        private System.Windows.Forms.ComboBox cbCardType;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolTip ttHover;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem whatIsThisWindowToolStripMenuItem;
    }
}
