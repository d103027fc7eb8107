/*
 * Checks that a new main window shows the Firmware, RC2 and Tools tabs, has created the Bada
 * folder and holds three images in imageList1.
 */
using System.Windows.Forms;
using Xunit;

namespace Wave_Remaker.Tests
{
    public class FormTests
    {
        [Fact]
        public void MainWindowLoadsWithItsThreeTabs()
        {
            Form1 form = Ui.NewForm();
            TabControl tabs = Ui.Get<TabControl>(form, "tabControl1");
            Assert.Equal(new[] { "Firmware", "RC2", "Tools" }, new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text, tabs.TabPages[2].Text });
            Assert.True(System.IO.Directory.Exists(Ui.Dir + "/Bada"));
            Assert.Equal(3, Ui.Get<ImageList>(form, "imageList1").Images.Count);
            form.Close();
        }
    }
}
