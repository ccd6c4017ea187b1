namespace Office365Backup.View
{
	partial class SysMainForm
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
			this.pnl_Login = new System.Windows.Forms.Panel();
			this.rdBtn_Backup = new System.Windows.Forms.RadioButton();
			this.rdBtn_Restore = new System.Windows.Forms.RadioButton();
			this.chkBox_Impersonation = new System.Windows.Forms.CheckBox();
			this.lbl_UserID = new System.Windows.Forms.Label();
			this.txtBox_UserID = new System.Windows.Forms.TextBox();
			this.lbl_Password = new System.Windows.Forms.Label();
			this.txtBox_Password = new System.Windows.Forms.TextBox();
			this.btn_Next = new System.Windows.Forms.Button();
			this.pnl_Login.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Login
			// 
			this.pnl_Login.Controls.Add(this.rdBtn_Backup);
			this.pnl_Login.Controls.Add(this.rdBtn_Restore);
			this.pnl_Login.Controls.Add(this.chkBox_Impersonation);
			this.pnl_Login.Controls.Add(this.lbl_UserID);
			this.pnl_Login.Controls.Add(this.txtBox_UserID);
			this.pnl_Login.Controls.Add(this.lbl_Password);
			this.pnl_Login.Controls.Add(this.txtBox_Password);
			this.pnl_Login.Controls.Add(this.btn_Next);
			this.pnl_Login.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_Login.Name = "pnl_Login";
			this.pnl_Login.TabIndex = 0;
			// 
			// rdBtn_Backup
			// 
			this.rdBtn_Backup.Checked = true;
			this.rdBtn_Backup.Location = new System.Drawing.Point(250, 150);
			this.rdBtn_Backup.Name = "rdBtn_Backup";
			this.rdBtn_Backup.Size = new System.Drawing.Size(100, 24);
			this.rdBtn_Backup.TabIndex = 0;
			this.rdBtn_Backup.TabStop = true;
			this.rdBtn_Backup.Text = "Backup";
			// 
			// rdBtn_Restore
			// 
			this.rdBtn_Restore.Location = new System.Drawing.Point(400, 150);
			this.rdBtn_Restore.Name = "rdBtn_Restore";
			this.rdBtn_Restore.Size = new System.Drawing.Size(100, 24);
			this.rdBtn_Restore.TabIndex = 1;
			this.rdBtn_Restore.Text = "Restore";
			// 
			// chkBox_Impersonation
			// 
			this.chkBox_Impersonation.Location = new System.Drawing.Point(250, 185);
			this.chkBox_Impersonation.Name = "chkBox_Impersonation";
			this.chkBox_Impersonation.Size = new System.Drawing.Size(300, 24);
			this.chkBox_Impersonation.TabIndex = 2;
			this.chkBox_Impersonation.Text = "Admin with impersonation";
			// 
			// lbl_UserID
			// 
			this.lbl_UserID.Location = new System.Drawing.Point(250, 225);
			this.lbl_UserID.Name = "lbl_UserID";
			this.lbl_UserID.Size = new System.Drawing.Size(80, 20);
			this.lbl_UserID.Text = "User ID:";
			// 
			// txtBox_UserID
			// 
			this.txtBox_UserID.Location = new System.Drawing.Point(340, 222);
			this.txtBox_UserID.Name = "txtBox_UserID";
			this.txtBox_UserID.Size = new System.Drawing.Size(220, 22);
			this.txtBox_UserID.TabIndex = 3;
			// 
			// lbl_Password
			// 
			this.lbl_Password.Location = new System.Drawing.Point(250, 260);
			this.lbl_Password.Name = "lbl_Password";
			this.lbl_Password.Size = new System.Drawing.Size(80, 20);
			this.lbl_Password.Text = "Password:";
			// 
			// txtBox_Password
			// 
			this.txtBox_Password.Location = new System.Drawing.Point(340, 257);
			this.txtBox_Password.Name = "txtBox_Password";
			this.txtBox_Password.PasswordChar = '*';
			this.txtBox_Password.Size = new System.Drawing.Size(220, 22);
			this.txtBox_Password.TabIndex = 4;
			// 
			// btn_Next
			// 
			this.btn_Next.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_Next.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btn_Next.Location = new System.Drawing.Point(458, 300);
			this.btn_Next.Name = "btn_Next";
			this.btn_Next.Size = new System.Drawing.Size(102, 39);
			this.btn_Next.TabIndex = 5;
			this.btn_Next.Text = "Next";
			this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
			// 
			// SysMainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.pnl_Login);
			this.Name = "SysMainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.pnl_Login.ResumeLayout(false);
			this.pnl_Login.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel pnl_Login;
		private System.Windows.Forms.RadioButton rdBtn_Backup;
		private System.Windows.Forms.RadioButton rdBtn_Restore;
		private System.Windows.Forms.CheckBox chkBox_Impersonation;
		private System.Windows.Forms.Label lbl_UserID;
		private System.Windows.Forms.TextBox txtBox_UserID;
		private System.Windows.Forms.Label lbl_Password;
		private System.Windows.Forms.TextBox txtBox_Password;
		private System.Windows.Forms.Button btn_Next;
	}
}
