namespace Office365Backup.View
{
	partial class AddImpersonatedUsers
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.trView_Folders = new System.Windows.Forms.TreeView();
			this.dgView_Users = new System.Windows.Forms.DataGridView();
			this.lbl_Destination = new System.Windows.Forms.Label();
			this.txtBox_Destination = new System.Windows.Forms.TextBox();
			this.btn_Browse = new System.Windows.Forms.Button();
			this.rdBtn_PST = new System.Windows.Forms.RadioButton();
			this.rdBtn_EML = new System.Windows.Forms.RadioButton();
			this.btn_AdvanceSettings = new System.Windows.Forms.Button();
			this.dgView_Progress = new System.Windows.Forms.DataGridView();
			this.colUserID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colMails = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colCalendar = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colContacts = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btn_Back = new System.Windows.Forms.Button();
			this.btn_Start = new System.Windows.Forms.Button();
			this.btn_Pause = new System.Windows.Forms.Button();
			this.btn_Stop = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgView_Users)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgView_Progress)).BeginInit();
			this.SuspendLayout();
			// 
			// trView_Folders
			// 
			this.trView_Folders.CheckBoxes = true;
			this.trView_Folders.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.trView_Folders.Location = new System.Drawing.Point(16, 12);
			this.trView_Folders.Name = "trView_Folders";
			this.trView_Folders.Size = new System.Drawing.Size(370, 200);
			this.trView_Folders.TabIndex = 0;
			this.trView_Folders.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trView_Folders_AfterCheck);
			// 
			// dgView_Users
			// 
			this.dgView_Users.AllowUserToAddRows = false;
			this.dgView_Users.AllowUserToDeleteRows = false;
			this.dgView_Users.BackgroundColor = System.Drawing.Color.White;
			this.dgView_Users.Location = new System.Drawing.Point(400, 12);
			this.dgView_Users.Name = "dgView_Users";
			this.dgView_Users.RowHeadersVisible = false;
			this.dgView_Users.Size = new System.Drawing.Size(376, 200);
			this.dgView_Users.TabIndex = 1;
			// 
			// lbl_Destination
			// 
			this.lbl_Destination.Location = new System.Drawing.Point(16, 228);
			this.lbl_Destination.Name = "lbl_Destination";
			this.lbl_Destination.Size = new System.Drawing.Size(80, 20);
			this.lbl_Destination.Text = "Destination:";
			// 
			// txtBox_Destination
			// 
			this.txtBox_Destination.Location = new System.Drawing.Point(100, 225);
			this.txtBox_Destination.Name = "txtBox_Destination";
			this.txtBox_Destination.Size = new System.Drawing.Size(560, 22);
			this.txtBox_Destination.TabIndex = 2;
			// 
			// btn_Browse
			// 
			this.btn_Browse.BackColor = System.Drawing.SystemColors.Window;
			this.btn_Browse.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_Browse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btn_Browse.Location = new System.Drawing.Point(674, 219);
			this.btn_Browse.Name = "btn_Browse";
			this.btn_Browse.Size = new System.Drawing.Size(102, 35);
			this.btn_Browse.TabIndex = 3;
			this.btn_Browse.Text = "Browse";
			this.btn_Browse.UseVisualStyleBackColor = false;
			this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
			// 
			// rdBtn_PST
			// 
			this.rdBtn_PST.Location = new System.Drawing.Point(16, 262);
			this.rdBtn_PST.Name = "rdBtn_PST";
			this.rdBtn_PST.Size = new System.Drawing.Size(60, 24);
			this.rdBtn_PST.TabIndex = 4;
			this.rdBtn_PST.Text = "PST";
			// 
			// rdBtn_EML
			// 
			this.rdBtn_EML.Checked = true;
			this.rdBtn_EML.Location = new System.Drawing.Point(90, 262);
			this.rdBtn_EML.Name = "rdBtn_EML";
			this.rdBtn_EML.Size = new System.Drawing.Size(60, 24);
			this.rdBtn_EML.TabIndex = 5;
			this.rdBtn_EML.TabStop = true;
			this.rdBtn_EML.Text = "EML";
			// 
			// btn_AdvanceSettings
			// 
			this.btn_AdvanceSettings.BackColor = System.Drawing.SystemColors.Window;
			this.btn_AdvanceSettings.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_AdvanceSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btn_AdvanceSettings.Location = new System.Drawing.Point(574, 256);
			this.btn_AdvanceSettings.Name = "btn_AdvanceSettings";
			this.btn_AdvanceSettings.Size = new System.Drawing.Size(202, 35);
			this.btn_AdvanceSettings.TabIndex = 6;
			this.btn_AdvanceSettings.Text = "Advance Settings";
			this.btn_AdvanceSettings.UseVisualStyleBackColor = false;
			this.btn_AdvanceSettings.Click += new System.EventHandler(this.btn_AdvanceSettings_Click);
			// 
			// dgView_Progress
			// 
			this.dgView_Progress.AllowUserToAddRows = false;
			this.dgView_Progress.AllowUserToDeleteRows = false;
			this.dgView_Progress.BackgroundColor = System.Drawing.Color.White;
			this.dgView_Progress.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colUserID,
			this.colMails,
			this.colCalendar,
			this.colContacts,
			this.colStatus});
			this.dgView_Progress.Location = new System.Drawing.Point(16, 300);
			this.dgView_Progress.Name = "dgView_Progress";
			this.dgView_Progress.ReadOnly = true;
			this.dgView_Progress.RowHeadersVisible = false;
			this.dgView_Progress.Size = new System.Drawing.Size(760, 200);
			this.dgView_Progress.TabIndex = 7;
			// 
			// colUserID
			// 
			this.colUserID.HeaderText = "User ID";
			this.colUserID.Name = "colUserID";
			this.colUserID.Width = 300;
			// 
			// colMails
			// 
			this.colMails.HeaderText = "Mails";
			this.colMails.Name = "colMails";
			this.colMails.Width = 100;
			// 
			// colCalendar
			// 
			this.colCalendar.HeaderText = "Calendar";
			this.colCalendar.Name = "colCalendar";
			this.colCalendar.Width = 100;
			// 
			// colContacts
			// 
			this.colContacts.HeaderText = "Contacts";
			this.colContacts.Name = "colContacts";
			this.colContacts.Width = 100;
			// 
			// colStatus
			// 
			this.colStatus.HeaderText = "Status";
			this.colStatus.Name = "colStatus";
			this.colStatus.Width = 140;
			// 
			// btn_Back
			// 
			this.btn_Back.BackColor = System.Drawing.SystemColors.Window;
			this.btn_Back.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_Back.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btn_Back.Location = new System.Drawing.Point(16, 520);
			this.btn_Back.Name = "btn_Back";
			this.btn_Back.Size = new System.Drawing.Size(102, 35);
			this.btn_Back.TabIndex = 8;
			this.btn_Back.Text = "Back";
			this.btn_Back.UseVisualStyleBackColor = false;
			this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
			// 
			// btn_Start
			// 
			this.btn_Start.BackColor = System.Drawing.SystemColors.Window;
			this.btn_Start.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_Start.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btn_Start.Location = new System.Drawing.Point(446, 520);
			this.btn_Start.Name = "btn_Start";
			this.btn_Start.Size = new System.Drawing.Size(102, 35);
			this.btn_Start.TabIndex = 9;
			this.btn_Start.Text = "Start";
			this.btn_Start.UseVisualStyleBackColor = false;
			this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
			// 
			// btn_Pause
			// 
			this.btn_Pause.BackColor = System.Drawing.SystemColors.Window;
			this.btn_Pause.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_Pause.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btn_Pause.Location = new System.Drawing.Point(560, 520);
			this.btn_Pause.Name = "btn_Pause";
			this.btn_Pause.Size = new System.Drawing.Size(102, 35);
			this.btn_Pause.TabIndex = 10;
			this.btn_Pause.Text = "Pause";
			this.btn_Pause.UseVisualStyleBackColor = false;
			this.btn_Pause.Click += new System.EventHandler(this.btn_Pause_Click);
			// 
			// btn_Stop
			// 
			this.btn_Stop.BackColor = System.Drawing.SystemColors.Window;
			this.btn_Stop.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn_Stop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.btn_Stop.Location = new System.Drawing.Point(674, 520);
			this.btn_Stop.Name = "btn_Stop";
			this.btn_Stop.Size = new System.Drawing.Size(102, 35);
			this.btn_Stop.TabIndex = 11;
			this.btn_Stop.Text = "Stop";
			this.btn_Stop.UseVisualStyleBackColor = false;
			this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
			// 
			// AddImpersonatedUsers
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.trView_Folders);
			this.Controls.Add(this.dgView_Users);
			this.Controls.Add(this.lbl_Destination);
			this.Controls.Add(this.txtBox_Destination);
			this.Controls.Add(this.btn_Browse);
			this.Controls.Add(this.rdBtn_PST);
			this.Controls.Add(this.rdBtn_EML);
			this.Controls.Add(this.btn_AdvanceSettings);
			this.Controls.Add(this.dgView_Progress);
			this.Controls.Add(this.btn_Back);
			this.Controls.Add(this.btn_Start);
			this.Controls.Add(this.btn_Pause);
			this.Controls.Add(this.btn_Stop);
			this.Name = "AddImpersonatedUsers";
			this.Size = new System.Drawing.Size(792, 573);
			((System.ComponentModel.ISupportInitialize)(this.dgView_Users)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgView_Progress)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TreeView trView_Folders;
		internal System.Windows.Forms.DataGridView dgView_Users;
		private System.Windows.Forms.Label lbl_Destination;
		private System.Windows.Forms.TextBox txtBox_Destination;
		private System.Windows.Forms.Button btn_Browse;
		private System.Windows.Forms.RadioButton rdBtn_PST;
		private System.Windows.Forms.RadioButton rdBtn_EML;
		private System.Windows.Forms.Button btn_AdvanceSettings;
		private System.Windows.Forms.DataGridView dgView_Progress;
		private System.Windows.Forms.DataGridViewTextBoxColumn colUserID;
		private System.Windows.Forms.DataGridViewTextBoxColumn colMails;
		private System.Windows.Forms.DataGridViewTextBoxColumn colCalendar;
		private System.Windows.Forms.DataGridViewTextBoxColumn colContacts;
		private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
		private System.Windows.Forms.Button btn_Back;
		private System.Windows.Forms.Button btn_Start;
		private System.Windows.Forms.Button btn_Pause;
		private System.Windows.Forms.Button btn_Stop;
	}
}
