namespace Office365Backup.View
{
	partial class AdvanceSettings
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
			this.lbl_Naming = new System.Windows.Forms.Label();
			this.cmbBox_Naming = new System.Windows.Forms.ComboBox();
			this.chkBox_Mails = new System.Windows.Forms.CheckBox();
			this.chkBox_Contacts = new System.Windows.Forms.CheckBox();
			this.chkBox_Calendar = new System.Windows.Forms.CheckBox();
			this.chkBox_DateFilter = new System.Windows.Forms.CheckBox();
			this.lbl_From = new System.Windows.Forms.Label();
			this.dtPicker_From = new System.Windows.Forms.DateTimePicker();
			this.lbl_To = new System.Windows.Forms.Label();
			this.dtPicker_To = new System.Windows.Forms.DateTimePicker();
			this.btn_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_Naming
			// 
			this.lbl_Naming.Location = new System.Drawing.Point(12, 15);
			this.lbl_Naming.Name = "lbl_Naming";
			this.lbl_Naming.Size = new System.Drawing.Size(120, 20);
			this.lbl_Naming.Text = "Naming convention:";
			// 
			// cmbBox_Naming
			// 
			this.cmbBox_Naming.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBox_Naming.Location = new System.Drawing.Point(140, 12);
			this.cmbBox_Naming.Name = "cmbBox_Naming";
			this.cmbBox_Naming.Size = new System.Drawing.Size(230, 21);
			this.cmbBox_Naming.TabIndex = 0;
			// 
			// chkBox_Mails
			// 
			this.chkBox_Mails.Location = new System.Drawing.Point(12, 50);
			this.chkBox_Mails.Name = "chkBox_Mails";
			this.chkBox_Mails.Size = new System.Drawing.Size(100, 24);
			this.chkBox_Mails.TabIndex = 1;
			this.chkBox_Mails.Text = "Mails";
			// 
			// chkBox_Contacts
			// 
			this.chkBox_Contacts.Location = new System.Drawing.Point(130, 50);
			this.chkBox_Contacts.Name = "chkBox_Contacts";
			this.chkBox_Contacts.Size = new System.Drawing.Size(100, 24);
			this.chkBox_Contacts.TabIndex = 2;
			this.chkBox_Contacts.Text = "Contacts";
			// 
			// chkBox_Calendar
			// 
			this.chkBox_Calendar.Location = new System.Drawing.Point(250, 50);
			this.chkBox_Calendar.Name = "chkBox_Calendar";
			this.chkBox_Calendar.Size = new System.Drawing.Size(100, 24);
			this.chkBox_Calendar.TabIndex = 3;
			this.chkBox_Calendar.Text = "Calendar";
			// 
			// chkBox_DateFilter
			// 
			this.chkBox_DateFilter.Location = new System.Drawing.Point(12, 85);
			this.chkBox_DateFilter.Name = "chkBox_DateFilter";
			this.chkBox_DateFilter.Size = new System.Drawing.Size(150, 24);
			this.chkBox_DateFilter.TabIndex = 4;
			this.chkBox_DateFilter.Text = "Date filter";
			this.chkBox_DateFilter.CheckedChanged += new System.EventHandler(this.chkBox_DateFilter_CheckedChanged);
			// 
			// lbl_From
			// 
			this.lbl_From.Location = new System.Drawing.Point(12, 120);
			this.lbl_From.Name = "lbl_From";
			this.lbl_From.Size = new System.Drawing.Size(40, 20);
			this.lbl_From.Text = "From";
			// 
			// dtPicker_From
			// 
			this.dtPicker_From.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtPicker_From.Location = new System.Drawing.Point(55, 117);
			this.dtPicker_From.Name = "dtPicker_From";
			this.dtPicker_From.Size = new System.Drawing.Size(120, 20);
			this.dtPicker_From.TabIndex = 5;
			// 
			// lbl_To
			// 
			this.lbl_To.Location = new System.Drawing.Point(200, 120);
			this.lbl_To.Name = "lbl_To";
			this.lbl_To.Size = new System.Drawing.Size(30, 20);
			this.lbl_To.Text = "To";
			// 
			// dtPicker_To
			// 
			this.dtPicker_To.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtPicker_To.Location = new System.Drawing.Point(235, 117);
			this.dtPicker_To.Name = "dtPicker_To";
			this.dtPicker_To.Size = new System.Drawing.Size(120, 20);
			this.dtPicker_To.TabIndex = 6;
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new System.Drawing.Point(280, 160);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(90, 30);
			this.btn_OK.TabIndex = 7;
			this.btn_OK.Text = "OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// AdvanceSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 205);
			this.Controls.Add(this.lbl_Naming);
			this.Controls.Add(this.cmbBox_Naming);
			this.Controls.Add(this.chkBox_Mails);
			this.Controls.Add(this.chkBox_Contacts);
			this.Controls.Add(this.chkBox_Calendar);
			this.Controls.Add(this.chkBox_DateFilter);
			this.Controls.Add(this.lbl_From);
			this.Controls.Add(this.dtPicker_From);
			this.Controls.Add(this.lbl_To);
			this.Controls.Add(this.dtPicker_To);
			this.Controls.Add(this.btn_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdvanceSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Advance Settings";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lbl_Naming;
		private System.Windows.Forms.ComboBox cmbBox_Naming;
		private System.Windows.Forms.CheckBox chkBox_Mails;
		private System.Windows.Forms.CheckBox chkBox_Contacts;
		private System.Windows.Forms.CheckBox chkBox_Calendar;
		private System.Windows.Forms.CheckBox chkBox_DateFilter;
		private System.Windows.Forms.Label lbl_From;
		private System.Windows.Forms.DateTimePicker dtPicker_From;
		private System.Windows.Forms.Label lbl_To;
		private System.Windows.Forms.DateTimePicker dtPicker_To;
		private System.Windows.Forms.Button btn_OK;
	}
}
