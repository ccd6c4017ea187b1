/*
 * Tests PST output, where each mailbox is written to a file named by its address plus .pst. The
 * file holds the tab-separated lines that PSTWriter appends: FOLDER lines with path and name, and
 * ITEM lines with kind, folder path and name. BackupToPst collects the manager's count events into
 * one four-slot array per mailbox, so the tests can compare totals per kind. Records filters a
 * mailbox's file by the first field of each line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Office365Backup.Common;
using Office365Backup.Model;
using Office365Backup.Presenter;
using Xunit;

namespace Office365Backup.Tests
{
    public class PstBackupTests
    {
        /// <summary>
        /// Two mails, two events, a contact and a group of p_User
        /// </summary>
        private static void AddMailbox(string p_Store, string p_User)
        {
            string l_Inbox = TestStore.Folder(p_Store, p_User, "Inbox");
            TestStore.Mail(l_Inbox, "1", "Welcome", new DateTime(2026, 2, 6));
            TestStore.Mail(l_Inbox, "2", "Team meeting", new DateTime(2026, 3, 9));
            string l_Calendar = TestStore.Folder(p_Store, p_User, "Calendar");
            TestStore.Event(l_Calendar, "1", "Weekly sync", new DateTime(2026, 3, 10, 9, 0, 0));
            TestStore.Event(l_Calendar, "2", "Design review", new DateTime(2026, 4, 20, 14, 0, 0));
            string l_Contacts = TestStore.Folder(p_Store, p_User, "Contacts");
            TestStore.Contact(l_Contacts, "1", "Megan Bowen", false);
            TestStore.Contact(l_Contacts, "2", "Project team", true);
        }

        /// <summary>
        /// Runs a PST backup; gives the last count of each column per mailbox, as the progress grid shows it
        /// </summary>
        private static Dictionary<string, int[]> BackupToPst(BackupParam p_Param, List<string> p_Users, O365Manager p_Manager)
        {
            Dictionary<string, int[]> l_Counts = new Dictionary<string, int[]>();
            // The PST flag is a shared static and must be set before the run starts.
            MessageClass.IsPst = true;
            // Each found mailbox gets a fresh four-slot array. Each update overwrites the slot
            // named by its index, so the array ends with the last count reported for each column.
            p_Manager.eveMailboxFound += u => l_Counts[u] = new int[4];
            p_Manager.eveUpdateCount += (u, c, i) => l_Counts[u][i] = c;
            p_Manager.InitializeBackup(p_Param, p_Users);
            return l_Counts;
        }

        private static string[] Records(string p_Destination, string p_User, string p_Kind)
        {
            // Matching the kind together with its tab keeps one record kind from matching a longer
            // one that starts with the same letters.
            return File.ReadAllLines(Path.Combine(p_Destination, p_User + ".pst")).Where(l => l.StartsWith(p_Kind + "\t")).ToArray();
        }

        [Fact]
        public void PstBackupRecordsFoldersAndItemsAndCountsEachKind()
        {
            AddMailbox(TestStore.NewStore(), TestStore.User);
            TestStore.SignIn(TestStore.User);
            BackupParam l_Param = TestStore.Param(TestStore.NewFolder(), BackupParam.BackupOptionEnum.PST);

            Dictionary<string, int[]> l_Counts = BackupToPst(l_Param, null, new O365Manager());

            // Slot 0 stays zero. The two mails, the two events, and the contact with the group
            // each total two. Slot 2 is the calendar column, as the next test shows.
            Assert.Equal(new[] { 0, 2, 2, 2 }, l_Counts[TestStore.User]);
            // The third field of a FOLDER line is the folder name. Each folder appears once,
            // because the writer skips a path it has already recorded.
            Assert.Equal(new[] { "Calendar", "Contacts", "Inbox" }, Records(l_Param.destinationPath, TestStore.User, "FOLDER").Select(l => l.Split('\t')[2]));
            Assert.Contains("ITEM\tMail\t" + TestStore.Key(TestStore.User, "Inbox") + "\tWelcome", Records(l_Param.destinationPath, TestStore.User, "ITEM"));
            // The group contact is recorded with the DistList kind, which PSTWriter picks from the
            // item's type.
            Assert.Contains("ITEM\tDistList\t" + TestStore.Key(TestStore.User, "Contacts") + "\tProject team", Records(l_Param.destinationPath, TestStore.User, "ITEM"));
        }

        [Fact]
        public void KindsNotChosenAreLeftOut()
        {
            AddMailbox(TestStore.NewStore(), TestStore.User);
            TestStore.SignIn(TestStore.User);
            BackupParam l_Param = TestStore.Param(TestStore.NewFolder(), BackupParam.BackupOptionEnum.PST);
            // With mails and contacts turned off, only calendar items are written, and only the
            // calendar slot is non-zero.
            l_Param.mails = false;
            l_Param.contacts = false;

            Dictionary<string, int[]> l_Counts = BackupToPst(l_Param, null, new O365Manager());

            Assert.Equal(new[] { 0, 0, 2, 0 }, l_Counts[TestStore.User]);
            Assert.All(Records(l_Param.destinationPath, TestStore.User, "ITEM"), l => Assert.StartsWith("ITEM\tCalendar", l));
        }

        [Fact]
        public void ImpersonationBacksUpEachChosenUserToItsOwnPst()
        {
            string l_Store = TestStore.NewStore();
            // The account's own mailbox has only an empty Inbox and is not in the chosen list.
            TestStore.Folder(l_Store, TestStore.User, "Inbox");
            AddMailbox(l_Store, "alex@contoso.com");
            AddMailbox(l_Store, "lee@contoso.com");
            AddMailbox(l_Store, "megan@contoso.com");
            // With impersonation on, the list passed to InitializeBackup picks the mailboxes. The
            // third mailbox in the store is left out.
            MessageClass.AppImpersonation = true;
            BackupParam l_Param = TestStore.Param(TestStore.NewFolder(), BackupParam.BackupOptionEnum.PST);
            O365Manager l_Manager = new O365Manager();
            List<string> l_Completed = new List<string>();
            l_Manager.eveMailboxComplete += m => l_Completed.Add(m.m_strMailboxName);

            Dictionary<string, int[]> l_Counts = BackupToPst(l_Param, new List<string> { "alex@contoso.com", "lee@contoso.com" }, l_Manager);

            Assert.Equal(new[] { "alex@contoso.com", "lee@contoso.com" }, l_Completed);
            // Only the chosen mailboxes raise mailbox-found, in the order they were given.
            Assert.Equal(new[] { "alex@contoso.com", "lee@contoso.com" }, l_Counts.Keys);
            Assert.All(l_Counts.Values, c => Assert.Equal(new[] { 0, 2, 2, 2 }, c));
            Assert.Equal(new[] { "alex@contoso.com.pst", "lee@contoso.com.pst" }, TestStore.Files(l_Param.destinationPath));
            // Two mails, two events and two contacts make six ITEM lines.
            Assert.Equal(6, Records(l_Param.destinationPath, "lee@contoso.com", "ITEM").Length);
        }

        [Fact]
        public void MailboxThatFailsMidFolderLeavesTheNextMailboxWhole()
        {
            string l_Store = TestStore.NewStore();
            TestStore.Folder(l_Store, TestStore.User, "Inbox");
            AddMailbox(l_Store, "alex@contoso.com");
            AddMailbox(l_Store, "lee@contoso.com");
            MessageClass.AppImpersonation = true;
            BackupParam l_Param = TestStore.Param(TestStore.NewFolder(), BackupParam.BackupOptionEnum.PST);
            O365Manager l_Manager = new O365Manager();
            l_Manager.m_ReadManager = new O365ReadingManager();
            string l_Alex = Path.Combine(l_Store, "alex@contoso.com");
            // Deleting the first mailbox's folder on its first mail makes that mailbox fail
            // midway. Later mails find the folder already gone and do nothing.
            l_Manager.m_ReadManager.eve_ReaderMailFound += o => { if (Directory.Exists(l_Alex)) Directory.Delete(l_Alex, true); };

            Dictionary<string, int[]> l_Counts = BackupToPst(l_Param, new List<string> { "alex@contoso.com", "lee@contoso.com" }, l_Manager);

            // The second mailbox must still reach its full counts after the first one failed.
            Assert.Equal(new[] { 0, 2, 2, 2 }, l_Counts["lee@contoso.com"]);
        }

        [Fact]
        public void PstForADestinationOnAShareIsWrittenOnTheShare()
        {
            AddMailbox(TestStore.NewStore(), TestStore.User);
            TestStore.SignIn(TestStore.User);
            string l_Destination = TestStore.NewFolder();
            // Builds a UNC-style path from the local folder: two leading backslashes and backslash
            // separators. The test expects the PST to appear in that same local folder.
            BackupParam l_Param = TestStore.Param(@"\\" + l_Destination.TrimStart('/').Replace('/', '\\'), BackupParam.BackupOptionEnum.PST);

            BackupToPst(l_Param, null, new O365Manager());

            Assert.Equal(new[] { TestStore.User + ".pst" }, TestStore.Files(l_Destination));
        }
    }
}
