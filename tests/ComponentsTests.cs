/*
 * Tests that drive the components manager dialog as an administrator on a fresh bench
 * configuration database, then read the saved Component rows back in a new session. Each test
 * seeds rows through BenchInfo's factory, switches the current user, and clicks the dialog's
 * controls by name. It then restores the user and asserts on what was stored. The first test
 * answers a modal parameters dialog from a timer, because the edit click returns only when that
 * dialog closes; the second sorts the list before moving an item.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Config;
using MELSAVIA;
using MELSAVIA.Rig.DataContainer;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Bench.Components;
using NHibernate;
using CurrentUser = Users.CurrentUser;
using Users.Entities;
using Xunit;
using BenchInfo = MELSAVIA.Rig.DataContainer.BenchInfo;

namespace Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, so these tests never share the database
    /// with another test of the collection at the same time.
    /// </summary>
    [Collection("Database")]
    public class ComponentsTests
    {
        [Fact]
        public void BenchInfoEditedInItsCfgControlIsSavedByTheComponentsDialog()
        {
            TestDatabase.CreateBenchConfig("melsavia_test_components");
            var factory = new BenchInfo.Factory();
            using (ISession session = DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // One row only, so it is the list's item 0, and the Single at the end shows that
                // editing it added no second row.
                session.Save(factory.DefaultConfig().CreateDbEntity());
                tx.Commit();
            }
            var admin = new User { UserName = "admin" };
            admin.AddGroup(new Group(GID.ADMINISTRATOR));
            // The user stays current until the dialog is disposed and is restored after it.
            CurrentUser.Change(admin, null);

            using (var dlg = new ComponentsManagerDlg())
            {
                dlg.Show();
                Click(dlg, "unlockButton");
                ((ListView)dlg.Controls.Find("listViewEx", true).Single()).Items[0].Selected = true;

                // The component's dialog is modal: unlock it, set the meters count and press OK.
                var timer = new Timer { Interval = 200 };
                // Each tick returns until the parameters dialog is open, then stops the timer
                // first so later ticks cannot act on it again.
                timer.Tick += (s, e) =>
                {
                    var parameters = Application.OpenForms.OfType<ComponentParametersDlg>().FirstOrDefault();
                    if (parameters == null) return;
                    timer.Stop();
                    var buttons = parameters.Controls.Find("buttonsPanel", true).Single().Controls.Cast<Button>().ToList();
                    buttons[0].PerformClick();
                    ((IParamsProvider)parameters.Config).UpdateParam((int)ParameterCode.ScndrCmpnBenchWaterMtrsCount, "6");
                    buttons[1].PerformClick();
                };
                timer.Start();
                // This click returns only after the modal dialog closes; the timer's ticks run
                // inside its message loop.
                Click(dlg, "editButton");
                timer.Dispose();
                // OK stores the edited list; the asserts below read the stored row, not the
                // dialog.
                Click(dlg, "okButton");
            }
            CurrentUser.Restore(null);

            using (ISession session = DB.CreateSession())
            {
                var entity = Assert.Single(session.QueryOver<Config.Entities.Component>().List());
                // The value set as the string "6" comes back as the integer 6 in the config built
                // from the stored entity.
                Assert.Equal(6, ((BenchInfo.ComponentCfg)factory.CmpntCfgFromCmpntEntity(entity)).WaterMetersCount);
            }
        }

        [Fact]
        public void ComponentMovedUpInAListSortedByNameKeepsEveryComponentOnce()
        {
            TestDatabase.CreateBenchConfig("melsavia_test_components");
            var factory = new BenchInfo.Factory();
            using (ISession session = DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                // Stored order is C, A, B, numbered 1 to 3, so it differs from the sorted order by
                // name.
                int itemNr = 1;
                foreach (string name in new[] { "C", "A", "B" })
                {
                    var entity = factory.DefaultConfig().CreateDbEntity();
                    entity.Name = name;
                    entity.ItemNr = itemNr++;
                    session.Save(entity);
                }
                tx.Commit();
            }
            var admin = new User { UserName = "admin" };
            admin.AddGroup(new Group(GID.ADMINISTRATOR));
            CurrentUser.Change(admin, null);

            using (var dlg = new ComponentsManagerDlg())
            {
                dlg.Show();
                Click(dlg, "unlockButton");
                // A click on the Name header sorts the rows A, B, C; B then moves up above A.
                var list = (ListView)dlg.Controls.Find("listViewEx", true).Single();
                // OnColumnClick is protected, so reflection raises it as a click on the header
                // would; column 1 holds the names read at SubItems[1].
                typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { new ColumnClickEventArgs(1) });
                list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "B").Selected = true;
                // On screen B sits below A; up moves it past A.
                Click(dlg, "upButton");
                Click(dlg, "okButton");
            }
            CurrentUser.Restore(null);

            using (ISession session = DB.CreateSession())
            {
                var saved = session.QueryOver<Config.Entities.Component>().OrderBy(c => c.ItemNr).Asc.List();
                // The move acts on the stored order: C, A, B with B moved above A gives C, B, A.
                Assert.Equal(new[] { "C", "B", "A" }, saved.Select(c => c.Name));
                // The numbers stay contiguous from 1, with no number used twice.
                Assert.Equal(new[] { 1, 2, 3 }, saved.Select(c => c.ItemNr));
            }
        }

        /// <summary>
        /// Find searches nested controls as well; Single throws if no control or several controls
        /// have the name.
        /// </summary>
        private static void Click(Form form, string name)
        {
            ((Button)form.Controls.Find(name, true).Single()).PerformClick();
        }
    }
}
