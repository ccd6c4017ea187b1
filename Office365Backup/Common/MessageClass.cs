using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TORTEZA.Logger;

namespace Office365Backup.Common
{
    /// <summary>
    /// The program's state shared by the views, the presenter and the managers
    /// </summary>
    internal static class MessageClass
    {
        internal enum Choice
        {
            /// <summary>
            /// Each value equals its WinForms counterpart, so ShowAlert can cast it straight
            /// through.
            /// </summary>
            OK = MessageBoxButtons.OK
        }

        internal enum IconType
        {
            INFORMATION = MessageBoxIcon.Information
        }

        internal const string ProductName = "Office365 Backup";

        /// <summary>
        /// Process-wide flags. BackupMailBox makes CreateReaderObject pick the ReaderOffice365
        /// entry over OSTCRE. AppImpersonation makes the reading manager sign in as admin and read
        /// the listed users.
        /// </summary>
        internal static bool BackupMailBox = true;
        internal static bool AppImpersonation = false;
        internal static bool IsPause = false;
        internal static bool IsStop = false;
        internal static bool IsPst = false;
        internal static bool Resume = false;

        /// <summary>
        /// The program holds no activation: the trial limits are always in force
        /// </summary>
        internal static readonly bool DemoVersion = true;

        /// <summary>
        /// Shows a message to the user
        /// </summary>
        internal static DialogResult ShowAlert(string p_Title, string p_Message, Choice p_Choice, IconType p_Icon)
        {
            // A failed dialog is logged and gives DialogResult.None. Callers must not read None as
            // a choice made by the user.
            try
            {
                return MessageBox.Show(p_Message, p_Title, (MessageBoxButtons)p_Choice, (MessageBoxIcon)p_Icon);
            }
            catch (Exception ex)
            {
                MessageConst.m_ExceptionLogger.LogError("MessageClass", "ShowAlert", ex);
            }
            return DialogResult.None;
        }
    }

    internal static class MessageConst
    {
        internal const string WriterXMLTagName = "Writer";

        /// <summary>
        /// The log file sits beside the executing assembly. If that folder cannot be written,
        /// LogInformation drops every line.
        /// </summary>
        internal static ExceptionLogger m_ExceptionLogger = new ExceptionLogger(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Office365Backup.log"));
    }

    /// <summary>
    /// Attributes of the reader and writer entries of the XML files
    /// </summary>
    internal static class RdrWriXMlAttributes
    {
        /// <summary>
        /// O365ReadingManager reads these attributes by the same literal names, so a change here
        /// must be matched there.
        /// </summary>
        internal const string Name = "Name";
        internal const string Dll = "Dll";
        internal const string ClassName = "ClassName";
    }
}
