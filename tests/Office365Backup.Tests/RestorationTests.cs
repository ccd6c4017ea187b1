/*
 * Tests the restore view. One test writes a PST with three folders, reads it back through the
 * presenter and checks the folder tree and the PST selection. The other loads a CSV of address and
 * path rows into the grid. Each test first calls TestStore.NewStore to reset shared state. It then
 * passes the RestorationOption view to the presenter as an object by ref, and reads results
 * through controls found by name and through the static CommonCollection dictionaries.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Office365Backup.Common;
using Office365Backup.Presenter;
using Office365Backup.View;
using PrinoVex.Recovery.Email;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace Office365Backup.Tests
{
    public class RestorationTests
    {
        [Fact]
        public void PstFoldersAreShownAsATree()
        {
            TestStore.NewStore();
            // NewStore leaves the static BackupMailBox flag true, so this test turns it off before
            // the presenter and view are built.
            MessageClass.BackupMailBox = false;
            string l_PstPath = Path.Combine(TestStore.NewFolder(), "adele.pst");
            CreateWriterParams l_Params = new CreateWriterParams();
            l_Params.p_strPath = l_PstPath;
            IWriter l_Writer = new PSTWriterFactory().CreateInstance(l_Params);
            // The folder name is the last backslash segment, so @"Inbox\Projects" is named
            // "Projects" and keyed as @"\\" + User + @"\Top of Information Store\Inbox\Projects\".
            foreach (string l_Folder in new[] { "Inbox", @"Inbox\Projects", "Sent Items" })
                l_Writer.AddFolder(new Folder { m_folderPath = TestStore.Key(TestStore.User, l_Folder), m_strFolderName = l_Folder.Split('\\').Last() });
            SysMainformPresenter l_Presenter = new SysMainformPresenter(null);
            RestorationOption l_View = new RestorationOption();
            l_View.m_ObjSysMainPresenter = l_Presenter;
            // The presenter takes the view as a ref object, so it is passed through an object
            // local.
            object l_Control = l_View;

            // The folders are read from the PST before FillupTreeview is called, and the tree is
            // expected to show what this call collected.
            l_Presenter.GetPSTFolderscollection(l_PstPath);
            l_Presenter.FillupTreeview(ref l_Control);

            // The expected shape is a single user node, a single store node under it, and then the
            // folders.
            TreeNode l_Root = Assert.Single(((TreeView)l_View.Controls.Find("trView_Folders", true)[0]).Nodes.Cast<TreeNode>());
            Assert.Equal(TestStore.User, l_Root.Text);
            TreeNode l_Store = Assert.Single(l_Root.Nodes.Cast<TreeNode>());
            Assert.Equal(new[] { "Inbox", "Sent Items" }, l_Store.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Projects", Assert.Single(l_Store.Nodes[0].Nodes.Cast<TreeNode>()).Text);
            Assert.Equal(TestStore.Key(TestStore.User, "Sent Items"), l_Store.Nodes[1].Tag);
            string[] l_Inbox = { TestStore.Key(TestStore.User, "Inbox"), TestStore.Key(TestStore.User, @"Inbox\Projects") };
            // All three keys start selected, in the order the folders were added.
            Assert.Equal(l_Inbox.Concat(new[] { TestStore.Key(TestStore.User, "Sent Items") }), CommonCollection.SelectedFoldersPST.Keys);
            // Unchecking Sent Items is expected to remove its key while both Inbox keys stay.
            l_Store.Nodes[1].Checked = false;
            Assert.Equal(l_Inbox, CommonCollection.SelectedFoldersPST.Keys);
        }

        [Fact]
        public void CsvListsEachValidUserOnceAndSkipsBadRows()
        {
            TestStore.NewStore();
            MessageClass.BackupMailBox = false;
            // NewStore resets AppImpersonation to false, so the CSV test switches it back on.
            MessageClass.AppImpersonation = true;
            RestorationOption l_View = new RestorationOption();
            l_View.m_StrFilePath = Path.Combine(TestStore.NewFolder(), "users.csv");
            // Only the first, fifth and sixth rows are expected to survive. One row has no valid
            // address, one has an empty path, and one repeats the first address in different
            // letter case, so the first occurrence is kept.
            File.WriteAllLines(l_View.m_StrFilePath, new[] { @"adele@contoso.com,C:\pst\adele.pst", @"not an address,C:\pst\x.pst",
                "alex@contoso.com,", @"ADELE@contoso.com,C:\pst\again.pst", @"lee@contoso.com,C:\pst\lee.pst", @"megan@contoso.com,C:\pst\megan.pst" });
            object l_Control = l_View;

            new SysMainformPresenter(null).Readcsv(ref l_Control);

            DataGridView l_Grid = (DataGridView)l_View.Controls.Find("dgView_PST", true)[0];
            Assert.Equal(new[] { "adele@contoso.com", "lee@contoso.com", "megan@contoso.com" }, l_Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
            // The second grid row carries the path from the fifth CSV line, so the row order
            // follows the file.
            Assert.Equal(@"C:\pst\lee.pst", l_Grid.Rows[1].Cells[2].Value);
            // Column 0 is the tick box, and every loaded row is expected to start ticked.
            Assert.All(l_Grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(true, r.Cells[0].Value));
        }
    }
}
