using System;
using System.IO;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MailExaminerCommon
{
    public class FileProtection
    {
        /// <summary>
        /// Gives the text of a settings XML file; the files are shipped plain
        /// </summary>
        public string DecryptXMLFile(string p_strFilePath)
        {
            // Reads the whole file as text. A missing file throws FileNotFoundException, so
            // callers check File.Exists first.
            return File.ReadAllText(p_strFilePath);
        }
    }
}

namespace TORTEZA.MessagingHelper
{
    public class MailManipulator
    {
        /// <summary>
        /// Writes the MIME content of the mail, kept by the reader in m_strEMLFilePath, to the EML file p_strDestPath
        /// </summary>
        public void convertEmailItemToEml(ref Mail p_objMail, string p_strDestPath, string p_strTempPath)
        {
            // The third argument lets an existing file at p_strDestPath be overwritten. The source
            // stays in place until Mail.Dispose deletes it, so the copy must happen before the
            // mail is disposed.
            File.Copy(p_objMail.m_strEMLFilePath, p_strDestPath, true);
        }
    }
}

namespace TORTEZA.Logger
{
    /// <summary>
    /// Writes the program's errors and information lines to a log file
    /// </summary>
    public class ExceptionLogger
    {
        private readonly string m_StrLogFilePath;

        public ExceptionLogger(string p_StrLogFilePath)
        {
            m_StrLogFilePath = p_StrLogFilePath;
        }

        public void LogError(string p_ClassName, string p_MethodName, Exception p_Ex)
        {
            // The exception is written through its ToString, which carries the type, the message
            // and the stack trace.
            LogInformation(p_ClassName + "::" + p_MethodName + " " + p_Ex);
        }

        public void LogError(string p_ClassName, string p_MethodName, string p_Message)
        {
            LogInformation(p_ClassName + "::" + p_MethodName + " " + p_Message);
        }

        public void LogInformation(string p_Message)
        {
            // Calls through the same logger are written one at a time, so lines from handlers on
            // different threads do not interleave or collide on the file.
            lock (this)
            {
                try
                {
                    // The "s" format gives a sortable local time, year first down to seconds, with
                    // no offset. A failed write is dropped, so logging never throws into the
                    // caller.
                    File.AppendAllText(m_StrLogFilePath, DateTime.Now.ToString("s") + " " + p_Message + Environment.NewLine);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
