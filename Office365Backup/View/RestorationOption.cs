/*
 * A WinForms user control that picks a PST file, or in impersonation mode a CSV file, for
 * restoration and lists what it contains. The mode flag MessageClass.AppImpersonation decides
 * which controls show, which file filter Browse uses and which presenter call fills the view.
 * Browse stores the chosen path and runs a background worker; its progress event shows a modal
 * progress dialog, and its completion fills the tree or grid through m_ObjSysMainPresenter.
 * Checking tree nodes keeps CommonCollection.SelectedFoldersPST in step with the tree, and
 * btn_Restore_Click checks that set or the grid's checked rows before going on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Office365Backup.Common;
using Office365Backup.Presenter;
using Microsoft.Exchange.WebServices.Data;
using System.Xml.Linq;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Xml.XPath;
namespace Office365Backup.View
{
	public partial class RestorationOption : UserControl
	{
		/// <summary>
		/// Raised by the Back button; the host that subscribes decides which view to show.
		/// </summary>
		internal delegate void LoadPreviousView();
		internal event LoadPreviousView eveLoadPreviousView;

		#region variables declaration
		/// <summary>
		/// Set by btnBrowse_Click and read by bgWorker_DoWork, so it holds the last file the user
		/// confirmed.
		/// </summary>
		internal string m_StrFilePath = null;
		/// <summary>
		/// Created in bgWorker_ProgressChanged and closed in bgWorker_RunWorkerCompleted.
		/// </summary>
		internal ProgressImage m_ObjProgressImage = null;
		/// <summary>
		/// Must be assigned by the owner before Browse is used, because the worker handlers call it
		/// without a null check.
		/// </summary>
		internal SysMainformPresenter m_ObjSysMainPresenter = null;
		private BackgroundWorker bgWorker;
		private BackgroundWorker m_BgWorkerSelect;
		internal AdvanceSettings objAdvSettings=null;
		
		#endregion

		#region constructors
		public RestorationOption()
		{
			InitializeComponent();
			init(); 
		}
		
		#endregion
		#region Helpers
		
		/// <summary>
		/// Called only from the constructor after InitializeComponent, so the layout follows the
		/// value of AppImpersonation at construction time. Impersonation mode shows the user grid
		/// and the sample CSV link and keeps Select All disabled until rows load; PST mode shows
		/// the folder tree and hides both.
		/// </summary>
		private void init()
		{
			try
			{
				if (MessageClass.AppImpersonation)
				{
					chkBox_Select.Visible = true;
					chkBox_Select.Enabled = false;
					lbl_PSTPath.Text = "CSV File Path:";
					grpBox_Pstfolders.Text = "Add Impersonated Users:";
					lbl_SelectPST.Text="Select CSV File for Restoration:";
					trView_Folders.Visible = false;
					dgView_PST.Visible =true ;
					lnkLable_CSV.Visible = true;
					lbl_SelectPST.Visible = true;
					
				}
				else
				{ lbl_SelectPST.Text="Select PST File for Restoration:";
					chkBox_Select.Visible = false;
					lbl_PSTPath.Text = "PST File Path:";
					grpBox_Pstfolders.Text = "Select PST File Folders:";
					trView_Folders.Visible =true ;
					dgView_PST.Visible = false;
					lnkLable_CSV.Visible =false ;
					lbl_SelectPST.Visible = true;
				}
			}



			catch (Exception ex)
			{
				MessageConst .m_ExceptionLogger.LogError ("RestorationOption","init()::",ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "init", "Stack Trace :: " + ex.StackTrace);
			}
		}



		#endregion 

		#region checkbox control
		/// <summary>
		/// Each toggle of Select All starts m_BgWorkerSelect, which is created once and reused. If
		/// the worker is still busy, RunWorkerAsync throws and the exception is caught and logged
		/// here.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			
			try
			{
				
				if (m_BgWorkerSelect == null)
				{
					m_BgWorkerSelect = new BackgroundWorker();
					m_BgWorkerSelect.DoWork += new DoWorkEventHandler(m_BgWorkerSelect_DoWork);
					m_BgWorkerSelect.ProgressChanged += new ProgressChangedEventHandler(m_BgWorkerSelect_ProgressChanged);
					m_BgWorkerSelect.RunWorkerCompleted += new RunWorkerCompletedEventHandler(f_BgWorkerSelect_RunWorkerCompleted);
					m_BgWorkerSelect.WorkerReportsProgress = true;
					m_BgWorkerSelect.WorkerSupportsCancellation = true;
				}
				m_BgWorkerSelect.RunWorkerAsync();
			}
			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "checkBox1_CheckedChanged()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "checkBox1_CheckedChanged", "Stack Trace :: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Runs on the UI thread in response to ReportProgress, which is why grid cells can be
		/// changed here. Every row's first (Select) cell is set to match the Select All box.
		/// </summary>
		private void m_BgWorkerSelect_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			try
			{
				
				// Commits any cell edit in progress so the values set below are not overwritten
				// when that edit ends.
				dgView_PST.EndEdit();
				if (dgView_PST.Rows != null && dgView_PST.Rows.Count>0)
				{
					foreach (DataGridViewRow dgr in dgView_PST.Rows)
					{ 
						try
						{
							if (dgr != null)
							{
								if (chkBox_Select.Checked)
								{
									dgr.Cells[0].Value = true;
								}
								else
								{
									dgr.Cells[0].Value = false;
								}
							}
						}
						catch (Exception ex)
						{
							MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_BgWorkerSelect_ProgressChanged()::foreach ::", ex);
							MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_BgWorkerSelect_ProgressChanged", "Stack Trace :: " + ex.StackTrace);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_BgWorkerSelect_ProgressChanged()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "m_BgWorkerSelect_ProgressChanged", "Stack Trace :: " + ex.StackTrace);
			}
		}

		private void f_BgWorkerSelect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			
			
			
		}

		/// <summary>
		/// Does no work of its own; reporting progress only moves the row update onto the UI
		/// thread.
		/// </summary>
		private void m_BgWorkerSelect_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				m_BgWorkerSelect.ReportProgress(0);
			}
			catch (Exception ex)
			{
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "f_BgWorkerSelect_DoWork()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "f_BgWorkerSelect_DoWork", "Stack Trace :: " + ex.StackTrace);
			}
		}

		#endregion

		#region Controls operations

		#region Button Restore/ back
		/// <summary>
		/// Shared hover handler for all three buttons, chosen by button text: "Restore", "Back",
		/// and anything else is treated as Browse. Hovering swaps to white text on the orange
		/// background.
		/// </summary>
		private void btn_Back_MouseEnter(object sender, EventArgs e)
		{
			try
			{
				if (((Button)sender).Text == "Restore")
				{
					btn_Restore.Focus();
					btn_Restore.ForeColor = Color.FromArgb(255, 255, 255);
					btn_Restore.BackColor = Color.FromArgb(255, 128, 0);
					
				}
				else if (((Button)sender).Text == "Back")
				{
					btn_Back.Focus();
					btn_Back.ForeColor = Color.FromArgb(255, 255, 255);
					btn_Back.BackColor = Color.FromArgb(255, 128, 0);
					
				}
				else
				{
					btnBrowse.Focus();
					btnBrowse.ForeColor = Color.FromArgb(255, 255, 255);
					btnBrowse.BackColor = Color.FromArgb(255, 128, 0);
					
				}
			}
			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Back_MouseEnter()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Back_MouseEnter", "Stack Trace :: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Restores orange text on white and moves focus to a panel so the button loses its focus
		/// highlight; Browse hands focus to its own panel instead.
		/// </summary>
		private void btn_Back_Leave(object sender, EventArgs e)
		{
			try
			{
				panel3.Focus();
				if (((Button)sender).Text == "Restore")
				{
					btn_Restore.ForeColor = Color.FromArgb(255, 128, 0);
					btn_Restore.BackColor = Color.FromArgb(255, 255, 255);
				}
				else if (((Button)sender).Text == "Back")
				{
					btn_Back.ForeColor = Color.FromArgb(255, 128, 0);
					btn_Back.BackColor = Color.FromArgb(255, 255, 255);
				}
				else
				{
					pnl_Browse .Focus();
					btnBrowse .ForeColor = Color.FromArgb (255, 128, 0);
					btnBrowse.BackColor = Color.FromArgb(255, 255, 255);
				}
			}
			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Restore_Click()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Restore_Click", "Stack Trace :: " + ex.StackTrace);
			}
		}
		/// <summary>
		/// Validation only, per mode: PST mode needs a path and at least one entry in
		/// SelectedFoldersPST; impersonation mode needs at least one grid row whose Select cell
		/// holds boolean true. Each failed check shows an alert and returns.
		/// </summary>
		private void btn_Restore_Click(object sender, EventArgs e)
		{
			try
			{
				if (MessageClass.AppImpersonation == false)
				{
					if (string.IsNullOrEmpty(txtBoxPath.Text))
					{
						MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SELECT_PSTPATH,
							MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
						return;
					}
				}


				if (MessageClass.AppImpersonation == false)
				{
					if (CommonCollection.SelectedFoldersPST.Count <= 0)
					{
						MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SELECT_PSTFOLDER,
							MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
						return;
					}
				}

				if (MessageClass.AppImpersonation)
				{
					var dgvRowList = dgView_PST.Rows.Cast<DataGridViewRow>().Where(dgvRow => dgvRow.Cells[0].Value.Equals(true)).ToList();
					if (!(dgvRowList.Count > 0))
					{
						MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_SELECT_PST,
							MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
						return;
					}
				}
			}
			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Restore_Click()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Restore_Click", "Stack Trace :: " + ex.StackTrace);
			}
		}

		#endregion

		#region Button Browse on failed
		
		/// <summary>
		/// The filter follows the mode. The worker is created on first use and reused, and it
		/// starts only when the dialog returns OK, so cancelling leaves the previous path and view
		/// untouched.
		/// </summary>
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			
			try
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
					if ( !MessageClass.AppImpersonation)
					{
						openFileDialog.Filter = "PST Files (.pst)|*.pst";
						}
					else 
					{
						openFileDialog.Filter = "CSV Files (.csv)|*.csv";
					}
					openFileDialog.Multiselect = false;

				if (bgWorker ==  null )
				{
					bgWorker = new BackgroundWorker();
					bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
					bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
					bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
					bgWorker.WorkerReportsProgress = true; ;
					
				}
					
					if (DialogResult.OK == openFileDialog.ShowDialog())
					{
					
						m_StrFilePath = openFileDialog.FileName;
						txtBoxPath.Text  = m_StrFilePath ;
						
						bgWorker.RunWorkerAsync ();//runbworkeraysnc
						
					}
					openFileDialog.Dispose();

			}
			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btnBrowse_Click()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btnBrowse_Click", "Stack Trace :: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// In PST mode the tree is filled from the folders collected in DoWork; in impersonation
		/// mode the CSV is read here on the UI thread. The control itself is passed by ref so the
		/// presenter can fill its controls.
		/// </summary>
		private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				object obj = this;
				if (!MessageClass.AppImpersonation)
				{
					m_ObjSysMainPresenter.FillupTreeview(ref  obj);
				}
				else
				{
					m_ObjSysMainPresenter.Readcsv(ref obj);
				}
				
				// The progress dialog is modal but its message loop still dispatches this
				// completion event, so closing it here ends the wait.
				m_ObjProgressImage.Close();
				// If Select All was unchecked, checking it raises CheckedChanged, so every loaded
				// user row starts out selected.
				if (dgView_PST.Rows.Count > 0)
				{
					chkBox_Select.Enabled = true;
					chkBox_Select.Checked = true;
				}
			}

			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_RunWorkerCompleted()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_RunWorkerCompleted", "Stack Trace :: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// ShowDialog blocks this handler until the dialog is closed in
		/// bgWorker_RunWorkerCompleted.
		/// </summary>
		private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			
			try
			{

				m_ObjProgressImage = new ProgressImage();
				m_ObjProgressImage.ShowDialog();

			}
			
			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_ProgressChanged()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_ProgressChanged", "Stack Trace :: " + ex.StackTrace);
			}
		}

		private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// Progress is reported before the folder read so the progress dialog is queued on
				// the UI thread while the PST is processed. In impersonation mode nothing else
				// runs in the background.
				bgWorker.ReportProgress(0);
				if (!MessageClass.AppImpersonation)
				{
					m_ObjSysMainPresenter.GetPSTFolderscollection(m_StrFilePath);
				}
			}

			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_DoWork()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "bgWorker_DoWork", "Stack Trace :: " + ex.StackTrace);
			}
		}
		#endregion
		#region Button List Mode or Option Page(LoadPrevView)
		/// <summary>
		/// Does nothing when no handler is attached to eveLoadPreviousView.
		/// </summary>
		private void btn_Back_Click(object sender, EventArgs e)
		{
			
			try
			{
				if (eveLoadPreviousView != null) { eveLoadPreviousView(); }
			}

			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Back_Click()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "btn_Back_Click", "Stack Trace :: " + ex.StackTrace);
			}
		}

		#endregion
		#region --treeview operation--
		/// <summary>
		/// The selection set is keyed by the node's Tag text with the node's Name as value. Setting
		/// a child's Checked raises AfterCheck again for that child, so checking or unchecking
		/// cascades through the whole subtree. For example, unchecking a parent with children A and
		/// B removes the parent's key, then A's and B's keys, along with those of their own
		/// children.
		/// </summary>
		private void trView_Folders_AfterCheck(object sender, TreeViewEventArgs e)
		{
			try
			{
				if (!(e.Node.Checked))
				{
					TreeNode node = null;
					node = e.Node;
					if (node.Tag != null)
						CommonCollection.SelectedFoldersPST.Remove(node.Tag.ToString());

					if (node.Nodes.Count > 0)
					{
						foreach (TreeNode childNode in node.Nodes)
						{
							childNode.Checked = false;

							if (CommonCollection.SelectedFoldersPST.ContainsKey(childNode.Tag.ToString()))
								CommonCollection.SelectedFoldersPST.Remove(childNode.Tag.ToString());
						}
					}
				}
				else
				{
					TreeNode node = null;
					node = e.Node;
					if (node.Tag != null)
						CommonCollection.SelectedFoldersPST[node.Tag.ToString()] = node.Name;

					if (node.Nodes.Count > 0)
					{
						foreach (TreeNode childNode in node.Nodes)
						{
							childNode.Checked=true;
							// The ContainsKey guard stops Add from throwing when the recursive
							// AfterCheck for this child has already added the key.
							if (!CommonCollection.SelectedFoldersPST.ContainsKey(childNode.Tag.ToString()))
								CommonCollection.SelectedFoldersPST.Add(childNode.Tag.ToString(), childNode.Name);
						}
					}
				}
				// Lets the tree repaint and handle input while a large cascade runs.
				Application.DoEvents();
			}

			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "trView_Folders_AfterCheck()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "trView_Folders_AfterCheck", "Stack Trace :: " + ex.StackTrace);
			}
		}

		#endregion

		#region
		/// <summary>
		/// Opens Sample.csv from the executable's folder with the shell's default program for that
		/// file type.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{

			try
			{
				string filePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Sample.csv";
				Process.Start(filePath);
			}
			catch (Exception ex)
			{

				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "linkLabel1_LinkClicked()::", ex);
				MessageConst.m_ExceptionLogger.LogError("RestorationOption", "linkLabel1_LinkClicked", "Stack Trace :: " + ex.StackTrace);
			}
		}
		#endregion
		#endregion

	}
}
