/*
 * Tests that drive the bench settings dialogs on a machine with no bench configured and check the
 * result in the settings file or the database. Each test moves the working directory to a
 * temporary folder, restored in finally. With ln, each test links the system mysql client under
 * the names the dialog runs. Timer ticks answer OK on modal forms that the button clicks open,
 * other than the settings dialog. The first test also fills in that dialog and then checks
 * config.xml and the new admin user. The second checks that a local table is left as it was.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using MELSAVIA;
using MELSAVIA.UI.Settings;
using MySql.Data.MySqlClient;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs one after another with the other tests of this collection, which also create and use
    /// databases.
    /// </summary>
    [Collection("Database")]
    public class FirstStartTests
    {
        [Fact]
        public void FirstBenchIsAddedWithItsNewConfigurationDatabase()
        {
            // Kept so finally can return here; every relative path below, config.xml included,
            // resolves in the temporary folder.
            string folder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "melsavia-first-start")).FullName;
            try
            {
                // A new installation behind the power-user login: no bench, none logged in; the
                // dialog's mysql client where the code names it (mono finds the literal name and
                // runs it with its backslashes turned).
                File.WriteAllText("config.xml", "<LocalSettings><TestBenches /></LocalSettings>");
                // Off Windows this path is relative, so the folder and its links land inside the
                // temporary working directory.
                Directory.CreateDirectory("C:/xampp/mysql/bin");
                // With -sf a link left by an earlier run is replaced instead of failing.
                foreach (string link in new[] { "C:/xampp/mysql/bin/mysql.exe", @"""C:\xampp\mysql\bin\mysql.exe""" })
                    Process.Start("ln", "-sf /usr/bin/mysql " + link).WaitForExit();
                // Loaded from the file just written, so the dialog starts with an empty list of
                // benches.
                Program.LocalSettings = LocalSettings.Load("config.xml");
                DB.CurrentBench = null;
                // The returned connection string is typed into the dialog and compared with the
                // saved settings at the end.
                string connectionString = TestDatabase.Create("melsavia_test_firststart");

                // Add opens the bench's dialog: its name and configuration database, Create DB
                // (its boxes answered OK by the next ticks: the clicks run outside this one), then OK.
                bool filled = false;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    // ToList copies the forms first, since setting DialogResult closes a form and
                    // changes OpenForms while it is enumerated.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (!(form is DatabaseSettingsDlg)) { form.DialogResult = DialogResult.OK; continue; }
                        // The timer is never stopped, so this flag keeps the fill and the clicks
                        // to the first tick that finds the dialog.
                        if (filled) continue;
                        filled = true;
                        form.Controls.Find("benchNameTextBox", true).Single().Text = "New bench";
                        ((ComboBox)form.Controls.Find("configDbTypeComboBox", true).Single()).SelectedIndex = (int)DBType.MySQL;
                        form.Controls.Find("configDbConnectionStringTextBox", true).Single().Text = connectionString;
                        // The posted clicks run after this tick returns; Create DB returns only
                        // when later ticks have answered its forms, and only then is OK pressed.
                        form.BeginInvoke((Action)(() =>
                        {
                            ((Button)form.Controls.Find("createConfigDbBtn", true).Single()).PerformClick();
                            ((Button)form.Controls.Find("okButton", true).Single()).PerformClick();
                        }));
                    }
                };
                using (var dlg = new BenchesDlg())
                {
                    dlg.Show();
                    // Started before Add, whose click blocks while the bench's dialog is modal.
                    timer.Start();
                    ((Button)dlg.Controls.Find("addButton", true).Single()).PerformClick();
                    // Disposing is what ends the ticks here, after the Add click has returned.
                    timer.Dispose();
                    ((Button)dlg.Controls.Find("okButton", true).Single()).PerformClick();
                }

                // Reading the file again checks what OK wrote rather than the settings held in
                // memory.
                DatabaseSettings bench = Assert.Single(LocalSettings.Load("config.xml").TestBenches);
                Assert.Equal("New bench", bench.BenchName);
                Assert.Equal(connectionString, bench.ProceduresDBSettings.ConnectionString);
                // The admin login is looked up in the new configuration database and must accept
                // the given password.
                Assert.True(Users.Entities.User.LoadUserByName("admin", bench.ProceduresDBSettings).IsCorrectPassword("CHANGE_ME"));
            }
            finally { Environment.CurrentDirectory = folder; }
        }

        /// <summary>
        /// Create DB for a results database on another server (203.0.113.1, not this machine) leaves
        /// this machine's database of the same name and its tables as they are.
        /// </summary>
        [Fact]
        public void CreateDbForAnotherServerLeavesThisMachinesDatabase()
        {
            string folder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "melsavia-first-start")).FullName;
            try
            {
                Directory.CreateDirectory("C:/xampp/mysql/bin");
                foreach (string link in new[] { "C:/xampp/mysql/bin/mysql.exe", @"""C:\xampp\mysql\bin\mysql.exe""" })
                    Process.Start("ln", "-sf /usr/bin/mysql " + link).WaitForExit();
                string local = TestDatabase.Create("melsavia_test_elsewhere");
                using (var connection = new MySqlConnection(local))
                {
                    connection.Open();
                    // An empty table: COUNT(*) then gives 0 only if the table still exists, since
                    // a query on a dropped table fails.
                    new MySqlCommand("CREATE TABLE batch (Id INT)", connection).ExecuteNonQuery();
                }

                // Opened as BenchesDlg's Add does before any login; its boxes answered OK.
                var bench = new DatabaseSettings();
                // Only the host changes, so the database name matches the local one created above.
                bench.WaterMetersDBSettings.ConnectionString = local.Replace("127.0.0.1", "203.0.113.1");
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    // The settings dialog itself is left out so answering its boxes does not close
                    // it.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is DatabaseSettingsDlg)).ToList())
                        form.DialogResult = DialogResult.OK;
                };
                // No further objects are passed, as when the dialog is opened before any login.
                using (var dlg = new DatabaseSettingsDlg(bench, null, null, null))
                {
                    dlg.Show();
                    timer.Start();
                    ((Button)dlg.Controls.Find("createResultsDbBtn", true).Single()).PerformClick();
                    timer.Dispose();
                }

                using (var connection = new MySqlConnection(local))
                {
                    connection.Open();
                    // ExecuteScalar returns the count as a long, hence 0L.
                    Assert.Equal(0L, new MySqlCommand("SELECT COUNT(*) FROM batch", connection).ExecuteScalar());
                }
            }
            finally { Environment.CurrentDirectory = folder; }
        }
    }
}
