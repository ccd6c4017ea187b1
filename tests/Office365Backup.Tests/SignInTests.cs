/*
 * Tests sign-in against mailbox folders that are created as directories in a temporary store.
 * TestStore.SignIn asks the presenter for the folders through an ExchangeService and fills the
 * tree. The tests check the tree's nesting and the SelectedFolders selection, check that more than
 * a thousand subfolders are all listed, and check that with impersonation on GetUserCollection
 * fills m_UserDtTable with one unselected row per user.
 */
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Office365Backup.Common;
using Office365Backup.Presenter;
using Office365Backup.View;
using Xunit;

namespace Office365Backup.Tests
{
    public class SignInTests
    {
        [Fact]
        public void OneUserSeesNestedFolderTreeWhoseCheckedFoldersAreSelected()
        {
            string l_Store = TestStore.NewStore();
            // The '/' path creates three nested levels under the user: Inbox, Projects and 2026.
            TestStore.Folder(l_Store, TestStore.User, "Inbox/Projects/2026");
            TestStore.Folder(l_Store, TestStore.User, "Sent Items");

            AddImpersonatedUsers l_View = TestStore.SignIn(TestStore.User);

            TreeNode l_Root = Assert.Single(((TreeView)l_View.Controls.Find("trView_Folders", true)[0]).Nodes.Cast<TreeNode>());
            Assert.Equal(TestStore.User, l_Root.Text);
            Assert.Equal(new[] { "Inbox", "Sent Items" }, l_Root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("2026", l_Root.Nodes[0].Nodes[0].Nodes[0].Text);
            // Four keys are expected, one each for Inbox, Projects, 2026 and Sent Items, all
            // selected at the start.
            Assert.Equal(4, CommonCollection.SelectedFolders.Count);
            // Unchecking Inbox is expected to drop its two descendants as well, which leaves only
            // Sent Items.
            l_Root.Nodes[0].Checked = false;
            Assert.Equal(new[] { TestStore.Key(TestStore.User, "Sent Items") }, CommonCollection.SelectedFolders.Keys);
        }

        [Fact]
        public void FolderWithMoreThanAThousandSubfoldersListsThemAll()
        {
            string l_Store = TestStore.NewStore();
            // The format "0000" names the subfolders 0000 through 1000, which makes 1001 of them.
            for (int i = 0; i < 1001; i++)
                TestStore.Folder(l_Store, TestStore.User, "Inbox/" + i.ToString("0000"));

            // Sign-in runs on a background thread so that a hang fails at Join after 60 seconds
            // instead of stalling the whole run.
            Thread l_SignIn = new Thread(() => TestStore.SignIn(TestStore.User)) { IsBackground = true };
            l_SignIn.Start();

            Assert.True(l_SignIn.Join(60000));
            // The count is the 1001 subfolders plus Inbox itself.
            Assert.Equal(1002, CommonCollection.folderPathCollection.Count);
            // The key uses backslashes even though the directory was created with '/'.
            Assert.Contains(TestStore.Key(TestStore.User, @"Inbox\1000"), CommonCollection.folderPathCollection.Keys);
        }

        [Fact]
        public void AdminWithImpersonationSeesTheUsersToPick()
        {
            string l_Store = TestStore.NewStore();
            string[] l_Users = { "adele@contoso.com", "alex@contoso.com", "lee@contoso.com" };
            foreach (string l_User in l_Users)
                TestStore.Folder(l_Store, l_User, "Inbox");
            MessageClass.AppImpersonation = true;
            SysMainformPresenter l_Presenter = new SysMainformPresenter(null);
            AddImpersonatedUsers l_View = new AddImpersonatedUsers(TestStore.User, "pw");

            l_Presenter.GetUserCollection(TestStore.User, "pw", ref l_View);

            DataRow[] l_Rows = l_Presenter.m_UserDtTable.Rows.Cast<DataRow>().ToArray();
            Assert.Equal(l_Users, l_Rows.Select(r => (string)r["User ID"]));
            // The display name is expected to be the part of the address before the '@'.
            Assert.Equal("alex", l_Rows[1]["Display Name"]);
            Assert.All(l_Rows, r => Assert.False((bool)r["Select"]));
        }
    }
}
