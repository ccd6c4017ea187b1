/*
 * Tests that the manager backs up a signed-in mailbox from a folder store into EML files, and that
 * the writing manager names those files. Most tests build a store with TestStore, sign in, adjust
 * a BackupParam and call InitializeBackup. The call returns only after the run has ended, so the
 * tests can assert right after it by comparing the relative paths that TestStore.Files lists. The
 * last three tests call O365WritingManager.AddItem directly with a Mail from NewMail. This checks
 * naming, path shortening and duplicate handling with no reader involved.
 */
using System;
using System.IO;
using System.Threading;
using Office365Backup.Common;
using Office365Backup.Model;
using Office365Backup.Presenter;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Office365Backup.Tests
{
    public class EmlBackupTests
    {
        /// <summary>
        /// Relative path of the Inbox below the destination, under the account and its top-of-store
        /// folder. It ends with a slash, so expected names are appended straight to it.
        /// </summary>
        private const string Inbox = TestStore.User + "/Top of Information Store/Inbox/";

        /// <summary>
        /// A store whose Inbox holds three mails and its subfolder Projects one
        /// </summary>
        private static string NewStoreWithInbox()
        {
            string l_Store = TestStore.NewStore();
            string l_Inbox = TestStore.Folder(l_Store, TestStore.User, "Inbox");
            TestStore.Mail(l_Inbox, "1", "Quarterly report", new DateTime(2026, 3, 2, 9, 0, 0));
            TestStore.Mail(l_Inbox, "2", "Lunch", new DateTime(2026, 4, 15, 11, 0, 0));
            // This one mail lies in the year before the others, so the date filter test has a mail
            // to leave out at the start of its range.
            TestStore.Mail(l_Inbox, "3", "Budget", new DateTime(2025, 12, 9, 16, 0, 0));
            TestStore.Mail(TestStore.Folder(l_Store, TestStore.User, "Inbox/Projects"), "1", "Kickoff", new DateTime(2026, 5, 7, 8, 0, 0));
            return l_Store;
        }

        [Fact]
        public void ChosenFoldersAreWrittenAsEmlFilesNamedByTheConvention()
        {
            string l_Store = NewStoreWithInbox();
            // A fourth folder, which the test removes from the selection below, so its mail must
            // not reach the destination.
            TestStore.Mail(TestStore.Folder(l_Store, TestStore.User, "Archive"), "1", "Old", new DateTime(2020, 1, 1));
            // A raw EML with a Subject and a Date header but no From header. The test expects it
            // to be named from its subject and Date like the rest.
            File.WriteAllText(Path.Combine(l_Store, Inbox, "4.eml"), "Subject: Plan draft\r\nDate: Mon, 01 Jun 2026 10:00:00 GMT\r\n\r\nNo sender yet\r\n");
            TestStore.SignIn(TestStore.User);
            // Drops Archive from the shared folder selection, leaving Inbox and its subfolder
            // Projects to be backed up.
            CommonCollection.SelectedFolders.Remove(TestStore.Key(TestStore.User, "Archive"));
            BackupParam l_Param = TestStore.Param(TestStore.NewFolder(), BackupParam.BackupOptionEnum.EML);
            // This convention builds subject, underscore, then year, month and day joined by
            // underscores, with no leading zeros on month or day.
            l_Param.selectedIndex = (int)BackupParam.NamingConvention.Subject_DateTimeYYYYMMDD;
            O365Manager l_Manager = new O365Manager();
            bool l_IsComplete = false;
            l_Manager.eveBackupComplete += s => l_IsComplete = s;

            // The user list is null. The completion flag must be true once the call returns.
            l_Manager.InitializeBackup(l_Param, null);

            Assert.True(l_IsComplete);
            // Projects stays below Inbox as a subfolder path, and no Archive file appears.
            Assert.Equal(new[] { Inbox + "Budget_2025_12_9.eml", Inbox + "Lunch_2026_4_15.eml", Inbox + "Plan draft_2026_6_1.eml", Inbox + "Projects/Kickoff_2026_5_7.eml",
                Inbox + "Quarterly report_2026_3_2.eml" }, TestStore.Files(l_Param.destinationPath));
            // The written file has the same text as the store's source EML for that mail.
            Assert.Equal(File.ReadAllText(Path.Combine(l_Store, Inbox, "2.eml")), File.ReadAllText(Path.Combine(l_Param.destinationPath, Inbox, "Lunch_2026_4_15.eml")));
        }

        [Fact]
        public void DateFilterLeavesOutMailsOutsideIt()
        {
            NewStoreWithInbox();
            TestStore.SignIn(TestStore.User);
            BackupParam l_Param = TestStore.Param(TestStore.NewFolder(), BackupParam.BackupOptionEnum.EML);
            // The range covers the first four months of the year and ends one second before
            // midnight on its last day. Of the three Inbox mails, the one from the year before and
            // the one after the range fall outside it. The Projects mail falls after the range
            // too.
            l_Param.fromDate = new DateTime(2026, 1, 1);
            l_Param.todate = new DateTime(2026, 4, 30, 23, 59, 59);

            new O365Manager().InitializeBackup(l_Param, null);

            // With no naming index set, the expected names are the bare subjects.
            Assert.Equal(new[] { Inbox + "Lunch.eml", Inbox + "Quarterly report.eml" }, TestStore.Files(l_Param.destinationPath));
        }

        [Fact]
        public void BackupWhoseReadingFailsEndsAndIsReportedIncomplete()
        {
            NewStoreWithInbox();
            TestStore.SignIn(TestStore.User);
            BackupParam l_Param = TestStore.Param(TestStore.NewFolder(), BackupParam.BackupOptionEnum.EML);
            // The working folder beside the built assembly. Deleting it from the mail-found
            // handler is how the test makes the run fail partway.
            string l_TempFolder = Path.Combine(Path.GetDirectoryName(typeof(O365Manager).Assembly.Location), "TORTEZATemp");
            O365Manager l_Manager = new O365Manager();
            // A reading manager is assigned before the run so the test can subscribe to its
            // mail-found event in advance.
            l_Manager.m_ReadManager = new O365ReadingManager();
            l_Manager.m_ReadManager.eve_ReaderMailFound += o => Directory.Delete(l_TempFolder, true);
            bool? l_IsComplete = null;
            l_Manager.eveBackupComplete += s => l_IsComplete = s;

            // The run goes on a background thread so that a hang shows up as a failed Join after
            // thirty seconds, not as a test that never ends.
            Thread l_Backup = new Thread(() => l_Manager.InitializeBackup(l_Param, null)) { IsBackground = true };
            l_Backup.Start();

            Assert.True(l_Backup.Join(30000));
            // False, not null: the completion event must still be raised, reporting the run as
            // incomplete.
            Assert.False(l_IsComplete);
        }

        [Fact]
        public void TrialStopsAMailboxAtOneHundredMails()
        {
            string l_Inbox = TestStore.Folder(TestStore.NewStore(), TestStore.User, "Inbox");
            // 105 mails, five more than the limit the test expects. The three-digit ids keep the
            // store's file names distinct.
            for (int i = 0; i < 105; i++)
                TestStore.Mail(l_Inbox, i.ToString("000"), "Mail " + i, new DateTime(2026, 1, 1).AddHours(i));
            TestStore.SignIn(TestStore.User);
            BackupParam l_Param = TestStore.Param(TestStore.NewFolder(), BackupParam.BackupOptionEnum.EML);

            new O365Manager().InitializeBackup(l_Param, null);

            // The test relies on the trial flag being set, under which only 100 of the 105 mails
            // are written.
            Assert.True(MessageClass.DemoVersion);
            Assert.Equal(100, TestStore.Files(l_Param.destinationPath).Length);
        }

        /// <summary>
        /// Each row pairs a convention with the name expected for subject Report, the fixed sender
        /// of NewMail, and a date whose day is 2 and month is 3. With no leading zeros, the
        /// day-first and month-first forms differ only in the order of 2 and 3.
        /// </summary>
        [Theory]
        [InlineData((int)BackupParam.NamingConvention.Subject, "Report")]
        [InlineData((int)BackupParam.NamingConvention.Subject_From, "Report_alex@contoso.com")]
        [InlineData((int)BackupParam.NamingConvention.Subject_DateTimeDDMMYYYY, "Report_2_3_2026")]
        [InlineData((int)BackupParam.NamingConvention.Subject_DateTimeMMDDYYYY, "Report_3_2_2026")]
        [InlineData((int)BackupParam.NamingConvention.DateTimeDDMMYYYY_Subject, "2_3_2026_Report")]
        [InlineData((int)BackupParam.NamingConvention.DateTimeMMDDYYYY_Subject, "3_2_2026_Report")]
        [InlineData((int)BackupParam.NamingConvention.DateTimeYYYYMMDD_Subject, "2026_3_2_Report")]
        [InlineData((int)BackupParam.NamingConvention.From_Subject, "alex@contoso.com_Report")]
        [InlineData((int)BackupParam.NamingConvention.From_DateTimeDDMMYYYY_Subject, "alex@contoso.com_2_3_2026_Report")]
        public void MailFileIsNamedByEachConvention(int p_Convention, string p_ExpectedName)
        {
            string l_Destination = TestStore.NewFolder();
            O365WritingManager l_Writer = new O365WritingManager();
            // The option and naming index are set directly on the writer's fields, in place of
            // InitializeBackup. The file then goes under the mail's folder path below the
            // destination.
            l_Writer.m_BackupOptionEnum = BackupParam.BackupOptionEnum.EML;
            l_Writer.m_SelectedNamingIndex = p_Convention;

            l_Writer.AddItem(NewMail("Report", new DateTime(2026, 3, 2)), l_Destination);

            Assert.Equal(Inbox + p_ExpectedName + ".eml", Assert.Single(TestStore.Files(l_Destination)));
        }

        [Theory]
        [InlineData(190, "CDTPL/Quar.eml")]
        [InlineData(196, "Quarterly report.eml")]
        public void MailWhosePathIsTooLongIsWrittenUnderAShorterPath(int p_DestinationLength, string p_ExpectedFile)
        {
            string l_Destination = TestStore.NewFolder();
            // Appends a folder of d's that brings the destination to exactly the row's length; the
            // minus one is the separator that Path.Combine adds. For example, a 40-character temp
            // folder and a row of 190 give 149 d's.
            l_Destination = Path.Combine(l_Destination, new string('d', p_DestinationLength - l_Destination.Length - 1));
            O365WritingManager l_Writer = new O365WritingManager();
            l_Writer.m_BackupOptionEnum = BackupParam.BackupOptionEnum.EML;
            l_Writer.m_SelectedNamingIndex = (int)BackupParam.NamingConvention.Subject;

            l_Writer.AddItem(NewMail("Quarterly report", DateTime.MinValue), l_Destination);

            Assert.Equal(p_ExpectedFile, Assert.Single(TestStore.Files(l_Destination)));
        }

        [Fact]
        public void SameNameGetsASequenceNumberAndInvalidCharactersAreReplaced()
        {
            string l_Destination = TestStore.NewFolder();
            O365WritingManager l_Writer = new O365WritingManager();
            l_Writer.m_BackupOptionEnum = BackupParam.BackupOptionEnum.EML;
            l_Writer.m_SelectedNamingIndex = (int)BackupParam.NamingConvention.Subject;

            l_Writer.AddItem(NewMail("Re: Plan", DateTime.MinValue), l_Destination);
            // The second mail with the same subject gets (1) before the extension. In both names
            // the colon is replaced by an underscore.
            l_Writer.AddItem(NewMail("Re: Plan", DateTime.MinValue), l_Destination);
            // A null subject is expected to fall back to the name no subject.
            l_Writer.AddItem(NewMail(null, DateTime.MinValue), l_Destination);

            Assert.Equal(new[] { Inbox + "Re_ Plan(1).eml", Inbox + "Re_ Plan.eml", Inbox + "no subject.eml" }, TestStore.Files(l_Destination));
        }

        private static Mail NewMail(string p_Subject, DateTime p_Received)
        {
            // Each mail gets its own EML file in a fresh folder, holding only a Subject line and a
            // body.
            string l_EmlPath = Path.Combine(TestStore.NewFolder(), "mail.eml");
            File.WriteAllText(l_EmlPath, "Subject: " + p_Subject + "\r\n\r\nBody\r\n");
            Mail l_Mail = new Mail();
            l_Mail.Subject = p_Subject;
            l_Mail.SenderEmailAddress = "alex@contoso.com";
            // The received date matters only to conventions that include it; tests that ignore the
            // date pass DateTime.MinValue.
            l_Mail.ReceivedDateTime = p_Received;
            // The folder key places the written file under the Inbox path that every expected name
            // starts with.
            l_Mail.m_strFolderPath = TestStore.Key(TestStore.User, "Inbox");
            l_Mail.m_strEMLFilePath = l_EmlPath;
            return l_Mail;
        }
    }
}
