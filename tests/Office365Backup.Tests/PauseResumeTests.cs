/*
 * Tests that a running EML backup can be paused and resumed, stopped, or paused by a lost
 * connection. The constructor builds a six-mail store. StartOnSecondMail acts on a second thread
 * when the reader reports the second mail, while the backup runs on the test thread. Each test
 * checks the state once InitializeBackup returns, then drives the manager again through the shared
 * MessageClass flags.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Office365Backup.Common;
using Office365Backup.Model;
using Office365Backup.Presenter;
using Xunit;

namespace Office365Backup.Tests
{
    public class PauseResumeTests
    {
        private const int MailCount = 6;
        private readonly string m_Store;
        private readonly BackupParam m_Param;
        private readonly O365Manager m_Manager;
        private Thread m_ActThread;
        private bool m_IsComplete;

        /// <summary>
        /// A backup of six mails; the user acts, on the user's own thread, when the reader raises the second
        /// </summary>
        public PauseResumeTests()
        {
            m_Store = TestStore.NewStore();
            string l_Inbox = TestStore.Folder(m_Store, TestStore.User, "Inbox");
            for (int i = 1; i <= MailCount; i++)
                TestStore.Mail(l_Inbox, i.ToString(), "Mail " + i, new DateTime(2026, 1, i));
            TestStore.SignIn(TestStore.User);
            m_Param = TestStore.Param(TestStore.NewFolder(), BackupParam.BackupOptionEnum.EML);
            m_Manager = new O365Manager();
            m_Manager.m_ReadManager = new O365ReadingManager();
            m_Manager.eveBackupComplete += s => m_IsComplete = s;
        }

        private void StartOnSecondMail(Action p_UserAction)
        {
            int l_Mails = 0;
            m_Manager.m_ReadManager.eve_ReaderMailFound += o =>
            {
                // Only the second reported mail triggers the action; every other mail returns at
                // once.
                if (++l_Mails != 2)
                    return;
                // The action runs on its own thread, as a user's click would. The handler then
                // sleeps half a second so the action takes effect before the reader moves on.
                m_ActThread = new Thread(() => p_UserAction());
                m_ActThread.Start();
                Thread.Sleep(500);
            };
            m_Manager.InitializeBackup(m_Param, null);
            // The join makes sure the action has finished before the test asserts.
            m_ActThread.Join();
        }

        private string[] ExpectedFiles()
        {
            return Enumerable.Range(1, MailCount).Select(i => TestStore.User + "/Top of Information Store/Inbox/Mail " + i + ".eml")
                .OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void PausedBackupResumesAndWritesEveryMailOnce()
        {
            // The shared pause flag is set before PauseBackup is called. InitializeBackup then
            // returns while paused, having written fewer than six files.
            StartOnSecondMail(() => { MessageClass.IsPause = true; m_Manager.PauseBackup(); });
            Assert.False(m_IsComplete);
            Assert.True(TestStore.Files(m_Param.destinationPath).Length < MailCount);

            // Clearing the pause flag and setting Resume before calling PauseBackup again
            // continues the run on the test thread until it completes.
            MessageClass.IsPause = false;
            MessageClass.Resume = true;
            m_Manager.PauseBackup();

            Assert.True(m_IsComplete);
            // Every mail is written exactly once, with nothing lost or duplicated across the
            // pause.
            Assert.Equal(ExpectedFiles(), TestStore.Files(m_Param.destinationPath));
        }

        [Fact]
        public void StoppedBackupEndsEarly()
        {
            StartOnSecondMail(() => { MessageClass.IsStop = true; m_Manager.StopBackup(); });

            Assert.False(m_IsComplete);
            Assert.True(TestStore.Files(m_Param.destinationPath).Length < MailCount);
        }

        [Fact]
        public void LostConnectionPausesTheBackupUntilResumed()
        {
            bool? l_Connected = null;
            m_Manager.eveNoInternet += s => l_Connected = s;
            // Moving the store away makes it unreachable. The test expects this to be reported as
            // no connection and to set the pause flag.
            StartOnSecondMail(() => Directory.Move(m_Store, m_Store + "_away"));
            Assert.False(l_Connected);
            Assert.True(MessageClass.IsPause);
            Assert.False(m_IsComplete);

            // Moving the store back and clearing the flag lets the same PauseBackup call resume
            // the run to completion.
            Directory.Move(m_Store + "_away", m_Store);
            MessageClass.IsPause = false;
            m_Manager.PauseBackup();

            Assert.True(m_IsComplete);
            Assert.Equal(ExpectedFiles(), TestStore.Files(m_Param.destinationPath));
        }
    }
}
