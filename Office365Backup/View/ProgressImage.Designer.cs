namespace Office365Backup.View
{
	partial class ProgressImage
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
			this.lbl_Wait = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbl_Wait
			// 
			this.lbl_Wait.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_Wait.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl_Wait.Name = "lbl_Wait";
			this.lbl_Wait.Text = "Please wait...";
			this.lbl_Wait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ProgressImage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(240, 70);
			this.ControlBox = false;
			this.Controls.Add(this.lbl_Wait);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProgressImage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Office365 Backup";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lbl_Wait;
	}
}
