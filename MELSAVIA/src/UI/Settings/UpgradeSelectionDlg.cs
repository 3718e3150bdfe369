/*
 * Runs one-off upgrades on two MySQL databases, a config database and a results database, which
 * the user picks with the two check boxes. Each version button holds fixed ALTER statement lists
 * for each database, runs them through ExecuteCommands (config first, then results), and disables
 * itself once both succeed. The pipe button and the last version step go further: they load
 * entities through an NHibernate session and rewrite stored values. While work runs, ActivityStart
 * shows a busy window on its own thread and ActivityEnd closes it; the form and formThread fields
 * carry that window between the two calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using MySql.Data.MySqlClient;

namespace MELSAVIA.UI.Settings
{
    // Dialog for forcing DB updates after a version upgrade.
    public partial class UpgradeSelectionDlg : Form
    {
        /// <summary>
        /// Logger keyed to this class's type; ExecuteCommands writes SQL failures to it.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private int batchFrom 		       = 0;
        private int batchTo 		       = 0;
        /// <summary>
        /// Set by ActivityStart and cleared by ActivityEnd; a null here means no busy window is
        /// showing.
        /// </summary>
        private Shared.ModelessActivityForm form = null;
        /// <summary>
        /// Thread that runs the busy window's ShowDialog loop; ActivityEnd joins it so the window
        /// is fully closed before the UI thread shows its own message box.
        /// </summary>
        private Thread formThread				 = null;

        public UpgradeSelectionDlg()
        {
            InitializeComponent();

            // Both databases are selected by default, so a version button runs every statement
            // list it holds unless the user unchecks one.
            upgradeConfigDBCheckBox.Checked      = true;
            upgradeResultsDBCheckBox.Checked     = true;
        }

        // Shows a modeless activity form
        private void ActivityStart() {
            // A new window is created on each call; calling this twice without ActivityEnd would
            // overwrite the fields and lose the first window's thread.
            form       = new Shared.ModelessActivityForm();
            form.Message         = "Upgrading database";
            form.FontFamily      = "Arial";
            form.FontSize        = 24;
            form.FontStyle       = FontStyle.Regular;
            form.BackgroundColor = Color.Green;
            // ShowDialog runs its own message loop on this separate thread, so the busy window
            // keeps repainting while the UI thread is blocked by the synchronous SQL or NHibernate
            // work.
            formThread = new Thread(() => form.ShowDialog());
            formThread.Start();
        }

        // Closes the modeless activity form
        private void ActivityEnd() {
            // Guards against a second call: ExecuteCommands and RoundFlowsAfterConversionToDbl
            // call this on error, and a later call then finds both fields null and only resets
            // them.
            if (form != null && formThread != null) {
                // CloseForm is called directly with a null sender, as an event handler would be;
                // Join then waits for ShowDialog to return on the window's thread.
                form.CloseForm(null, new EventArgs());
                formThread.Join();
            }
            form       = null;
            formThread = null;
        }

        // Executes SQL commands which do not return a result set.
        bool ExecuteCommands(MySqlConnection dbConn, string[] commands)
        {
            // An empty list counts as success without opening a connection; the version handlers
            // also skip the call for empty lists.
            if (commands.Length == 0)
                return true;

            bool errOccurred = false;
            try
            {
                // The connection is opened here and closed in finally, so callers pass a new,
                // unopened MySqlConnection each time.
                dbConn.Open();
                foreach (string cmd in commands)
                {
                    // Each statement runs on its own command object; no transaction wraps the
                    // list, so statements that ran before a failing one remain applied.
                    MySqlCommand dbCommand = dbConn.CreateCommand();
                    dbCommand.CommandText = cmd;
                    dbCommand.ExecuteNonQuery();
                    dbCommand.Dispose();
                }
                // Reached only when every statement ran, so the method returns true on success and
                // false after any exception.
                errOccurred = true;
            }
            catch (Exception ex)
            {
                // Logs the outer message and, when present, the inner one, which MySQL client
                // errors often wrap.
                log.ErrorFormat(String.Format("Exception when upgrading DB: {0}", ex.Message));
                if (ex.InnerException != null)
                    log.ErrorFormat(string.Format("Inner exception: {0}", ex.InnerException.Message));

                // The busy window is closed before the error box appears, so the box is not hidden
                // behind it; the calling handler then skips its own ActivityEnd because this
                // method returned false.
                ActivityEnd();
                MessageBox.Show(String.Format("Exception {0}", ex.Message),
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Runs on both paths; if Open itself threw, Close is still called on the unopened
                // connection.
                dbConn.Close();
            }

            // For example, re-running the 3.7-to-3.8 step makes MySQL reject the ADD of an
            // existing column, so this returns false and the button stays enabled.
            return errOccurred;
        }

		// Pipe edges are stored as name~x~name~y. The component names are replaced by the
		// component IDs, giving id~x~id~y.
        private void upgradePipesButton_Click(object sender, EventArgs e)
        {
            // Unlike the version buttons, this ignores both check boxes and always works on the
            // config (CAPP) session.
            ActivityStart();

            try
            {
                var session = DB.CreateSession(Common.DBKind.CAPP);
                // All components are loaded once so that GetId can resolve every pipe endpoint by
                // a linear search without further queries.
                IList<Config.Entities.Component> components = session.QueryOver<Config.Entities.Component>().List();
                // Only components of this class hold pipe edges; each one's Parameters text is
                // rewritten in place.
                IList<Config.Entities.Component> pipes      = session.QueryOver<Config.Entities.Component>().Where(x => x.ClassName == "Various.Drawing.Pipes").List();

                foreach (var pipe in pipes)
                {
                    // Unchanged edges are written back as they were, so every pipe is saved
                    // whether or not any of its edges changed.
                    pipe.Parameters = UpgradePipes(pipe.Parameters, components);
                    session.SaveOrUpdate(pipe);
                }
                // Flush sends all pending updates at once; if it throws, the catch below reports
                // the failure and closes the busy window.
                session.Flush();

                ActivityEnd();
                MessageBox.Show("Upgrade completed", "", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
			catch (Exception ex)
			{
                // Closes the busy window on any failure from the query, the rewrite or the flush
                // before showing the error.
                ActivityEnd();
                MessageBox.Show(string.Format("Upgrade failed:\r\n{0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

		/// <summary>
		/// Copies the text between string tags unchanged and passes only each tag's inner text to
		/// UpgradeOnePipe. For example, "&lt;a&gt;&lt;string&gt;P1~1~P2~2&lt;/string&gt;&lt;/a&gt;"
		/// with P1 as Id 7 and P2 as Id 9 becomes
		/// "&lt;a&gt;&lt;string&gt;7~1~9~2&lt;/string&gt;&lt;/a&gt;".
		/// </summary>
		private string UpgradePipes(string parameters, IList<Config.Entities.Component> components)
		{
            StringBuilder sb = new StringBuilder();
            int cur = 0;

            // cur marks how far the input has been copied into sb; each step appends from cur up
            // to and including the next tag.
            var idx = parameters.IndexOf("<string>", cur);
            while (idx >= 0)
            {
                // Appends everything up to and including the opening tag, so the text between
                // pairs is kept verbatim.
                sb.Append(parameters.Substring(cur, idx - cur + "<string>".Length));
                cur = idx + "<string>".Length;
                // Looks for the matching close tag only after the opening tag, so nested or stray
                // opening tags are not treated as pairs.
                idx = parameters.IndexOf("</string>", cur);
                // With no close tag the loop ends with idx negative, and the final append copies
                // the rest after the opening tag unchanged.
                if (idx >= 0)
                {
                    // Only the inner text is converted; the close tag is added back by hand
                    // because the search stopped just before it.
                    sb.Append(UpgradeOnePipe(parameters.Substring(cur, idx - cur), components));
                    sb.Append("</string>");
                    cur = idx + "</string>".Length;
                    idx = parameters.IndexOf("<string>", cur);
                }
            }
            // Copies whatever follows the last processed tag; with no tags at all this is the
            // whole input.
            sb.Append(parameters.Substring(cur));

            return sb.ToString();
        }

		/// <summary>
		/// Converts "name~x~name~y" to "id~x~id~y" only when the edge has exactly four parts and
		/// both names resolve; otherwise it returns the edge as given.
		/// </summary>
		private string UpgradeOnePipe(string edge, IList<Config.Entities.Component> components)
		{
            // Any other shape, such as a name that itself contains '~', gives a count other than
            // four and leaves the edge untouched.
            var parts = edge.Split('~');
            if (parts.Length != 4)
                return edge;

            var nID0 = GetId(parts[0], components);
            var nID1 = GetId(parts[2], components);
            // Zero means the name was not found, so an edge with one unknown endpoint is kept
            // whole rather than half converted. An edge that is already converted, such as
            // "7~1~9~2", stays as it is unless some component is named "7" and some "9".
            if (nID0 == 0 || nID1 == 0)
                return edge;

            // The middle parts at positions 1 and 3 are carried over as they are; only the names
            // at positions 0 and 2 are replaced.
            return String.Format("{0}~{1}~{2}~{3}", nID0, parts[1], nID1, parts[3]);
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name; with duplicate names the first one in list
        /// order wins.
        /// </summary>
        int GetId(string name, IList<Config.Entities.Component> components)
        {
            foreach (var component in components)
                if (component.Name == name)
                    return component.Id;

            // Zero doubles as "not found", so a component whose Id is 0 could not be told apart
            // from a missing one.
            return 0;
        }

        // Upgrades the config db from version 3.1 to version 3.2 by adding temp. control to the test table
        private void upgradeDb_301_302_Button_Click(object sender, EventArgs e)
        {
            // The column is added before DoControlWaterTemp is dropped; if the ADD fails,
            // ExecuteCommands stops and the drop never runs.
            string[] configDBCmds = new string[] {
                "ALTER TABLE `test` ADD `TempControl` VARCHAR(255) CHARACTER SET utf8 COLLATE utf8_unicode_ci NULL DEFAULT NULL AFTER `TempLimHi`;",
                "ALTER TABLE `test` DROP `DoControlWaterTemp`;"
            };
            // This step has nothing for the results database, so checking only that box runs no
            // SQL but still reports success.
            string[] resultsDBCmds = new string[] { };

            // Each version handler rejects the case with neither box checked before starting the
            // busy window.
            if (!upgradeConfigDBCheckBox.Checked && !upgradeResultsDBCheckBox.Checked)
            {
                MessageBox.Show("No database selected");
                return;
            }

            // The busy window is shown before the first connection opens, and ExecuteCommands
            // closes it itself if a statement fails.
            ActivityStart();
            // The && short-circuits, so a failing config list stops the results list from running;
            // a box that is unchecked or a list that is empty counts as passed for its half.
            if ((!upgradeConfigDBCheckBox.Checked || configDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(DB.CurrentBench.ProceduresDBSettings.ConnectionString), configDBCmds)) &&
                (!upgradeResultsDBCheckBox.Checked || resultsDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(Results.DB.ConnectionString), resultsDBCmds)))
            {
                // Success path only; the failure path has already closed the busy window inside
                // ExecuteCommands.
                ActivityEnd();
                MessageBox.Show("DB succesfully upgraded", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The button is disabled only for this dialog instance, which stops a second run
                // of the same ALTERs; after a failure it stays enabled.
                upgradeDb_301_302_Button.Enabled = false;
            }
        }

        // Upgrades the config db from version 3.2 to version 3.3 by changing the flows, volume and test time to doubles
        private void upgradeDb_302_303_Button_Click(object sender, EventArgs e)
        {
            // Changing these columns to DOUBLE widens values stored earlier with less precision;
            // RoundFlowsAfterConversionToDbl in the 3.8-to-3.9 step cleans the extra digits this
            // leaves.
            string[] configDBCmds = new string[] {
                "ALTER TABLE `test` CHANGE `Qtg` `Qtg` DOUBLE NOT NULL DEFAULT '0';",
                "ALTER TABLE `test` CHANGE `Qfrom` `Qfrom` DOUBLE NOT NULL DEFAULT '0';",
                "ALTER TABLE `test` CHANGE `Qto` `Qto` DOUBLE NOT NULL DEFAULT '0';",
                "ALTER TABLE `test` CHANGE `Volume` `Volume` DOUBLE NOT NULL DEFAULT '0';",
                "ALTER TABLE `test` CHANGE `TestTime` `TestTime` DOUBLE NOT NULL DEFAULT '0';",
                "ALTER TABLE `measurementcorrection` CHANGE `Measurement` `Measurement` DOUBLE NOT NULL DEFAULT '0';",
                "ALTER TABLE `measurementcorrection` CHANGE `Correction` `Correction` DOUBLE NOT NULL DEFAULT '0';",
            };
            string[] resultsDBCmds = new string[] { };

            if (!upgradeConfigDBCheckBox.Checked && !upgradeResultsDBCheckBox.Checked)
            {
                MessageBox.Show("No database selected");
                return;
            }

            ActivityStart();
            if ((!upgradeConfigDBCheckBox.Checked || configDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(DB.CurrentBench.ProceduresDBSettings.ConnectionString), configDBCmds)) &&
                (!upgradeResultsDBCheckBox.Checked || resultsDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(Results.DB.ConnectionString), resultsDBCmds)))
            {
                ActivityEnd();
                MessageBox.Show("DB succesfully upgraded", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                upgradeDb_302_303_Button.Enabled = false;
            }
        }

        // Upgrades the config db from version 3.3 to version 3.4 by adding RegVPositions to the output path
        private void upgradeDb_303_304_Button_Click(object sender, EventArgs e)
        {
            // A single added column in the config database; the results list below is empty.
            string[] configDBCmds = new string[] {
                "ALTER TABLE `outputpath` ADD `RegVPositions` VARCHAR(255) NULL DEFAULT NULL AFTER `Scale`;",
            };
            string[] resultsDBCmds = new string[] { };

            if (!upgradeConfigDBCheckBox.Checked && !upgradeResultsDBCheckBox.Checked)
            {
                MessageBox.Show("No database selected");
                return;
            }

            ActivityStart();
            if ((!upgradeConfigDBCheckBox.Checked || configDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(DB.CurrentBench.ProceduresDBSettings.ConnectionString), configDBCmds)) &&
                (!upgradeResultsDBCheckBox.Checked || resultsDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(Results.DB.ConnectionString), resultsDBCmds)))
            {
                ActivityEnd();
                MessageBox.Show("DB succesfully upgraded", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                upgradeDb_303_304_Button.Enabled = false;
            }
        }

        // Upgrades the config db from version 3.4 to version 3.5 by adding a method to the ptest table
        private void upgradeDb_304_305_Button_Click(object sender, EventArgs e)
        {
            // Config database only; adds the column after Evaluate in the ptest table.
            string[] configDBCmds = new string[] {
                "ALTER TABLE `ptest` ADD `Method` VARCHAR(255) NULL DEFAULT NULL AFTER `Evaluate`;",
            };
            string[] resultsDBCmds = new string[] { };

            if (!upgradeConfigDBCheckBox.Checked && !upgradeResultsDBCheckBox.Checked)
            {
                MessageBox.Show("No database selected");
                return;
            }

            ActivityStart();
            if ((!upgradeConfigDBCheckBox.Checked || configDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(DB.CurrentBench.ProceduresDBSettings.ConnectionString), configDBCmds)) &&
                (!upgradeResultsDBCheckBox.Checked || resultsDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(Results.DB.ConnectionString), resultsDBCmds)))
            {
                ActivityEnd();
                MessageBox.Show("DB succesfully upgraded", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                upgradeDb_304_305_Button.Enabled = false;
            }
        }

        // Upgrades the results db from version 3.5 to version 3.6 by changing the date fields in the batch table, adding the save time,
        // and adding Qnames and error limits to the watermeterdata table
        private void upgradeDb_305_306_Button_Click(object sender, EventArgs e)
        {
            string[] configDBCmds = new string[] {};
            // The fourth and fifth statements add columns to watermeterdata; the fifth adds two
            // columns in a single ALTER.
            string[] resultsDBCmds = new string[] {
                 "ALTER TABLE `batch` CHANGE `StartTime` `StartTime` DATETIME NOT NULL DEFAULT '0001-01-01 00:00:00';",
                 "ALTER TABLE `batch` CHANGE `EndTime` `EndTime` DATETIME NOT NULL DEFAULT '0001-01-01 00:00:00';",
                 "ALTER TABLE `batch` ADD `SaveTime` DATETIME NOT NULL DEFAULT '0001-01-01 00:00:00' AFTER `EndTime`;",
                 "ALTER TABLE `watermeterdata` ADD `Qnames` TINYINT(4) NOT NULL DEFAULT '1' AFTER `Mounting`;",
                 "ALTER TABLE `watermeterdata` ADD `ErrLimHiQ` DOUBLE NOT NULL DEFAULT '2' AFTER `Q1_Qmin`, ADD `ErrLimLoQ` DOUBLE NOT NULL DEFAULT '5' AFTER `ErrLimHiQ`;",
            };

            if (!upgradeConfigDBCheckBox.Checked && !upgradeResultsDBCheckBox.Checked)
            {
                MessageBox.Show("No database selected");
                return;
            }

            ActivityStart();
            if ((!upgradeConfigDBCheckBox.Checked || configDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(DB.CurrentBench.ProceduresDBSettings.ConnectionString), configDBCmds)) &&
                (!upgradeResultsDBCheckBox.Checked || resultsDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(Results.DB.ConnectionString), resultsDBCmds)))
            {
                ActivityEnd();
                MessageBox.Show("DB succesfully upgraded", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                upgradeDb_305_306_Button.Enabled = false;
            }
        }

        // Upgrades the results db from version 3.6 to version 3.7 by adding WaterMeterData.PulsesPerLtrAux
        private void upgradeDb_306_307_Button_Click(object sender, EventArgs e)
        {
            // Config list is empty here, so this step only touches the results database when its
            // box is checked.
            string[] configDBCmds = new string[] { };
            string[] resultsDBCmds = new string[] {
                 "ALTER TABLE `watermeterdata` ADD `PulsesPerLtrAux` DOUBLE NOT NULL DEFAULT '1' AFTER `ApprovalInfoAux`;"
            };

            if (!upgradeConfigDBCheckBox.Checked && !upgradeResultsDBCheckBox.Checked)
            {
                MessageBox.Show("No database selected");
                return;
            }

            ActivityStart();
            if ((!upgradeConfigDBCheckBox.Checked || configDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(DB.CurrentBench.ProceduresDBSettings.ConnectionString), configDBCmds)) &&
                (!upgradeResultsDBCheckBox.Checked || resultsDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(Results.DB.ConnectionString), resultsDBCmds)))
            {
                ActivityEnd();
                MessageBox.Show("DB succesfully upgraded", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                upgradeDb_306_307_Button.Enabled = false;
            }
        }

        // Upgrades the config db from version 3.7 to version 3.8 by adding Test.IsFromToInPct
        private void upgradeDb_307_308_Button_Click(object sender, EventArgs e)
        {
            // Adds a boolean column after Qto that defaults to false for existing rows.
            string[] configDBCmds = new string[] {
                "ALTER TABLE `test` ADD `IsFromToInPct` BOOLEAN NOT NULL DEFAULT FALSE AFTER `Qto`;"
            };
            string[] resultsDBCmds = new string[] { };

            if (!upgradeConfigDBCheckBox.Checked && !upgradeResultsDBCheckBox.Checked)
            {
                MessageBox.Show("No database selected");
                return;
            }

            ActivityStart();
            if ((!upgradeConfigDBCheckBox.Checked || configDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(DB.CurrentBench.ProceduresDBSettings.ConnectionString), configDBCmds)) &&
                (!upgradeResultsDBCheckBox.Checked || resultsDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(Results.DB.ConnectionString), resultsDBCmds)))
            {
                ActivityEnd();
                MessageBox.Show("DB succesfully upgraded", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                upgradeDb_307_308_Button.Enabled = false;
            }
        }

        // Upgrades the DBs from version 3.8 to version 3.9
        private void upgradeDb_308_309_Button_Click(object sender, EventArgs e)
        {
            // The only step with statements for both databases; the config list runs first, so a
            // config failure leaves the results column unadded.
            string[] configDBCmds = new string[] {
                "ALTER TABLE `ptest` ADD `FlowId` VARCHAR(255) NOT NULL DEFAULT 'Q3' AFTER `Part`;",
                "ALTER TABLE `component` CHANGE `Parameters` `Parameters` VARCHAR(12000) CHARACTER SET utf8 COLLATE utf8_unicode_ci NULL DEFAULT NULL;"
            };
            // Mirrors the column that the 3.7-to-3.8 step added to the config test table, here on
            // the results testdata table.
            string[] resultsDBCmds = new string[] {
                "ALTER TABLE `testdata` ADD `IsFromToInPct` BOOLEAN NOT NULL DEFAULT FALSE AFTER `Qto`;"
            };

            if (!upgradeConfigDBCheckBox.Checked && !upgradeResultsDBCheckBox.Checked)
            {
                MessageBox.Show("No database selected");
                return;
            }

            ActivityStart();
            if ((!upgradeConfigDBCheckBox.Checked || configDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(DB.CurrentBench.ProceduresDBSettings.ConnectionString), configDBCmds)) &&
                (!upgradeResultsDBCheckBox.Checked || resultsDBCmds.Length == 0 ||
                  ExecuteCommands(new MySqlConnection(Results.DB.ConnectionString), resultsDBCmds)))
            {
                // The flow rounding works on the config database, so it runs only when that box is
                // checked and after all the ALTERs succeeded.
                if (upgradeConfigDBCheckBox.Checked)
                    RoundFlowsAfterConversionToDbl();

                ActivityEnd();
                MessageBox.Show("DB succesfully upgraded", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                upgradeDb_308_309_Button.Enabled = false;
            }
        }

        // When the flows were converted from floats to doubles, a lot of the last digits became corrupt (', 0.000100 00043649673'). This function
        // removes the corupt doubles from the flows in the test-table and measurementcorrection and rounds them.
        void RoundFlowsAfterConversionToDbl()
        {
            // Declared outside the try so that finally can close the session even when
            // CreateSession or a query throws.
            NHibernate.ISession session = null;
            try
            {
                // Uses the config (CAPP) database, the same one whose test and
                // measurementcorrection columns the 3.2-to-3.3 step changed to DOUBLE.
                session = DB.CreateSession(Common.DBKind.CAPP);
                foreach (Config.Entities.Test test in session.QueryOver<Config.Entities.Test>().List())
                {
                    // Rounds the value to float precision and compares text lengths. For example,
                    // 0.000100000004749745 prints as 20 characters while its float "0.0001" has 6;
                    // since 20 is more than 2×6, the value is replaced by 0.0001.
                    string strValue = Convert.ToSingle(test.Qtg).ToString();
                    // Values that are already short, such as 2.5 (3 characters, both ways), fail
                    // the check and are left alone, so running this again changes nothing.
                    if (test.Qtg.ToString().Length > 2*strValue.Length)
                        test.Qtg = double.Parse(strValue);

                    strValue = Convert.ToSingle(test.Qfrom).ToString();
                    if (test.Qfrom.ToString().Length > 2 * strValue.Length)
                        test.Qfrom = double.Parse(strValue);

                    strValue = Convert.ToSingle(test.Qto).ToString();
                    if (test.Qto.ToString().Length > 2 * strValue.Length)
                        test.Qto = double.Parse(strValue);

                    strValue = Convert.ToSingle(test.Volume).ToString();
                    if (test.Volume.ToString().Length > 2 * strValue.Length)
                        test.Volume = double.Parse(strValue);

                    strValue = Convert.ToSingle(test.TestTime).ToString();
                    if (test.TestTime.ToString().Length > 2 * strValue.Length)
                        test.TestTime = double.Parse(strValue);

                    // Every row is saved, changed or not; the actual UPDATEs are sent by the Flush
                    // after both loops.
                    session.SaveOrUpdate(test);
                }
                // The same length test is applied to both numeric columns of every measurement
                // correction row.
                foreach (Config.Entities.MeasurementCorrection mc in session.QueryOver<Config.Entities.MeasurementCorrection>().List())
                {
                    string strValue = Convert.ToSingle(mc.Measurement).ToString();
                    if (mc.Measurement.ToString().Length > 2*strValue.Length)
                        mc.Measurement = double.Parse(strValue);

                    strValue = Convert.ToSingle(mc.Correction).ToString();
                    if (mc.Correction.ToString().Length > 2*strValue.Length)
                        mc.Correction = double.Parse(strValue);

                    session.SaveOrUpdate(mc);
                }
                // A single flush writes all changes; an exception here is caught below like any
                // other.
                session.Flush();
            }
			catch (Exception ex)
			{
                // Closes the busy window early; the caller's later ActivityEnd then finds both
                // fields null and only resets them.
                ActivityEnd();
                MessageBox.Show(string.Format("Test flow rounding after a conversion to double failed:\r\n{0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // The session is closed here on both paths, unlike in the pipe handler, where the
                // session is not closed.
                if (session != null && session.IsOpen)
                    session.Close();
            }
        }
    }
}
