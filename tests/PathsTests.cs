/*
 * Tests that open the paths dialog on a fresh bench configuration database and check what reaches
 * the database. The first test adds a heat meters path, edits its text, and saves it with OK. It
 * then reads the stored temperature back and reopens the dialog to see the value shown again. The
 * second test seeds a procedure whose tests name output paths. It then passes a swap of names to
 * the output control inside a transaction on the dialog's own session.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using Config;
using Config.Entities;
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
                // On an empty list the new row is item 0.
                heatMeters.AddOne();
                // The text of the row's second column is what OK parses into the stored
                // TempWarmFrom.
                heatMeters.Items[0].SubItems[1].Text = "45.5";
                ((Button)dlg.Controls.Find("okButton", true).Single()).PerformClick();
            }

            using (ISession session = DB.CreateSession())
            {
                var path = Assert.Single(session.QueryOver<Config.Entities.HeatMetersPath>().List());
                // 45.5 is exact as a float, so an exact comparison holds.
                Assert.Equal(45.5f, path.TempWarmFrom);
            }
            // A new dialog loads the path from the database, not from the first dialog's control.
            using (var dlg = new PathsDlg())
            {
                dlg.Show();
                var heatMeters = (PathsHeatMetersCtrl)dlg.Controls.Find("pathsHeatMetersCtrl", true).Single();
                Assert.Equal("45.5", Assert.Single(heatMeters.Items.Cast<ListViewItem>()).SubItems[1].Text);
                // Closed without OK, so this dialog stores nothing.
                dlg.Close();
            }
        }

        [Fact]
        public void SwappedOutputPathNamesSwapInTheTestsThatUseThem()
        {
            TestDatabase.CreateBenchConfig("melsavia_test_paths");
            using (ISession session = DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                var procedure = new Procedure("Verification", 1);
                procedure.Tests.Add(new Test("Q1", 0, procedure) { OutputPath = "Scale" });
                procedure.Tests.Add(new Test("Q3", 1, procedure) { OutputPath = "Tank" });
                session.Save(procedure);
                tx.Commit();
            }

            // The renames as the dialog's OK hands them to the tab: Scale and Tank trade names.
            using (var dlg = new PathsDlg())
            {
                dlg.Show();
                var output = (PathsOutputCtrl)dlg.Controls.Find("pathsOutputCtrl", true).Single();
                // The update works through the dialog's session, so the transaction is opened
                // there and its commit writes the renames.
                using (ITransaction tx = dlg.Session.BeginTransaction())
                {
                    // Both renames are given at once; the assert below expects a real swap, which
                    // applying them one after the other would lose.
                    output.UpdateRelatedItems(new Dictionary<string, string> { { "Scale", "Tank" }, { "Tank", "Scale" } });
                    tx.Commit();
                }
                dlg.Close();
            }

            using (ISession session = DB.CreateSession())
            {
                // Ordered by ItemNr, so the names read back as Q1's then Q3's.
                var tests = session.QueryOver<Test>().OrderBy(t => t.ItemNr).Asc.List();
                Assert.Equal(new[] { "Tank", "Scale" }, tests.Select(t => t.OutputPath));
            }
        }
    }
}
