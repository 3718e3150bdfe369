using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELSAVIA.Resources;
using MELSAVIA.UI;
using MELSAVIA.UI.Shared;
using MELSAVIA.UI.Settings;
using Common;
using Users;
using Users.Entities;
using Users.Forms;
using NHibernate;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Diagnostics;
using log4net;
using log4net.Config;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using System.Security.Principal;

namespace MELSAVIA
{
    public  class Program
    {
        public const string HomeDir = @"C:\Melsavia\";                   // Application home directory
        public const string ConfigDir = @"C:\Melsavia\Cfg\";             // Configuration data directory
        public const string GraphsDir = @"C:\Melsavia\Graphs\";          // Directory where operative graphs are saved
        public const string ImagesDir = @"C:\Melsavia\Images\";          // Directory where normal images are saved
        public const string TempImagesDir = @"C:\Melsavia\Images\Temp\"; // Directory where temporary images are saved
        public static string ExecutableDir;                         // Original directory of an exe file - used at search for files to be installed into ConfigDir
        private static ILog log;                                    // Global log provider
        private const string log4netConfigFName = "log4netConfig.xml";  // Name of configuration file for log4net
        public static string Version;
        public static DateTime BuildDateTime;

        /// <summary>
        /// Configuration related to the local machine
        /// </summary>
        public static LocalSettings LocalSettings;
        public const string LocalSettingsFileName = @"config.xml";
        public const string LocalSettingsBackupName = @"config.backup.xml";

        // Determines the test mode at login dialog - phrases 'Alternate culture' and 'Real benches'
        public static CultureInfo AltCulture;
        
        // List of procedures arisen from the last user name and password entered in LoginDlg
        private static IList<Config.Entities.Procedure> listOfProcedures;
        public static Config.Entities.Procedure SelectedProcedure;  // A particular procedure record selected by the user
        public static UI.MainWnd MainWnd;
        // We must use a different thread for the kind of dialog that the user may not close before 
        // the program is loaded (may be done in a few seconds) - the dialog is illegally closed when
        // program is loaded.
        static ModelessActivityForm form;
        static Thread formThread;

        [STAThread]
        static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(MyHandler);

            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            ExecutableDir = Path.GetDirectoryName(executingAssembly.Location);

            System.Version version = executingAssembly.GetName().Version;
            Version = String.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
            BuildDateTime = (new FileInfo(executingAssembly.Location)).LastWriteTime;

            // Directory for possible configuration data installed by running the installer for this application
            string installDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar
                + @"TestBenchFramework" + Path.DirectorySeparatorChar;
            string SampleConfigDir = Application.StartupPath + Path.DirectorySeparatorChar
                + @"SampleConfig" + Path.DirectorySeparatorChar;

            try
            {
                if (!Directory.Exists(ConfigDir))
                {
                    Directory.CreateDirectory(ConfigDir);           // Create and enter the directory for configuration data

                    Environment.CurrentDirectory = ConfigDir;
                    if (Directory.Exists(installDir))
                    {
                        // Application config data were installed by running the installer.
                        // The installed data will be used as an initial configuration. The installation
                        // folder then will not be used any more (will be removed).

                        // Install to ConfigDir
                        // Use the backup file manually renamed.
                        // The backup file may be created with the backup button
                        if (File.Exists(installDir + LocalSettingsFileName))
                        {
                            File.Copy(installDir + LocalSettingsFileName, @"C:\Melsavia\Cfg\" + "config.xml");
                        }
                        else if (File.Exists(installDir + LocalSettingsBackupName))
                        {
                            File.Copy(installDir + LocalSettingsBackupName, @"C:\Melsavia\Cfg\" + "config.xml");
                        }
                        else if (File.Exists(SampleConfigDir + LocalSettingsFileName))
                        {
                            File.Copy(SampleConfigDir + LocalSettingsFileName, @"C:\Melsavia\Cfg\" + "config.xml");
                        }

                        if (File.Exists(installDir + LocalSettingsBackupName))
                        {
                            File.Copy(installDir + LocalSettingsBackupName, LocalSettingsBackupName);
                        }
                        if (File.Exists(installDir + log4netConfigFName))
                        {
                            File.Copy(installDir + log4netConfigFName, log4netConfigFName);
                        }
                        else if (File.Exists(SampleConfigDir + log4netConfigFName))
                        {
                            File.Copy(SampleConfigDir + log4netConfigFName, log4netConfigFName);
                        }

                        // Make the copied files unprotected from overwriting
                        if (File.Exists(LocalSettingsFileName))
                        {
                            File.SetAttributes(LocalSettingsFileName, FileAttributes.Normal);
                        }
                        if (File.Exists(LocalSettingsBackupName))
                        {
                            File.SetAttributes(LocalSettingsBackupName, FileAttributes.Normal);
                        }
                        File.SetAttributes(log4netConfigFName, FileAttributes.Normal);

                    }
                    else
                    {
                        // Application config data were not installed by running the installer.
                        // Try to create the initial configuration from default files

                        if (File.Exists(SampleConfigDir + LocalSettingsFileName))
                        {
                            File.Copy(SampleConfigDir + LocalSettingsFileName, LocalSettingsFileName);
                        }
                        if (File.Exists(SampleConfigDir + log4netConfigFName))
                        {
                            File.Copy(SampleConfigDir + log4netConfigFName, log4netConfigFName);
                        }

                        // Make the copied files unprotected from overwriting
                        File.SetAttributes(LocalSettingsFileName, FileAttributes.Normal);
                        File.SetAttributes(log4netConfigFName, FileAttributes.Normal);
                    }
                }
                else
                {
                    Environment.CurrentDirectory = ConfigDir;
                }

                // Directory for saving the graphically presented test results
                if (!Directory.Exists(ImagesDir))
                {
                    Directory.CreateDirectory(ImagesDir);
                }

                if (!Directory.Exists(TempImagesDir))
                {
                    Directory.CreateDirectory(TempImagesDir);
                }

                // Clear content of the temporary directory
                foreach (string fileName in Directory.EnumerateFiles(TempImagesDir))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception )
            {
                MessageBox.Show("Error creating a local application data directory and preparing an initial configuration", "Fatal error");
                return;
            }

            // Logging configuration data have to be loaded before logging may be properly used
            XmlConfigurator.Configure(new FileInfo(ConfigDir + log4netConfigFName));

            log = LogManager.GetLogger(typeof(Program));
            log.Fatal("--------------------------------------------------------------------------------");
            log.Fatal(String.Format("MELSAVIA ver.{0}",Version));

            //App can crash if unable to write in the files config.xml and config.backup.xml

            LocalSettings = LocalSettings.Load(LocalSettingsFileName);
            if ((LocalSettings == null) || (LocalSettings.TestBenches == null))
            {
                LocalSettings = LocalSettings.Load(LocalSettingsBackupName);
                if ((LocalSettings == null) || (LocalSettings.TestBenches == null))
                {
                    log.Fatal("Application terminated.");
                    MessageBox.Show(String.Format("Could not load file {0}, nor {1}.",LocalSettingsFileName, LocalSettingsBackupName), "Fatal error");
                    return;
                }
                else
                {
                    LocalSettings.Save();
                    log.FatalFormat("BatchNr = {0}",LocalSettings.BatchNr);
                }
            }
            else
            {
                File.Copy(LocalSettingsFileName, LocalSettingsBackupName, true);
                log.FatalFormat("BatchNr = {0}",LocalSettings.BatchNr);
            }

            #region Localization
            try
            {
                string s = LocalSettings.Language.Replace('_', '-'); // Some systems don't accept '_', they use '-' instead
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(s);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;

                MessageBox.Show("Selected language not supported.\nUsing English.", "Warning"
                    , MessageBoxButtons.OK, MessageBoxIcon.Information);


                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            }
            #endregion

            // The ugly non-culture time format specification (an Alternate culture)
            // may be checked in a global report.
            AltCulture = new CultureInfo("SK");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // At the first InitializePrograma call we do not have settings of any test bench -
            // BenchesCount == 0
            while (LocalSettings.BenchesCount == 0)
            {
                // This is the initial situation or after LocalSettings damage -
                // - no test benches
                log.Warn("No test benches in the local configuration -> display an appropriate dialog.");

                NoBenchOrDatabaseDlg noBenchDlg = new NoBenchOrDatabaseDlg();
                noBenchDlg.Message = Strings.NoBenchMsg;
                if (noBenchDlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Display the login dialog in order to use it for asking the open database password
                // (we will use other test bench name while entering in the server db field).
                LoginDlg loginDlg = new LoginDlg(true);                          // Handles the settings.opendatabasepassword key
                //db login
                if (loginDlg.ShowDialog() == DialogResult.Cancel)       // Automatic test bench selection is not applied
                {
                    return;
                }

                // Allow entering new test bench setup data
                BenchesDlg benchesDlg = new BenchesDlg();
                if (benchesDlg.ShowDialog() == DialogResult.Cancel)   // Test bench setup was stopped
                {
                    return;
                }

                // Test bench parameters were manually entered and saved in config.xml and config.backup.xml
                // Let's try again to check if test bench parameters are available.
                log.Warn("Loading the local settings again.");
                LocalSettings = LocalSettings.Load(LocalSettingsFileName);
                if (LocalSettings == null)
                {
                    return;
                }
            }
            // while (LocalSettings.BenchesCount == 0) until the test bench parameters are available

            bool wrongUserData = true;

            do // While wrongUserData == true - until a test bench is logged-in by an authorized user
            {
                LoadingConfigEnd();

                LoginDlgWithBenchSelection loginDlg;
                if (LocalSettings.LastBenchName != null)
                {
                    loginDlg = new LoginDlgWithBenchSelection(LocalSettings.LastBenchName);
                }
                else
                {
                    loginDlg = new LoginDlgWithBenchSelection();
                }
                loginDlg.Method = LocalSettings.LoginMethod;

                if (loginDlg.ShowDialog() == DialogResult.Cancel)       // Automatic test bench selection is not applied
                {
                    return;
                }

                // Explicit test bench selection was applied
                for (int i = 0; i < LocalSettings.BenchesCount; i++) 		// i is index of candidate test bench to be selected
                {
                    if (LocalSettings.TestBenches[i].BenchName == loginDlg.BenchName)
                    {
                        log.FatalFormat("Test bench name: {0}",loginDlg.BenchName);
                        LoadingConfigStart();
                        CurrentUser.RemoteUsersDB = LocalSettings.TestBenches[i].UsersDBSettings;
                        CurrentUser.LocalUsersDB  = LocalSettings.TestBenches[i].ProceduresDBSettings;

                        User user = null;
                        try
                        {

                            GID[] gids = null; // available selection caused errors -> waitig for implementation of customer request
                            bool authorized = false;
                            AuthorizedAs authorizedAs = AuthorizedAs.PowerUser;
                            if (Utils.IsPowerUser(loginDlg.Alias, loginDlg.Password))
                            {
                                user = new User(loginDlg.Alias, 6, true); //constructor takes password after authentication
                                authorized = user.Authorize(loginDlg.Alias, loginDlg.Password, gids);
                                if (authorized)
                                    CurrentUser.AuthorizedAs = AuthorizedAs.PowerUser;
                            }

                            if (!authorized)
                            {
                                DBSettings[] dBSettings = new DBSettings[] { CurrentUser.RemoteUsersDB, CurrentUser.LocalUsersDB };
                                authorizedAs = AuthorizedAs.Supervisor;
                                foreach (DBSettings d in dBSettings)
                                {
                                    try
                                    {
                                        if (loginDlg.Password == "TAG_LOGIN_PASSWORD_PLACEHOLDER")
                                        {
                                            user = User.LoadUserByTag(loginDlg.Alias, d);
                                            if (user != null)
                                            {
                                                authorized = user.AuthorizeTag(loginDlg.Alias, gids);
                                            }
                                        }
                                        else
                                        {
                                            switch (loginDlg.Method)
                                            {
                                                case LoginMethod.FullName:
                                                    user = User.LoadUserByFullName(loginDlg.Alias, d);
                                                    if (user != null)
                                                    {
                                                        authorized = user.AuthorizeFullName(loginDlg.Alias, loginDlg.Password, gids);
                                                    }
                                                    break;
                                                case LoginMethod.Number:
                                                    {
                                                        int number;
                                                        if (Int32.TryParse(loginDlg.Alias, out number))
                                                        {
                                                            user = User.LoadUserByNumber(number, d);
                                                            if (user != null)
                                                            {
                                                                authorized = user.AuthorizeNumber(number, loginDlg.Password, gids);
                                                            }
                                                        }
                                                        break;
                                                    }
                                                default:
                                                    user = User.LoadUserByName(loginDlg.Alias, d);
                                                    if (user != null)
                                                    {
                                                        authorized = user.Authorize(loginDlg.Alias, loginDlg.Password, gids);
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        authorized = false;
                                    }

                                    if (authorized)
                                    {
                                        break;
                                    }

                                    authorizedAs = AuthorizedAs.Operator;
                                }
                            }
                            if (authorized)
                            {
                                user.SetLegalizator(loginDlg.Legalizator);
                                CurrentUser.AuthorizedAs = authorizedAs;
                                LocalSettings.LoginMethod = loginDlg.Method;
                                if (LocalSettings.TestBenches[i].IsRealBench
                                    && Process.GetProcessesByName(Path.GetFileNameWithoutExtension(executingAssembly.Location)).Length > 1)
                                {
                                    //another instance is running
                                    MessageBox.Show(Strings.Another_instance_is_running, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    LoadingConfigEnd();
                                    return;
                                }

                                log.InfoFormat("Password accepted, bench '{0}' parameters loaded.", LocalSettings.TestBenches[i].BenchName);

                                // Save current bench settings as an instance of DatabaseSettings (a superclass of benchsettings).
                                // It will indirectly contain items of the collection 'BasicDataFiles' that represent all .DLLs found
                                // in the directory BinDir (these files will contain all important components (procedures)).
                                // Component entities of the procedures of this particular bench we will find in the .DLLs.
                                DB.CurrentBench = (DatabaseSettings)LocalSettings.TestBenches[i].Clone();

                                Results.DB.DbType = DB.CurrentBench.WaterMetersDBSettings.DbType;      // Needed at select of measured results
                                Results.DB.ConnectionString = DB.CurrentBench.WaterMetersDBSettings.ConnectionString; // Dtto - explicit server setting

                                LocalSettings.LastBenchName = DB.CurrentBench.BenchName;

                                ISession session = DB.CreateSession(DBKind.MELSAVIA);
                                if (!string.IsNullOrEmpty(LocalSettings.LastProcedureName))
                                {
                                    listOfProcedures = session.QueryOver<Config.Entities.Procedure>()
                                        .Where(x => x.ProcedureState == ProcedureState.Ready)
                                        .And(x => x.Name == LocalSettings.LastProcedureName)
                                        .List();
                                }

                                // Loads the test parameters used for running the tests of this configuration.
                                // New set of procedures becomes available.
                                IList<Config.Entities.Component> cmpntEntsBenchInfo2
                                    = session.QueryOver<Config.Entities.Component>().Where(
                                        x => x.ClassName == "DataContainer.BenchInfo").List();
                                if (cmpntEntsBenchInfo2.Count > 0)
                                {
                                    Rig.DataContainer.BenchInfo.ComponentCfg cmpntCfgBenchInfo
                                        = new Rig.DataContainer.BenchInfo.Factory().
                                            CmpntCfgFromCmpntEntity(cmpntEntsBenchInfo2[0])
                                            as Rig.DataContainer.BenchInfo.ComponentCfg;
                                    Data.SetData(cmpntCfgBenchInfo.WaterMetersCount, cmpntCfgBenchInfo.CompoundMetersCount,
                                        cmpntCfgBenchInfo.LinesCount);
                                }
                                else
                                {
                                    IList<Config.Entities.Component> cmpntEntsBenchInfo1
                                        = session.QueryOver<Config.Entities.Component>().Where(
                                            x => x.ClassName == "DataContainer.iPerlBenchInfo").List();
                                    if (cmpntEntsBenchInfo1.Count > 0)
                                    {
                                        Rig.DataContainer.iPerlBenchInfo.ComponentCfg cmpntCfgBenchInfo
                                            = new Rig.DataContainer.iPerlBenchInfo.Factory().
                                                CmpntCfgFromCmpntEntity(cmpntEntsBenchInfo1[0])
                                                as Rig.DataContainer.iPerlBenchInfo.ComponentCfg;
                                        Data.SetData(cmpntCfgBenchInfo.WaterMetersCount, cmpntCfgBenchInfo.CompoundMetersCount,
                                            cmpntCfgBenchInfo.LinesCount);
                                    }
                                }
                                session.Close();

                                Results.DB.LoadSharedData();

                                // Max. batch number of saved results
                                // Assure that the saved results will have unique batch number in the future runs
                                // With no results saved - sqlNonQueryResult == "" - sets it to 1:
                                int maxBatchNrInDb = Results.DB.GetMaxSavedBatchNr();

                                // Replace the number from LocalSettings only if it is too low
                                if ((!DB.CurrentBench.IsRealBench)
                                    || (LocalSettings.BatchNr <= maxBatchNrInDb))
                                {
                                    log.FatalFormat("Max. BatchNr in DB = {0}, LocalSettings.BatchNr = {1}", maxBatchNrInDb, LocalSettings.BatchNr);
                                    LocalSettings.BatchNr = (maxBatchNrInDb + 1);
                                    LocalSettings.Save();
                                    log.FatalFormat("LocalSettings.BatchNr updated to {0}", LocalSettings.BatchNr);
                                }

                                if ((DB.CurrentBench.EventsDBSettings.DbType != DBType.Undefined) &&
                                    (!string.IsNullOrEmpty(DB.CurrentBench.EventsDBSettings.ConnectionString)))
                                {
                                    Events.DB.DbType = DB.CurrentBench.EventsDBSettings.DbType;
                                    Events.DB.ConnectionString = DB.CurrentBench.EventsDBSettings.ConnectionString;
                                    Events.DB.LoadRecentEvents(Events.DB.CreateSession(), loginDlg.BenchName, 7);
                                }
                                wrongUserData = false;
                                break;  // authorized
                            }

                            if (wrongUserData)     // exiting the loop -> (notAuthorized == true)
                            {
                                System.Windows.Forms.MessageBox
                                .Show(Strings.Invalid_user_password_or_bench, Strings.Error, MessageBoxButtons.OK);
                            }
                        }   // try

                        catch (Exception ex)       // When db denies connection NHibernate throws exception
                        {
                            NoBenchOrDatabaseDlg noDatabaseDlg = new NoBenchOrDatabaseDlg();
                            noDatabaseDlg.Message = Strings.NoDatabaseMsg;
                            noDatabaseDlg.ShowRetry = true;

                            log.FatalFormat("Connection to database failed: {0}", ex.Message);
                            if ((ex.InnerException != null) && (!string.IsNullOrEmpty(ex.InnerException.Message)))
                            {
                                log.FatalFormat("Inner exception: {0}", ex.InnerException.Message);
                            }

                            LoadingConfigEnd();
                            DialogResult result = noDatabaseDlg.ShowDialog();
                            switch (result)
                            {
                                case DialogResult.Abort:
                                    return;
                                case DialogResult.Yes:
                                    // Push Config button in the noDatabaseDlg was clicked
                                    UpgradeSelectionDlg upgradeSelectionDlg = new UpgradeSelectionDlg();
                                    upgradeSelectionDlg.ShowDialog();
                                    goto case DialogResult.Retry;
                                case DialogResult.Retry:
                                    continue; // repeat to open login dialog with bench selection
                                default:
                                    {
                                        LoginDlg login = new LoginDlg(true);                          // Handles the settings.opendatabasepassword key
                                        //db login
                                        if (login.ShowDialog() == DialogResult.Cancel)       // Automatic test bench selection is not applied
                                        {
                                            return;
                                        }

                                        // Allow entering new test bench setup data
                                        BenchesDlg benchesDlg = new BenchesDlg();
                                        if (benchesDlg.ShowDialog() == DialogResult.Cancel)   // Test bench setup was stopped
                                        {
                                            return;
                                        }

                                        // Test bench parameters were manually entered and saved in config.xml and config.backup.xml
                                        // Let's try again to check if test bench parameters are available.
                                        if (LocalSettings == null)
                                        {
                                            return;
                                        }

                                        goto case DialogResult.Retry;
                                    }
                            }
                        }

                    }
                } // for (int i = 0; i < LocalSettings.BenchesCount; i++)
            }
            while (wrongUserData == true);


            // Preselecting the procedure in the case that the last used procedure is only one in the list
            // The procedure then will be automatically selected in ProcedureDlg.ListView_ItemListView_ItemSelectionChanged
            // Otherwise the preselection is useless.
            if ((LocalSettings.LastProcedureName != null)
                && (listOfProcedures != null)
                && (listOfProcedures.Count == 1))
            {
                log.InfoFormat("Pre-selecting the procedure {0}", LocalSettings.LastProcedureName);
                SelectedProcedure = listOfProcedures[0];
            }

            try
            {
                log.Info("Creating the main window");
                MainWnd = new UI.MainWnd();
                log.Info("Opening the main window");
                LoadingConfigEnd();
                Application.Run(MainWnd);
                log.Info("The main window was closed");
            }

            catch (Exception ex)
            {
                LogException(log, "Exception in Application.Run(MainWnd)", ex);
            }
            finally
            {
                LocalSettings.Save();
            }

            log.Info("Exiting application.");
        }

        private static void MyHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            LogException(log, "Unhandled exception", (Exception)(args.ExceptionObject));
        }

        private static void LogException(ILog log, string description, Exception e)
        {
            log.FatalFormat("---------------( {0} )---------------", description);
            log.FatalFormat("Message      : {0}", e.Message);
            if(e.InnerException != null) { log.FatalFormat("InnerMessage : {0}", e.InnerException.Message); }
            log.FatalFormat("StackTrace   : {0}{1}", Environment.NewLine, e.StackTrace);
            log.Fatal("--------------------------------------");
        }

        private static void LoadingConfigStart()
        {
            form = new ModelessActivityForm();
            form.Message = Strings.Starting_system;
            form.FontFamily = "Arial";
            form.FontSize = 24;
            form.FontStyle = System.Drawing.FontStyle.Regular;
            form.BackgroundColor = System.Drawing.Color.LightBlue;

            formThread = new Thread(() => {
                form.ShowDialog();
            });

            formThread.Start();
            Thread.Sleep(500);
        }

        private static void LoadingConfigEnd()
        {            
            if (form != null && formThread != null)
            {
                form.CloseForm(null,new EventArgs());
                formThread.Join();
            }
            form = null;
            formThread = null;
        }
    }   // class Program
}
