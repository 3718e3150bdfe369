/*
 * Edits the four database settings in a DatabaseSettings object: Load fills the controls from
 * `bench`, and UpdateBenchFromUIControls copies them back when OK is pressed. The create and
 * import buttons also copy the controls into `bench` first, so they act on the values currently
 * typed. They refuse any server that is not local, ask the user to confirm, and then drive the
 * mysql command-line client through ExecuteMySqlCmd to drop and recreate the database. After that,
 * a create button builds an empty schema through a library call, and an import button runs a dump
 * file into the new database. Any of these operations sets CurrentDBChanged if it targets a
 * connection string equal to one the caller passed in as current. During an import, a busy message
 * runs on its own thread; DBImportMessageStart must be called before DBImportMessageEnd.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Common;
using Config;
using MELSAVIA.UI.Shared;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using MELSAVIA.Resources;
using Results;

namespace MELSAVIA.UI.Settings
{
    /// <summary>
    /// Модальный диалог для задания установок стенда
    /// </summary>
    public partial class DatabaseSettingsDlg : Form
    {
        /// <summary>
        /// Progress lines and each command sent to the client are logged at Error and Warn level,
        /// and import failures at Fatal level.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DatabaseSettingsDlg));

        /// <summary>
        /// This is a relative path, so it resolves against the process's current directory.
        /// ExecuteMySqlCmd writes the password here before each client run and deletes it
        /// afterwards. Every catch block also deletes it, in case an exception left it behind.
        /// </summary>
        const string CredFileName = @"tempfile";
        /// <summary>
        /// The dialog reads from and writes into this object. Cancel does not undo values already
        /// written by a create or import button, because those buttons call
        /// UpdateBenchFromUIControls first.
        /// </summary>
        DatabaseSettings bench;
        /// <summary>
        /// The three current strings are compared to a target by exact string equality. A
        /// connection string that differs only in spacing or letter case does not count as current.
        /// </summary>
        private string currentConfigDBConnStr;
        private string currentResultsDBConnStr;
        private string currentEventsDBConnStr;

        /// <summary>
        /// This starts false and is set to true by any create or import whose target equals a
        /// current string. Nothing here resets it. It is set before the drop runs, so it stays true
        /// even if the operation then fails.
        /// </summary>
        public bool CurrentDBChanged;

        /// <summary>
        /// The busy message and the thread that shows it form a pair. DBImportMessageStart sets
        /// both, and DBImportMessageEnd clears both.
        /// </summary>
        private ModelessActivityForm form;
        private Thread formThread;

        /// <summary>
        /// Only the arguments are stored here; the controls are filled in Load, after
        /// InitializeComponent has created them.
        /// </summary>
        public DatabaseSettingsDlg(DatabaseSettings bench, string currentConfigDBConnStr, string currentResultsDBConnStr, string currentEventsDBConnStr)
        {
            this.bench = bench;
            this.currentConfigDBConnStr = currentConfigDBConnStr;
            this.currentResultsDBConnStr = currentResultsDBConnStr;
            this.currentEventsDBConnStr = currentEventsDBConnStr;
            this.CurrentDBChanged = false;
            InitializeComponent();
        }
               
        /// <summary>
        /// Runs from Load and replaces the texts that InitializeComponent applied from resources
        /// with the localized strings.
        /// </summary>
        private void Localize()
        {
            Text = Strings.Test_Bench_Databases_Specification;
            label1.Text = Strings.Test_bench_name;            
            realBenchCheckBox.Text = Strings.Test_bench_is_controlled_by_this_computer;
            dbTypeLabel.Text = Strings.Database_type;
            connectionStringLabel.Text = Strings.Connection_string;
            configLabel.Text = Strings.Configuration;
            resultsLabel.Text = Strings.Results;
            usersLabel.Text = Strings.Users;
            testConnConfigDbBtn.Text = Strings.Test_connection;
            testConnResultsDbBtn.Text = Strings.Test_connection;
            testConnEventsDbBtn.Text = Strings.Test_connection;
            testConnUsersDbBtn.Text = Strings.Test_connection;
            createConfigDbBtn.Text = Strings.Create_DB;
            createResultsDbBtn.Text = Strings.Create_DB;
            createEventsDbBtn.Text = Strings.Create_DB;
            importConfigDbBtn.Text = Strings.Import_DB;
            importResultsDbBtn.Text = Strings.Import_DB;
            importEventsDbBtn.Text = Strings.Import_DB;
            okButton.Text = Strings.OkBtnText;
            cancelButton.Text = Strings.CancelBtnText;
        }

        private void DatabaseSettingsDlg_Load(object sender, EventArgs e)
        {            
            // Localize runs before the values are filled in, so only captions are touched here and
            // the data fields are untouched.
            Localize();

            benchNameTextBox.Text = this.bench.BenchName;           
            
            this.realBenchCheckBox.Checked = this.bench.IsRealBench;

            // The loop adds DBType values 0, 1 and 2 in order to every combo box, so each item's
            // index equals its enum value. For example, a stored DbType whose value is 2 selects
            // the third item. A stored value outside 0..2 makes the SelectedIndex setter throw
            // ArgumentOutOfRangeException.
            for (int i = 0; i < 3; ++i)
            {
                DBType dbType = (DBType)i;
                configDbTypeComboBox.Items.Add(dbType);
                resultsDbTypeComboBox.Items.Add(dbType);
                eventsDbTypeComboBox.Items.Add(dbType);
                usersDbTypeComboBox.Items.Add(dbType);
            }
            this.configDbTypeComboBox.SelectedIndex = (int)this.bench.ProceduresDBSettings.DbType;
            this.resultsDbTypeComboBox.SelectedIndex = (int)this.bench.WaterMetersDBSettings.DbType;
            this.eventsDbTypeComboBox.SelectedIndex = (int)this.bench.EventsDBSettings.DbType;
            this.usersDbTypeComboBox.SelectedIndex = (int)this.bench.UsersDBSettings.DbType;

            this.configDbConnectionStringTextBox.Text = this.bench.ProceduresDBSettings.ConnectionString;
            this.resultsDbConnectionStringTextBox.Text = this.bench.WaterMetersDBSettings.ConnectionString;
            this.eventsDbConnectionStringTextBox.Text = this.bench.EventsDBSettings.ConnectionString;
            this.usersDbConnectionStringTextBox.Text = this.bench.UsersDBSettings.ConnectionString;
        }

        /// <summary>
        /// Copies every control into `bench`. It runs on OK and at the start of each create or
        /// import, so those buttons see edits that have not yet been confirmed.
        /// </summary>
        private bool UpdateBenchFromUIControls()
        {
            bool res = true;

            bench.BenchName = benchNameTextBox.Text; 
            bench.IsRealBench = realBenchCheckBox.Checked;
            bench.ProceduresDBSettings.ConnectionString = configDbConnectionStringTextBox.Text;
            bench.WaterMetersDBSettings.ConnectionString = resultsDbConnectionStringTextBox.Text;
            bench.EventsDBSettings.ConnectionString = eventsDbConnectionStringTextBox.Text;
            bench.UsersDBSettings.ConnectionString = usersDbConnectionStringTextBox.Text;
            // This reverses the mapping made in Load, so each index casts back to the enum value
            // stored at that position.
            bench.ProceduresDBSettings.DbType = (DBType)this.configDbTypeComboBox.SelectedIndex;
            bench.WaterMetersDBSettings.DbType = (DBType)this.resultsDbTypeComboBox.SelectedIndex;
            bench.EventsDBSettings.DbType = (DBType)this.eventsDbTypeComboBox.SelectedIndex;
            bench.UsersDBSettings.DbType = (DBType)this.usersDbTypeComboBox.SelectedIndex;

            return res;
        }        
        
        /// <summary>
        /// The button's own DialogResult is OK, so the form would close with OK even without this
        /// handler; the handler writes the settings first.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (UpdateBenchFromUIControls())
            {
                // выставляем результат диалога и закрываем его
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // Resetting the result to None keeps a modal form open, even though the button's
                // DialogResult had already been set to OK before Click fired.
                this.DialogResult = DialogResult.None;
            }          
        }
        
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void testConnConfigDbBtn_Click(object sender, EventArgs e)
        {

        }

        private void testConnResultsDbBtn_Click(object sender, EventArgs e)
        {

        }

        private void testConnEventsDbBtn_Click(object sender, EventArgs e)
        {

        }

        private void testConnUsersDbBtn_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The steps run in this order: copy the controls, confirm the overwrite, check that the
        /// server is local, flag a current database, drop and recreate it through the client, and
        /// then build the empty configuration schema.
        /// </summary>
        private void createConfigDbBtn_Click(object sender, EventArgs e)
        {
            if (!UpdateBenchFromUIControls())
            {
                return;
            }
            if (MessageBox.Show(Strings.DB_will_be_overwritten + Environment.NewLine + Strings.Do_you_want_to_proceed, Strings.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) !=  DialogResult.OK)
            {
                return;
            }            
            try
            {
                string connectionString = bench.ProceduresDBSettings.ConnectionString;
                // The remote check runs inside the try block, after the confirmation. A refusal
                // returns without touching the database or the flag.
                if (RefusesRemoteServer(connectionString))
                    return;
                string databaseName = DatabaseSettings.GetDBName(connectionString);
                string userName = DatabaseSettings.GetDBUser(connectionString);
                string password = DatabaseSettings.GetDBPassword(connectionString);

                if (connectionString == currentConfigDBConnStr || connectionString == currentResultsDBConnStr || connectionString== currentEventsDBConnStr)
                {
                    CurrentDBChanged = true;
                }

                // The wait cursor is set only after the parsing succeeds. Both the success path
                // and the catch block restore the default cursor.
                Cursor.Current = Cursors.WaitCursor;         

                log.ErrorFormat("Going to create an empty configuration database '{0}'", databaseName);
                // EscapeIdentifier doubles any backtick so that the name stays a single quoted
                // identifier. For example, a`b becomes `a``b`. If the drop throws, the create does
                // not run.
                ExecuteMySqlCmd(string.Format("DROP DATABASE IF EXISTS `{0}`;", EscapeIdentifier(databaseName)), userName, password);
                ExecuteMySqlCmd(string.Format("CREATE DATABASE `{0}` CHARACTER SET utf8 COLLATE utf8_unicode_ci;", EscapeIdentifier(databaseName)), userName, password);
                // The schema step gets the selected DbType, while the drop and create above always
                // go through the mysql client.
                FluentCommon.CreateEmptyConfigDB(bench.ProceduresDBSettings.DbType, connectionString);
                log.ErrorFormat("An empty configuration database '{0}' was created", databaseName);

                MessageBox.Show(Strings.DB_was_successfully_created, Strings.Notification);
                Cursor.Current = Cursors.Default;
                // Leaving DialogResult at None keeps the dialog open after a create, so the user
                // can still choose OK or Cancel.
                DialogResult = DialogResult.None;
            }
            catch (Exception ex)
            {
                // ExecuteMySqlCmd can throw after writing the credential file but before deleting
                // it, for example when the process fails to start, so the file is removed here.
                if (File.Exists(CredFileName))
                {
                    File.Delete(CredFileName);
                }
                Cursor.Current = Cursors.Default;
                // Only one level of inner exception is added to the message. Deeper causes are not
                // shown.
                string message = $"{Strings.Error_while_creating_DB_Reason}{Environment.NewLine}{ex.Message}";
                if (ex.InnerException != null)
                {
                    message += Environment.NewLine + ex.InnerException.Message;
                }
                MessageBox.Show(message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Same sequence as createConfigDbBtn_Click, targeting the results settings.
        /// </summary>
        private void createResultsDbBtn_Click(object sender, EventArgs e)
        {
            if (!UpdateBenchFromUIControls())
            {
                return;
            }                      
            if (MessageBox.Show(Strings.DB_will_be_overwritten + Environment.NewLine + Strings.Do_you_want_to_proceed, Strings.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }
            try
            {
                string connectionString = bench.WaterMetersDBSettings.ConnectionString;
                if (RefusesRemoteServer(connectionString))
                    return;
                string databaseName = DatabaseSettings.GetDBName(connectionString);
                string userName = DatabaseSettings.GetDBUser(connectionString);
                string password = DatabaseSettings.GetDBPassword(connectionString);

                if (connectionString == currentConfigDBConnStr || connectionString == currentResultsDBConnStr || connectionString == currentEventsDBConnStr)
                {
                    CurrentDBChanged = true;
                }

                Cursor.Current = Cursors.WaitCursor;

                log.ErrorFormat("Going to create an empty results database '{0}'", databaseName);
                ExecuteMySqlCmd(string.Format("DROP DATABASE IF EXISTS `{0}`;", EscapeIdentifier(databaseName)), userName, password);
                ExecuteMySqlCmd(string.Format("CREATE DATABASE `{0}` CHARACTER SET utf8 COLLATE utf8_unicode_ci;", EscapeIdentifier(databaseName)), userName, password);

                // CreateEmptyDB takes no arguments, so the type and connection string are set on
                // Results.DB first. These are shared static settings, and they stay set after the
                // dialog closes.
                Results.DB.DbType = bench.WaterMetersDBSettings.DbType;
                Results.DB.ConnectionString = connectionString;
                Results.DB.CreateEmptyDB();
                log.ErrorFormat("An empty results database '{0}' was created", databaseName);

                MessageBox.Show(Strings.DB_was_successfully_created, Strings.Notification);
                Cursor.Current = Cursors.Default;
                DialogResult = DialogResult.None;
            }
            catch (Exception ex)
            {
                if (File.Exists(CredFileName))
                {
                    File.Delete(CredFileName);
                }
                Cursor.Current = Cursors.Default;
                string message = $"{Strings.Error_while_creating_DB_Reason}{Environment.NewLine}{ex.Message}";
                if (ex.InnerException != null)
                {
                    message += Environment.NewLine + ex.InnerException.Message;
                }
                MessageBox.Show(message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Same sequence as createConfigDbBtn_Click, targeting the events settings.
        /// </summary>
        private void createEventsDbBtn_Click(object sender, EventArgs e)
        {
            if (!UpdateBenchFromUIControls())
            {
                return;
            }
            if (MessageBox.Show(Strings.DB_will_be_overwritten + Environment.NewLine + Strings.Do_you_want_to_proceed, Strings.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }
            try
            {
                string connectionString = bench.EventsDBSettings.ConnectionString;
                if (RefusesRemoteServer(connectionString))
                    return;
                string databaseName = DatabaseSettings.GetDBName(connectionString);
                string userName = DatabaseSettings.GetDBUser(connectionString);
                string password = DatabaseSettings.GetDBPassword(connectionString);

                if (connectionString == currentConfigDBConnStr || connectionString == currentResultsDBConnStr || connectionString == currentEventsDBConnStr)
                {
                    CurrentDBChanged = true;
                }
                Cursor.Current = Cursors.WaitCursor;

                log.ErrorFormat("Going to create an empty events database '{0}'", databaseName);
                ExecuteMySqlCmd(string.Format("DROP DATABASE IF EXISTS `{0}`;", EscapeIdentifier(databaseName)), userName, password);
                ExecuteMySqlCmd(string.Format("CREATE DATABASE `{0}` CHARACTER SET utf8 COLLATE utf8_unicode_ci;", EscapeIdentifier(databaseName)), userName, password);

                // The global:: prefix resolves Events from the root namespace rather than from any
                // Events name nested under MELSAVIA.
                global::Events.DB.DbType = bench.EventsDBSettings.DbType;
                global::Events.DB.ConnectionString = connectionString;
                global::Events.DB.CreateEmptyDB();
                log.ErrorFormat("An empty events database '{0}' was created", databaseName);

                MessageBox.Show(Strings.DB_was_successfully_created, Strings.Notification);
                Cursor.Current = Cursors.Default;
                DialogResult = DialogResult.None;
            }
            catch (Exception ex)
            {
                if (File.Exists(CredFileName))
                {
                    File.Delete(CredFileName);
                }
                Cursor.Current = Cursors.Default;
                string message = $"{Strings.Error_while_creating_DB_Reason}{Environment.NewLine}{ex.Message}";
                if (ex.InnerException != null)
                {
                    message += Environment.NewLine + ex.InnerException.Message;
                }
                MessageBox.Show(message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// The remote check runs before the file dialog, so a non-local server is refused before
        /// the user picks a file. Nothing happens unless the user picks a file and answers Yes.
        /// </summary>
        private void importConfigDbBtn_Click(object sender, EventArgs e)
        {
            if (!UpdateBenchFromUIControls())
            {
                return;
            }

            string connectionString = bench.ProceduresDBSettings.ConnectionString;

            if (RefusesRemoteServer(connectionString))
                return;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = $"C:\\MELSAVIA\\DbBackups\\";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (MessageBox.Show(String.Format(Strings.Do_you_want_to_restore_configuration_DB_from_file_0_qm, ofd.FileName), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The busy message is shown before the import. If the import fails,
                    // ImportDatabase closes the message itself, and DBImportMessageEnd then finds
                    // nothing left to close.
                    DBImportMessageStart("Importing database with configuration");
                    ImportDatabase(connectionString, ofd.FileName);
                    DBImportMessageEnd();
                }
            }

        }

        /// <summary>
        /// Same flow as importConfigDbBtn_Click, targeting the results settings.
        /// </summary>
        private void importResultsDbBtn_Click(object sender, EventArgs e)
        {
            if (!UpdateBenchFromUIControls())
            {
                return;
            }
            
            string connectionString = bench.WaterMetersDBSettings.ConnectionString;

            if (RefusesRemoteServer(connectionString))
                return;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = $"C:\\MELSAVIA\\DbBackups\\";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (MessageBox.Show(String.Format(Strings.Do_you_want_to_restore_results_DB_from_file_0_qm, ofd.FileName), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DBImportMessageStart("Importing DB with Results");
                    ImportDatabase(connectionString, ofd.FileName);
                    DBImportMessageEnd();
                }
            }
        }

        /// <summary>
        /// Same flow as importConfigDbBtn_Click, targeting the events settings.
        /// </summary>
        private void importEventsDbBtn_Click(object sender, EventArgs e)
        {
            if (!UpdateBenchFromUIControls())
            {
                return;
            }

            string connectionString = bench.EventsDBSettings.ConnectionString;

            if (RefusesRemoteServer(connectionString))
                return;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = $"C:\\MELSAVIA\\DbBackups\\";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (MessageBox.Show(String.Format(Strings.Do_you_want_to_restore_events_DB_from_file_0_qm, ofd.FileName), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                        DBImportMessageStart("Importing DB with Events");
                        ImportDatabase(connectionString, ofd.FileName);
                        DBImportMessageEnd();                    
                }
            }
        }

        /// <summary>
        /// The mysql client of ExecuteMySqlCmd works on this machine only, so a database on another
        /// server is neither created nor imported here: the user is told so and true is returned.
        /// </summary>
        private static bool RefusesRemoteServer(string connectionString)
        {
            string dbServer = DatabaseSettings.GetDBServer(connectionString);
            // Only these two exact host strings count as local, and the comparison is
            // case-sensitive, so LOCALHOST is refused. A null server name is also refused.
            if (dbServer != "localhost" && dbServer != "127.0.0.1")
            {
                MessageBox.Show(Strings.Remote_database_cannot_be_imported, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }

        private void DBImportMessageStart(string message)
        {
            // The message form is built here and shown with ShowDialog on a new thread. That
            // thread's own message loop keeps the form painted while the UI thread is blocked
            // waiting for the client in ImportDatabase.
            form = new ModelessActivityForm
            {
                Message = message,
                FontFamily = "Arial",
                FontSize = 24,
                FontStyle = FontStyle.Regular,
                BackgroundColor = Color.RoyalBlue
            };

            // Nothing here waits for the form to appear, so DBImportMessageEnd may run before
            // ShowDialog has started.
            formThread = new Thread(() => form.ShowDialog());
            formThread.Start();
        }

        private void DBImportMessageEnd()
        {
            // CloseForm asks the form to close, and Join then blocks until ShowDialog returns on
            // the other thread. Clearing both fields afterwards makes a second call do nothing.
            if (form != null && formThread != null)
            {
                form.CloseForm(null, new EventArgs());
                formThread.Join();
            }
            form = null;
            formThread = null;
        }

        /// <summary>
        /// Drops and recreates the target database, then has the client run every statement in the
        /// chosen file against it. Errors are reported here rather than passed to the caller.
        /// </summary>
        private void ImportDatabase(string connectionString, string inputFileName)
        {            
            string databaseName = DatabaseSettings.GetDBName(connectionString);
            string userName = DatabaseSettings.GetDBUser(connectionString);
            string password = DatabaseSettings.GetDBPassword(connectionString);

            try
            {
                if (connectionString == currentConfigDBConnStr || connectionString == currentResultsDBConnStr || connectionString == currentEventsDBConnStr)
                {
                    CurrentDBChanged = true;
                }

                log.ErrorFormat("Going to import database '{0}' from file {1}", databaseName, inputFileName);
                ExecuteMySqlCmd(string.Format("DROP DATABASE IF EXISTS `{0}`;", EscapeIdentifier(databaseName)), userName, password);
                ExecuteMySqlCmd(string.Format("CREATE DATABASE `{0}` CHARACTER SET utf8 COLLATE utf8_unicode_ci;", EscapeIdentifier(databaseName)), userName, password);
                // SOURCE is a mysql client command that reads and executes the statements in a
                // file. The fourth argument adds --database, so statements without a database
                // qualifier land in the newly created database.
                ExecuteMySqlCmd(string.Format("SOURCE {0}", inputFileName), userName, password, databaseName);
                log.ErrorFormat("Database {0} was imported from file {1}", databaseName, inputFileName);
            }
            catch (Exception ex)
            {
                // Import failures are logged and shown, and nothing is rethrown. The busy message
                // closes first, so that it does not cover the error box; the caller's
                // DBImportMessageEnd then finds nothing left to close.
                if (File.Exists(CredFileName))
                {
                    File.Delete(CredFileName);
                }
                log.FatalFormat("Failed to import database '{0}' from file {1}: {2}", databaseName, inputFileName, ex.Message);
                DBImportMessageEnd();
                MessageBox.Show(ex.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only backticks are changed. A null name stays null, and string.Format would print it as
        /// nothing.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name?.Replace("`", "``");
        }

        /// <summary>
        /// Passing null means no --database argument, which suits DROP and CREATE, since both name
        /// their database themselves.
        /// </summary>
        private void ExecuteMySqlCmd(string command, string userName, string password)
        {
            ExecuteMySqlCmd(command, userName, password, null);
        }

        /// <summary>
        /// Runs one command through the mysql client. The password goes in an option file rather
        /// than on the command line, the command and then exit are written to standard input, and
        /// the method waits for the client to finish. It throws if the client's exit code is not
        /// zero.
        /// </summary>
        private void ExecuteMySqlCmd(string command, string userName, string password, string databaseToBeUsed)
        {
            using (TextWriter writer = new StreamWriter(CredFileName))
            {
                writer.WriteLine("[client]");
                // The value is quoted so that spaces in the password survive option-file parsing.
                // The [client] header makes the client read this section.
                writer.WriteLine(string.Format("password=\"{0}\"", password));
            }

            string MySqlPath = $@"C:\xampp\mysql\bin\mysql.exe";

            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = MySqlPath;
            // An empty name is treated like null and also omits --database.
            if (string.IsNullOrEmpty(databaseToBeUsed))
            {
                proc.StartInfo.Arguments = string.Format("--defaults-file={0} --user={1} --host=localhost --protocol=tcp --port=3306 --default-character-set=utf8", CredFileName, userName);
            }
            else
            {
                proc.StartInfo.Arguments = string.Format("--defaults-file={0} --user={1} --host=localhost --protocol=tcp --port=3306 --default-character-set=utf8 --database={2}", CredFileName, userName, databaseToBeUsed);
            }
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardOutput = false;
            // Standard input is redirected so the command can be written to it. Output is not
            // redirected and the window is not hidden, so the client prints to its own console
            // window.
            proc.StartInfo.RedirectStandardInput = true;
            proc.StartInfo.CreateNoWindow = false;
            proc.Start();
            proc.StandardInput.WriteLine(command);
            log.Warn(command);
            // Sending exit ends the client session, so WaitForExit returns once the command has
            // been processed.
            proc.StandardInput.WriteLine("exit");
            proc.WaitForExit();

            // The file is deleted before the exit code is checked, so it is removed on both the
            // success and failure paths.
            if (File.Exists(CredFileName))
            {
                File.Delete(CredFileName);
            }
            if (proc.ExitCode != 0)
            {
                // A statement that fails makes the client exit with a non-zero code. That code
                // becomes this exception, which the callers' catch blocks show to the user.
                throw new Exception(string.Format("mysql exited with code {0}", proc.ExitCode));
            }
        }
    }
}
