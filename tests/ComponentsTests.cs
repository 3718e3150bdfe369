using System.Linq;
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
                session.Save(factory.DefaultConfig().CreateDbEntity());
                tx.Commit();
            }
            var admin = new User { UserName = "admin" };
            admin.AddGroup(new Group(GID.ADMINISTRATOR));
            CurrentUser.Change(admin, null);

            using (var dlg = new ComponentsManagerDlg())
            {
                dlg.Show();
                Click(dlg, "unlockButton");
                ((ListView)dlg.Controls.Find("listViewEx", true).Single()).Items[0].Selected = true;

                // The component's dialog is modal: unlock it, set the meters count and press OK.
                var timer = new Timer { Interval = 200 };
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
                Click(dlg, "editButton");
                timer.Dispose();
                Click(dlg, "okButton");
            }
            CurrentUser.Restore(null);

            using (ISession session = DB.CreateSession())
            {
                var entity = Assert.Single(session.QueryOver<Config.Entities.Component>().List());
                Assert.Equal(6, ((BenchInfo.ComponentCfg)factory.CmpntCfgFromCmpntEntity(entity)).WaterMetersCount);
            }
        }

        private static void Click(Form form, string name)
        {
            ((Button)form.Controls.Find(name, true).Single()).PerformClick();
        }
    }
}
