/*
 * Runs the main window of the test bench program: it starts the bench, shows its schematic and
 * state, lets the user pick a test procedure, and closes in step with the bench. The constructor
 * loads components and checks the databases the bench needs. MainWnd_Load then initializes
 * devices, subscribes to Bridge events, fills the schematic and the procedure list, and starts the
 * state machine. Procedure entries come from up to four source kinds, and order entries are
 * resolved to native procedures before they are listed. Closing takes two steps:
 * TryShutdownMELSAVIA asks the bench to shut down, and OnButtonsEtc closes the window when the
 * bench reports back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Common;
using Dirichlet.Numerics;
using log4net;
using NHibernate;
using NHibernate.Criterion;
using SchematicDrawing;
using SharedDatabase;
using SharedDatabase.Entities;
using Users.Forms;
using MELSAVIA.Rig;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Output.DB.AlrenoOracle;
using MELSAVIA.UI.Bench.Components;
using MELSAVIA.UI.Bench.EditSchDrawing;
using MELSAVIA.UI.Bench.Metrology;
using MELSAVIA.UI.Bench.Paths;
using MELSAVIA.UI.Bench.TestProfiles;
using MELSAVIA.UI.Bench.Transitions;
using MELSAVIA.UI.Bench.Uncertainties;
using MELSAVIA.UI.Calendar;
using MELSAVIA.UI.Camera;
using MELSAVIA.UI.EventLogs;
using MELSAVIA.UI.Graphs;
using MELSAVIA.UI.Help;
using MELSAVIA.UI.Process;
using MELSAVIA.UI.Procedures;
using MELSAVIA.UI.ResultsMI;
using MELSAVIA.UI.Settings;
using MELSAVIA.UI.Shared;
using SMDrawingType = SchematicDrawing.Sz;
using MELSAVIA.UiBridge;
using UsersDB = Users.DB;

namespace MELSAVIA.UI
{
	/// <summary>
	/// Main form of the program. Its public fields BenchControlPanel, SelectedProcedure,
	/// CurrentProcedure, ProceduresUpdated and the two shutdown flags are the state it exposes.
	/// Bridge events reach it on the UI thread through the wrappers subscribed in MainWnd_Load.
	/// </summary>
	public class MainWnd: Form
	{
      private static readonly ILog log = LogManager.GetLogger(typeof(MainWnd));

      /// <summary>
      /// Set once in the constructor from the horizontal DPI of this form's graphics, truncated to
      /// an int. Because it is static, every reader of MainWnd.Dpi sees the value of the most
      /// recently constructed window.
      /// </summary>
      public static int Dpi;

      /// <summary>
      /// Stays null until MainWnd_Load creates it. MainWnd_KeyPress checks for null, but
      /// ReloadProcedureComboBoxItems and procedureComboBox_SelectedIndexChanged assume that it
      /// exists.
      /// </summary>
      public BenchControlPanel BenchControlPanel;
      /// <summary>
      /// Starts as true in the constructor and is then recomputed by every OnButtonsEtc that does
      /// not return early. TryShutdownMELSAVIA reads it only in running states.
      /// </summary>
      public bool IsShutdownDisabled;
      /// <summary>
      /// Copied from the closing dialog when the user confirms. OnButtonsEtc reads it when the
      /// Shutdown flag arrives, to decide whether to power off the PC.
      /// </summary>
      public bool IsShutdownPCAfterClosingMelsavia;

      /// <summary>
      /// Caches the in-use procedures from the local database as loaded by the last reload. A
      /// failed query replaces it with an empty list rather than keeping the old one.
      /// </summary>
      private IList<Config.Entities.Procedure> localProcedures;
      private IList<Config.Entities.Procedure> remoteProcedures;
      /// <summary>
      /// Holds the orders loaded from the production tracing database by the last reload.
      /// ResolveOrders looks orders up here by name, so it must come from the same reload as
      /// procedureInfos.
      /// </summary>
      private IList<OrderInfo> tracingDBOrders;
      private IList<OrderDetails> oracleOrders;
      /// <summary>
      /// Holds every entry built by the last reload from all sources, including entries that stay
      /// invalid. Only the entries whose IsValid is true reach the combo box.
      /// </summary>
      private IList<ProcedureInfo> procedureInfos;

      /// <summary>
      /// Two spaces separate the prefix from the name in an entry's display text.
      /// ReloadProcedureComboBoxItems() splits on the first occurrence.
      /// </summary>
      private const string ProcSeparator = "  ";
      /// <summary>
      /// Holds the entry chosen in the combo box. A reload that finds no entry with the requested
      /// name sets it to null. MainWnd_Load first fills it with a placeholder built from the saved
      /// settings.
      /// </summary>
      public ProcedureInfo SelectedProcedure;
      /// <summary>
      /// Within this class it is set only to null, in the constructor.
      /// procedureComboBox_SelectedIndexChanged reads it after BenchControlPanel.ReloadTests to
      /// fill the description and to notify testProgressControls.
      /// </summary>
      public Config.Entities.Procedure CurrentProcedure;
      /// <summary>
      /// Created each time the user confirms closing. It is closed by TryShutdownMELSAVIA in a
      /// non-running state, or by OnButtonsEtc when the bench reports Shutdown.
      /// </summary>
      private ModelessActivityForm closingMelsaviaMessageForm;

      /// <summary>
      /// Created in the constructor only after every start-up check has passed, so it stays null on
      /// an offline bench or a failed start. procedureComboBox_SelectedIndexChanged therefore
      /// checks it for null.
      /// </summary>
      private TestProgressControls testProgressControls;

      /// <summary>
      /// Set by ReloadProcedureComboBoxItems when it is asked to reload while the combo box is
      /// disabled. It is cleared only at the end of a reload that has run to completion.
      /// </summary>
      public bool ProceduresUpdated;

      /// <summary>
      /// These values are used as tab indexes, so their order must match the order of the pages
      /// added to mainTabControl: home, process, insert, results, graphs, event logs, calendar,
      /// pictures.
      /// </summary>
      public enum MainTabPageId {
         Invalid = -1,
         Hydraulics, Process, Insert,
         Results, Graphs, Events, Calendar, Camera,
         /// <summary>
         /// Counts the pages: Camera is 7, so TabPagesCount is 8.
         /// </summary>
         TabPagesCount
      }
        /// <summary>
        /// Built in code rather than in InitializeComponent. It is appended after the designer's
        /// items, so it is the last item on the menu strip, and it selects the Camera page, index
        /// 7.
        /// </summary>
        private ToolStripMenuItem cameraTSMItem;
        /// <summary>
        /// Component entities ordered by ItemNr, or an empty list if loading failed. The
        /// constructor passes them to StateMachine.InitializeBoardEtc, and MainWnd_Load uses them
        /// to build the schematic when no live components are available.
        /// </summary>
        private IList<Config.Entities.Component> cmpntEntities;

      /// <summary>
      /// The construction order matters. Controls are built, the title and lists are set up, the
      /// components are loaded, and only then is the machine state chosen. Start-up checks run only
      /// for a real bench, and any failure is recorded as FailedToStart instead of being thrown to
      /// the caller.
      /// </summary>
      public MainWnd()
		{
         // The DPI is read before InitializeComponent so that it is available while the controls
         // are built.
         MainWnd.Dpi = (int)CreateGraphics().DpiX;
            InitializeComponent();
			// The title has the form text, version, bench name, plus the offline suffix only when
			// the bench is not a real one; for a real bench {3} is empty.
			Text = String.Format("{0}  ver. {1} - {2}{3}",
                Resources.Strings.Test_Bench_Framework,
                Program.Version,
                DB.CurrentBench.BenchName,
                DB.CurrentBench.IsRealBench ? "" : Resources.Strings._offline);
            // The lists start empty, so code that reads them before the first reload sees no
            // entries instead of null.
            localProcedures = new List<Config.Entities.Procedure>();
            remoteProcedures = new List<Config.Entities.Procedure>();
            tracingDBOrders = new List<OrderInfo>();
            oracleOrders = new List<OrderDetails>();
            procedureInfos = new List<ProcedureInfo>();
            SelectedProcedure = null;
            CurrentProcedure = null;

            cameraTSMItem = new ToolStripMenuItem();
            cameraTSMItem.Name = "cameraTSMItem";
            cameraTSMItem.Text = Resources.Strings.Camera;
            cameraTSMItem.Click += new System.EventHandler(cameraTSMItem_Click);
            mainMenuStrip.Items.AddRange(new ToolStripItem[] { cameraTSMItem });
            // Sets menu visibility from the current user's groups before the form is shown;
            // UpdateUser recomputes it after each login.
            UpdateMenuItemsVisibility();

            // The optical heads item is visible from the start but stays disabled until
            // OnButtonsEtc receives the ProcedureCmbBoxEn flag.
            optoHeadsToolStripMenuItem.Visible = true;
            optoHeadsToolStripMenuItem.Enabled = false;


         // Until the bench first reports that the combo box is enabled, closing a running bench is
         // refused unless the message is shown in red. The non-running states in
         // TryShutdownMELSAVIA are not affected.
         IsShutdownDisabled = true;
         IsShutdownPCAfterClosingMelsavia = false;

         // load components early for bench edit drawing facility
         try {
            // Components are loaded even when offline, because the schematic is built from them.
            // On failure the list is left empty so that the drawing step still runs.
            ISession session = DB.CreateSession(DBKind.Local);
            // The components are returned in ascending ItemNr order, which is the order in which
            // MainWnd_Load later adds them to the drawing.
            cmpntEntities = session.QueryOver<Config.Entities.Component>()
                                    .OrderBy(x => x.ItemNr).Asc
                                    .List();
         } catch (Exception) {
            MessageBox.Show(Resources.Strings.Failed_to_load_components, Resources.Strings.Error,
               MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            cmpntEntities = new List<Config.Entities.Component>();
         }

         // An offline bench goes straight to SimulationMode and skips all hardware and database
         // checks.
         StateMachine.MachineState = DB.CurrentBench.IsRealBench? MachineState.StartingUp : MachineState.SimulationMode;
         if (StateMachine.MachineState == MachineState.StartingUp)
         {
            try
            {
               // The board is set up from the loaded entities. If this throws,
               // MelsaviaComponents.CurrentlyLoadedComponentName names the component being loaded,
               // and the catch below puts that name in the message.
               StateMachine.InitializeBoardEtc(cmpntEntities);

               string errMsg;
               // When BenchInfo is null, all three source flags below are false and no database
               // check runs.
               var benchInfo = Rig.Sequences.ProcessData.BenchInfo;
               // Every database that a listed source depends on is checked here. Any failure
               // leaves the machine in FailedToStart, and MainWnd_Load then never starts the
               // bench.
               bool isRemoteDBsource = benchInfo != null && benchInfo.Sources.Contains(ProcedureSelection.SQLproduction);
               bool isOracleDBSource = benchInfo != null && benchInfo.Sources.Contains(ProcedureSelection.OracleSql);
               bool isTracingDBSource = benchInfo != null && benchInfo.Sources.Contains(ProcedureSelection.TracingPrdctnDB);
               // The compatibility check is made only when the production SQL source is listed.
               // Its errMsg goes both into the log and into the exception text, separated by a
               // line break.
               if (isRemoteDBsource && !StateMachine.IsRemoteDBCompatible(out errMsg))
               {
                  log.FatalFormat("{0} {1}", Resources.Strings.Remote_db_is_not_compatible, errMsg);
                  throw new Exception(String.Format("{0}{1}{2}", Resources.Strings.Remote_db_is_not_compatible, Environment.NewLine, errMsg));
               }
               // A listed Oracle source with no Oracle database object stops start-up. The check
               // looks only at whether the object exists, not at whether it can connect.
               if (isOracleDBSource && Rig.Sequences.ProcessData.OracleDB == null)
               {
                  log.FatalFormat("{0}", Resources.Strings.Missing_Oracle_DB);
                  throw new Exception("Oracle DB required for test procedure selection is missing");
               }
               // The tracing database is checked in the same way: it must exist when its source is
               // listed.
               if (isTracingDBSource && Rig.Sequences.ProcessData.TracingDB == null)
               {
                  log.FatalFormat("{0}", Resources.Strings.Missing_tracing_DB);
                  throw new Exception("Production tracing DB required for test procedure selection is missing");
               }

               // Reached only after every check has passed, so testProgressControls stays null
               // whenever start-up fails.
               testProgressControls = new TestProgressControls(progressFlowLayoutPanel);
               log.Fatal("Remote database is compatible");
            }
            catch (Exception exc)
            {
               // Setting FailedToStart here makes MainWnd_Load skip device initialization and take
               // its bench-not-running branch instead.
               StateMachine.MachineState = MachineState.FailedToStart;
               // The component name is added only when loading stopped partway through a
               // component.
               string msg = System.String.IsNullOrEmpty(MelsaviaComponents.CurrentlyLoadedComponentName) ? exc.Message
                                                                                  : String.Format(Resources.Strings.Failed_to_initialize_component_0_1_2,
                                                                                                 MelsaviaComponents.CurrentlyLoadedComponentName, Environment.NewLine, exc.Message);
               log.Fatal(msg);
               MessageBox.Show(msg, Resources.Strings.Error,
                  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
         }
		}

		/// <summary>
		/// Fills the menu and group box captions from Resources.Strings, so they follow the culture
		/// that is active when the form loads. The camera item is captioned in the constructor
		/// instead.
		/// </summary>
		private void Localize()
		{
			// bench menu
			benchTSMenuItem.Text              = Resources.Strings.Bench;
			benchComponentsTSMenuItem.Text    = Resources.Strings.Components;
			benchPathsTSMenuItem.Text         = Resources.Strings.Paths;
			benchTransitionsToolStripMenuItem.Text
				                               = Resources.Strings.Transitions;
			benchMetrologyTSMenuItem.Text     = Resources.Strings.Metrology;
			benchUncertaintyTSMItem.Text      = Resources.Strings.Uncertainty;
			benchTestProfilesTSMItem.Text     = Resources.Strings.Test_profiles;
            editSchDrawingTSMItem.Text        = Resources.Strings.Edit_schematic_drawing;
            exitToolStripMenuItem.Text        = Resources.Strings.Exit;
			// procedure menu
            proceduresToolStripMenuItem.Text  = Resources.Strings.Procedures;
         // view menu
         homeTSMenuItem.Text = Resources.Strings.Home;
         processToolStripMenuItem.Text = Resources.Strings.Process;
         resultsToolStripMenuItem.Text = Resources.Strings.Results;
         graphsToolStripMenuItem.Text = Resources.Strings.Graphs;
         eventLogsTSMenuItem.Text = Resources.Strings.Event_logs;
         calendarTSMenuItem.Text = Resources.Strings.Calendar;
         // settings menu
         settingsTSMenuItem.Text = Resources.Strings.Settings;
         usersTSMenuItem.Text = Resources.Strings.Users;
         languageTSMItem.Text = Resources.Strings.Language;
         databaseSettingsTSMenuItem.Text = Resources.Strings.Database;
         backUpTSMItem.Text = Resources.Strings.Backup;
         backUpConfigTSMItem.Text = Resources.Strings.Configuration;
         backUpResultsTSMItem.Text = Resources.Strings.Results;
         passwdTSMItem.Text = Resources.Strings.Password;
         upgradeTSMenuItem.Text = Resources.Strings.Upgrade_DB;
         optoHeadsToolStripMenuItem.Text = Resources.Strings.Optical_heads;
         clearCountersToolStripMenuItem.Text = Resources.Strings.Clear_counters;
         // help
         helpTSMenuItem.Text = Resources.Strings.Help;
         aboutTSMenuItem.Text = Resources.Strings.About;
         // other controls
         procedureGroupBox.Text = Resources.Strings.Procedure;
         activityGroupBox.Text = Resources.Strings.Activity;
         progressGroupBox.Text = Resources.Strings.Progress;
		}

      /// <summary>
      /// The order of steps matters. The layout is restored and devices are initialized, and the
      /// Bridge handlers are subscribed only on success. The control panel is created, the
      /// procedures are reloaded, the schematic is built, and finally the state machine is started.
      /// In SimulationMode, neither final branch runs.
      /// </summary>
      private void MainWnd_Load(object sender, EventArgs e)
		{
			Localize();
         LocalSettings ls = Program.LocalSettings;

         // WindowState is set before the size and position, and UI2Settings saves the restored
         // bounds, so a maximized window comes back maximized over its last normal size.
         WindowState = ls.MainWndMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
         // A stored value of 0 counts as unset. A window saved exactly at Left or Top 0 therefore
         // reopens at 75 or 5.
         Width  = ls.MainWndWidth  > 0 ? ls.MainWndWidth  : 1250;
         Height = ls.MainWndHeight > 0 ? ls.MainWndHeight : 750;
         Left = ls.MainWndLeft != 0 ? ls.MainWndLeft : 75;
         Top = ls.MainWndTop != 0   ? ls.MainWndTop  : 5;

         // Device initialization runs only when the constructor's checks left the machine in
         // StartingUp; FailedToStart and SimulationMode skip it.
         if (StateMachine.MachineState == MachineState.StartingUp)
         {
            var form = new ModelessActivityForm
            {
               Message = Resources.Strings.Starting_system,
               FontFamily = "Arial",
               FontSize = 24,
               FontStyle = FontStyle.Regular,
               BackgroundColor = Color.OliveDrab,
               StartActivityHandler = true
            };
            // The splash runs its own message loop on a separate thread, because InitializeDevices
            // blocks the UI thread. Both the success path and the failure path close and join it.
            var formThread = new Thread(() => { form.ShowDialog(); });
            formThread.Start();

            try
            {
               // InitializeDevices returns null when every device came up, or a text listing the
               // components that fell back to simulation mode.
               string s = StateMachine.InitializeDevices();
               // The splash is closed and its thread joined before any message box is shown, so
               // the warning never appears while the splash is still up.
               form.CloseForm(null, new EventArgs());
               formThread.Join();

               // Simulation-mode components only produce a warning; the machine stays in
               // StartingUp and the bench is still started below.
               if (s != null)
               {
                  MessageBox.Show(Resources.Strings.The_following_components_are_in_simulation_mode_ + Environment.NewLine + s,
                     Resources.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               }

               // handlers enabling devices after the initialization
               Bridge.ButtonsEtcHandler += (sndr, args) => { if (InvokeRequired) Invoke(new EventHandler<ButtonsEtcEventArgs>(OnButtonsEtc), sndr, args); else OnButtonsEtc(sndr, args); };
               Bridge.ActivityHandler += (sndr, args) => { if (InvokeRequired) Invoke(new EventHandler<ActivityEventArgs>(OnActivity), sndr, args); else OnActivity(sndr, args); };
               Bridge.StateChangedHandler += (sndr, args) => { if (InvokeRequired) Invoke(new EventHandler<StateChangedEventArgs>(OnStateChanged), sndr, args); else OnStateChanged(sndr, args); };
               Bridge.StateMachineTickHandler += (sndr, args) => { if (InvokeRequired) Invoke(new EventHandler<StateMachineTickEventArgs>(OnStateMachineTick), sndr, args); else OnStateMachineTick(sndr, args); };
               Bridge.TestProgressHandler += (sndr, args) => { if (InvokeRequired) Invoke(new EventHandler<TestProgressEventArgs>(OnTestProgress), sndr, args); else OnTestProgress(sndr, args); };
               Bridge.ProcedureSelectedHandler += (sndr,args) => { if (InvokeRequired) Invoke(new EventHandler<ProcedureSelectedEventArgs>(OnProcedureSelected), sndr, args); else OnProcedureSelected(sndr, args); };
               Bridge.SaveSettingsHandler += (sndr, args) => { if (InvokeRequired) Invoke(new EventHandler<SaveSettingsEventArgs>(OnSaveSettings), sndr, args); else OnSaveSettings(sndr, args); };
            }
            catch (Exception exc)
            {
               // The state is set to FailedToStart before the splash is closed, so the failure
               // branch at the end of this method disables the controls.
               StateMachine.MachineState = MachineState.FailedToStart;
               form.CloseForm(null, new EventArgs());
               formThread.Join();
               // The message names StateMachine.CurrentlyInitializedComponentName, the device that
               // was being initialized when the exception was thrown.
               string msg = String.Format(Resources.Strings.Failed_to_initialize_device_0_1_2,
                                                                                   StateMachine.CurrentlyInitializedComponentName,
                                                                                   Environment.NewLine,
                                                                                   exc.Message);
               log.Fatal(msg);
               MessageBox.Show(msg, Resources.Strings.Error,
                               MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
         }

         // The signature is computed from the saved source and the sources listed now; with no
         // bench info it receives null.
         String sign = ProcedureInfo.GetSignature(ls.LastProcedureSource, Rig.Sequences.ProcessData.BenchInfo != null ? Rig.Sequences.ProcessData.BenchInfo.Sources : null);
         // The last procedure is rebuilt from settings only to fill the combo text. The reload
         // that follows reselects it by name, or clears it if it no longer exists.
         SelectedProcedure = new ProcedureInfo(ls.LastProcedureSource, ls.LastProcedureNr, ls.LastProcedureName, sign, null, null, null, null);
         // The combo text uses the same display format that ReloadProcedureComboBoxItems() splits
         // on ProcSeparator, which lets the saved name be recovered from it.
         procedureComboBox.Text = SelectedProcedure.ToString();

         // The splitter distances are taken from the settings as they are, with no fallback like
         // the one used for the window size.
         rightHorizSplitContainer.SplitterDistance = Program.LocalSettings.RightPaneHorizSplitterDistance;
         topVerticalSplitContainer.SplitterDistance = Program.LocalSettings.TopPaneVerticalSplitterDistance;

         // The panel is created before ReloadProcedureComboBoxItems, which calls its ReloadTests.
         BenchControlPanel = new BenchControlPanel();
         // BalancesCount is the highest-numbered tank present, checked from 3 down to 0.
         BenchControlPanel.BalancesCount = StateMachine.Tank3 != null ? 3 : StateMachine.Tank2 != null ? 2 : StateMachine.Tank1 != null ? 1 : 0;
         // The panel is created in code, so it takes its layout from the form's resources under
         // the key benchControlPanel, and it sits in Panel2 below the progress panel.
         ComponentResourceManager resources = new ComponentResourceManager(typeof(MainWnd));
         resources.ApplyResources(BenchControlPanel, "benchControlPanel");
			BenchControlPanel.Name = "benchControlPanel";
			rightHorizSplitContainer.Panel2.Controls.Add(BenchControlPanel);

			// Rebuilds the list from every source and reselects the saved procedure by name. It
			// must run after BenchControlPanel exists, because a successful selection calls its
			// ReloadTests.
			ReloadProcedureComboBoxItems();
         // The pages are selected in turn, Process, then Calendar, then Hydraulics, with
         // UpdateUser in between, so the window ends on the home schematic at index 0.
         mainTabControl.SelectTab((int)MainTabPageId.Process);
         mainTabControl.SelectTab((int)MainTabPageId.Calendar);
            UpdateUser();
         mainTabControl.SelectTab((int)MainTabPageId.Hydraulics);

         // Copies the stored process settings into the process page controls; UI2Settings does the
         // reverse when closing.
         processTabPageCtrl.Settings2UI();

         // Items and pipes are added with redraws suppressed, so there is one redraw after route 0
         // is set.
         drawingCtrl.SupressRedraws = true;
         {
            string[] sPipes = null, mPipes = null, lPipes = null, xlPipes = null;

            // On a running real bench the live components are used; otherwise configurations are
            // rebuilt from the loaded entities.
            var components = DB.CurrentBench.IsRealBench && StateMachine.Components != null
                              ? StateMachine.Components : MELSAVIA.Rig.MelsaviaComponents.LoadComponentsFromDB(cmpntEntities);
            // Each component whose configuration is a drawing item is added to the schematic in
            // list order; the continue keeps such an item from also being treated as a pipes
            // configuration.
            foreach (var cmpnt in components)
            {
               IComponentCfg cfg = cmpnt.Cfg;
               if (cfg is IDrawingItem)
               {
                  drawingCtrl.AddItem(cfg as IDrawingItem);
                  continue;
               }
               if (cfg is Rig.Various.Drawing.Pipes.Configuration)
               {
                  Rig.Various.Drawing.Pipes.Configuration c = cfg as Rig.Various.Drawing.Pipes.Configuration;
                  // For each size, the first pipe configuration found is kept and any later ones
                  // are ignored.
                  switch (c.Sz)
                  {
                     case SMDrawingType.S:
                        if (sPipes == null)
                           sPipes = c.Pipes;
                        break;
                     case SMDrawingType.M:
                        if (mPipes == null)
                           mPipes = c.Pipes;
                        break;
                     case SMDrawingType.L:
                        if (lPipes == null)
                           lPipes = c.Pipes;
                        break;
                     case SMDrawingType.XL:
                        if (xlPipes == null)
                           xlPipes = c.Pipes;
                        break;
                  }
               }
            }
            // A size with no pipes configuration is set to null, replacing the designer's empty
            // array. For example, a bench with only S and L configurations ends with PipesM and
            // PipesXL null.
            drawingCtrl.PipesS = sPipes;
            drawingCtrl.PipesM = mPipes;
            drawingCtrl.PipesL = lPipes;
            drawingCtrl.PipesXL = xlPipes;
         }
         // Route 0 is the starting route shown until the first state machine tick sets the real
         // one.
         drawingCtrl.Route = 0;
         drawingCtrl.SupressRedraws = false;

         // Calendar events are collected from every component that provides them before the state
         // machine starts.
         if (StateMachine.MachineState == MachineState.StartingUp)
         {
            IList<Config.CalendarEvent.ICalendarEvent> evnts = new List<Config.CalendarEvent.ICalendarEvent>();
            // StateMachine.Components is used directly here, because this branch runs only after a
            // successful InitializeDevices.
            foreach (var cmpnt in StateMachine.Components)
            {
               var ev = cmpnt as IHasCalendarEvents;
               if (ev != null)
               {
                  foreach (var calendarEvent in ev.GetCalendarEvents())
                  {
                     evnts.Add(calendarEvent);
                  }
               }
            }
            // The calendar starts with the collected events before StateMachine.Start, so it is
            // running when the bench loop begins.
            calendarTabPageCtrl.StartCalendar(evnts);

            StateMachine.Start();
            log.Info("Test bench started");
         }
         else if (StateMachine.MachineState == MachineState.FailedToStart)
         {
            // ButtonsEtc.None carries no ProcedureCmbBoxEn bit, so the panel shows every control
            // off. TryShutdownMELSAVIA still lets the window close, because FailedToStart is one
            // of its immediate-close states.
            BenchControlPanel.OnButtonsEtc(null, new ButtonsEtcEventArgs(ButtonsEtc.None));
            MessageBox.Show(Resources.Strings.Bench_is_not_running, Resources.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
		}

      /// <summary>
      /// KeyPreview is set in InitializeComponent, so this handler sees each key before the focused
      /// control does. A key that BenchControlPanel handles is marked Handled and does not reach
      /// the control, including procedureComboBox_KeyPress.
      /// </summary>
      private void MainWnd_KeyPress(object sender, KeyPressEventArgs e)
      {
         if (BenchControlPanel != null && BenchControlPanel.ProcessKey(e.KeyChar))
         {
            e.Handled = true;
            log.WarnFormat("'{0}' key pressed, handled by BenchControlPanel", e.KeyChar);
            return;
         }
         log.WarnFormat("'{0}' key pressed, not handled", e.KeyChar);
      }

		/// <summary>
		/// Refreshes the user label with the user name and the authorization suffix, then reapplies
		/// the role-based menu visibility.
		/// </summary>
		public void UpdateUser()
		{
         // The suffix shows how the user is authorized: (S), (L), or (R) for any other kind.
         userInfoStatusLabel.Text = String.Format("{0}: {1}{2}, ",
                                                   Resources.Strings.User,
                                                   Users.CurrentUser.UserName(),
                                                   Users.CurrentUser.AuthorizedAs == Common.AuthorizedAs.Scratcher
                                                      ? "(S)" : Users.CurrentUser.AuthorizedAs == Common.AuthorizedAs.Ldpw ? "(L)" : "(R)");
         UpdateMenuItemsVisibility();
		}

      private void UpdateMenuItemsVisibility()
      {
         // The users menu is shown to the System and Service groups, while the database and
         // upgrade menus also require a power user.
         usersTSMenuItem.Visible = (Users.CurrentUser.IsMemberOf(Common.GID.System) || Users.CurrentUser.IsMemberOf(Common.GID.Service));
         databaseSettingsTSMenuItem.Visible = (Users.CurrentUser.IsMemberOf(Common.GID.System) && Users.CurrentUser.IsPowerUser());
         upgradeTSMenuItem.Visible = (Users.CurrentUser.IsMemberOf(Common.GID.System) && Users.CurrentUser.IsPowerUser());
       // Clearing counters is open to any of four groups: System, Service, Powerusers or
       // Leakdetection.
       clearCountersToolStripMenuItem.Visible = (Users.CurrentUser.IsMemberOf(Common.GID.System)
                                                 || Users.CurrentUser.IsMemberOf(Common.GID.Service)
                                                 || Users.CurrentUser.IsMemberOf(Common.GID.Powerusers)
                                                 || Users.CurrentUser.IsMemberOf(Common.GID.Leakdetection));
      }

		/// <summary>
		/// Writes the given text into the status strip as S=text, followed by a comma separator.
		/// </summary>
		public void UpdateStatusP(string statusPStr)
		{
			statusPStatusLabel.Text = String.Format("S={0} , ", statusPStr);
		}

		/// <summary>
		/// Writes the given text into the status strip as R=text, in the same format as
		/// UpdateStatusP.
		/// </summary>
		public void UpdateRoute(string routeStr)
		{
			routeStatusLabel.Text = String.Format("R={0} , ", routeStr);
		}

      /// <summary>
      /// No work is done here; settings are saved in FormClosing, in the menu exit paths, or in
      /// OnButtonsEtc before Close.
      /// </summary>
      private void MainWnd_FormClosed(object sender, FormClosedEventArgs e)
		{
		}
#region Bench handlers

      /// <summary>
      /// The bench dialogs all follow the same pattern: a wait cursor is shown while the modal
      /// dialog is built and shown, and the default cursor is restored after it closes. None of
      /// them reloads the procedure list.
      /// </summary>
      private void benchComponentsTSMItem_Click(object s, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			var dlg = new ComponentsManagerDlg();
			dlg.ShowDialog();
			Cursor = Cursors.Default;
      }

      private void benchPathsTSMItem_Click(object s, EventArgs e)
		{
         Cursor = Cursors.WaitCursor;
         var dlg = new PathsDlg();
         dlg.ShowDialog();
			Cursor = Cursors.Default;
		}

      private void benchTransitionsTSMItem_Click(object s, EventArgs e)
			{
				Cursor = Cursors.WaitCursor;
				var dlg = new TransitionsDlg();
				dlg.ShowDialog();
				Cursor = Cursors.Default;
			}

      private void benchMetrologyTSMItem_Click(object s, EventArgs e)
		{
         Cursor = Cursors.WaitCursor;
         var dlg = new MetrologyDlg();
         dlg.ShowDialog();
        Cursor = Cursors.Default;
		}

      private void benchUncertaintyTSMItem_Click(object s, EventArgs e)
		{
         Cursor = Cursors.WaitCursor;
         var dlg = new UncertaintiesDlg();
         dlg.ShowDialog();
			Cursor = Cursors.Default;
		}

        private void benchTestProfilesTSMItem_Click(object s, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            var dlg = new TestProfilesDlg();
            dlg.ShowDialog();
            Cursor = Cursors.Default;
        }

        private void editSchDrawingTSMItem_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            var dlg = new EditSchDrawingDlg();
            dlg.ShowDialog();
            Cursor = Cursors.Default;
        }
#endregion

#region Procedure handlers

      /// <summary>
      /// The procedures dialog is modal. The combo box is not refreshed afterwards; the reload
      /// button or a deferred reload does that.
      /// </summary>
      private void proceduresTSMItem_Click(object s, EventArgs e)
		{
         Cursor = Cursors.WaitCursor;
         var dlg = new ProceduresDlg();
         dlg.ShowDialog();
			Cursor = Cursors.Default;
		}
      #endregion

#region Settings Handlers

		private void usersTSMItem_Click(object s, EventArgs e)
		{
         // User accounts are kept in the procedures database, so the users session uses its
         // connection.
         UsersDB.ConnectionString = DB.CurrentBench.ProceduresDBSettings.ConnectionString;
         UsersDB.DbType = DB.CurrentBench.ProceduresDBSettings.DbType;
         // The users session is created after the connection settings are copied from the
         // procedures database, so the two lines above must stay first.
         var dlg = new UserManagementDlg(UsersDB.CreateSession(), false);
			dlg.ShowDialog();
		}

		private void languageTSMItem_Click(object s, EventArgs e)
		{
			var dlg = new LanguageDlg();
			dlg.ShowDialog();
		}

		/// <summary>
		/// Opened only from a menu item that is shown to System power users.
		/// </summary>
		private void databaseSettingsTSMItem_Click(object s, EventArgs e)
		{
         var dlg = new BenchesDlg();
			dlg.ShowDialog();
			// After the active database is restored, the program must close, and it does so only
			// if shutdown is allowed.
			if (dlg.CurrentDBChanged)
			{
				MessageBox.Show(Resources.Strings.Currently_used_database_was_restored + Environment.NewLine + Resources.Strings.Program_must_be_closed, String.Empty,
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// TryShutdownMELSAVIA returns true only in a non-running state. In a running state
				// the program therefore does not close here: the user gets either the session
				// warning or the shutdown dialog, and the window closes later through
				// OnButtonsEtc.
				if (TryShutdownMELSAVIA())
				{
					// Settings are saved before Close. The FormClosing that Close raises calls
					// TryShutdownMELSAVIA again, and it returns true again in the same state.
					UI2Settings();
					Close();
				}
			}
		}

      /// <summary>
      /// Backs up the procedures database; see BackupConfiguration.
      /// </summary>
      private void backUpConfigTSMItem_Click(object s, EventArgs e)
		{
         BackupConfiguration();
      }

      /// <summary>
      /// Backs up the water meters database; see BackupResults.
      /// </summary>
      private void backUpResultsTSMItem_Click(object s, EventArgs e)
		{
         BackupResults();
      }

		/// <summary>
		/// The dialog changes the password of the user who is logged in now.
		/// </summary>
		private void passwdTSMItem_Click(object s, EventArgs e)
		{
			var dlg = new PasswordChangeDlg(Users.CurrentUser.UserName());
			dlg.ShowDialog();
		}

		private void aboutTSMItem_Click(object s, EventArgs e)
		{
			var dlg = new AboutDlg();
			dlg.ShowDialog();
		}
      #endregion

#region Procedures

		/// <summary>
		/// For example, the text "A  Leak 12" has the separator at index 1, so Substring(3) gives
		/// "Leak 12". A name that itself contains two spaces stays whole, because only the first
		/// occurrence is split. Text without a separator gives an empty name.
		/// </summary>
		public void ReloadProcedureComboBoxItems()
		{
         // Reload after changed database connection.
         // To keep selected procedure automatically after reload, reload by name.
         int idx = procedureComboBox.Text.IndexOf(ProcSeparator);
         String procName = idx >= 0 ? procedureComboBox.Text.Substring(idx + ProcSeparator.Length) : String.Empty;
         ReloadProcedureComboBoxItems(procName);
		}

      /// <summary>
      /// Rebuilds procedureInfos and the combo box from every listed source. It then selects the
      /// first valid entry whose Name equals the argument, or clears the selection when there is
      /// none.
      /// </summary>
      public void ReloadProcedureComboBoxItems(String procedureNameToSelect)
      {
         // While the combo is disabled, a cycle is running. The reload is deferred through
         // ProceduresUpdated, and OnButtonsEtc runs it once the combo is enabled again.
         if (!procedureComboBox.Enabled)
         {
            ProceduresUpdated = true;
            return;
         }

         // With no bench info, or with only None listed, procedures come from the local user
         // database alone.
         ICollection<ProcedureSelection> srcs = Rig.Sequences.ProcessData.BenchInfo == null
                                               ? new[] { ProcedureSelection.SQLusers } :
                                                (Rig.Sequences.ProcessData.BenchInfo.Sources.Any(x => x != ProcedureSelection.None)
                                                ? Rig.Sequences.ProcessData.BenchInfo.Sources : new[] { ProcedureSelection.SQLusers });
         bool done = false;
         // Both collections are cleared first, so entries from earlier reloads never mix with new
         // ones, even when a source fails below.
         procedureComboBox.Items.Clear();
         procedureInfos.Clear();
         foreach (var isrc in srcs)
         {
            // Each source gets its own signature, computed against the full list of sources in
            // use.
            String sgntr = ProcedureInfo.GetSignature(isrc, srcs);
            // Numbering restarts at 1 for each source. Order-based entries are created with 0 and
            // take the ItemNr of their native procedure during resolution.
            int nr = 1;

            if (isrc == ProcedureSelection.SQLusers)
            {
               try
               {
                  using (var session = DB.CreateSession(DBKind.Local))
                  {
                     // Only InUse procedures are loaded, in ascending ItemNr order. The entry
                     // number is the position, not the ItemNr: ItemNr values 5, 9 and 12 become
                     // entries 1, 2 and 3.
                     localProcedures = session.QueryOver<Config.Entities.Procedure>()
                                              .Where(x => x.ProcedureState == ProcedureState.InUse)
                                              .OrderBy(x => x.ItemNr).Asc
                                              .List();

                     foreach (var p in localProcedures)
                        procedureInfos.Add(new ProcedureInfo(isrc, nr++, p.Name, sgntr, p.Watermeters));
                  }
               }
               catch (Exception exc)
               {
                  log.ErrorFormat("Cannot load procedures from a local database: {0}", exc);
                  // A failed local query leaves no entries for this source; the loop continues
                  // with the other sources.
                  localProcedures = new List<Config.Entities.Procedure>();
               }
               continue;
            }
            if (isrc == ProcedureSelection.SQLproduction)
            {

               try
               {
                  using (var session = DB.CreateSession(DBKind.Remote))
                  {
                     // Remote procedures are numbered in the same way as local ones, starting
                     // again at 1.
                     remoteProcedures = session.QueryOver<Config.Entities.Procedure>()
                                               .Where(x => x.ProcedureState == ProcedureState.InUse)
                                               .OrderBy(x => x.ItemNr).Asc
                                               .List();
                     session.Close();
                  }

                  foreach (var p in remoteProcedures)
                     procedureInfos.Add(new ProcedureInfo(isrc, nr++, p.Name, sgntr, p.Watermeters));
               }
               catch (Exception exc)
               {
                  log.ErrorFormat("Cannot load procedures from a remote database: {0}", exc);
                  // On failure the cached remote list is emptied, so ResolveOrders cannot match
                  // against stale remote entries.
                  remoteProcedures = new List<Config.Entities.Procedure>();
               }
               continue;
            }
            if (isrc == ProcedureSelection.OracleSql)
            {
               // Unlike the other sources, this read is not wrapped in a try, so an exception from
               // ReadOrders leaves the method after the combo box has been cleared.
               oracleOrders = Rig.Sequences.ProcessData.OracleDB.ReadOrders();
               foreach (var o in oracleOrders)
                  procedureInfos.Add(new ProcedureInfo(isrc, 0, o.POName.ToString(), sgntr, o.VariantCode, o));
               continue;
            }
            if (isrc == ProcedureSelection.TracingPrdctnDB)
            {
               try
               {
                  using (var session = Rig.Sequences.ProcessData.TracingDB.SessionFactory.OpenSession())
                  {
                     // Only orders whose POState is not 2 are loaded.
                     tracingDBOrders = session.QueryOver<OrderInfo>()
                                        .Where(x => x.POState != 2)
                                        .List();
                     session.Close();
                  }
                  foreach (var order in tracingDBOrders)
                     procedureInfos.Add(new ProcedureInfo(isrc, 0, order.POName, sgntr, order.VariantCode, order, order.Workflow, order.LaserMarking));
               }
               catch (Exception exc)
               {
                  log.ErrorFormat("Cannot load orders from the production tracing DB: {0}", exc);
                  tracingDBOrders = new List<OrderInfo>();
               }
            }
         }

         // Resolution must run before the loop below, because that loop filters on IsValid after
         // ResolveOrders has filled in ItemNr and the resolved name and source.
         ResolveOrders(procedureInfos);
         // Entries keep their source order: every source is listed in the order of srcs, and
         // within a source in query order.
         foreach (var p in procedureInfos)
         {
            if (p.IsValid)
            {
               procedureComboBox.Items.Add(p);
               // If several valid entries share the requested name, the first one in source order
               // is selected.
               if (!done && procedureNameToSelect == p.Name)
               {
                  done = true;
                  procedureComboBox.Text = p.ToString();
                  SelectedProcedure = p;
               }
            }
         }
         // When no valid entry matches the name, the text and the selection are both cleared, and
         // BenchControlPanel.ReloadTests is not called.
         if (!done)
         {
            procedureComboBox.Text = String.Empty;
            SelectedProcedure = null;
         }
         // Clearing the flag here means that any deferred reload requests are satisfied by this
         // full reload.
         ProceduresUpdated = false;

         // BenchControlPanel must exist at this point; MainWnd_Load creates it before its first
         // call to this method.
         if (SelectedProcedure != null)
            BenchControlPanel.ReloadTests();
      }

      /// <summary>
      /// Fills ItemNr, ResolvedName and ResolvedSource for each order entry that can be tied to a
      /// native procedure. An entry with no match keeps its starting values, and the combo box's
      /// IsValid filter then decides whether it is listed.
      /// </summary>
      private void ResolveOrders(IList<ProcedureInfo> procInfos)
      {
         foreach (var pi in procInfos)
         {
            // Native entries are the targets of resolution and are never resolved themselves.
            if (pi.IsNative)
               continue;
            if (pi.Source == ProcedureSelection.TracingPrdctnDB)
            {
               // The order is found by its name and the native procedure by the order's
               // TestProcedure name. If either is missing, the entry stays unresolved.
               var order = tracingDBOrders.FirstOrDefault(x => x.POName == pi.Name);
               var proc = order == null ? null
                                        : procInfos.FirstOrDefault(x => x.IsNative && x.Name == order.TestProcedure);
               if (proc != null)
               {
                  pi.ItemNr = proc.ItemNr;
                  pi.ResolvedName = proc.Name;
                  pi.ResolvedSource = proc.Source;
               }
            }
            else if (pi.Source == ProcedureSelection.OracleSql)
            {
               // Every native procedure is tested, and each match overwrites the previous one, so
               // the last matching native entry in list order wins.
               foreach (var proc in procInfos)
               {
                  if (proc.IsNative && IsMatch(pi, proc))
                  {
                     pi.ItemNr = proc.ItemNr;
                     pi.ResolvedName = proc.Name;
                     pi.ResolvedSource = proc.Source;
                  }
               }
            }
         }
      }

      private bool IsMatch(ProcedureInfo procInfoToBeResolved, ProcedureInfo nativeProcedure)
      {
         // The entry's variant is compared position by position with the native procedure's
         // variant.
         String vToBeResolved = procInfoToBeResolved.Variant, vProc = nativeProcedure.Variant;            
         // A native procedure with an empty variant never matches, so it cannot stand in as a
         // catch-all.
         if (vProc.Length == 0 || vToBeResolved.Length != vProc.Length)
            return (false);
         for (int i = 0; i < vProc.Length; ++i)
         {
            // An 'X' in the native variant matches any character in that position; every other
            // character must be equal. For example, native "AB-X1" matches "AB-71" but not
            // "AB-72", and never matches "AB-7", because both lengths must be equal.
            if (vProc[i] != 'X' && vToBeResolved[i] != vProc[i])
               return (false);
         }
         return (true); 
      }

      /// <summary>
      /// Also called directly from procedureComboBox_KeyPress. The loop does not stop at the first
      /// match, so items that share the same display text each rerun the steps below.
      /// </summary>
      private void procedureComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
         foreach (var item in procedureComboBox.Items)
         {
            ProcedureInfo pi = item as ProcedureInfo;
            // Items are matched by display text, because typed text may not set SelectedIndex.
            // Only valid entries can be selected.
            if (pi != null && pi.IsValid && pi.ToString() == procedureComboBox.Text)
            {
               SelectedProcedure = pi;
               // ReloadTests runs before CurrentProcedure is read, so the description and the
               // progress controls use the procedure it leaves in place.
               BenchControlPanel.ReloadTests();
               if (CurrentProcedure != null && CurrentProcedure.Description != null)
               {
                  // A null description leaves the previous text in the label.
                  descriptionLabel.Text = CurrentProcedure.Description;
               }
               if (CurrentProcedure != null && testProgressControls != null)
               {
                  // The progress controls exist only after a successful start-up, so this
                  // notification is skipped when they are null.
                  testProgressControls.ProcedureSelectedInUI(this, new ProcedureSelectedEventArgs(CurrentProcedure));
               }

               // if it a non-native procedure profile, save its native equivalent settings
               //
               if (!String.IsNullOrEmpty(pi.ResolvedName))
               {
                  // For an order entry, the native name, source and ItemNr are saved. On the next
                  // start MainWnd_Load rebuilds the entry from these values, and the reload
                  // reselects the native procedure.
                  Program.LocalSettings.LastProcedureName = pi.ResolvedName;
                  Program.LocalSettings.LastProcedureSource = pi.ResolvedSource;
                  Program.LocalSettings.LastProcedureNr = pi.ItemNr;
                  Program.LocalSettings.Save();
               }
            }
         }
		}

      private void procedureComboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
         if (e.KeyChar == '\r' && procedureComboBox.Enabled)
         {
            // Enter first syncs SelectedProcedure with the typed text, and the cycle starts only
            // when that yields a valid procedure.
            procedureComboBox_SelectedIndexChanged(sender, e);        // Enter (needed to select item in combobox)
            if (SelectedProcedure != null && SelectedProcedure.IsValid)
               Bridge.Ui2Bench(UI2BenchCmd.StartCycle);                         // start the cycle
         }
      }

        /// <summary>
        /// The button does nothing while a cycle has the combo box disabled; OnButtonsEtc disables
        /// the button at the same time.
        /// </summary>
        private void reloadProceduresButton_Click(object sender, EventArgs e)
        {
            if (procedureComboBox.Enabled)
            {
                ReloadProcedureComboBoxItems();
            }
        }
        #endregion

#region UI handlers

		/// <summary>
		/// The menu handlers select pages by their MainTabPageId index. No menu item selects the
		/// Insert page, index 2.
		/// </summary>
		private void homeTSMenuItem_Click(object s, EventArgs e)
		{
         mainTabControl.SelectTab((int)MainTabPageId.Hydraulics);
      }

      private void processTSMenuItem_Click(object s, EventArgs e)
      {
         mainTabControl.SelectTab((int)MainTabPageId.Process);
      }

      private void resultsTSMenuItem_Click(object s, EventArgs e)
		{
         mainTabControl.SelectTab((int)MainTabPageId.Results);
      }

      private void graphsToolStripMenuItem_Click(object s, EventArgs e)
      {
         mainTabControl.SelectTab((int)MainTabPageId.Graphs);
      }

      private void eventsTSMenuItem_Click(object s, EventArgs e)
		{
         mainTabControl.SelectTab((int)MainTabPageId.Events);
      }

      private void calendarTSMenuItem_Click(object s, EventArgs e)
		{
         mainTabControl.SelectTab((int)MainTabPageId.Calendar);
      }
        #endregion


        /// <summary>
        /// Selects the pictures page at index 7, the last page of mainTabControl.
        /// </summary>
        private void cameraTSMItem_Click(object sender, EventArgs e)
        {
            mainTabControl.SelectTab((int)MainTabPageId.Camera);
        }

        #region Settings Handlers

        /// <summary>
        /// Saves the process page settings first, then the window geometry and splitter positions.
        /// </summary>
        private void UI2Settings()
		{
         processTabPageCtrl.UI2Settings();

         // mw_Maximized is true only for a maximized window; a minimized window is saved as not
         // maximized, with its restored bounds.
         bool mw_Maximized   = WindowState == FormWindowState.Maximized;
         // When the window is maximized or minimized, RestoreBounds holds the normal size, so the
         // saved geometry is always the restored one.
         int  mw_Left = WindowState == FormWindowState.Normal ? Location.X : RestoreBounds.Left;
         int  mw_Top = WindowState == FormWindowState.Normal ? Location.Y : RestoreBounds.Top;
         int  mw_Width = WindowState == FormWindowState.Normal ? Size.Width : RestoreBounds.Width;
         int  mw_Height = WindowState == FormWindowState.Normal ? Size.Height : RestoreBounds.Height;
         int  r_hSplitDist = rightHorizSplitContainer.SplitterDistance;
         int  mw_tVSplitDist = topVerticalSplitContainer.SplitterDistance;

         var ls = Program.LocalSettings;
         // Settings are written only when something differs from the stored values.
         if (ls != null &&
         (ls.MainWndMaximized       != mw_Maximized ||
         ls.MainWndLeft             != mw_Left      ||
         ls.MainWndTop              != mw_Top       ||
         ls.MainWndWidth            != mw_Width     ||
         ls.MainWndHeight           != mw_Height    ||
         ls.RightPaneHorizSplitterDistance != r_hSplitDist ||
         ls.TopPaneVerticalSplitterDistance != mw_tVSplitDist))
         {
            ls.MainWndMaximized   = mw_Maximized;
            ls.MainWndLeft        = mw_Left;
            ls.MainWndTop         = mw_Top;
            ls.MainWndWidth       = mw_Width;
            ls.MainWndHeight		  = mw_Height;
            ls.RightPaneHorizSplitterDistance  = r_hSplitDist;
            ls.TopPaneVerticalSplitterDistance = mw_tVSplitDist;
            ls.Save();
         }
		}

      #endregion

      /// <summary>
      /// Returns true only in the five non-running states. Every other state returns false: the
      /// shutdown may be refused, the user may decline, or a bench shutdown may be requested.
      /// </summary>
      private bool TryShutdownMELSAVIA()
      {
         // In these states no bench loop is running, so the window may close at once after
         // dismissing any closing message.
         if (StateMachine.MachineState == MachineState.BrandNew || 
             StateMachine.MachineState == MachineState.Disabled ||
             StateMachine.MachineState == MachineState.FailedToStart ||
             StateMachine.MachineState == MachineState.SimulationMode ||
             StateMachine.MachineState == MachineState.Off)
         {
            if (closingMelsaviaMessageForm != null)
               closingMelsaviaMessageForm.CloseForm(this, null);          
            return true;
         }

         // A shutdown is already in progress. Closing is refused until the bench reports it is
         // done.
         if (StateMachine.MachineState == MachineState.ShuttingDown)
            return false;

         // A red message marks an error, and shutdown is then allowed even during a session.
         if (messageLabel.ForeColor != Color.Red && IsShutdownDisabled)
         {
            MessageBox.Show(Resources.Strings.Finish_the_session_please, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
         }

         // Any answer other than Yes leaves the bench, the flags and the message form unchanged.
         ClosingMelsaviaForm shutdownDlg = new ClosingMelsaviaForm();
         if (shutdownDlg.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
         {
            IsShutdownPCAfterClosingMelsavia = shutdownDlg.ShutDownPC;
            // A new message form replaces the field on each confirmed request. OnButtonsEtc closes
            // whichever form the field holds when Shutdown arrives.
            closingMelsaviaMessageForm = new ModelessActivityForm
            {
                Message = Resources.Strings.Closing_Test_Bench_Framework,
                FontFamily = "Arial",
                FontSize = 24,
                FontStyle = FontStyle.Regular,
                BackgroundColor = Color.PeachPuff,
                StartActivityHandler = true
            };
            // The message form runs on its own thread so that it keeps painting while the UI
            // thread waits for the bench.
            var thr = new Thread(() => { closingMelsaviaMessageForm.ShowDialog(); });
            thr.Start();
            // Sends the Shutdown command to the bench. The bench later answers with the Shutdown
            // flag that OnButtonsEtc acts on.
            Bridge.Ui2Bench(UI2BenchCmd.Shutdown);
         }
            // This always returns false, even after the shutdown request. The window closes later,
            // when OnButtonsEtc receives the Shutdown flag.
            return false;
		}

      /// <summary>
      /// The user's close attempt is cancelled unless TryShutdownMELSAVIA allows it. The Close in
      /// OnButtonsEtc passes through here as well and completes only if TryShutdownMELSAVIA then
      /// returns true.
      /// </summary>
      private void MainWnd_FormClosing(object sender, FormClosingEventArgs e)
		{
         if (TryShutdownMELSAVIA())
         {
            UI2Settings();
         }
         else
            e.Cancel = true;
      }

      /// <summary>
      /// Uses the same check as closing the window; when it is refused, nothing else happens here.
      /// </summary>
      private void exitToolStripMenuItem_Click(object sender, EventArgs e)
      {
         if (TryShutdownMELSAVIA())
         {
            UI2Settings();
            Close();
         }
      }
		
		#region Event handlers
		
      /// <summary>
      /// The messageLabel colour set here is what TryShutdownMELSAVIA checks: a red message lifts
      /// the block on closing during a session.
      /// </summary>
      private void OnActivity(object sender, ActivityEventArgs args)
		{
			switch (args.Cmd)
			{
            // Any Cmd other than Activity or Message updates both labels and sets the colour from
            // ErrorMsg.
            default:
               activityLabel.Text = args.Activity;
               messageLabel.Text = args.Message;
               if (args.ErrorMsg)
                  messageLabel.ForeColor = Color.Red;
               else
                  messageLabel.ForeColor = Color.Black;
               break;
            case ActivityEventArgs.Update.Activity:
               activityLabel.Text = args.Activity;
               // The colour is reset only when no message is shown, so an error shown in red stays
               // red when the activity text changes.
               if (String.IsNullOrEmpty(messageLabel.Text))
					{
               messageLabel.ForeColor = Color.Black;
					}
               break;
            case ActivityEventArgs.Update.Message:
               messageLabel.Text = args.Message;
               if (args.ErrorMsg)
					{
               messageLabel.ForeColor = Color.Red;
					}
               else
					{
               messageLabel.ForeColor = Color.Black;
					}
               break;
			}
		}

      /// <summary>
      /// Shows the batch number from ProcessData together with the message sent with the state
      /// change.
      /// </summary>
      private void OnStateChanged(object sender, StateChangedEventArgs args)
		{
			activityStatusLabel.Text = String.Format("{0}: {1},  {2}", Resources.Strings.Batch, Rig.Sequences.ProcessData.BatchNr, args.StateChangedMsg);
		}
		
      private void OnStateMachineTick(object sender, StateMachineTickEventArgs args)
		{
					try
					{
         // Redraws stay suppressed while the six arrays are copied, so the drawing never paints a
         // mix of old and new tick data.
         drawingCtrl.SupressRedraws = true;
         // The route is set while redraws are suppressed, so it appears together with the new
         // measurement arrays.
         drawingCtrl.Route = args.Route;

               // The arrays are reallocated only when the incoming length changes, so each tick
               // copies into the existing buffers instead of allocating new ones.
               if (drawingCtrl.MsrmntAvailableFlags == null ||
                  drawingCtrl.MsrmntAvailableFlags.Length != args.MsrmntAvailableFlags.Length)
               {
                  drawingCtrl.MsrmntAvailableFlags = new bool[args.MsrmntAvailableFlags.Length];
               }
               // Copying element by element keeps the same array object in drawingCtrl whenever
               // the length is unchanged.
               for (int i = 0; i < args.MsrmntAvailableFlags.Length; ++i)
                  drawingCtrl.MsrmntAvailableFlags[i] = args.MsrmntAvailableFlags[i];
               
               if (drawingCtrl.MeasuredValues == null ||
                  drawingCtrl.MeasuredValues.Length != args.MeasuredValues.Length)
                  drawingCtrl.MeasuredValues = new double[args.MeasuredValues.Length];
               for (int i = 0; i < args.MeasuredValues.Length; ++i)
                  drawingCtrl.MeasuredValues[i] = args.MeasuredValues[i];
               
               if (drawingCtrl.AltStrings == null ||
                  drawingCtrl.AltStrings.Length != args.AltStrings.Length)
                  drawingCtrl.AltStrings = new string[args.AltStrings.Length];
               for (int i = 0; i < args.AltStrings.Length; ++i)
                  drawingCtrl.AltStrings[i] = args.AltStrings[i];

               if (drawingCtrl.Setpoints == null ||
                  drawingCtrl.Setpoints.Length != args.Setpoints.Length)
                  drawingCtrl.Setpoints = new double[args.Setpoints.Length];
               for (int i = 0; i < args.Setpoints.Length; ++i)
                  drawingCtrl.Setpoints[i] = args.Setpoints[i];
               
               if (drawingCtrl.CustomBitmaps == null ||
                  drawingCtrl.CustomBitmaps.Length != args.CustomBitmaps.Length)
                  drawingCtrl.CustomBitmaps = new DrawingShape[args.CustomBitmaps.Length];
               for (int i = 0; i < args.CustomBitmaps.Length; ++i)
                  drawingCtrl.CustomBitmaps[i] = args.CustomBitmaps[i];

               drawingCtrl.SupressRedraws = false;
         }
					catch (Exception exc)
					{
						// The exception is logged and not rethrown, so one failed tick does not
						// stop the handling of later ticks.
						log.ErrorFormat("MainWnd.OnStateMachineTick() failed: {0}", exc.Message);
						if (exc.InnerException != null)
							log.FatalFormat("InnerMessage : {0}", exc.InnerException.Message);
						log.FatalFormat("StackTrace   : {0}{1}", Environment.NewLine, exc.StackTrace);
					}
		}

      private void OnTestProgress(object sender, TestProgressEventArgs args)
      {
         // OveralProgress is taken as a fraction from 0 to 1. The cast truncates, and the extra
         // 0.499 keeps float error from dropping a step: 0.29 gives 29.14, so 29 rather than 28;
         // 1.0 gives 100.499, so 100.
         mainProgressBar.Value = (int)(100.499f * args.OveralProgress);
      }

      /// <summary>
      /// Selecting a new procedure resets the progress bar.
      /// </summary>
      private void OnProcedureSelected(object sender, ProcedureSelectedEventArgs args)
      {
			// Resets the bar to 0; OnTestProgress raises it again as the test proceeds.
			mainProgressBar.Value = 0;
		}
		
      private void OnButtonsEtc(object sender, ButtonsEtcEventArgs args)
		{
         // The bench sends this flag only after the Shutdown command that TryShutdownMELSAVIA issues.
         // Settings are saved and the modeless message is closed before the window closes.
         if ((args.Flags & ButtonsEtc.Shutdown) != 0)
			{
				UI2Settings();
            if(closingMelsaviaMessageForm != null)
               closingMelsaviaMessageForm.CloseForm(this, null);

            if (IsShutdownPCAfterClosingMelsavia)
            {
               // Runs the Windows shutdown command with /s for power off and /t 0 for no delay. It
               // is started before Close, without a window and without the shell.
               ProcessStartInfo startInfo = new ProcessStartInfo("shutdown", "/s /t 0");
               startInfo.CreateNoWindow = true;
               startInfo.UseShellExecute = false;
               System.Diagnostics.Process.Start(startInfo);
            }
           
            // Close raises FormClosing again, which passes through TryShutdownMELSAVIA once more.
            Close();
         }
         else if ((args.Flags & ButtonsEtc.ShowBenchEmpty) != 0 || (args.Flags & ButtonsEtc.ShowBenchFilled) != 0)
			{
               return;
         }
         // The combo box, the reload button and the optical heads item all follow the single
         // ProcedureCmbBoxEn bit.
         reloadProceduresButton.Enabled = procedureComboBox.Enabled = (args.Flags & ButtonsEtc.ProcedureCmbBoxEn) != 0;
         optoHeadsToolStripMenuItem.Enabled = (args.Flags & ButtonsEtc.ProcedureCmbBoxEn) != 0;

         if (procedureComboBox.Enabled)
			{
            if (ProceduresUpdated)
					ReloadProcedureComboBoxItems();
            // Dark blue with white text marks that a procedure can be chosen; system colours mark
            // that it cannot.
            procedureGroupBox.BackColor = Color.DarkBlue;
            procedureGroupBox.ForeColor = Color.White;
            // Focus is placed on the combo so that Enter reaches procedureComboBox_KeyPress and
            // starts a cycle.
            procedureComboBox.Focus(); // ...to catch [enter]
			}
         else
			{
            procedureGroupBox.BackColor = SystemColors.Control;
            procedureGroupBox.ForeColor = SystemColors.ControlText;
			}
         // Shutdown is blocked exactly while procedure selection is disabled, that is, while a
         // session runs. TryShutdownMELSAVIA lifts this block when the message is shown in red.
         IsShutdownDisabled = (args.Flags & ButtonsEtc.ProcedureCmbBoxEn) == 0;
		}

      /// <summary>
      /// Saves the local settings when the bench asks; nothing is saved when LocalSettings is null.
      /// </summary>
      private void OnSaveSettings(object sender, SaveSettingsEventArgs args)
      {
         if (Program.LocalSettings != null)
            Program.LocalSettings.Save();
      }
      #endregion

      #region Statusbar

      /// <summary>
      /// A double click anywhere on the status strip opens the login dialog, and this form is
      /// passed to it.
      /// </summary>
      private void statusStrip1_DoubleClick(object sender, EventArgs e)
		{
			// After a successful login the status label and the role-based menu visibility are
			// refreshed.
			var dlg = new LoginDlg(null, this);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				UpdateUser();
			}
		}
      #endregion

      #region Settings menu

      /// <summary>
      /// The upgrade dialog is reachable only from a menu item shown to System power users.
      /// </summary>
      private void upgradeTSMenuItem_Click(object sender, EventArgs e)
      {
         var dlg = new UpgradeSelectionDlg();
         dlg.ShowDialog();
      }

      /// <summary>
      /// The item is enabled only while the ProcedureCmbBoxEn flag is set, that is, outside a
      /// running session.
      /// </summary>
      private void optoHeadsToolStripMenuItem_Click(object sender, EventArgs e)
      {
         var dlg = new MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlCommunicationForm(true);
         dlg.ShowDialog();
      }

      /// <summary>
      /// Nothing is cleared if the settings or the counters array are missing, or if the user does
      /// not answer Yes.
      /// </summary>
      private void clearCountersToolStripMenuItem_Click(object sender, EventArgs e)
      {
         if (Program.LocalSettings != null && Program.LocalSettings.Counters != null)
         {
            if (MessageBox.Show("Do you really want to clear counter(s)?", Resources.Strings.Confirmation,
               MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)== DialogResult.Yes)
            {
               // Counters are zeroed in memory only; nothing here saves them.
               for (int i = 0; i < Program.LocalSettings.Counters.Length; ++i)
                  Program.LocalSettings.Counters[i] = 0;
            }
         }
      }

      /// <summary>
      /// Exports the procedures database. The flow is: check the server, ask for confirmation, pick
      /// a file, show the progress form while the export runs, and report a failure.
      /// </summary>
      private void BackupConfiguration()
      {
         string sourceConnString = DB.CurrentBench.ProceduresDBSettings.ConnectionString;
         string server = DatabaseSettings.GetDBServer(sourceConnString);
         // Only a database on this machine is exported, since the dump is run locally against
         // localhost.
         if (server != "localhost" && server != "127.0.0.1") {
            MessageBox.Show(Resources.Strings.Remote_database_cannot_be_exported, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
         }         
         if (MessageBox.Show(Resources.Strings.Do_you_want_to_back_up_configuration_qm, String.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
            var dialog = new SaveFileDialog();
            dialog.InitialDirectory = string.Format(@"C:\MELSAVIA\DbBackups\");
            // The default name is the database name followed by a yyMMdd-HHmm timestamp.
            dialog.FileName = string.Format(@"C:\MELSAVIA\DbBackups\{0}-{1:yyMMdd-HHmm}.sql", DatabaseSettings.GetDBName(sourceConnString), DateTime.Now);
            // Cancelling the file dialog ends the backup with no message.
            if (dialog.ShowDialog() != DialogResult.OK)
               return;

            DBExportMessageStart(Resources.Strings.Saving_configuration);
            bool exported = ExportDatabase(sourceConnString, dialog.FileName);
            DBExportMessageEnd();
            if (!exported)
               MessageBox.Show(Resources.Strings.Saving_configuration_failed);
         }
      }

      /// <summary>
      /// Exports the water meters database, with the same checks and steps as BackupConfiguration.
      /// </summary>
      private void BackupResults()
      {
         string sourceConnString = DB.CurrentBench.WaterMetersDBSettings.ConnectionString;
         string server = DatabaseSettings.GetDBServer(sourceConnString);
         if (server != "localhost" && server != "127.0.0.1")
         {
            MessageBox.Show(Resources.Strings.Remote_database_cannot_be_exported, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
         }
         if (MessageBox.Show(Resources.Strings.Do_you_want_to_back_up_results_qm, String.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
         {
            var dialog = new SaveFileDialog();
            dialog.InitialDirectory = string.Format(@"C:\MELSAVIA\DbBackups\");
            // The default name is the database name followed by a yyMMdd-HHmm timestamp.
            dialog.FileName = string.Format(@"C:\MELSAVIA\DbBackups\{0}-{1:yyMMdd-HHmm}.sql", DatabaseSettings.GetDBName(sourceConnString), DateTime.Now);
            if (dialog.ShowDialog() != DialogResult.OK)
               return;

            // The progress form is shown only for the duration of ExportDatabase and is closed
            // whether or not the export succeeds.
            DBExportMessageStart(Resources.Strings.Saving_all_results);
            bool exported = ExportDatabase(sourceConnString, dialog.FileName);
            DBExportMessageEnd();
            if (!exported)
               MessageBox.Show(Resources.Strings.Saving_results_failed);
         }
      }

      private void DBExportMessageStart(string message)
      {
         // The form and thread fields are shared by both backups. DBExportMessageEnd resets them
         // to null, so a later end call without a start does nothing.
         form = new ModelessActivityForm
         {
            Message = message,
            FontFamily = "Arial",
            FontSize = 24,
            FontStyle = FontStyle.Regular,
            BackgroundColor = Color.RoyalBlue
         };
         formThread = new Thread(() => { form.ShowDialog(); });
         formThread.Start();
      }
      /// <summary>
      /// Closes the progress form and waits for its thread, then clears both fields, so the next
      /// backup starts from a clean state.
      /// </summary>
      private void DBExportMessageEnd()
      {
         if (form != null && formThread != null)
         {
            form.CloseForm(null, new EventArgs());
            formThread.Join();
         }
         form = null;
         formThread = null;
      }
      /// <summary>
      /// Shared by DBExportMessageStart and DBExportMessageEnd; only one export progress form is
      /// tracked at a time.
      /// </summary>
      private ModelessActivityForm form;
      private Thread formThread;

      /// <summary>
      /// The name, user and password are taken from the connection string, and mysqldump is run
      /// against localhost. Returns false on a nonzero exit code or on any exception, true
      /// otherwise.
      /// </summary>
      private bool ExportDatabase(string connectionString, string outputFileName)
      {
         string databaseName = DatabaseSettings.GetDBName(connectionString);
         string databaseUser = DatabaseSettings.GetDBUser(connectionString);
         string databasePassword = DatabaseSettings.GetDBPassword(connectionString);
         try
         {
            // The password is passed through a defaults file rather than on the command line. The
            // file is deleted after the dump.
            using (TextWriter tw = new StreamWriter("tempfile"))
            {
               tw.WriteLine("[client]");
               tw.WriteLine(string.Format("password=\"{0}\"", databasePassword));
            }
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            // The mysqldump path is fixed, so the export needs that binary at that location.
            process.StartInfo.FileName = @"C:\xampp\mysql\bin\mysqldump";
            // The arguments read the password from the defaults file, connect over TCP to
            // localhost on port 3306 with utf8, leave out triggers, and write the dump for the
            // quoted database name to the file given by -r.
            process.StartInfo.Arguments = string.Format("--defaults-file={0} --user={1} --host=localhost --protocol=tcp --port=3306 --default-character-set=utf8 --skip-triggers \"{2}\" -r \"{3}\"",
                                                         new object[]{
                                                                      "tempfile",
                                                                      databaseUser,
                                                                      databaseName,
                                                                      outputFileName });
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            // The method returns true once the dump process has exited with exit code 0.
            process.WaitForExit();

            // The defaults file is a relative path, so it is created in, and deleted from, the
            // process's current directory. It is deleted before the exit code is checked.
            System.IO.File.Delete("tempfile");
            if (process.ExitCode != 0)
            {
               log.FatalFormat("Failed to export database {0} to file {1}: exit code {2}", databaseName, outputFileName, process.ExitCode);
               return false;
            }
            log.ErrorFormat("Database {0} exported into file {1}", databaseName, outputFileName);
            return true;
         }
         catch (Exception exc)
         {
            log.FatalFormat("Failed to export database {0} to file {1}: {2}", databaseName, outputFileName, exc.Message);
            return false;
         }
      }

      #endregion

        #region Diverter switch by clicking on DiverterBitmap
        /// <summary>
        /// Turns clicks on the schematic into bench requests. Only the first matching case acts,
        /// and a click that hits nothing of interest does nothing.
        /// </summary>
        private void drawingCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            IDrawingItem item;
            Pipe pipe;
            int idx;
            // Only hits on a shape's body or on its setpoint box are reported; any
            // other element result falls through without effect.
            Element el = drawingCtrl.FindElement(e.X, e.Y, Element.Body | Element.Setpoint, out item, out pipe, out idx);
            if (el == Element.Body)
            {
                // A diverter is switched directly on the main board only when that board is a
                // UniCB. The method returns in either case, so a diverter is never treated as a
                // route or measurement item.
                if (item is MELSAVIA.Rig.Uni.Diverter.DiverterCfg)
                {
                    var cb = MELSAVIA.Rig.StateMachine.ControlBoardMain as MELSAVIA.Rig.ControlBoard.Uni.UniCB;
                    if (cb != null)
                    {
                        var cfg = item as MELSAVIA.Rig.Uni.Diverter.DiverterCfg;
                        // BitNr can exceed 63, so the route is tested in 128 bits. v is the
                        // diverter's current state, and the request asks for the opposite state.
                        bool v = ((cb.Route & ((UInt128)1 << cfg.BitNr)) != 0);
                        cb.SwitchDiverter(true, cfg.DivNr1, !v);
                    }
                    return;
                }
                if (item is SchematicDrawing.IRouteBasedDrawingItem)
                {
                    // A route-based item sends its BitNr to the bench as a route change request.
                    Bridge.OnRouteChange(this, new RouteChangeArgs(((IRouteBasedDrawingItem)item).BitNr));
                    return;
                }
                if (item is IDrawingItemWithMeasuredVal)
                {
                    // A measured item sends its name to the bench as a measurement request.
                    Bridge.OnMeasurementRequest(this, new MeasurementRequestArgs(item.Name));
                    return;
                }
            }

            if (el == Element.Setpoint && item is IDrawingItemWithSetpoint)
            {
                // A right click is passed on as a flag, so the bench can treat it differently from
                // a left click.
                Bridge.OnSetpointChange(this, new SetpointChangeArgs(item.Name, e.Button == System.Windows.Forms.MouseButtons.Right));
                return;
            }
        }
        #endregion

      protected override void Dispose(bool disposing)
      {
         try
         {
            // Exceptions during disposal are swallowed, so a failing control does not block
            // closing.
            if (disposing && components != null)
               components.Dispose();
            base.Dispose(disposing);
         }
         catch (Exception)
         {
         }
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Dispose disposes this container only when it is not null.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.TabControl mainTabControl;
      private System.Windows.Forms.TabPage homeTabPage;
      private System.Windows.Forms.TabPage measurementTabPage;
      private System.Windows.Forms.TabPage insertTabPage;
      private System.Windows.Forms.TabPage resultsTabPage;
      private System.Windows.Forms.TabPage eventLogsTabPage;
      /// <summary>
      /// Its DoubleClick opens the login dialog. Its four labels hold the user, the status value,
      /// the route and the batch with its state message.
      /// </summary>
      private System.Windows.Forms.StatusStrip statusStrip1;
      private System.Windows.Forms.ToolStripStatusLabel userInfoStatusLabel;
      private System.Windows.Forms.ToolStripStatusLabel statusPStatusLabel;
      private System.Windows.Forms.ToolStripStatusLabel routeStatusLabel;
      private System.Windows.Forms.ToolStripStatusLabel activityStatusLabel;
      private ResultsTabPageCtrl resultsTabPageCtrl;
      private EventLogsTabPageCtrl eventLogsTabPageCtrl;
      private CalendarTabPageCtrl calendarTabPageCtrl;
      private ProcessTabPageCtrl processTabPageCtrl;
      private System.Windows.Forms.ToolStripMenuItem benchTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem homeTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem resultsTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem eventLogsTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem settingsTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem usersTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem languageTSMItem;
      private System.Windows.Forms.ToolStripMenuItem databaseSettingsTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem passwdTSMItem;
      private System.Windows.Forms.ToolStripMenuItem helpTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem aboutTSMenuItem;
      private System.Windows.Forms.MenuStrip mainMenuStrip;
      private System.Windows.Forms.ToolStripMenuItem benchComponentsTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem benchPathsTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem benchMetrologyTSMenuItem;
      private System.Windows.Forms.ToolStripMenuItem proceduresToolStripMenuItem;
      private System.Windows.Forms.SplitContainer verticalSplitContainer;
      private System.Windows.Forms.SplitContainer horizontalSplitContainer;
      private System.Windows.Forms.ToolStripMenuItem processToolStripMenuItem;
      private System.Windows.Forms.TabPage processTabPage;
      private System.Windows.Forms.ToolStripMenuItem resultsToolStripMenuItem;
      /// <summary>
      /// Panel1 holds the progress layout panel; MainWnd_Load adds BenchControlPanel to Panel2.
      /// </summary>
      private System.Windows.Forms.SplitContainer rightHorizSplitContainer;
      /// <summary>
      /// Passed to TestProgressControls in the constructor, which uses it to show test progress.
      /// </summary>
      private System.Windows.Forms.FlowLayoutPanel progressFlowLayoutPanel;
      private System.Windows.Forms.GroupBox progressGroupBox;
      private System.Windows.Forms.ProgressBar mainProgressBar;
      private System.Windows.Forms.GroupBox activityGroupBox;
      private System.Windows.Forms.Label activityLabel;
      private System.Windows.Forms.GroupBox procedureGroupBox;
      /// <summary>
      /// Both its SelectedIndexChanged and KeyPress events are wired in InitializeComponent; the
      /// Enter key path also calls the selection handler.
      /// </summary>
      private System.Windows.Forms.ComboBox procedureComboBox;
      private System.Windows.Forms.ToolStripMenuItem benchTransitionsToolStripMenuItem;
      private System.Windows.Forms.TabPage picturesTabPage;
      private PicturesTabPageCtrl picturesTabPageCtrl;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
      private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
      private System.Windows.Forms.GroupBox descriptionGroupBox;
      private System.Windows.Forms.Label descriptionLabel;
      private System.Windows.Forms.Label messageLabel;
      private System.Windows.Forms.ToolStripMenuItem graphsToolStripMenuItem;
      private System.Windows.Forms.SplitContainer topVerticalSplitContainer;
      private System.Windows.Forms.SplitContainer splitContainer1;
      private System.Windows.Forms.SplitContainer topHorizontalSplitContainer;
      private System.Windows.Forms.ToolStripMenuItem upgradeTSMenuItem;
      private System.Windows.Forms.TabPage graphsTabPage;
      private GraphsTabPageCtrl graphsTabPageCtrl;
      private System.Windows.Forms.ToolStripMenuItem optoHeadsToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem clearCountersToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem backUpTSMItem;
      private System.Windows.Forms.ToolStripMenuItem backUpConfigTSMItem;
      private System.Windows.Forms.ToolStripMenuItem backUpResultsTSMItem;
      private System.Windows.Forms.ToolStripMenuItem benchTestProfilesTSMItem;
      private System.Windows.Forms.ToolStripMenuItem benchUncertaintyTSMItem;
      private System.Windows.Forms.ToolStripMenuItem calendarTSMenuItem;
      private System.Windows.Forms.TabPage calendarTabPage;
      private System.Windows.Forms.ToolStripMenuItem editSchDrawingTSMItem;
      /// <summary>
      /// The designer starts it with empty pipe arrays and null measurement arrays. MainWnd_Load
      /// sets the pipes and items, and each state machine tick replaces the measurement data.
      /// </summary>
      private SchematicDrawing.SchematicDrawingCtrl drawingCtrl;
      private System.Windows.Forms.SplitContainer splitContainer2;
      private System.Windows.Forms.Button reloadProceduresButton;

      /// <summary>
      /// Builds every control with layout suspended and applies the resources by name, adding the
      /// tab pages in the order MainTabPageId expects. It also sets KeyPreview and wires the form's
      /// Load, KeyPress and closing events. The constructor calls it after reading the DPI.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWnd));
         this.topVerticalSplitContainer = new System.Windows.Forms.SplitContainer();
         this.activityGroupBox = new System.Windows.Forms.GroupBox();
         this.messageLabel = new System.Windows.Forms.Label();
         this.activityLabel = new System.Windows.Forms.Label();
         this.topHorizontalSplitContainer = new System.Windows.Forms.SplitContainer();
         this.splitContainer1 = new System.Windows.Forms.SplitContainer();
         this.procedureGroupBox = new System.Windows.Forms.GroupBox();
         this.splitContainer2 = new System.Windows.Forms.SplitContainer();
         this.procedureComboBox = new System.Windows.Forms.ComboBox();
         this.reloadProceduresButton = new System.Windows.Forms.Button();
         this.progressGroupBox = new System.Windows.Forms.GroupBox();
         this.mainProgressBar = new System.Windows.Forms.ProgressBar();
         this.descriptionGroupBox = new System.Windows.Forms.GroupBox();
         this.descriptionLabel = new System.Windows.Forms.Label();
         this.verticalSplitContainer = new System.Windows.Forms.SplitContainer();
         this.horizontalSplitContainer = new System.Windows.Forms.SplitContainer();
         this.mainTabControl = new System.Windows.Forms.TabControl();
         this.homeTabPage = new System.Windows.Forms.TabPage();
         this.drawingCtrl = new SchematicDrawing.SchematicDrawingCtrl();
         this.processTabPage = new System.Windows.Forms.TabPage();
         this.processTabPageCtrl = new MELSAVIA.UI.Process.ProcessTabPageCtrl();
         this.insertTabPage = new System.Windows.Forms.TabPage();
         this.resultsTabPage = new System.Windows.Forms.TabPage();
         this.resultsTabPageCtrl = new MELSAVIA.UI.ResultsMI.ResultsTabPageCtrl();
         this.graphsTabPage = new System.Windows.Forms.TabPage();
         this.graphsTabPageCtrl = new MELSAVIA.UI.Graphs.GraphsTabPageCtrl();
         this.eventLogsTabPage = new System.Windows.Forms.TabPage();
         this.eventLogsTabPageCtrl = new MELSAVIA.UI.EventLogs.EventLogsTabPageCtrl();
         this.calendarTabPage = new System.Windows.Forms.TabPage();
         this.calendarTabPageCtrl = new MELSAVIA.UI.Calendar.CalendarTabPageCtrl();
         this.picturesTabPage = new System.Windows.Forms.TabPage();
         this.picturesTabPageCtrl = new MELSAVIA.UI.Camera.PicturesTabPageCtrl();
         this.rightHorizSplitContainer = new System.Windows.Forms.SplitContainer();
         this.progressFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
         this.measurementTabPage = new System.Windows.Forms.TabPage();
         this.statusStrip1 = new System.Windows.Forms.StatusStrip();
         this.userInfoStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
         this.statusPStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
         this.routeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
         this.activityStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
         this.benchTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.benchComponentsTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.benchPathsTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.benchTransitionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.benchMetrologyTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.benchUncertaintyTSMItem = new System.Windows.Forms.ToolStripMenuItem();
         this.benchTestProfilesTSMItem = new System.Windows.Forms.ToolStripMenuItem();
         this.editSchDrawingTSMItem = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.homeTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.eventLogsTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.settingsTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.usersTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.languageTSMItem = new System.Windows.Forms.ToolStripMenuItem();
         this.databaseSettingsTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.backUpTSMItem = new System.Windows.Forms.ToolStripMenuItem();
         this.backUpConfigTSMItem = new System.Windows.Forms.ToolStripMenuItem();
         this.backUpResultsTSMItem = new System.Windows.Forms.ToolStripMenuItem();
         this.passwdTSMItem = new System.Windows.Forms.ToolStripMenuItem();
         this.upgradeTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.optoHeadsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.clearCountersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.helpTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.aboutTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
         this.proceduresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.processToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.resultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.graphsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.calendarTSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         ((System.ComponentModel.ISupportInitialize)(this.topVerticalSplitContainer)).BeginInit();
         this.topVerticalSplitContainer.Panel1.SuspendLayout();
         this.topVerticalSplitContainer.Panel2.SuspendLayout();
         this.topVerticalSplitContainer.SuspendLayout();
         this.activityGroupBox.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.topHorizontalSplitContainer)).BeginInit();
         this.topHorizontalSplitContainer.Panel1.SuspendLayout();
         this.topHorizontalSplitContainer.Panel2.SuspendLayout();
         this.topHorizontalSplitContainer.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
         this.splitContainer1.Panel1.SuspendLayout();
         this.splitContainer1.Panel2.SuspendLayout();
         this.splitContainer1.SuspendLayout();
         this.procedureGroupBox.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
         this.splitContainer2.Panel1.SuspendLayout();
         this.splitContainer2.Panel2.SuspendLayout();
         this.splitContainer2.SuspendLayout();
         this.progressGroupBox.SuspendLayout();
         this.descriptionGroupBox.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.verticalSplitContainer)).BeginInit();
         this.verticalSplitContainer.Panel1.SuspendLayout();
         this.verticalSplitContainer.Panel2.SuspendLayout();
         this.verticalSplitContainer.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.horizontalSplitContainer)).BeginInit();
         this.horizontalSplitContainer.Panel1.SuspendLayout();
         this.horizontalSplitContainer.Panel2.SuspendLayout();
         this.horizontalSplitContainer.SuspendLayout();
         this.mainTabControl.SuspendLayout();
         this.homeTabPage.SuspendLayout();
         this.processTabPage.SuspendLayout();
         this.resultsTabPage.SuspendLayout();
         this.graphsTabPage.SuspendLayout();
         this.eventLogsTabPage.SuspendLayout();
         this.calendarTabPage.SuspendLayout();
         this.picturesTabPage.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.rightHorizSplitContainer)).BeginInit();
         this.rightHorizSplitContainer.Panel1.SuspendLayout();
         this.rightHorizSplitContainer.SuspendLayout();
         this.statusStrip1.SuspendLayout();
         this.mainMenuStrip.SuspendLayout();
         this.SuspendLayout();
         // 
         // topVerticalSplitContainer
         // 
         resources.ApplyResources(this.topVerticalSplitContainer, "topVerticalSplitContainer");
         this.topVerticalSplitContainer.Name = "topVerticalSplitContainer";
         this.topVerticalSplitContainer.Panel1.Controls.Add(this.activityGroupBox);
         resources.ApplyResources(this.topVerticalSplitContainer.Panel1, "topVerticalSplitContainer.Panel1");
         this.topVerticalSplitContainer.Panel2.Controls.Add(this.topHorizontalSplitContainer);
         resources.ApplyResources(this.topVerticalSplitContainer.Panel2, "topVerticalSplitContainer.Panel2");
         // 
         // activityGroupBox
         // 
         this.activityGroupBox.Controls.Add(this.messageLabel);
         this.activityGroupBox.Controls.Add(this.activityLabel);
         resources.ApplyResources(this.activityGroupBox, "activityGroupBox");
         this.activityGroupBox.Name = "activityGroupBox";
         this.activityGroupBox.TabStop = false;
         // 
         // messageLabel
         // 
         resources.ApplyResources(this.messageLabel, "messageLabel");
         this.messageLabel.Name = "messageLabel";
         // 
         // activityLabel
         // 
         resources.ApplyResources(this.activityLabel, "activityLabel");
         this.activityLabel.Name = "activityLabel";
         // 
         // topHorizontalSplitContainer
         // 
         resources.ApplyResources(this.topHorizontalSplitContainer, "topHorizontalSplitContainer");
         this.topHorizontalSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
         this.topHorizontalSplitContainer.Name = "topHorizontalSplitContainer";
         this.topHorizontalSplitContainer.Panel1.Controls.Add(this.splitContainer1);
         this.topHorizontalSplitContainer.Panel2.Controls.Add(this.descriptionGroupBox);
         // 
         // splitContainer1
         // 
         resources.ApplyResources(this.splitContainer1, "splitContainer1");
         this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
         this.splitContainer1.Name = "splitContainer1";
         this.splitContainer1.Panel1.Controls.Add(this.procedureGroupBox);
         this.splitContainer1.Panel2.Controls.Add(this.progressGroupBox);
         // 
         // procedureGroupBox
         // 
         this.procedureGroupBox.Controls.Add(this.splitContainer2);
         resources.ApplyResources(this.procedureGroupBox, "procedureGroupBox");
         this.procedureGroupBox.Name = "procedureGroupBox";
         this.procedureGroupBox.TabStop = false;
         // 
         // splitContainer2
         // 
         resources.ApplyResources(this.splitContainer2, "splitContainer2");
         this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
         this.splitContainer2.Name = "splitContainer2";
         this.splitContainer2.Panel1.Controls.Add(this.procedureComboBox);
         this.splitContainer2.Panel2.Controls.Add(this.reloadProceduresButton);
         // 
         // procedureComboBox
         // 
         resources.ApplyResources(this.procedureComboBox, "procedureComboBox");
         this.procedureComboBox.FormattingEnabled = true;
         this.procedureComboBox.Name = "procedureComboBox";
         this.procedureComboBox.SelectedIndexChanged += new System.EventHandler(this.procedureComboBox_SelectedIndexChanged);
         this.procedureComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.procedureComboBox_KeyPress);
         // 
         // reloadProceduresButton
         // 
         resources.ApplyResources(this.reloadProceduresButton, "reloadProceduresButton");
         this.reloadProceduresButton.Name = "reloadProceduresButton";
         this.reloadProceduresButton.UseVisualStyleBackColor = true;
         this.reloadProceduresButton.Click += new System.EventHandler(this.reloadProceduresButton_Click);
         // 
         // progressGroupBox
         // 
         this.progressGroupBox.Controls.Add(this.mainProgressBar);
         resources.ApplyResources(this.progressGroupBox, "progressGroupBox");
         this.progressGroupBox.Name = "progressGroupBox";
         this.progressGroupBox.TabStop = false;
         // 
         // mainProgressBar
         // 
         resources.ApplyResources(this.mainProgressBar, "mainProgressBar");
         this.mainProgressBar.Name = "mainProgressBar";
         // 
         // descriptionGroupBox
         // 
         this.descriptionGroupBox.Controls.Add(this.descriptionLabel);
         resources.ApplyResources(this.descriptionGroupBox, "descriptionGroupBox");
         this.descriptionGroupBox.Name = "descriptionGroupBox";
         this.descriptionGroupBox.TabStop = false;
         // 
         // descriptionLabel
         // 
         resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
         this.descriptionLabel.Name = "descriptionLabel";
         // 
         // verticalSplitContainer
         // 
         resources.ApplyResources(this.verticalSplitContainer, "verticalSplitContainer");
         this.verticalSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
         this.verticalSplitContainer.Name = "verticalSplitContainer";
         this.verticalSplitContainer.Panel1.Controls.Add(this.horizontalSplitContainer);
         this.verticalSplitContainer.Panel2.Controls.Add(this.rightHorizSplitContainer);
         // 
         // horizontalSplitContainer
         // 
         resources.ApplyResources(this.horizontalSplitContainer, "horizontalSplitContainer");
         this.horizontalSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
         this.horizontalSplitContainer.Name = "horizontalSplitContainer";
         this.horizontalSplitContainer.Panel1.BackColor = System.Drawing.SystemColors.Control;
         this.horizontalSplitContainer.Panel1.Controls.Add(this.topVerticalSplitContainer);
         this.horizontalSplitContainer.Panel2.Controls.Add(this.mainTabControl);
         // 
         // mainTabControl
         // 
         this.mainTabControl.Controls.Add(this.homeTabPage);
         this.mainTabControl.Controls.Add(this.processTabPage);
         this.mainTabControl.Controls.Add(this.insertTabPage);
         this.mainTabControl.Controls.Add(this.resultsTabPage);
         this.mainTabControl.Controls.Add(this.graphsTabPage);
         this.mainTabControl.Controls.Add(this.eventLogsTabPage);
         this.mainTabControl.Controls.Add(this.calendarTabPage);
         this.mainTabControl.Controls.Add(this.picturesTabPage);
         resources.ApplyResources(this.mainTabControl, "mainTabControl");
         this.mainTabControl.Name = "mainTabControl";
         this.mainTabControl.SelectedIndex = 0;
         this.mainTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
         // 
         // homeTabPage
         // 
         this.homeTabPage.BackColor = System.Drawing.SystemColors.Control;
         this.homeTabPage.Controls.Add(this.drawingCtrl);
         resources.ApplyResources(this.homeTabPage, "homeTabPage");
         this.homeTabPage.Name = "homeTabPage";
         // 
         // drawingCtrl
         // 
         this.drawingCtrl.AltStrings = null;
         this.drawingCtrl.BenchControlMode = false;
         this.drawingCtrl.CustomBitmaps = null;
         resources.ApplyResources(this.drawingCtrl, "drawingCtrl");
         this.drawingCtrl.EditMode = false;
         this.drawingCtrl.MeasuredValues = null;
         this.drawingCtrl.MsrmntAvailableFlags = null;
         this.drawingCtrl.Name = "drawingCtrl";
         this.drawingCtrl.PipesL = new string[0];
         this.drawingCtrl.PipesM = new string[0];
         this.drawingCtrl.PipesS = new string[0];
         this.drawingCtrl.PipesXL = new string[0];
         this.drawingCtrl.SelectedElement = SchematicDrawing.Element.None;
         this.drawingCtrl.SelectedItem = null;
         this.drawingCtrl.Setpoints = null;
         this.drawingCtrl.SupressRedraws = false;
         this.drawingCtrl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.drawingCtrl_MouseClick);
         // 
         // processTabPage
         // 
         this.processTabPage.Controls.Add(this.processTabPageCtrl);
         resources.ApplyResources(this.processTabPage, "processTabPage");
         this.processTabPage.Name = "processTabPage";
         this.processTabPage.UseVisualStyleBackColor = true;
         // 
         // processTabPageCtrl
         // 
         this.processTabPageCtrl.BackColor = System.Drawing.SystemColors.Control;
         resources.ApplyResources(this.processTabPageCtrl, "processTabPageCtrl");
         this.processTabPageCtrl.Name = "processTabPageCtrl";
         // 
         // insertTabPage
         // 
         this.insertTabPage.BackColor = System.Drawing.Color.Silver;
         resources.ApplyResources(this.insertTabPage, "insertTabPage");
         this.insertTabPage.Name = "insertTabPage";
         // 
         // resultsTabPage
         // 
         this.resultsTabPage.Controls.Add(this.resultsTabPageCtrl);
         resources.ApplyResources(this.resultsTabPage, "resultsTabPage");
         this.resultsTabPage.Name = "resultsTabPage";
         this.resultsTabPage.UseVisualStyleBackColor = true;
         // 
         // resultsTabPageCtrl
         // 
         this.resultsTabPageCtrl.BackColor = System.Drawing.SystemColors.Control;
         resources.ApplyResources(this.resultsTabPageCtrl, "resultsTabPageCtrl");
         this.resultsTabPageCtrl.Name = "resultsTabPageCtrl";
         // 
         // graphsTabPage
         // 
         this.graphsTabPage.Controls.Add(this.graphsTabPageCtrl);
         resources.ApplyResources(this.graphsTabPage, "graphsTabPage");
         this.graphsTabPage.Name = "graphsTabPage";
         this.graphsTabPage.UseVisualStyleBackColor = true;
         // 
         // graphsTabPageCtrl
         // 
         this.graphsTabPageCtrl.BackColor = System.Drawing.Color.Silver;
         resources.ApplyResources(this.graphsTabPageCtrl, "graphsTabPageCtrl");
         this.graphsTabPageCtrl.Name = "graphsTabPageCtrl";
         // 
         // eventLogsTabPage
         // 
         this.eventLogsTabPage.Controls.Add(this.eventLogsTabPageCtrl);
         resources.ApplyResources(this.eventLogsTabPage, "eventLogsTabPage");
         this.eventLogsTabPage.Name = "eventLogsTabPage";
         this.eventLogsTabPage.UseVisualStyleBackColor = true;
         // 
         // eventLogsTabPageCtrl
         // 
         this.eventLogsTabPageCtrl.BackColor = System.Drawing.SystemColors.Control;
         resources.ApplyResources(this.eventLogsTabPageCtrl, "eventLogsTabPageCtrl");
         this.eventLogsTabPageCtrl.Name = "eventLogsTabPageCtrl";
         // 
         // calendarTabPage
         // 
         this.calendarTabPage.Controls.Add(this.calendarTabPageCtrl);
         resources.ApplyResources(this.calendarTabPage, "calendarTabPage");
         this.calendarTabPage.Name = "calendarTabPage";
         this.calendarTabPage.UseVisualStyleBackColor = true;
         // 
         // calendarTabPageCtrl
         // 
         this.calendarTabPageCtrl.BackColor = System.Drawing.SystemColors.Control;
         resources.ApplyResources(this.calendarTabPageCtrl, "calendarTabPageCtrl");
         this.calendarTabPageCtrl.Name = "calendarTabPageCtrl";
         // 
         // picturesTabPage
         // 
         this.picturesTabPage.Controls.Add(this.picturesTabPageCtrl);
         resources.ApplyResources(this.picturesTabPage, "picturesTabPage");
         this.picturesTabPage.Name = "picturesTabPage";
         this.picturesTabPage.UseVisualStyleBackColor = true;
         // 
         // picturesTabPageCtrl
         // 
         this.picturesTabPageCtrl.BackColor = System.Drawing.Color.Silver;
         resources.ApplyResources(this.picturesTabPageCtrl, "picturesTabPageCtrl");
         this.picturesTabPageCtrl.Name = "picturesTabPageCtrl";
         // 
         // rightHorizSplitContainer
         // 
         resources.ApplyResources(this.rightHorizSplitContainer, "rightHorizSplitContainer");
         this.rightHorizSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
         this.rightHorizSplitContainer.Name = "rightHorizSplitContainer";
         this.rightHorizSplitContainer.Panel1.Controls.Add(this.progressFlowLayoutPanel);
         // 
         // progressFlowLayoutPanel
         // 
         resources.ApplyResources(this.progressFlowLayoutPanel, "progressFlowLayoutPanel");
         this.progressFlowLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
         this.progressFlowLayoutPanel.Name = "progressFlowLayoutPanel";
         // 
         // measurementTabPage
         // 
         resources.ApplyResources(this.measurementTabPage, "measurementTabPage");
         this.measurementTabPage.Name = "measurementTabPage";
         // 
         // statusStrip1
         // 
         this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
         this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userInfoStatusLabel,
            this.statusPStatusLabel,
            this.routeStatusLabel,
            this.activityStatusLabel});
         resources.ApplyResources(this.statusStrip1, "statusStrip1");
         this.statusStrip1.Name = "statusStrip1";
         this.statusStrip1.DoubleClick += new System.EventHandler(this.statusStrip1_DoubleClick);
         // 
         // userInfoStatusLabel
         // 
         this.userInfoStatusLabel.Name = "userInfoStatusLabel";
         resources.ApplyResources(this.userInfoStatusLabel, "userInfoStatusLabel");
         // 
         // statusPStatusLabel
         // 
         this.statusPStatusLabel.Name = "statusPStatusLabel";
         resources.ApplyResources(this.statusPStatusLabel, "statusPStatusLabel");
         // 
         // routeStatusLabel
         // 
         this.routeStatusLabel.Name = "routeStatusLabel";
         resources.ApplyResources(this.routeStatusLabel, "routeStatusLabel");
         // 
         // activityStatusLabel
         // 
         this.activityStatusLabel.Name = "activityStatusLabel";
         resources.ApplyResources(this.activityStatusLabel, "activityStatusLabel");
         // 
         // benchTSMenuItem
         // 
         this.benchTSMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.benchComponentsTSMenuItem,
            this.benchPathsTSMenuItem,
            this.benchTransitionsToolStripMenuItem,
            this.benchMetrologyTSMenuItem,
            this.benchUncertaintyTSMItem,
            this.benchTestProfilesTSMItem,
            this.editSchDrawingTSMItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
         this.benchTSMenuItem.Name = "benchTSMenuItem";
         resources.ApplyResources(this.benchTSMenuItem, "benchTSMenuItem");
         // 
         // benchComponentsTSMenuItem
         // 
         this.benchComponentsTSMenuItem.Name = "benchComponentsTSMenuItem";
         resources.ApplyResources(this.benchComponentsTSMenuItem, "benchComponentsTSMenuItem");
         this.benchComponentsTSMenuItem.Click += new System.EventHandler(this.benchComponentsTSMItem_Click);
         // 
         // benchPathsTSMenuItem
         // 
         this.benchPathsTSMenuItem.Name = "benchPathsTSMenuItem";
         resources.ApplyResources(this.benchPathsTSMenuItem, "benchPathsTSMenuItem");
         this.benchPathsTSMenuItem.Click += new System.EventHandler(this.benchPathsTSMItem_Click);
         // 
         // benchTransitionsToolStripMenuItem
         // 
         this.benchTransitionsToolStripMenuItem.Name = "benchTransitionsToolStripMenuItem";
         resources.ApplyResources(this.benchTransitionsToolStripMenuItem, "benchTransitionsToolStripMenuItem");
         this.benchTransitionsToolStripMenuItem.Click += new System.EventHandler(this.benchTransitionsTSMItem_Click);
         // 
         // benchMetrologyTSMenuItem
         // 
         this.benchMetrologyTSMenuItem.Name = "benchMetrologyTSMenuItem";
         resources.ApplyResources(this.benchMetrologyTSMenuItem, "benchMetrologyTSMenuItem");
         this.benchMetrologyTSMenuItem.Click += new System.EventHandler(this.benchMetrologyTSMItem_Click);
         // 
         // benchUncertaintyTSMItem
         // 
         this.benchUncertaintyTSMItem.Name = "benchUncertaintyTSMItem";
         resources.ApplyResources(this.benchUncertaintyTSMItem, "benchUncertaintyTSMItem");
         this.benchUncertaintyTSMItem.Click += new System.EventHandler(this.benchUncertaintyTSMItem_Click);
         // 
         // benchTestProfilesTSMItem
         // 
         this.benchTestProfilesTSMItem.Name = "benchTestProfilesTSMItem";
         resources.ApplyResources(this.benchTestProfilesTSMItem, "benchTestProfilesTSMItem");
         this.benchTestProfilesTSMItem.Click += new System.EventHandler(this.benchTestProfilesTSMItem_Click);
         // 
         // editSchDrawingTSMItem
         // 
         this.editSchDrawingTSMItem.Name = "editSchDrawingTSMItem";
         resources.ApplyResources(this.editSchDrawingTSMItem, "editSchDrawingTSMItem");
         this.editSchDrawingTSMItem.Click += new System.EventHandler(this.editSchDrawingTSMItem_Click);
         // 
         // toolStripSeparator1
         // 
         this.toolStripSeparator1.Name = "toolStripSeparator1";
         resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
         // 
         // exitToolStripMenuItem
         // 
         this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
         resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
         this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
         // 
         // homeTSMenuItem
         // 
         this.homeTSMenuItem.Name = "homeTSMenuItem";
         resources.ApplyResources(this.homeTSMenuItem, "homeTSMenuItem");
         this.homeTSMenuItem.Click += new System.EventHandler(this.homeTSMenuItem_Click);
         // 
         // eventLogsTSMenuItem
         // 
         this.eventLogsTSMenuItem.Name = "eventLogsTSMenuItem";
         resources.ApplyResources(this.eventLogsTSMenuItem, "eventLogsTSMenuItem");
         this.eventLogsTSMenuItem.Click += new System.EventHandler(this.eventsTSMenuItem_Click);
         // 
         // settingsTSMenuItem
         // 
         this.settingsTSMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.usersTSMenuItem,
            this.languageTSMItem,
            this.databaseSettingsTSMenuItem,
            this.backUpTSMItem,
            this.passwdTSMItem,
            this.upgradeTSMenuItem,
            this.optoHeadsToolStripMenuItem,
            this.clearCountersToolStripMenuItem});
         this.settingsTSMenuItem.Name = "settingsTSMenuItem";
         resources.ApplyResources(this.settingsTSMenuItem, "settingsTSMenuItem");
         // 
         // usersTSMenuItem
         // 
         this.usersTSMenuItem.Name = "usersTSMenuItem";
         resources.ApplyResources(this.usersTSMenuItem, "usersTSMenuItem");
         this.usersTSMenuItem.Click += new System.EventHandler(this.usersTSMItem_Click);
         // 
         // languageTSMItem
         // 
         this.languageTSMItem.Name = "languageTSMItem";
         resources.ApplyResources(this.languageTSMItem, "languageTSMItem");
         this.languageTSMItem.Click += new System.EventHandler(this.languageTSMItem_Click);
         // 
         // databaseSettingsTSMenuItem
         // 
         this.databaseSettingsTSMenuItem.Name = "databaseSettingsTSMenuItem";
         resources.ApplyResources(this.databaseSettingsTSMenuItem, "databaseSettingsTSMenuItem");
         this.databaseSettingsTSMenuItem.Click += new System.EventHandler(this.databaseSettingsTSMItem_Click);
         // 
         // backUpTSMItem
         // 
         this.backUpTSMItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backUpConfigTSMItem,
            this.backUpResultsTSMItem});
         this.backUpTSMItem.Name = "backUpTSMItem";
         resources.ApplyResources(this.backUpTSMItem, "backUpTSMItem");
         // 
         // backUpConfigTSMItem
         // 
         this.backUpConfigTSMItem.Name = "backUpConfigTSMItem";
         resources.ApplyResources(this.backUpConfigTSMItem, "backUpConfigTSMItem");
         this.backUpConfigTSMItem.Click += new System.EventHandler(this.backUpConfigTSMItem_Click);
         // 
         // backUpResultsTSMItem
         // 
         this.backUpResultsTSMItem.Name = "backUpResultsTSMItem";
         resources.ApplyResources(this.backUpResultsTSMItem, "backUpResultsTSMItem");
         this.backUpResultsTSMItem.Click += new System.EventHandler(this.backUpResultsTSMItem_Click);
         // 
         // passwdTSMItem
         // 
         this.passwdTSMItem.Name = "passwdTSMItem";
         resources.ApplyResources(this.passwdTSMItem, "passwdTSMItem");
         this.passwdTSMItem.Click += new System.EventHandler(this.passwdTSMItem_Click);
         // 
         // upgradeTSMenuItem
         // 
         this.upgradeTSMenuItem.Name = "upgradeTSMenuItem";
         resources.ApplyResources(this.upgradeTSMenuItem, "upgradeTSMenuItem");
         this.upgradeTSMenuItem.Click += new System.EventHandler(this.upgradeTSMenuItem_Click);
         // 
         // optoHeadsToolStripMenuItem
         // 
         this.optoHeadsToolStripMenuItem.Name = "optoHeadsToolStripMenuItem";
         resources.ApplyResources(this.optoHeadsToolStripMenuItem, "optoHeadsToolStripMenuItem");
         this.optoHeadsToolStripMenuItem.Click += new System.EventHandler(this.optoHeadsToolStripMenuItem_Click);
         // 
         // clearCountersToolStripMenuItem
         // 
         this.clearCountersToolStripMenuItem.Name = "clearCountersToolStripMenuItem";
         resources.ApplyResources(this.clearCountersToolStripMenuItem, "clearCountersToolStripMenuItem");
         this.clearCountersToolStripMenuItem.Click += new System.EventHandler(this.clearCountersToolStripMenuItem_Click);
         // 
         // helpTSMenuItem
         // 
         this.helpTSMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutTSMenuItem});
         this.helpTSMenuItem.Name = "helpTSMenuItem";
         resources.ApplyResources(this.helpTSMenuItem, "helpTSMenuItem");
         // 
         // aboutTSMenuItem
         // 
         this.aboutTSMenuItem.Name = "aboutTSMenuItem";
         resources.ApplyResources(this.aboutTSMenuItem, "aboutTSMenuItem");
         this.aboutTSMenuItem.Click += new System.EventHandler(this.aboutTSMItem_Click);
         // 
         // mainMenuStrip
         // 
         this.mainMenuStrip.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 2);
         this.mainMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
         this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.benchTSMenuItem,
            this.proceduresToolStripMenuItem,
            this.homeTSMenuItem,
            this.processToolStripMenuItem,
            this.resultsToolStripMenuItem,
            this.graphsToolStripMenuItem,
            this.eventLogsTSMenuItem,
            this.calendarTSMenuItem,
            this.settingsTSMenuItem,
            this.helpTSMenuItem});
         resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
         this.mainMenuStrip.Name = "mainMenuStrip";
         // 
         // proceduresToolStripMenuItem
         // 
         this.proceduresToolStripMenuItem.Name = "proceduresToolStripMenuItem";
         resources.ApplyResources(this.proceduresToolStripMenuItem, "proceduresToolStripMenuItem");
         this.proceduresToolStripMenuItem.Click += new System.EventHandler(this.proceduresTSMItem_Click);
         // 
         // processToolStripMenuItem
         // 
         this.processToolStripMenuItem.Name = "processToolStripMenuItem";
         resources.ApplyResources(this.processToolStripMenuItem, "processToolStripMenuItem");
         this.processToolStripMenuItem.Click += new System.EventHandler(this.processTSMenuItem_Click);
         // 
         // resultsToolStripMenuItem
         // 
         this.resultsToolStripMenuItem.Name = "resultsToolStripMenuItem";
         resources.ApplyResources(this.resultsToolStripMenuItem, "resultsToolStripMenuItem");
         this.resultsToolStripMenuItem.Click += new System.EventHandler(this.resultsTSMenuItem_Click);
         // 
         // graphsToolStripMenuItem
         // 
         this.graphsToolStripMenuItem.Name = "graphsToolStripMenuItem";
         resources.ApplyResources(this.graphsToolStripMenuItem, "graphsToolStripMenuItem");
         this.graphsToolStripMenuItem.Click += new System.EventHandler(this.graphsToolStripMenuItem_Click);
         // 
         // calendarTSMenuItem
         // 
         this.calendarTSMenuItem.Name = "calendarTSMenuItem";
         resources.ApplyResources(this.calendarTSMenuItem, "calendarTSMenuItem");
         this.calendarTSMenuItem.Click += new System.EventHandler(this.calendarTSMenuItem_Click);
         // 
         // MainWnd
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.verticalSplitContainer);
         this.Controls.Add(this.statusStrip1);
         this.Controls.Add(this.mainMenuStrip);
         this.KeyPreview = true;
         this.MainMenuStrip = this.mainMenuStrip;
         this.Name = "MainWnd";
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWnd_FormClosing);
         this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainWnd_FormClosed);
         this.Load += new System.EventHandler(this.MainWnd_Load);
         this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainWnd_KeyPress);
         this.topVerticalSplitContainer.Panel1.ResumeLayout(false);
         this.topVerticalSplitContainer.Panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.topVerticalSplitContainer)).EndInit();
         this.topVerticalSplitContainer.ResumeLayout(false);
         this.activityGroupBox.ResumeLayout(false);
         this.activityGroupBox.PerformLayout();
         this.topHorizontalSplitContainer.Panel1.ResumeLayout(false);
         this.topHorizontalSplitContainer.Panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.topHorizontalSplitContainer)).EndInit();
         this.topHorizontalSplitContainer.ResumeLayout(false);
         this.splitContainer1.Panel1.ResumeLayout(false);
         this.splitContainer1.Panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
         this.splitContainer1.ResumeLayout(false);
         this.procedureGroupBox.ResumeLayout(false);
         this.splitContainer2.Panel1.ResumeLayout(false);
         this.splitContainer2.Panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
         this.splitContainer2.ResumeLayout(false);
         this.progressGroupBox.ResumeLayout(false);
         this.descriptionGroupBox.ResumeLayout(false);
         this.descriptionGroupBox.PerformLayout();
         this.verticalSplitContainer.Panel1.ResumeLayout(false);
         this.verticalSplitContainer.Panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.verticalSplitContainer)).EndInit();
         this.verticalSplitContainer.ResumeLayout(false);
         this.horizontalSplitContainer.Panel1.ResumeLayout(false);
         this.horizontalSplitContainer.Panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.horizontalSplitContainer)).EndInit();
         this.horizontalSplitContainer.ResumeLayout(false);
         this.mainTabControl.ResumeLayout(false);
         this.homeTabPage.ResumeLayout(false);
         this.processTabPage.ResumeLayout(false);
         this.resultsTabPage.ResumeLayout(false);
         this.graphsTabPage.ResumeLayout(false);
         this.eventLogsTabPage.ResumeLayout(false);
         this.calendarTabPage.ResumeLayout(false);
         this.picturesTabPage.ResumeLayout(false);
         this.rightHorizSplitContainer.Panel1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.rightHorizSplitContainer)).EndInit();
         this.rightHorizSplitContainer.ResumeLayout(false);
         this.statusStrip1.ResumeLayout(false);
         this.statusStrip1.PerformLayout();
         this.mainMenuStrip.ResumeLayout(false);
         this.mainMenuStrip.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion
    }   
}
