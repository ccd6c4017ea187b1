/*
 * Opens the main form and pumps pending messages once. It then checks the form's title, that the
 * Next button is visible, and that a resource manager has been set.
 */
using System.Windows.Forms;
using Office365Backup.Common;
using Office365Backup.View;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Office365Backup.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithLoginPanelAndInitSetsResourceManager()
        {
            using (SysMainForm l_Form = new SysMainForm())
            {
                l_Form.Show();
                // Handles pending window messages so the shown form settles before the checks.
                Application.DoEvents();
                Assert.Equal(MessageClass.ProductName, l_Form.Text);
                Assert.True(l_Form.Controls.Find("btn_Next", true)[0].Visible);
                Assert.NotNull(CommonClass.m_objClassResourceManager);
            }
        }
    }
}
