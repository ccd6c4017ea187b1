/*
 * Lists the mailboxes of an Office 365 organisation by running Get-Mailbox over Exchange Online
 * remote PowerShell. The admin password is copied into a SecureString and wrapped in a
 * PSCredential. A WSMan connection is then built to the endpoint and shell constants and a
 * runspace is opened on it. The command runs in that runspace, after which the runspace is closed.
 */
using System;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security;
using Office365Backup.Common;

namespace Office365Backup.Model
{
    /// <summary>
    /// Reads the Office 365 users through Exchange Online PowerShell
    /// </summary>
    internal class SysManager
    {
        private const string EXCHANGE_POWERSHELL_URI = "https://outlook.office365.com/powershell-liveid/";
        private const string EXCHANGE_SHELL_URI = "http://schemas.microsoft.com/powershell/Microsoft.Exchange";

        /// <summary>
        /// Lists the mailboxes of the admin's organisation (Get-Mailbox)
        /// </summary>
        internal Collection<PSObject> getOffice365users(string p_UserName, string p_Password)
        {
            Collection<PSObject> l_ColUsers = null;
            try
            {
                SecureString l_SecPassword = new SecureString();
                // A null password throws here; like any other failure in this block, the exception
                // is logged and the method returns null.
                foreach (char l_Char in p_Password)
                    l_SecPassword.AppendChar(l_Char);
                WSManConnectionInfo l_ConnectionInfo = new WSManConnectionInfo(new Uri(EXCHANGE_POWERSHELL_URI), EXCHANGE_SHELL_URI, new PSCredential(p_UserName, l_SecPassword));
                l_ConnectionInfo.AuthenticationMechanism = AuthenticationMechanism.Basic;
                Runspace l_Runspace = RunspaceFactory.CreateRunspace(l_ConnectionInfo);
                l_Runspace.Open();
                PowerShell l_PowerShell = PowerShell.Create();
                l_PowerShell.Runspace = l_Runspace;
                l_PowerShell.AddCommand("Get-Mailbox");
                // Each returned PSObject is one mailbox record from Get-Mailbox.
                l_ColUsers = l_PowerShell.Invoke();
                l_Runspace.Close();
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("SysManager", "getOffice365users", ex);
            }
            // A null result means the call failed, whereas an empty collection means the call
            // succeeded but found no mailboxes; callers must tell the two apart.
            return l_ColUsers;
        }
    }
}
