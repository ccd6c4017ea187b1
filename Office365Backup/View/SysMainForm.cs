/*
 * Runs the main window. A login panel collects credentials and a Backup or Restore choice. Next
 * stores that choice in static MessageClass flags, hides the panel and docks a new backup or
 * restoration view over it. Each view's eveLoadPreviousView event removes and disposes that view
 * and shows the panel again, so every Next builds a fresh view. The backup view is filled through
 * the shared presenter: with impersonation it loads a user list into the grid, and otherwise it
 * connects to Exchange Online as the signed-in user and loads that mailbox's folders.
 */
using System;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using Office365Backup.Common;
using Office365Backup.Presenter;

namespace Office365Backup.View
{
    public partial class SysMainForm : Form
    {
        #region variables declaration
        /// <summary>
        /// A fixed Exchange Online endpoint, used only on the path without impersonation.
        /// </summary>
        private const string EWS_URL = "https://outlook.office365.com/EWS/Exchange.asmx";
        private SysMainformPresenter m_ObjSysMainPresenter = null;
        #endregion

        #region constructors
        public SysMainForm()
        {
            InitializeComponent();
            this.Text = MessageClass.ProductName;
            // Created after InitializeComponent, so the presenter receives a form whose controls
            // already exist.
            m_ObjSysMainPresenter = new SysMainformPresenter(this);
            m_ObjSysMainPresenter.Init();
        }
        #endregion

        #region Controls operations
        /// <summary>
        /// Signs in: the backup view for Backup, the restoration view for Restore
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            try
            {
                // The user ID is trimmed here and when passed on, so an ID of only spaces counts
                // as empty. The password is used exactly as typed.
                if (string.IsNullOrEmpty(txtBox_UserID.Text.Trim()) || string.IsNullOrEmpty(txtBox_Password.Text))
                {
                    MessageClass.ShowAlert(MessageClass.ProductName, CommonClass.MESSAGE_ENTER_CREDENTIALS,
                        MessageClass.Choice.OK, MessageClass.IconType.INFORMATION);
                    return;
                }
                // Both flags are set before the view is built, because ShowBackupView branches on
                // AppImpersonation.
                MessageClass.BackupMailBox = rdBtn_Backup.Checked;
                MessageClass.AppImpersonation = chkBox_Impersonation.Checked;
                // The panel is only hidden and stays in Controls, so returning to it only needs
                // Visible set back to true.
                pnl_Login.Visible = false;
                if (MessageClass.BackupMailBox)
                    ShowBackupView(txtBox_UserID.Text.Trim(), txtBox_Password.Text);
                else
                    ShowRestorationView();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", "btn_Next_Click", ex);
            }
        }

        /// <summary>
        /// Shows the user's folders, or the admin's users with impersonation
        /// </summary>
        private void ShowBackupView(string p_StrUserID, string p_StrPassword)
        {
            AddImpersonatedUsers l_ObjAddUsers = new AddImpersonatedUsers(p_StrUserID, p_StrPassword);
            l_ObjAddUsers.Dock = DockStyle.Fill;
            // The lambda captures this instance, so going back removes exactly the view it was
            // raised by.
            l_ObjAddUsers.eveLoadPreviousView += () => LoadLoginView(l_ObjAddUsers);
            this.Controls.Add(l_ObjAddUsers);
            if (MessageClass.AppImpersonation)
            {
                m_ObjSysMainPresenter.GetUserCollection(p_StrUserID, p_StrPassword, ref l_ObjAddUsers);
                // The grid is bound after GetUserCollection returns, so m_UserDtTable must be
                // filled by then.
                l_ObjAddUsers.dgView_Users.DataSource = m_ObjSysMainPresenter.m_UserDtTable;
            }
            else
            {
                ExchangeService l_ObjService = new ExchangeService();
                l_ObjService.Credentials = new WebCredentials(p_StrUserID, p_StrPassword);
                l_ObjService.Url = new Uri(EWS_URL);
                m_ObjSysMainPresenter.GetMailboxFolders(p_StrUserID, p_StrPassword, l_ObjService, ref l_ObjAddUsers);
                // FillupTreeview takes a ref object, so the typed view is first copied into an
                // object variable that the ref can take.
                object l_ObjControl = l_ObjAddUsers;
                m_ObjSysMainPresenter.FillupTreeview(ref l_ObjControl);
                m_ObjSysMainPresenter.AddSingleUsertogrid(p_StrUserID, p_StrPassword);
            }
        }

        private void ShowRestorationView()
        {
            RestorationOption l_ObjRestoration = new RestorationOption();
            // The restoration view is given the form's own presenter rather than a new one.
            l_ObjRestoration.m_ObjSysMainPresenter = m_ObjSysMainPresenter;
            l_ObjRestoration.Dock = DockStyle.Fill;
            l_ObjRestoration.eveLoadPreviousView += () => LoadLoginView(l_ObjRestoration);
            this.Controls.Add(l_ObjRestoration);
        }

        /// <summary>
        /// Brings the login panel back in place of p_ObjView
        /// </summary>
        private void LoadLoginView(Control p_ObjView)
        {
            try
            {
                // The view is removed before it is disposed, so the form never holds a disposed
                // control.
                this.Controls.Remove(p_ObjView);
                p_ObjView.Dispose();
                pnl_Login.Visible = true;
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysMainForm", "LoadLoginView", ex);
            }
        }
        #endregion
    }
}
