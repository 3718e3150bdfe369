using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using Config;
using Config.Entities;
using MELSAVIA;
using MELSAVIA.UI.Procedures;
using NHibernate;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class ProceduresTests
    {
        [Fact]
        public void EditedProcedureShowsItsEarlierRevisionInHistory()
        {
            string connectionString = TestDatabase.Create("melsavia_test_procedures");
            Assert.True(FluentCommon.CreateEmptyConfigDB(DBType.MySQL, connectionString));
            DB.CurrentBench = new DatabaseSettings();
            DB.CurrentBench.ProceduresDBSettings = new DBSettings { DbType = DBType.MySQL, ConnectionString = connectionString };
            Program.LocalSettings = new LocalSettings();

            // An edit as ProceduresCtrl saves it: the revision before is disabled, its copy is in use.
            Procedure current;
            using (ISession session = DB.CreateSession())
            using (ITransaction tx = session.BeginTransaction())
            {
                var first = new Procedure("Verification", 0) { Revision = 1, LastChgUser = "operator", ProcedureState = ProcedureState.NotApproved };
                session.Save(first);
                current = first.Clone();
                current.Revision = 2;
                first.ProcedureState = ProcedureState.Disabled;
                session.Save(current);
                tx.Commit();
            }

            // The next edit opens the dialog on a copy of the revision in use.
            using (var dlg = new ProcedureDlg(current.Clone(), new List<string>(), ProcedureDlg.Mode.Locked, null))
            {
                dlg.Show();
                var history = (ListView)dlg.Controls.Find("historyListViewEx", true).Single();
                Assert.Equal("1", Assert.Single(history.Items.Cast<ListViewItem>()).SubItems[1].Text);
                dlg.Close();
            }
        }
    }
}
