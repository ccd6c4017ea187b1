// Stand-in for Windows PowerShell's System.Management.Automation and Exchange Online's remote
// shell: no registry serves it for net48. It holds only the members that SysManager and the
// presenter call. Get-Mailbox lists the mailboxes of the store named by O365_STORE (one folder a
// mailbox, named by its address). Sign-in is not rebuilt: opening the runspace refuses an account
// with no mailbox in the store.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Management.Automation.Runspaces;
using System.Security;

namespace System.Management.Automation
{
    public class PSCredential
    {
        public string UserName { get; private set; }

        public PSCredential(string p_UserName, SecureString p_Password)
        {
            UserName = p_UserName;
        }
    }

    public class PSPropertyInfo
    {
        public object Value { get; internal set; }
    }

    public class PSMemberInfoCollection
    {
        private readonly Dictionary<string, PSPropertyInfo> m_Properties = new Dictionary<string, PSPropertyInfo>(StringComparer.OrdinalIgnoreCase);

        public PSPropertyInfo this[string p_Name]
        {
            get { PSPropertyInfo l_Info; return m_Properties.TryGetValue(p_Name, out l_Info) ? l_Info : null; }
        }

        internal void Add(string p_Name, object p_Value)
        {
            m_Properties[p_Name] = new PSPropertyInfo { Value = p_Value };
        }
    }

    public class PSObject
    {
        public PSMemberInfoCollection Properties { get; private set; }

        public PSObject()
        {
            Properties = new PSMemberInfoCollection();
        }
    }

    public class PowerShell
    {
        private string m_Command;

        public Runspace Runspace { get; set; }

        public static PowerShell Create()
        {
            return new PowerShell();
        }

        public PowerShell AddCommand(string p_Command)
        {
            m_Command = p_Command;
            return this;
        }

        /// <summary>
        /// Runs the command in the remote runspace; Get-Mailbox is the one Exchange command served
        /// </summary>
        public Collection<PSObject> Invoke()
        {
            if (Runspace == null || !Runspace.m_IsOpen)
                throw new InvalidOperationException("The runspace is not open.");
            if (!string.Equals(m_Command, "Get-Mailbox", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("The term '" + m_Command + "' is not recognized as the name of a cmdlet.");
            Collection<PSObject> l_Mailboxes = new Collection<PSObject>();
            List<string> l_Folders = new List<string>(Directory.GetDirectories(Runspaces.Runspace.StorePath()));
            l_Folders.Sort(StringComparer.Ordinal);
            foreach (string l_Folder in l_Folders)
            {
                string l_Address = Path.GetFileName(l_Folder);
                PSObject l_Mailbox = new PSObject();
                l_Mailbox.Properties.Add("UserPrincipalName", l_Address);
                l_Mailbox.Properties.Add("DisplayName", l_Address.Split('@')[0]);
                l_Mailboxes.Add(l_Mailbox);
            }
            return l_Mailboxes;
        }
    }
}

namespace System.Management.Automation.Runspaces
{
    public enum AuthenticationMechanism { Basic }

    public class WSManConnectionInfo
    {
        internal PSCredential m_Credential;

        public AuthenticationMechanism AuthenticationMechanism { get; set; }

        public WSManConnectionInfo(Uri p_Uri, string p_ShellUri, PSCredential p_Credential)
        {
            m_Credential = p_Credential;
        }
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(WSManConnectionInfo p_ConnectionInfo)
        {
            return new Runspace { m_ConnectionInfo = p_ConnectionInfo };
        }
    }

    public class Runspace
    {
        internal WSManConnectionInfo m_ConnectionInfo;
        internal bool m_IsOpen;

        /// <summary>
        /// Connects as the credential's account, which must hold a mailbox in the store
        /// </summary>
        public void Open()
        {
            if (!Directory.Exists(Path.Combine(StorePath(), m_ConnectionInfo.m_Credential.UserName)))
                throw new UnauthorizedAccessException("Connecting to remote server outlook.office365.com failed: Access is denied.");
            m_IsOpen = true;
        }

        public void Close()
        {
            m_IsOpen = false;
        }

        internal static string StorePath()
        {
            string l_Store = Environment.GetEnvironmentVariable("O365_STORE");
            if (string.IsNullOrEmpty(l_Store) || !Directory.Exists(l_Store))
                throw new InvalidOperationException("Connecting to remote server outlook.office365.com failed: the server is not reachable.");
            return l_Store;
        }
    }
}
