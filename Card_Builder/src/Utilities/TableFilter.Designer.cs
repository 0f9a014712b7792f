namespace Card_Builder.Utilities
{
	partial class TableFilter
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableFilter));
			this.lblHeader = new System.Windows.Forms.Label();
			this.txtFilter = new System.Windows.Forms.TextBox();
			this.ttHover = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// lblHeader
			// 
			this.lblHeader.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblHeader.Location = new System.Drawing.Point(0, 0);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.lblHeader.Size = new System.Drawing.Size(47, 28);
			this.lblHeader.TabIndex = 0;
			this.lblHeader.Text = "Filter: ";
			// 
			// txtFilter
			// 
			this.txtFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtFilter.Location = new System.Drawing.Point(47, 0);
			this.txtFilter.Name = "txtFilter";
			this.txtFilter.Size = new System.Drawing.Size(53, 22);
			this.txtFilter.TabIndex = 1;
			this.ttHover.SetToolTip(this.txtFilter, resources.GetString("txtFilter.ToolTip"));
			this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
			// 
			// TableFilter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.txtFilter);
			this.Controls.Add(this.lblHeader);
			this.Name = "TableFilter";
			this.Size = new System.Drawing.Size(100, 28);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.TextBox txtFilter;
		private System.Windows.Forms.ToolTip ttHover;
	}
}
