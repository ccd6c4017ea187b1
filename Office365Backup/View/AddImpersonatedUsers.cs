/*
 * Collects the backup settings (destination, PST or EML format and the advanced settings), starts
 * an O365Manager backup on a background thread and shows the progress of each mailbox in a grid.
 * MessageClass.AppImpersonation decides what is backed up. When it is set, the backup covers the
 * users whose Select box is checked in the users grid. Otherwise it covers the folders checked in
 * the tree, gathered in CommonCollection.SelectedFolders. Pause, Resume and Stop set the static
 * MessageClass flags before calling the manager. The manager's events arrive on other threads and
 * are passed to the UI thread with BeginInvoke, where each progress row is found by its user ID,
 * compared without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Office365Backup.Common;
using Office365Backup.Model;
using Office365Backup.Presenter;
using TORTEZA.SysMessagingItems;

namespace Office365Backup.View
{
	public partial class AddImpersonatedUsers : UserControl
	{
		internal delegate void LoadPreviousView();
		internal event LoadPreviousView eveLoadPreviousView;

		#region variables declaration
		/// <summary>
		/// The object is built once in the constructor and reused by every Start click and by the
		/// AdvanceSettings dialog, so choices made in that dialog carry into the next backup.
		/// </summary>
		private BackupParam m_ObjBackupParam = null;
		/// <summary>
		/// The field stays null until the first Start click and is replaced by a new manager on
		/// each later Start.
		/// </summary>
		private O365Manager m_ObjO365Manager = null;
		#endregion

		#region constructors
		public AddImpersonatedUsers(string p_StrUserID, string p_StrPassword)
		{
			InitializeComponent();
			m_ObjBackupParam = new BackupParam();
			m_ObjBackupParam.selectedIndex = (int)BackupParam.NamingConvention.Subject;
			// With impersonation the entered ID is treated as the admin's; without it, the entered
			// ID is the user whose own mailbox is backed up.
			if (MessageClass.AppImpersonation)
				m_ObjBackupParam.adminID = p_StrUserID;
			else
				m_ObjBackupParam.userID = p_StrUserID;
			m_ObjBackupParam.password = p_StrPassword;
		}
		#endregion

		#region Controls operations
		private void btn_Browse_Click(object sender, EventArgs e)
		{
			try
			{
				using (FolderBrowserDialog l_ObjDialog = new FolderBrowserDialog())
					if (l_ObjDialog.ShowDialog() == DialogResult.OK)
						txtBox_Destination.Text = l_ObjDialog.SelectedPath;
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Browse_Click", ex);
			}
		}

		private void btn_AdvanceSettings_Click(object sender, EventArgs e)
		{
			try
			{
				using (AdvanceSettings l_ObjSettings = new AdvanceSettings(m_ObjBackupParam))
					l_ObjSettings.ShowDialog(this);
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_AdvanceSettings_Click", ex);
			}
		}

		/// <summary>
		/// Starts the backup of the checked folders, or of the selected users, on a worker thread
		/// </summary>
		private void btn_Start_Click(object sender, EventArgs e)
		{
			try
			{
				List<string> l_LstUsers = new List<string>();
				// EndEdit commits a pending cell edit, so a Select box the user has just clicked
				// is seen by the loop below.
				dgView_Users.EndEdit();
				if (string.IsNullOrEmpty(txtBox_Destination.Text))
				{
					MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SELECT_DESTINATION, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
					return;
				}
				if (MessageClass.AppImpersonation)
				{
					// Users are read only when the grid is bound to a DataTable; any other data
					// source leaves the list empty, and the user is shown the select-a-user alert.
					if (dgView_Users.DataSource is DataTable)
						foreach (DataRow l_Row in ((DataTable)dgView_Users.DataSource).Rows)
							if ((bool)l_Row["Select"])
								l_LstUsers.Add(l_Row["User ID"].ToString());
					if (l_LstUsers.Count == 0)
					{
						MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SELECT_USER, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
						return;
					}
				}
				else if (CommonCollection.SelectedFolders.Count == 0)
				{
					MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SELECT_FOLDER, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
					return;
				}
				m_ObjBackupParam.destinationPath = txtBox_Destination.Text;
				m_ObjBackupParam.BackupOption = rdBtn_PST.Checked ? BackupParam.BackupOptionEnum.PST : BackupParam.BackupOptionEnum.EML;
				MessageClass.IsPst = rdBtn_PST.Checked;
				// The flags are reset so that a Pause or Stop from an earlier run does not carry
				// into the new one.
				MessageClass.IsPause = false;
				MessageClass.IsStop = false;
				MessageClass.Resume = false;
				dgView_Progress.Rows.Clear();
				btn_Start.Enabled = false;
				btn_Pause.Text = "Pause";
				// The handlers are attached before the worker thread starts, so no event raised
				// early in the backup is lost.
				m_ObjO365Manager = new O365Manager();
				m_ObjO365Manager.eveMailboxFound += new O365Manager.MailboxFound(m_ObjO365Manager_eveMailboxFound);
				m_ObjO365Manager.eveUpdateCount += new O365Manager.Updatecount(m_ObjO365Manager_eveUpdateCount);
				m_ObjO365Manager.eveMailboxComplete += new O365Manager.MailboxComplete(m_ObjO365Manager_eveMailboxComplete);
				m_ObjO365Manager.eveBackupComplete += new O365Manager.BackupCompleted(m_ObjO365Manager_eveBackupComplete);
				m_ObjO365Manager.eveNoInternet += new O365Manager.NoInternetConnection(m_ObjO365Manager_eveNoInternet);
				// The lambda captures this local rather than the field, so the thread keeps this
				// manager even if a later Start replaces m_ObjO365Manager.
				O365Manager l_ObjManager = m_ObjO365Manager;
				// A background thread does not keep the process alive once the main window closes.
				new Thread(() => l_ObjManager.InitializeBackup(m_ObjBackupParam, l_LstUsers)) { IsBackground = true }.Start();
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Start_Click", ex);
			}
		}

		/// <summary>
		/// Pauses the backup, or resumes it on a worker thread
		/// </summary>
		private void btn_Pause_Click(object sender, EventArgs e)
		{
			try
			{
				// The first click sets IsPause and calls PauseBackup. The next click clears
				// IsPause, sets Resume and calls the same PauseBackup again on a worker thread, so
				// only the flags set beforehand tell the two calls apart.
				if (!MessageClass.IsPause)
				{
					MessageClass.IsPause = true;
					m_ObjO365Manager.PauseBackup();
					btn_Pause.Text = "Resume";
				}
				else
				{
					MessageClass.IsPause = false;
					MessageClass.Resume = true;
					btn_Pause.Text = "Pause";
					O365Manager l_ObjManager = m_ObjO365Manager;
					new Thread(() => l_ObjManager.PauseBackup()) { IsBackground = true }.Start();
				}
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Pause_Click", ex);
			}
		}

		private void btn_Stop_Click(object sender, EventArgs e)
		{
			try
			{
				// IsStop is set before StopBackup is called, so the flag is already raised when
				// the manager stops.
				MessageClass.IsStop = true;
				m_ObjO365Manager.StopBackup();
				btn_Start.Enabled = true;
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "btn_Stop_Click", ex);
			}
		}

		private void btn_Back_Click(object sender, EventArgs e)
		{
			if (eveLoadPreviousView != null) { eveLoadPreviousView(); }
		}
		#endregion

		#region Backup events, raised on other threads
		private void m_ObjO365Manager_eveMailboxFound(string p_UserID)
		{
			BeginInvoke(new Action(() =>
			{
				// This check keeps a mailbox that is reported twice from getting a second row.
				if (FindProgressRow(p_UserID) == null)
					dgView_Progress.Rows.Add(p_UserID, 0, 0, 0, "In progress");
			}));
		}

		private void m_ObjO365Manager_eveUpdateCount(string p_MailboxID, int p_Count, int p_ColumnIndex)
		{
			BeginInvoke(new Action(() =>
			{
				// The column index is used as given. With the column order set in the designer, 1
				// updates Mails, 2 Calendar and 3 Contacts.
				DataGridViewRow l_Row = FindProgressRow(p_MailboxID);
				if (l_Row != null)
					l_Row.Cells[p_ColumnIndex].Value = p_Count;
			}));
		}

		private void m_ObjO365Manager_eveMailboxComplete(ClsMailboxCompletion p_Mailbox)
		{
			BeginInvoke(new Action(() =>
			{
				// The mailbox name is matched against the User ID column, so it has to equal the
				// ID reported by eveMailboxFound, ignoring case.
				DataGridViewRow l_Row = FindProgressRow(p_Mailbox.m_strMailboxName);
				if (l_Row != null)
					l_Row.Cells[colStatus.Index].Value = "Completed";
			}));
		}

		private void m_ObjO365Manager_eveBackupComplete(bool p_Status)
		{
			BeginInvoke(new Action(() =>
			{
				btn_Start.Enabled = true;
				// A true status shows the completed message, and false points the user to the log
				// file.
				MessageClass.ShowAlert(MessageClass.ProductName, p_Status ? CommonClass.MESSAGE_BACKUP_COMPLETED : CommonClass.MESSAGE_BACKUP_FAILED, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
			}));
		}

		private void m_ObjO365Manager_eveNoInternet(bool p_Status)
		{
			BeginInvoke(new Action(() =>
			{
				btn_Pause.Text = "Resume";
				MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_NO_INTERNET, MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
			}));
		}

		private DataGridViewRow FindProgressRow(string p_UserID)
		{
			// The scan is linear and compares the IDs ordinally ignoring case, so a row for
			// "UserA" matches "usera".
			foreach (DataGridViewRow l_Row in dgView_Progress.Rows)
				if (string.Equals(Convert.ToString(l_Row.Cells[colUserID.Index].Value), p_UserID, StringComparison.OrdinalIgnoreCase))
					return l_Row;
			return null;
		}
		#endregion

		#region --treeview operation--
		/// <summary>
		/// A checked folder and its subfolders go into CommonCollection.SelectedFolders; unchecked, they leave it
		/// </summary>
		private void trView_Folders_AfterCheck(object sender, TreeViewEventArgs e)
		{
			try
			{
				string l_StrKey = Convert.ToString(e.Node.Tag);
				// Only nodes whose Tag key is listed in folderPathCollection change
				// SelectedFolders; the check still cascades to the children of any other node.
				if (CommonCollection.folderPathCollection.ContainsKey(l_StrKey))
				{
					// The indexer assignment is used instead of Add, so checking the same folder
					// again overwrites its entry instead of throwing on a duplicate key.
					if (e.Node.Checked)
						CommonCollection.SelectedFolders[l_StrKey] = e.Node.Text;
					else
						CommonCollection.SelectedFolders.Remove(l_StrKey);
				}
				// Setting a child's Checked raises AfterCheck again for that child, so the change
				// cascades through the whole subtree. Checking a root that has two children and
				// one grandchild runs this handler four times.
				foreach (TreeNode l_ChildNode in e.Node.Nodes)
					l_ChildNode.Checked = e.Node.Checked;
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError("AddImpersonatedUsers", "trView_Folders_AfterCheck", ex);
			}
		}
		#endregion
	}
}
