/*
 * Edits a BackupParam in place through a modal dialog. The constructor copies the naming
 * convention index, the three item kinds and the date filter into the controls. OK writes them
 * back, sets DialogResult to OK and closes, so the object changes only when OK succeeds.
 */
using System;
using System.Windows.Forms;
using Office365Backup.Common;
using Office365Backup.Model;

namespace Office365Backup.View
{
	public partial class AdvanceSettings : Form
	{
		#region variables declaration
		private BackupParam m_ObjBackupParam = null;
		#endregion

		#region constructors
		/// <summary>
		/// Shows the naming convention, the item kinds and the date filter of p_ObjBackupParam
		/// </summary>
		internal AdvanceSettings(BackupParam p_ObjBackupParam)
		{
			InitializeComponent();
			m_ObjBackupParam = p_ObjBackupParam;
			cmbBox_Naming.Items.AddRange(Enum.GetNames(typeof(BackupParam.NamingConvention)));
			// Math.Max turns a negative stored index, such as -1 for no choice yet, into 0, so the
			// first naming convention is shown.
			cmbBox_Naming.SelectedIndex = Math.Max(m_ObjBackupParam.selectedIndex, 0);
			chkBox_Mails.Checked = m_ObjBackupParam.mails;
			chkBox_Contacts.Checked = m_ObjBackupParam.contacts;
			chkBox_Calendar.Checked = m_ObjBackupParam.calendar;
			chkBox_DateFilter.Checked = m_ObjBackupParam.useDateFilter;
			// The pickers keep their default value while the filter is off, because the stored
			// dates are then DateTime.MinValue, which DateTimePicker.Value rejects as earlier than
			// its MinDate.
			if (m_ObjBackupParam.useDateFilter)
			{
				dtPicker_From.Value = m_ObjBackupParam.fromDate;
				dtPicker_To.Value = m_ObjBackupParam.todate;
			}
			// Called by hand because setting Checked to false when it is already false raises no
			// CheckedChanged, and the pickers would stay enabled.
			chkBox_DateFilter_CheckedChanged(null, EventArgs.Empty);
		}
		#endregion

		#region Controls operations
		private void chkBox_DateFilter_CheckedChanged(object sender, EventArgs e)
		{
			dtPicker_From.Enabled = dtPicker_To.Enabled = chkBox_DateFilter.Checked;
		}

		/// <summary>
		/// Keeps the choices in the backup parameters; without the date filter the dates are DateTime.MinValue
		/// </summary>
		private void btn_OK_Click(object sender, EventArgs e)
		{
			try
			{
				m_ObjBackupParam.selectedIndex = cmbBox_Naming.SelectedIndex;
				m_ObjBackupParam.mails = chkBox_Mails.Checked;
				m_ObjBackupParam.contacts = chkBox_Contacts.Checked;
				m_ObjBackupParam.calendar = chkBox_Calendar.Checked;
				m_ObjBackupParam.useDateFilter = chkBox_DateFilter.Checked;
				m_ObjBackupParam.fromDate = chkBox_DateFilter.Checked ? dtPicker_From.Value.Date : DateTime.MinValue;
				// The end of the picked day makes the range inclusive: a day D picked at 14:30
				// becomes D at 00:00:00 for fromDate and D at 23:59:59 for todate.
				m_ObjBackupParam.todate = chkBox_DateFilter.Checked ? dtPicker_To.Value.Date.AddDays(1).AddSeconds(-1) : DateTime.MinValue;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				// The dialog stays open with no DialogResult, and any fields written before the
				// exception keep their new values.
				MessageConst.m_ExceptionLogger.LogError("AdvanceSettings", "btn_OK_Click", ex);
			}
		}
		#endregion
	}
}
