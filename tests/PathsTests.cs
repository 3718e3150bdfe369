using System.Linq;
using System.Windows.Forms;
using Common;
using Config;
using MELSAVIA;
using MELSAVIA.UI.Bench.Paths;
using NHibernate;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class PathsTests
    {
        [Fact]
        public void HeatMetersPathAddedInPathsDialogIsSavedAndShownAgain()
        {
            TestDatabase.CreateBenchConfig("melsavia_test_paths");

            using (var dlg = new PathsDlg())
            {
                dlg.Show();
                var heatMeters = (PathsHeatMetersCtrl)dlg.Controls.Find("pathsHeatMetersCtrl", true).Single();
                heatMeters.AddOne();
                heatMeters.Items[0].SubItems[1].Text = "45.5";
                ((Button)dlg.Controls.Find("okButton", true).Single()).PerformClick();
            }

            using (ISession session = DB.CreateSession())
            {
                var path = Assert.Single(session.QueryOver<Config.Entities.HeatMetersPath>().List());
                Assert.Equal(45.5f, path.TempWarmFrom);
            }
            using (var dlg = new PathsDlg())
            {
                dlg.Show();
                var heatMeters = (PathsHeatMetersCtrl)dlg.Controls.Find("pathsHeatMetersCtrl", true).Single();
                Assert.Equal("45.5", Assert.Single(heatMeters.Items.Cast<ListViewItem>()).SubItems[1].Text);
                dlg.Close();
            }
        }
    }
}
