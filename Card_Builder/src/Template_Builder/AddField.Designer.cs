namespace Card_Builder
{
	partial class AddField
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

		private void InitializeComponent()
		{
			this.pbCard = new System.Windows.Forms.PictureBox();
			this.lblSource = new System.Windows.Forms.Label();
			this.cbSource = new System.Windows.Forms.ComboBox();
			this.lblPosition = new System.Windows.Forms.Label();
			this.lblX = new System.Windows.Forms.Label();
			this.numX = new System.Windows.Forms.NumericUpDown();
			this.lblY = new System.Windows.Forms.Label();
			this.numY = new System.Windows.Forms.NumericUpDown();
			this.lblWidth = new System.Windows.Forms.Label();
			this.numWidth = new System.Windows.Forms.NumericUpDown();
			this.lblHeight = new System.Windows.Forms.Label();
			this.numHeight = new System.Windows.Forms.NumericUpDown();
			this.lblDrag = new System.Windows.Forms.Label();
			this.lblHorizontal = new System.Windows.Forms.Label();
			this.cbHorizontal = new System.Windows.Forms.ComboBox();
			this.lblVertical = new System.Windows.Forms.Label();
			this.cbVertical = new System.Windows.Forms.ComboBox();
			this.lblFont = new System.Windows.Forms.Label();
			this.btnFont = new System.Windows.Forms.Button();
			this.lblColor = new System.Windows.Forms.Label();
			this.pnlColor = new System.Windows.Forms.Panel();
			this.btnColor = new System.Windows.Forms.Button();
			this.chkAspectRatio = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			((System.ComponentModel.ISupportInitialize)(this.pbCard)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			this.SuspendLayout();
			// 
			// pbCard
			// 
			this.pbCard.Cursor = System.Windows.Forms.Cursors.Cross;
			this.pbCard.Location = new System.Drawing.Point(12, 12);
			this.pbCard.Name = "pbCard";
			this.pbCard.Size = new System.Drawing.Size(456, 456);
			this.pbCard.TabStop = false;
			this.pbCard.Paint += new System.Windows.Forms.PaintEventHandler(this.pbCard_Paint);
			this.pbCard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbCard_MouseDown);
			this.pbCard.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbCard_MouseMove);
			this.pbCard.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbCard_MouseUp);
			// 
			// lblSource
			// 
			this.lblSource.AutoSize = true;
			this.lblSource.Location = new System.Drawing.Point(480, 12);
			this.lblSource.Name = "lblSource";
			this.lblSource.Text = "Source column:";
			// 
			// cbSource
			// 
			this.cbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSource.Location = new System.Drawing.Point(480, 30);
			this.cbSource.Name = "cbSource";
			this.cbSource.Size = new System.Drawing.Size(255, 21);
			this.cbSource.TabIndex = 0;
			this.cbSource.SelectedIndexChanged += new System.EventHandler(this.cbSource_SelectedIndexChanged);
			// 
			// lblPosition
			// 
			this.lblPosition.AutoSize = true;
			this.lblPosition.Location = new System.Drawing.Point(480, 64);
			this.lblPosition.Name = "lblPosition";
			this.lblPosition.Text = "Rectangle on the card (px):";
			// 
			// lblX
			// 
			this.lblX.AutoSize = true;
			this.lblX.Location = new System.Drawing.Point(480, 88);
			this.lblX.Name = "lblX";
			this.lblX.Text = "X:";
			// 
			// numX
			// 
			this.numX.Location = new System.Drawing.Point(530, 86);
			this.numX.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numX.Name = "numX";
			this.numX.Size = new System.Drawing.Size(70, 20);
			this.numX.TabIndex = 1;
			this.numX.ValueChanged += new System.EventHandler(this.numLocation_ValueChanged);
			// 
			// lblY
			// 
			this.lblY.AutoSize = true;
			this.lblY.Location = new System.Drawing.Point(615, 88);
			this.lblY.Name = "lblY";
			this.lblY.Text = "Y:";
			// 
			// numY
			// 
			this.numY.Location = new System.Drawing.Point(665, 86);
			this.numY.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numY.Name = "numY";
			this.numY.Size = new System.Drawing.Size(70, 20);
			this.numY.TabIndex = 2;
			this.numY.ValueChanged += new System.EventHandler(this.numLocation_ValueChanged);
			// 
			// lblWidth
			// 
			this.lblWidth.AutoSize = true;
			this.lblWidth.Location = new System.Drawing.Point(480, 116);
			this.lblWidth.Name = "lblWidth";
			this.lblWidth.Text = "Width:";
			// 
			// numWidth
			// 
			this.numWidth.Location = new System.Drawing.Point(530, 114);
			this.numWidth.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numWidth.Name = "numWidth";
			this.numWidth.Size = new System.Drawing.Size(70, 20);
			this.numWidth.TabIndex = 3;
			this.numWidth.ValueChanged += new System.EventHandler(this.numLocation_ValueChanged);
			// 
			// lblHeight
			// 
			this.lblHeight.AutoSize = true;
			this.lblHeight.Location = new System.Drawing.Point(615, 116);
			this.lblHeight.Name = "lblHeight";
			this.lblHeight.Text = "Height:";
			// 
			// numHeight
			// 
			this.numHeight.Location = new System.Drawing.Point(665, 114);
			this.numHeight.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numHeight.Name = "numHeight";
			this.numHeight.Size = new System.Drawing.Size(70, 20);
			this.numHeight.TabIndex = 4;
			this.numHeight.ValueChanged += new System.EventHandler(this.numLocation_ValueChanged);
			// 
			// lblDrag
			// 
			this.lblDrag.AutoSize = true;
			this.lblDrag.Location = new System.Drawing.Point(480, 140);
			this.lblDrag.Name = "lblDrag";
			this.lblDrag.Text = "Or drag on the card to draw it.";
			// 
			// lblHorizontal
			// 
			this.lblHorizontal.AutoSize = true;
			this.lblHorizontal.Location = new System.Drawing.Point(480, 174);
			this.lblHorizontal.Name = "lblHorizontal";
			this.lblHorizontal.Text = "Horizontal:";
			// 
			// cbHorizontal
			// 
			this.cbHorizontal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbHorizontal.Location = new System.Drawing.Point(580, 171);
			this.cbHorizontal.Name = "cbHorizontal";
			this.cbHorizontal.Size = new System.Drawing.Size(155, 21);
			this.cbHorizontal.TabIndex = 5;
			// 
			// lblVertical
			// 
			this.lblVertical.AutoSize = true;
			this.lblVertical.Location = new System.Drawing.Point(480, 204);
			this.lblVertical.Name = "lblVertical";
			this.lblVertical.Text = "Vertical:";
			// 
			// cbVertical
			// 
			this.cbVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVertical.Location = new System.Drawing.Point(580, 201);
			this.cbVertical.Name = "cbVertical";
			this.cbVertical.Size = new System.Drawing.Size(155, 21);
			this.cbVertical.TabIndex = 6;
			// 
			// lblFont
			// 
			this.lblFont.AutoSize = true;
			this.lblFont.Location = new System.Drawing.Point(480, 236);
			this.lblFont.Name = "lblFont";
			this.lblFont.Text = "Font:";
			// 
			// btnFont
			// 
			this.btnFont.Location = new System.Drawing.Point(580, 231);
			this.btnFont.Name = "btnFont";
			this.btnFont.Size = new System.Drawing.Size(155, 25);
			this.btnFont.TabIndex = 7;
			this.btnFont.UseVisualStyleBackColor = true;
			this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
			// 
			// lblColor
			// 
			this.lblColor.AutoSize = true;
			this.lblColor.Location = new System.Drawing.Point(480, 268);
			this.lblColor.Name = "lblColor";
			this.lblColor.Text = "Colour:";
			// 
			// pnlColor
			// 
			this.pnlColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlColor.Location = new System.Drawing.Point(580, 264);
			this.pnlColor.Name = "pnlColor";
			this.pnlColor.Size = new System.Drawing.Size(25, 25);
			// 
			// btnColor
			// 
			this.btnColor.Location = new System.Drawing.Point(611, 264);
			this.btnColor.Name = "btnColor";
			this.btnColor.Size = new System.Drawing.Size(124, 25);
			this.btnColor.TabIndex = 8;
			this.btnColor.Text = "Choose...";
			this.btnColor.UseVisualStyleBackColor = true;
			this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// chkAspectRatio
			// 
			this.chkAspectRatio.AutoSize = true;
			this.chkAspectRatio.Location = new System.Drawing.Point(480, 300);
			this.chkAspectRatio.Name = "chkAspectRatio";
			this.chkAspectRatio.TabIndex = 9;
			this.chkAspectRatio.Text = "Keep the image's aspect ratio";
			this.chkAspectRatio.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(524, 440);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 28);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(635, 440);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 28);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// AddField
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(747, 480);
			this.Controls.Add(this.pbCard);
			this.Controls.Add(this.lblSource);
			this.Controls.Add(this.cbSource);
			this.Controls.Add(this.lblPosition);
			this.Controls.Add(this.lblX);
			this.Controls.Add(this.numX);
			this.Controls.Add(this.lblY);
			this.Controls.Add(this.numY);
			this.Controls.Add(this.lblWidth);
			this.Controls.Add(this.numWidth);
			this.Controls.Add(this.lblHeight);
			this.Controls.Add(this.numHeight);
			this.Controls.Add(this.lblDrag);
			this.Controls.Add(this.lblHorizontal);
			this.Controls.Add(this.cbHorizontal);
			this.Controls.Add(this.lblVertical);
			this.Controls.Add(this.cbVertical);
			this.Controls.Add(this.lblFont);
			this.Controls.Add(this.btnFont);
			this.Controls.Add(this.lblColor);
			this.Controls.Add(this.pnlColor);
			this.Controls.Add(this.btnColor);
			this.Controls.Add(this.chkAspectRatio);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddField";
			this.ShowInTaskbar = false;
			this.Text = "Add Field";
			this.Load += new System.EventHandler(this.AddField_Load);
			((System.ComponentModel.ISupportInitialize)(this.pbCard)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.PictureBox pbCard;
		private System.Windows.Forms.Label lblSource;
		private System.Windows.Forms.ComboBox cbSource;
		private System.Windows.Forms.Label lblPosition;
		private System.Windows.Forms.Label lblX;
		private System.Windows.Forms.NumericUpDown numX;
		private System.Windows.Forms.Label lblY;
		private System.Windows.Forms.NumericUpDown numY;
		private System.Windows.Forms.Label lblWidth;
		private System.Windows.Forms.NumericUpDown numWidth;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.NumericUpDown numHeight;
		private System.Windows.Forms.Label lblDrag;
		private System.Windows.Forms.Label lblHorizontal;
		private System.Windows.Forms.ComboBox cbHorizontal;
		private System.Windows.Forms.Label lblVertical;
		private System.Windows.Forms.ComboBox cbVertical;
		private System.Windows.Forms.Label lblFont;
		private System.Windows.Forms.Button btnFont;
		private System.Windows.Forms.Label lblColor;
		private System.Windows.Forms.Panel pnlColor;
		private System.Windows.Forms.Button btnColor;
		private System.Windows.Forms.CheckBox chkAspectRatio;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.FontDialog fontDialog;
		private System.Windows.Forms.ColorDialog colorDialog;
	}
}
