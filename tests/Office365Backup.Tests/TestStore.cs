/*
 * Provides test helpers. NewFolder makes a unique temporary directory, and NewStore points
 * O365_STORE at one and clears the static flags and collections. Folder, Mail, Event and Contact
 * lay out mailbox content as directories and .eml, .ics and .vcf files. Key builds the folder key
 * format that the collections store, Param fills a BackupParam, SignIn drives the presenter
 * through folder loading and tree filling, and Files lists output for comparison.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Exchange.WebServices.Data;
using Office365Backup.Common;
using Office365Backup.Model;
using Office365Backup.Presenter;
using Office365Backup.View;

namespace Office365Backup.Tests
{
    /// <summary>
    /// Builds mailbox stores for the EWS stand-in, and resets the program's shared state
    /// </summary>
    internal static class TestStore
    {
        internal const string User = "adele@contoso.com";

        internal static string NewFolder()
        {
            // The GUID in "N" format is 32 hex digits with no hyphens, so every call gets its own
            // directory.
            string l_Path = Path.Combine(Path.GetTempPath(), "o365test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(l_Path);
            return l_Path;
        }

        /// <summary>
        /// A new empty store under O365_STORE, with the program's state as at its start
        /// </summary>
        internal static string NewStore()
        {
            string l_Store = NewFolder();
            // The variable is process-wide, so it only holds for one test at a time while parallel
            // runs are off.
            Environment.SetEnvironmentVariable("O365_STORE", l_Store);
            MessageClass.BackupMailBox = true;
            MessageClass.AppImpersonation = false;
            // The chained assignment sets all four flags to false.
            MessageClass.IsPause = MessageClass.IsStop = MessageClass.IsPst = MessageClass.Resume = false;
            // These collections are static, so keys left over from an earlier test would break
            // count checks such as 4 or 1002.
            CommonCollection.folderPathCollection.Clear();
            CommonCollection.SelectedFolders.Clear();
            CommonCollection.SelectedFoldersPST.Clear();
            return l_Store;
        }

        internal static string Folder(string p_Store, string p_User, string p_Path)
        {
            // The layout is store, then user, then "Top of Information Store", then the path.
            // CreateDirectory makes every missing level, so "Inbox/Projects/2026" yields three
            // folders.
            return Directory.CreateDirectory(Path.Combine(p_Store, p_User, "Top of Information Store", p_Path)).FullName;
        }

        internal static string Key(string p_User, string p_Path)
        {
            // Key(User, "Sent Items") gives a leading double backslash, the user, "\Top of
            // Information Store\Sent Items" and a trailing backslash. Keys are compared exactly,
            // so p_Path must use backslashes.
            return @"\\" + p_User + @"\Top of Information Store\" + p_Path + @"\";
        }

        internal static void Mail(string p_Folder, string p_File, string p_Subject, DateTime p_Date)
        {
            // The message is built with CRLF line ends, a blank line before the body, and the date
            // in the "r" (RFC 1123) format.
            File.WriteAllText(Path.Combine(p_Folder, p_File + ".eml"), "From: Alex Wilber <alex@contoso.com>\r\nSubject: " + p_Subject
                + "\r\nDate: " + p_Date.ToString("r") + "\r\n\r\nBody of " + p_Subject + "\r\n");
        }

        internal static void Event(string p_Folder, string p_File, string p_Summary, DateTime p_Start)
        {
            // DTSTART uses quoted literals for T and Z, and p_Start is written as given without
            // being converted to UTC.
            File.WriteAllText(Path.Combine(p_Folder, p_File + ".ics"), "BEGIN:VCALENDAR\r\nBEGIN:VEVENT\r\nSUMMARY:" + p_Summary
                + "\r\nDTSTART:" + p_Start.ToString("yyyyMMdd'T'HHmmss'Z'") + "\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
        }

        internal static void Contact(string p_Folder, string p_File, string p_Name, bool p_IsGroup)
        {
            // The KIND:group line is present only when p_IsGroup is true.
            File.WriteAllText(Path.Combine(p_Folder, p_File + ".vcf"), "BEGIN:VCARD\r\nVERSION:4.0\r\n" + (p_IsGroup ? "KIND:group\r\n" : "")
                + "FN:" + p_Name + "\r\nEND:VCARD\r\n");
        }

        internal static BackupParam Param(string p_Destination, BackupParam.BackupOptionEnum p_Option)
        {
            BackupParam l_Param = new BackupParam();
            // The same user serves as both admin and mailbox owner, with the password that SignIn
            // also uses.
            l_Param.userID = l_Param.adminID = User;
            l_Param.password = "pw";
            l_Param.destinationPath = p_Destination;
            l_Param.BackupOption = p_Option;
            l_Param.selectedIndex = 0;
            return l_Param;
        }

        /// <summary>
        /// Signs in as SysMainForm does for one user: the folder tree, whose checked folders are selected
        /// </summary>
        internal static AddImpersonatedUsers SignIn(string p_User)
        {
            SysMainformPresenter l_Presenter = new SysMainformPresenter(null);
            AddImpersonatedUsers l_View = new AddImpersonatedUsers(p_User, "pw");
            // These credentials match the user and password passed to GetMailboxFolders.
            ExchangeService l_Service = new ExchangeService();
            l_Service.Credentials = new WebCredentials(p_User, "pw");
            l_Presenter.GetMailboxFolders(p_User, "pw", l_Service, ref l_View);
            object l_Control = l_View;
            l_Presenter.FillupTreeview(ref l_Control);
            return l_View;
        }

        /// <summary>
        /// The files under p_Folder, as sorted relative paths with '/'
        /// </summary>
        internal static string[] Files(string p_Folder)
        {
            // Substring(Length + 1) drops the folder and one separator, so "<folder>\Inbox\a.eml"
            // becomes "Inbox/a.eml". The ordinal sort keeps the order independent of culture.
            return Directory.GetFiles(p_Folder, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(p_Folder.Length + 1).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }
    }
}
