using System.Drawing;
using System.Windows.Forms;

namespace Card_Builder.Set_Editor
{
    partial class AddDeck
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
            this.btnCreate = new Button();
            this.btnCancel = new Button();
            this.txtName = new TextBox();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new Point(113, 64);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new Size(107, 28);
            this.btnCreate.TabIndex = 1;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(228, 64);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(107, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtName
            // 
            this.txtName.Location = new Point(19, 30);
            this.txtName.MaxLength = 128;
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(315, 22);
            this.txtName.TabIndex = 0;
            this.txtName.Text = "Deck";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(49, 17);
            this.label1.Text = "Name:";
            // 
            // AddDeck
            // 
            this.AcceptButton = this.btnCreate;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(347, 103);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddDeck";
            this.ShowInTaskbar = false;
            this.Text = "Add Deck";
            this.Load += new System.EventHandler(this.AddDeck_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Button btnCreate;
        private Button btnCancel;
        private TextBox txtName;
        private Label label1;
    }
}
