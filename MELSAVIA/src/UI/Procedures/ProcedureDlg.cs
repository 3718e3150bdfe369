/*
 * Edits one Procedure and its Tests in tabs: General settings, a read-only history chain, four
 * lists with one row per test, and extra parameter-control tabs. Load runs the Prepare methods,
 * which build columns and per-column editors, before the Refresh methods, which put each Test into
 * a row's Tag. A clicked cell opens an editor, SubItemEndEditing keeps or rejects the text, and
 * the UpdateFrom methods parse cells back when a tab is left, before remove, move and copy act,
 * and on OK. Row i of every list is Tests[i], and the TextChngd flags decide whether rounded cell
 * text or stored base values win.
 */
namespace MELSAVIA.UI.Procedures
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using NHibernate.Linq;

    using Common;
    using Common.Forms;
    using Config.Entities;
    using Results.Output;
    using MELSAVIA.Rig;
    using MELSAVIA.Rig.Generic;
    using MELSAVIA.Rig.GenericDevices;
    using MELSAVIA.Rig.Network.Camera.Roi;
    using MELSAVIA.Rig.Sequences;
    using MELSAVIA.Rig.TestMethods.RoiDetection;
    using MELSAVIA.Rig.WaterMeters;
    using MELSAVIA.UI.Procedures.TestWizard;
    using UI.Shared;
    using FeedingPath = Config.Entities.FeedingPath;
    using BenchPath = Config.Entities.BenchPath;
    using OutputPath = Config.Entities.OutputPath;
    using MetersPath = Config.Entities.MetersPath;
    using HeatMetersPath = Config.Entities.HeatMetersPath;
    using Utils = MELSAVIA.Utils;
    using CurrentUser = Users.CurrentUser;

    public partial class ProcedureDlg : Form, IParentOfListViewEx
    {
        #region ProcedureDlg_Initialization_Code

        /// <summary>
        /// Creates the designer controls and records the DPI. It leaves LoadedProcedure, the path
        /// and component lists and the parameter-control lists unset, and ProcedureDlg_Load and the
        /// handlers read them, so they must hold values by the time the form loads. initialMode
        /// keeps its default here, which is Unlocked.
        /// </summary>
        private ProcedureDlg()
        {
            // InitializeComponent creates every designer control and connects Load, the
            // tab-change, list-selection and combo-box handlers, so nothing may touch the controls
            // before it has run.
            this.InitializeComponent();
            // The screen DPI is read once when the dialog is built.
            this.Dpi = (int)this.CreateGraphics().DpiX;
        }

        /// <summary>
        /// Fills the dialog once when it is first shown. The order matters: window settings,
        /// locking of the General inputs, unit alignment of the tests, column and editor setup, row
        /// filling, initialization of the extra parameter controls, the optional unlock, and last
        /// the unknown-entry markers, which depend on the texts put in earlier.
        /// </summary>
        private void ProcedureDlg_Load( object sender, EventArgs e )
        {
            // Localize runs before the null check, so a dialog without a procedure still gets
            // translated captions.
            this.Localize();

            // With no procedure loaded, only localization runs and every tab is left empty.
            if( this.LoadedProcedure == null )
                return;

            // Saved size and position are applied before any tab is filled. The window title set
            // by Localize is replaced later in RefreshGeneralTab.
            this.LoadUISettings();

            // The conditions label and its text box are shown for every loaded procedure. Whether
            // the box can be edited is decided below and in Unlocked.
            this.altProcNameLabel.Visible = true;
            this.altProcNameTextBox.Visible = true;

            // Everything starts disabled. Unlocked enables the fields again, except radio button 3
            // and the read-only audit fields.
            this.procNameTextBox.Enabled =
            this.descriptionTextBox.Enabled =
            this.variantTextBox.Enabled =
            this.protectedCheckBox.Enabled =
            this.mustBeCompleteCheckBox.Enabled =
            this.manualControlDisabledCheckBox.Enabled = 
            this.altProcNameTextBox.Enabled =
            this.altProcPeriodTextBox.Enabled =
            this.dataEntryComboBox.Enabled =
            this.transitionStartComboBox.Enabled =
            this.transitionEndComboBox.Enabled =
            this.printer1ComboBox.Enabled =
            this.printer2ComboBox.Enabled =
            this.printer3ComboBox.Enabled =
            this.fileWriter1ComboBox.Enabled =
            this.fileWriter2ComboBox.Enabled =
            this.fileWriter3ComboBox.Enabled =
            this.fileWriter4ComboBox.Enabled =
            this.fileWriter5ComboBox.Enabled =
            this.eventTrigger1ComboBox.Enabled =
            this.eventTrigger2ComboBox.Enabled =
            this.eventTrigger3ComboBox.Enabled =
            this.metersKindRadioButton1.Enabled =
            this.metersKindRadioButton2.Enabled =
            this.metersKindRadioButton3.Enabled =
            this.notesTextBox.Enabled = false;

            // The heat-meter button is hidden, but RefreshGeneralTab still sets its Checked state.
            // A stored HeatMeter kind therefore survives a save: with neither visible button
            // checked, UpdateFromGeneralTab writes HeatMeter.
            this.metersKindRadioButton3.Visible = false;

            // The four audit boxes are read-only in every mode. Unlocked does not touch them and
            // UpdateFromGeneralTab never reads them, so the creation and change data can't be
            // edited through this dialog.
            this.createdByTextBox.ReadOnly =
            this.createdOnTextBox.ReadOnly =
            this.lastChangedByTextBox.ReadOnly =
            this.lastChangedOnTextBox.ReadOnly = true;

            // Display units come from the current process data and override the units saved in the
            // tests. The change flags are cleared so that no cell counts as edited.
            foreach( Test test in LoadedProcedure.Tests )
            {
                test.VolumeUnit = ProcessData.VolumeUnit;
                test.FlowUnit = ProcessData.FlowUnit;
                test.MassUnit = ProcessData.MassUnit;
                test.TempUnit = ProcessData.TempUnit;
                test.PressUnit = ProcessData.PressUnit;
                test.LengthUnit = ProcessData.LengthUnit;
                test.ElectricUnit = ProcessData.ElectricUnit;
                test.ResetChngdFlags();
            }

            // The Prepare methods build the columns and editors before the Refresh methods fill
            // the rows, so they must run first.
            this.InitializeHistoryTab();
            this.PrepareMetrology1Tab();
            this.PrepareMetrology2Tab();
            this.PrepareProcess();
            this.PrepareParameters();

            // Each Refresh call builds one tab from the model. tabControl_SelectedIndexChanged
            // calls the matching Refresh again every time a tab is entered, so these first fills
            // only cover the tab that is visible at start.
            this.RefreshGeneralTab();
            this.RefreshMetrology1Tab();
            this.RefreshMetrology2Tab();
            this.RefreshProcessTab();
            this.RefreshParametersTab();

            // The extra parameter controls are initialized only here. After this they only receive
            // AddOne, RedrawAll, Unlock and UpdateAll calls from the list buttons, tab changes,
            // Unlocked and OK.
            foreach( TestParamsCtrl paramsCtrl in testParamsCtrls )
                paramsCtrl.Initialize();

            foreach( IProcParamsCtrl paramsCtrl in procedureParamsCtrls )
                paramsCtrl.Initialize();

            // An unlocked start goes through the same path as the unlock button.
            if( initialMode == Mode.Unlocked )
            {
                sharedButtons.UnlockButtons();
                // Unlocked sets the unlocked flag that the cell handlers check, and it enables the
                // General inputs that were disabled above.
                Unlocked( sender, e );
            }

            // The missing-entry markers must be set after RefreshGeneralTab has put the stored
            // texts into the combo boxes.
            ShowNokComponents();
        }

        /// <summary>
        /// Sets every caption from the resource strings. The window title set here is the plain
        /// procedure caption. RefreshGeneralTab and UpdateFromGeneralTab later replace it with a
        /// title that includes the item number and the name.
        /// </summary>
        private void Localize()
        {
            Text = Resources.Strings.Procedure;

            generalTabPage.Text = Resources.Strings.General;
            historyTabPage.Text = Resources.Strings.History_of_changes;
            // Both metrology tabs use the same resource string and differ only in the Roman
            // numeral appended to it.
            metrology1TabPage.Text = Resources.Strings.Metrology + " I.";
            metrology2TabPage.Text = Resources.Strings.Metrology + " II.";
            processTabPage.Text = Resources.Strings.Process;
            parametersTabPage.Text = Resources.Strings.Parameters;

            label1.Text = Resources.Strings.Procedure_name;
            label12.Text = Resources.Strings.Short_description;
            label13.Text = Resources.Strings.Created_by;
            label16.Text = Resources.Strings.Last_changed_by;
            label14.Text = Resources.Strings.Date;
            label15.Text = Resources.Strings.Date;
            label18.Text = Resources.Strings.Notes;
            variantLabel.Text = Resources.Strings.Tested_meters_variant;
            testProfileLabel.Text = Resources.Strings.Test_profiles;
            altProcNameLabel.Text = Resources.Strings.Conditions;
            protectedCheckBox.Text = Resources.Strings.Protected_procedure;
            mustBeCompleteCheckBox.Text = Resources.Strings.All_tests_must_be_completed;
            manualControlDisabledCheckBox.Text = Resources.Strings.Manual_control_disabled;
            dataEntryLabel.Text = Resources.Strings.Data_entry;
            transitionStartLabel.Text = Resources.Strings.Purge_Begin;
            transitionEndLabel.Text = Resources.Strings.Purge_End;
            printersLabel.Text = Resources.Strings.Printing;
            fileWritersLabel.Text = Resources.Strings.Saving_results;
            eventTriggersLabel.Text = Resources.Strings.Event_triggers;

            // The three meter-kind buttons stand for SingleMeter, Compound and HeatMeter, in that
            // order, in both RefreshGeneralTab and UpdateFromGeneralTab.
            metersKindRadioButton1.Text = Resources.Strings.SingleBtnText;
            metersKindRadioButton2.Text = Resources.Strings.Compound;
            metersKindRadioButton3.Text = Resources.Strings.Heat_meter;
        }

        #endregion ProcedureDlg_Initialization_Code

        #region General tab handling

        /// <summary>
        /// Copies the procedure's header fields into the General tab. Empty stored strings are
        /// shown as "---", and UpdateFromGeneralTab turns that placeholder back into an empty
        /// string, so a refresh followed by an update leaves these fields unchanged.
        /// </summary>
        private void RefreshGeneralTab()
        {
            this.procNameTextBox.Text = LoadedProcedure.Name;
            // ItemNr is zero-based, so the title shows it plus one. A procedure with ItemNr 4
            // named X gets the procedure caption, then 5, then X.
            Text = string.Format( "{0}  {1}  {2}", Resources.Strings.Procedure, LoadedProcedure.ItemNr + 1, LoadedProcedure.Name );
            descriptionTextBox.Text = LoadedProcedure.Description;
            createdByTextBox.Text = LoadedProcedure.CreationUser;
            createdOnTextBox.Text = LoadedProcedure.CreationTime.ToString();
            lastChangedByTextBox.Text = LoadedProcedure.LastChgUser;
            // The last-change time is shown only when it is later than the creation time.
            if( LoadedProcedure.LastChgTime > LoadedProcedure.CreationTime )
                lastChangedOnTextBox.Text = LoadedProcedure.LastChgTime.ToString();
            variantTextBox.Text = LoadedProcedure.Watermeters;
            protectedCheckBox.Checked = LoadedProcedure.Protected;
            mustBeCompleteCheckBox.Checked = LoadedProcedure.MustBeComplete;
            manualControlDisabledCheckBox.Checked = LoadedProcedure.ManualCtrlDisabled;
            // Assigning Text to these combo boxes fires their TextChanged handlers, which call
            // ShowNokComponents. Load calls it once more after every box has been filled.
            dataEntryComboBox.Text = string.IsNullOrEmpty( LoadedProcedure.DataEntry ) ? "---" : LoadedProcedure.DataEntry;
            transitionStartComboBox.Text = string.IsNullOrEmpty( LoadedProcedure.TransitionStart ) ? "---" : LoadedProcedure.TransitionStart;
            transitionEndComboBox.Text = string.IsNullOrEmpty( LoadedProcedure.TransitionEnd ) ? "---" : LoadedProcedure.TransitionEnd;

            // AltProcName is only shown here. UpdateFromGeneralTab does not read this box back.
            testProfileTextBox.Text = string.IsNullOrEmpty( LoadedProcedure.AltProcName ) ? "---" : LoadedProcedure.AltProcName;

            if( string.IsNullOrEmpty( LoadedProcedure.ResultsPrinter ) )
            {
                printer1ComboBox.Text = "---";
                printer2ComboBox.Text = "---";
                printer3ComboBox.Text = "---";
            }
            else
            {
                // Outputs are stored as one string separated by '~'. Missing slots show "---", and
                // entries beyond the number of boxes are not shown.
                string[] printers = LoadedProcedure.ResultsPrinter.Split( '~' );
                printer1ComboBox.Text = printers[0];
                // Example: a stored "P1~P2" puts P1 and P2 in the first two boxes and "---" in the
                // third. A stored "P1~P2~P3~P4" shows only P1 to P3.
                printer2ComboBox.Text = printers.Length >= 2 ? printers[1] : "---";
                printer3ComboBox.Text = printers.Length >= 3 ? printers[2] : "---";
            }

            if( string.IsNullOrEmpty( LoadedProcedure.ResultsWriter ) )
            {
                fileWriter1ComboBox.Text = "---";
                fileWriter2ComboBox.Text = "---";
                fileWriter3ComboBox.Text = "---";
                fileWriter4ComboBox.Text = "---";
                fileWriter5ComboBox.Text = "---";
            }
            else
            {
                // The writer list uses the same '~' scheme with five boxes. A stored "W1" puts W1
                // in the first box and "---" in the other four.
                string[] writers = LoadedProcedure.ResultsWriter.Split( '~' );
                fileWriter1ComboBox.Text = writers[0];
                fileWriter2ComboBox.Text = writers.Length >= 2 ? writers[1] : "---";
                fileWriter3ComboBox.Text = writers.Length >= 3 ? writers[2] : "---";
                fileWriter4ComboBox.Text = writers.Length >= 4 ? writers[3] : "---";
                fileWriter5ComboBox.Text = writers.Length >= 5 ? writers[4] : "---";
            }

            if( string.IsNullOrEmpty( LoadedProcedure.EventTriggers ) )
            {
                eventTrigger1ComboBox.Text = "---";
                eventTrigger2ComboBox.Text = "---";
                eventTrigger3ComboBox.Text = "---";
            }
            else
            {
                // Event triggers follow the same rule with three boxes.
                string[] evTriggers = LoadedProcedure.EventTriggers.Split( '~' );
                eventTrigger1ComboBox.Text = evTriggers[0];
                eventTrigger2ComboBox.Text = evTriggers.Length >= 2 ? evTriggers[1] : "---";
                eventTrigger3ComboBox.Text = evTriggers.Length >= 3 ? evTriggers[2] : "---";
            }

            // Any MetersKind other than Compound or HeatMeter is shown as a single meter.
            metersKindRadioButton1.Checked =
                (LoadedProcedure.MetersKind == MetersKind.SingleMeter) || (LoadedProcedure.MetersKind != MetersKind.Compound) &&
                                                                          (LoadedProcedure.MetersKind != MetersKind.HeatMeter);
            // For any MetersKind value exactly one of the three buttons ends up checked:
            // SingleMeter and unknown kinds check button 1, Compound checks button 2, and
            // HeatMeter checks button 3.
            metersKindRadioButton2.Checked = (LoadedProcedure.MetersKind == MetersKind.Compound);
            metersKindRadioButton3.Checked = (LoadedProcedure.MetersKind == MetersKind.HeatMeter);

            // The notes box holds LongDescription, and the short description box holds
            // Description.
            notesTextBox.Text = LoadedProcedure.LongDescription;
        }

        /// <summary>
        /// Writes the General tab back into LoadedProcedure. Text boxes and check boxes are copied
        /// every time. Each combo-box group is written only when its texts are entries of the
        /// boxes' lists. It uses the same "---" placeholder and '~' separator as RefreshGeneralTab,
        /// so a later refresh shows the same entries, without duplicates and with gaps moved to the
        /// end.
        /// </summary>
        private void UpdateFromGeneralTab()
        {
            LoadedProcedure.Name = this.procNameTextBox.Text;
            // The title is rebuilt right away from the new name, so it matches what the next
            // RefreshGeneralTab would show.
            this.Text = string.Format( "{0}  {1}  {2}", Resources.Strings.Procedure, LoadedProcedure.ItemNr + 1, LoadedProcedure.Name );
            LoadedProcedure.Description = descriptionTextBox.Text;
            LoadedProcedure.Watermeters = variantTextBox.Text;
            LoadedProcedure.Protected = protectedCheckBox.Checked;
            LoadedProcedure.MustBeComplete = mustBeCompleteCheckBox.Checked;
            LoadedProcedure.ManualCtrlDisabled = manualControlDisabledCheckBox.Checked;

            // Free text that is not in the list is not saved, so the stored value stays unchanged.
            // "---" is saved as empty.
            if( transitionStartComboBox.Items.Contains( transitionStartComboBox.Text ) )
                LoadedProcedure.TransitionStart = transitionStartComboBox.Text.Equals( "---" ) ? string.Empty : transitionStartComboBox.Text;

            if( transitionEndComboBox.Items.Contains( transitionEndComboBox.Text ) )
                LoadedProcedure.TransitionEnd = transitionEndComboBox.Text.Equals( "---" ) ? string.Empty : transitionEndComboBox.Text;

            if( dataEntryComboBox.Items.Contains( dataEntryComboBox.Text ) )
                LoadedProcedure.DataEntry = dataEntryComboBox.Text.Equals( "---" ) ? string.Empty : dataEntryComboBox.Text;

            // The list is rebuilt only if every box holds a known entry. Otherwise none of the
            // printers are changed.
            if( printer1ComboBox.Items.Contains( printer1ComboBox.Text ) &&
                printer2ComboBox.Items.Contains( printer2ComboBox.Text ) &&
                printer3ComboBox.Items.Contains( printer3ComboBox.Text ) )
            {
                // first tells whether a '~' must come before the next entry. It stays true while
                // every earlier slot was "---". Example: "---", B, C skips the first slot, appends
                // B with no separator and then "~C", which gives "B~C".
                bool first = true;
                StringBuilder sb = new StringBuilder();

                if( !printer1ComboBox.Text.Equals( "---" ) )
                {
                    sb.Append( printer1ComboBox.Text );
                    first = false;
                }

                // Duplicates of earlier slots and "---" are skipped, so the joined string has no
                // empty or repeated parts. For example, A, A, B is saved as "A~B".
                if( !printer2ComboBox.Text.Equals( "---" ) && !printer2ComboBox.Text.Equals( printer1ComboBox.Text ) )
                {
                    if( !first )
                        sb.Append( "~" );

                    sb.Append( printer2ComboBox.Text );
                    first = false;
                }

                if( !printer3ComboBox.Text.Equals( "---" ) && !printer3ComboBox.Text.Equals( printer1ComboBox.Text ) && !printer3ComboBox.Text.Equals( printer2ComboBox.Text ) )
                {
                    if( !first )
                        sb.Append( "~" );

                    sb.Append( printer3ComboBox.Text );
                    first = false;
                }

                // When all three boxes are "---", the result is an empty string, which
                // RefreshGeneralTab shows again as three "---" boxes. Gaps move to the end: "---",
                // B is shown after the next refresh as B, "---", "---".
                LoadedProcedure.ResultsPrinter = sb.ToString();
            }

            // The five writer boxes follow the same rule: a single unknown text in any box leaves
            // ResultsWriter as it was.
            if( fileWriter1ComboBox.Items.Contains( fileWriter1ComboBox.Text ) &&
                fileWriter2ComboBox.Items.Contains( fileWriter2ComboBox.Text ) &&
                fileWriter3ComboBox.Items.Contains( fileWriter3ComboBox.Text ) &&
                fileWriter4ComboBox.Items.Contains( fileWriter4ComboBox.Text ) &&
                fileWriter5ComboBox.Items.Contains( fileWriter5ComboBox.Text ) )
            {
                bool first = true;
                StringBuilder sb = new StringBuilder();

                if( !fileWriter1ComboBox.Text.Equals( "---" ) )
                {
                    sb.Append( fileWriter1ComboBox.Text );
                    first = false;
                }

                if( !fileWriter2ComboBox.Text.Equals( "---" ) && !fileWriter2ComboBox.Text.Equals( fileWriter1ComboBox.Text ) )
                {
                    if( !first )
                        sb.Append( "~" );

                    sb.Append( fileWriter2ComboBox.Text );
                    first = false;
                }

                if( !fileWriter3ComboBox.Text.Equals( "---" ) && !fileWriter3ComboBox.Text.Equals( fileWriter1ComboBox.Text ) && !fileWriter3ComboBox.Text.Equals( fileWriter2ComboBox.Text ) )
                {
                    if( !first )
                        sb.Append( "~" );

                    sb.Append( fileWriter3ComboBox.Text );
                    first = false;
                }

                if( !fileWriter4ComboBox.Text.Equals( "---" ) && !fileWriter4ComboBox.Text.Equals( fileWriter1ComboBox.Text ) &&
                    !fileWriter4ComboBox.Text.Equals( fileWriter2ComboBox.Text ) && !fileWriter4ComboBox.Text.Equals( fileWriter3ComboBox.Text ) )
                {
                    if( !first )
                        sb.Append( "~" );

                    sb.Append( fileWriter4ComboBox.Text );
                    first = false;
                }

                // Slot five is compared with all four earlier slots. Example: W1, W2, W1, W3, W2
                // is saved as "W1~W2~W3", because the third and fifth entries repeat earlier ones.
                if( !fileWriter5ComboBox.Text.Equals( "---" ) && !fileWriter5ComboBox.Text.Equals( fileWriter1ComboBox.Text ) &&
                    !fileWriter5ComboBox.Text.Equals( fileWriter2ComboBox.Text ) && !fileWriter5ComboBox.Text.Equals( fileWriter3ComboBox.Text ) && !fileWriter5ComboBox.Text.Equals( fileWriter4ComboBox.Text ) )
                {
                    if( !first )
                        sb.Append( "~" );

                    sb.Append( fileWriter5ComboBox.Text );
                    first = false;
                }

                LoadedProcedure.ResultsWriter = sb.ToString();
            }

            // The three trigger boxes use the same all-known rule, duplicate check and '~' joining
            // as the printers.
            if( eventTrigger1ComboBox.Items.Contains( eventTrigger1ComboBox.Text ) &&
                eventTrigger2ComboBox.Items.Contains( eventTrigger2ComboBox.Text ) &&
                eventTrigger3ComboBox.Items.Contains( eventTrigger3ComboBox.Text ) )
            {
                bool first = true;
                StringBuilder sb = new StringBuilder();

                if( !eventTrigger1ComboBox.Text.Equals( "---" ) )
                {
                    sb.Append( eventTrigger1ComboBox.Text );
                    first = false;
                }

                if( !eventTrigger2ComboBox.Text.Equals( "---" ) && !eventTrigger2ComboBox.Text.Equals( eventTrigger1ComboBox.Text ) )
                {
                    if( !first )
                        sb.Append( "~" );

                    sb.Append( eventTrigger2ComboBox.Text );
                    first = false;
                }

                if( !eventTrigger3ComboBox.Text.Equals( "---" ) && !eventTrigger3ComboBox.Text.Equals( eventTrigger1ComboBox.Text ) && !eventTrigger3ComboBox.Text.Equals( eventTrigger2ComboBox.Text ) )
                {
                    if( !first )
                        sb.Append( "~" );

                    sb.Append( eventTrigger3ComboBox.Text );
                    first = false;
                }

                LoadedProcedure.EventTriggers = sb.ToString();
            }

            // When neither button 1 nor button 2 is checked, the kind is HeatMeter.
            LoadedProcedure.MetersKind = metersKindRadioButton1.Checked ? MetersKind.SingleMeter : (metersKindRadioButton2.Checked ? MetersKind.Compound : MetersKind.HeatMeter);
            // The notes box is copied back unconditionally, like the other plain text boxes.
            LoadedProcedure.LongDescription = notesTextBox.Text;
        }

        #endregion General tab handling

        #region History tab handling

        /// <summary>
        /// Adds the six history columns and fills the list once. It runs only from Load, so the
        /// list reflects the database when the dialog opened. Example for the widths: with
        /// HistoryColumnCount 3, columns one to three use the saved widths, and the last three get
        /// 55, 150 and 150.
        /// </summary>
        private void InitializeHistoryTab()
        {
            LocalSettings settings = Program.LocalSettings;

            // Each saved width is used only if enough widths were stored. Otherwise the fixed
            // defaults apply.
            this.historyListViewEx.Columns.Add( Resources.Strings.Name, settings.HistoryColumnCount > 0 ? settings.HistoryColumnWidths[0] : 80 );
            this.historyListViewEx.Columns.Add( Resources.Strings.Revision, settings.HistoryColumnCount > 1 ? settings.HistoryColumnWidths[1] : 80 );
            this.historyListViewEx.Columns.Add( Resources.Strings.Date_and_time, settings.HistoryColumnCount > 2 ? settings.HistoryColumnWidths[2] : 120 );
            this.historyListViewEx.Columns.Add( Resources.Strings.User, settings.HistoryColumnCount > 3 ? settings.HistoryColumnWidths[3] : 55 );
            this.historyListViewEx.Columns.Add( Resources.Strings.DescriptionColHdr, settings.HistoryColumnCount > 4 ? settings.HistoryColumnWidths[4] : 150 );
            this.historyListViewEx.Columns.Add( Resources.Strings.Other, settings.HistoryColumnCount > 5 ? settings.HistoryColumnWidths[5] : 150 );

            this.RefreshHistoryTab();
        }

        /// <summary>
        /// Lists earlier tested revisions by following PredecessorId links from the loaded
        /// procedure. Rows are added in link order, so the revision nearest to the loaded procedure
        /// comes first and the oldest one comes last.
        /// </summary>
        private void RefreshHistoryTab()
        {
            // This configuration-database session is used for the two queries below.
            NHibernate.ISession session = DB.CreateSession( Common.DBKind.Configuration );

            // All tested procedures are loaded once, so the history chain is followed in memory
            // instead of with one query per step.
            IList<Procedure> tested = session.QueryOver<Procedure>().Where( x => x.ProcedureState == ProcedureState.Tested ).List();
            // The walk begins with the loaded procedure's own link.
            int predecessorId = LoadedProcedure.PredecessorId;

            // History starts only if the direct predecessor is a canceled procedure. Its own
            // predecessor then begins the chain of tested revisions.
            IList<Procedure> canceledWithName = session.QueryOver<Procedure>().Where( x => x.ProcedureState == ProcedureState.Canceled ).And( x => x.Id == predecessorId ).List();
            if( 1 == canceledWithName.Count )
            {
                // Example: the loaded procedure links to 12, and procedure 12 is Canceled and
                // links to 9. The walk then starts at 9.
                predecessorId = canceledWithName[0].PredecessorId;
            }
            else
            {
                // Without exactly one canceled predecessor, the history list stays empty.
                return;
            }

            // The chain is followed through PredecessorId until 0 or until an id is not among the
            // tested procedures, so a broken link ends the list.
            while( predecessorId != 0 )
            {
                // foundIt records whether this step found a tested procedure. Example: 9 is Tested
                // and links to 4, and 4 is Tested and links to 0, so the list shows 9, then 4, and
                // the loop stops at 0.
                bool foundIt = false;

                foreach( Procedure tstd in tested )
                {
                    if( tstd.Id == predecessorId )
                    {
                        foundIt = true;
                        ListViewItem item = new ListViewItem( tstd.Name );
                        item.Tag = tstd;
                        item.SubItems.Add( tstd.Revision.ToString() );
                        item.SubItems.Add( tstd.LastChgTime.ToString() );
                        item.SubItems.Add( tstd.LastChgUser.ToString() );
                        item.SubItems.Add( tstd.Description );
                        // The Other column always gets an empty cell, so every row has six cells,
                        // one for each column.
                        string other = string.Empty;
                        item.SubItems.Add( other );

                        this.historyListViewEx.Items.Add( item );

                        // The next step looks up the predecessor of the revision just added.
                        predecessorId = tstd.PredecessorId;

                        break;
                    }
                }

                // A link to an id that is not among the tested procedures ends the list at this
                // point.
                if( !foundIt )
                    break;
            }
        }

        /// <summary>
        /// Has an empty body, so the History tab writes nothing into LoadedProcedure.
        /// iPerlWizardButton_Click still calls it when History is the active tab.
        /// </summary>
        private void UpdateFromHistoryTab()
        {
        }

        /// <summary>
        /// Opens the double-clicked revision in a second ProcedureDlg. Nothing happens unless
        /// exactly one row is selected and its Tag holds a Procedure.
        /// </summary>
        private void historyListViewEx_MouseDoubleClick( object sender, MouseEventArgs e )
        {
            if( 1 != this.historyListViewEx.SelectedIndices.Count )
                return;

            // RefreshHistoryTab stored the tested Procedure in each row's Tag.
            ListViewItem lvItem = this.historyListViewEx.SelectedItems[0];
            if( lvItem.Tag is Procedure )
            {
                // History entries open read-only in PermanentlyLocked mode with an empty used-name
                // list.
                new ProcedureDlg( lvItem.Tag as Procedure, new List<string>(), Mode.PermanentlyLocked, this.sharedButtons.ParentForm ).ShowDialog();
            }
        }

        #endregion History tab handling

        #region Metrology I tab handling

        /// <summary>
        /// Resets the Qtg editor list to the single "determine" entry. Any other Qtg value is typed
        /// into the combo box text and checked by metrology1ListViewEx_SubItemEndEditing.
        /// </summary>
        void FillQtgComboBoxItems()
        {
            this.qtgBox.Items.Clear();
            this.qtgBox.Items.Add( Resources.Strings.determine );
        }

        public enum MtrlgyClmn
        {
            Name = 0,
            Part,
            Qtg,
            FlowUnit,
            Qfrom,
            Qto,
            IsFromToInPct,
            Volume,
            VolumeUnit,
            TestTime,
            ErrLimLo,
            ErrLimHi,
            Uncertainty,
            Repeats,
            Method,
            ColumnsCount,
        }

        private void PrepareMetrology1Tab()
        {
            ListView.ColumnHeaderCollection headers = this.metrology1ListViewEx.Columns;
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Test_chdr, Width = 70 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Part, Width = 40 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Q_tg, Width = 80 } );
            headers.Add( new ColumnHeader() { Text = "Unit", Width = 50 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Q_from, Width = 80 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Q_to, Width = 80 } );
            headers.Add( new ColumnHeader() { Text = string.Format( "{0} of {1}", Unit.Percent.ToDescription(), Resources.Strings.Q_tg ), Width = 50 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Volume, Width = 70 } );
            headers.Add( new ColumnHeader() { Text = "Unit", Width = 50 } );
            headers.Add( new ColumnHeader() { Text = string.Format( "{0} [s]", Resources.Strings.Test_time ), Width = 70 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Err_limit_neg_pct_chdr, Width = 80 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Err_limit_pos_pct_chdr, Width = 80 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Uncertainty_pct_chdr, Width = 90 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Repeats_nr_chdr, Width = 90 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Method_chdr, Width = 200 } );

            // qtgBox already exists as a field. This call only gives it the "determine" entry
            // before it goes into the editor array.
            FillQtgComboBoxItems();
            ComboBox flowCBox = new ComboBox();
            ComboBox volumeCBox = new ComboBox();
            // Each Unit value is tested once. The combo boxes hold unit descriptions, which
            // Units.FromDescription turns back into units when a unit cell is edited.
            foreach( Unit u in Enum.GetValues( typeof( Unit ) ) )
            {
                if( Units.IsFlow( u ) )
                    flowCBox.Items.Add( u.ToDescription() );

                if( Units.IsVolume( u ) )
                    volumeCBox.Items.Add( u.ToDescription() );
            }
            // The percent-mode editor offers exactly the yes and no strings, because the row
            // methods compare that cell with Resources.Strings.yes.
            ComboBox isFromToInPctCBox = new ComboBox();
            isFromToInPctCBox.Items.Add( Resources.Strings.yes );
            isFromToInPctCBox.Items.Add( Resources.Strings.no );

            // methodCBox is kept as a field because its item list is also the check for method
            // names in UpdateFromMetrology1Tab and in the Method case of SubItemEndEditing.
            methodCBox = new ComboBox();
            foreach( ITestMethod method in this.TestMethods )
            {
                methodCBox.Items.Add( method.Cfg.Name );
            }

            // Position k of this array is the editor for column k. ComboBox positions offer a
            // drop-down list and TextBox positions take free text. In both cases SubItemEndEditing
            // decides whether the text is kept.
            metrology1Editors = new Control[] {       new TextBox(),
                                              new TextBox(),
                                              qtgBox,
                                              flowCBox, 
                                              new TextBox(),
                                              new TextBox(),
                                              isFromToInPctCBox,
                                              new TextBox(),
                                              volumeCBox,
                                              new TextBox(),
                                              new TextBox(),
                                              new TextBox(),
                                              new TextBox(),
                                              new TextBox(),
                                              methodCBox };

            // Each editor is added to the tab page once and reused for every row of its column.
            foreach( Control ctrl in metrology1Editors )
                metrology1TabPage.Controls.Add( ctrl );
        }

        /// <summary>
        /// Rebuilds the list from LoadedProcedure.Tests, one row per test in list order, then
        /// reselects SelectedTestIx if it is in range. A value of -1 selects nothing.
        /// AddToMetrology1Tab clears the change flags, so unsaved cell edits must be written back
        /// before this runs.
        /// </summary>
        private void RefreshMetrology1Tab()
        {
            metrology1ListViewEx.Items.Clear();

            foreach( Test test in LoadedProcedure.Tests )
                this.AddToMetrology1Tab( test );

            if( 0 <= this.SelectedTestIx && this.SelectedTestIx < this.metrology1ListViewEx.Items.Count )
                this.metrology1ListViewEx.Items[this.SelectedTestIx].Selected = true;
        }

        private void AddToMetrology1Tab( Test test )
        {
            ListViewItem item = new ListViewItem( test.Name );
            item.Tag = test;
            // Part 0 is shown as "-", and every UpdateFrom method turns "-" back into 0.
            item.SubItems.Add( test.Part == 0 ? "-" : test.Part.ToString() );
            // A negative Qtg is shown as "determine". UpdateFromMetrology1Tab writes -1 back for
            // that text.
            item.SubItems.Add( test.Qtg < 0 ? Resources.Strings.determine : Units.ConvertTo( test.FlowUnit, test.Qtg ).ToString() );
            item.SubItems.Add( test.FlowUnit.ToDescription() );
            // Bounds in percent mode are shown as stored. Absolute bounds are converted from base
            // units into the test's flow unit.
            item.SubItems.Add( test.IsFromToInPct ? test.Qfrom.ToString() : Units.ConvertTo( test.FlowUnit, test.Qfrom ).ToString() );
            item.SubItems.Add( test.IsFromToInPct ? test.Qto.ToString() : Units.ConvertTo( test.FlowUnit, test.Qto ).ToString() );
            item.SubItems.Add( test.IsFromToInPct ? Resources.Strings.yes : Resources.Strings.no );
            item.SubItems.Add( Units.ConvertTo( test.VolumeUnit, test.Volume).ToString() );
            item.SubItems.Add( test.VolumeUnit.ToDescription() );
            item.SubItems.Add( test.TestTime.ToString() );
            item.SubItems.Add( test.ErrLimLo.ToString() );
            item.SubItems.Add( test.ErrLimHi.ToString() );
            item.SubItems.Add( test.Uncertainty.ToString() );
            item.SubItems.Add( test.Repeats.ToString() );
            // A null Method shows as an empty cell.
            item.SubItems.Add( test.Method != null ? test.Method.ToString() : string.Empty );

            // The row now shows the stored values, so every change flag is cleared. Until a cell
            // is edited again, UpdateFromMetrology1Tab keeps the unrounded stored values instead
            // of parsing the displayed text.
            test.ResetChngdFlags();
            this.metrology1ListViewEx.Items.Add( item );
        }

        private void UpdateFromMetrology1Tab()
        {
            for( int i = 0; i < metrology1ListViewEx.Items.Count; i++ )
            {
                ListViewItem item = metrology1ListViewEx.Items[i];

                Test test = (Test)item.Tag;
                test.Name = item.Text;
                test.ItemNr = i;
                // ipart starts as the current Part, so text that is neither "-" nor an integer,
                // such as "x1", leaves Part unchanged.
                int ipart = test.Part;
                if( item.SubItems[(int)MtrlgyClmn.Part].Text.Equals( "-" ) )
                    test.Part = 0;
                else if( int.TryParse( item.SubItems[(int)MtrlgyClmn.Part].Text, out ipart ) )
                    test.Part = ipart;

                int repeats;
                float uncert;
                double d;

                // Flow and volume cells are copied back only when their ...TextChngd flag is set.
                // Untouched cells were rounded by ToString after unit conversion, and copying them
                // would lose precision.
                if( test.QtgTextChngd )
                {
                    if( item.SubItems[(int)MtrlgyClmn.Qtg].Text == Resources.Strings.determine )
                        test.Qtg = -1;
                    else if( Utils.TryParseUDouble( item.SubItems[(int)MtrlgyClmn.Qtg].Text, out d ) )
                        test.Qtg = Units.ConvertFrom( test.FlowUnit, d );
                }

                // IsFromToInPct must be read before Qfrom and Qto, because it decides whether
                // those cells are converted.
                test.IsFromToInPct = item.SubItems[(int)MtrlgyClmn.IsFromToInPct].Text.Equals( Resources.Strings.yes );

                // Qfrom and Qto are signed and stay in percent when IsFromToInPct is set.
                // Otherwise they are converted from the test's flow unit to base units.
                if( test.QfromTextChngd && Utils.TryParseSDouble( item.SubItems[(int)MtrlgyClmn.Qfrom].Text, out d ) )
                    test.Qfrom = test.IsFromToInPct ? d : Units.ConvertFrom( test.FlowUnit, d );

                if( test.QtoTextChngd && Utils.TryParseSDouble( item.SubItems[(int)MtrlgyClmn.Qto].Text, out d ) )
                    test.Qto = test.IsFromToInPct ? d : Units.ConvertFrom( test.FlowUnit, d );

                if( test.VolumeTextChngd && Utils.TryParseUDouble( item.SubItems[(int)MtrlgyClmn.Volume].Text, out d ) )
                    test.Volume = Units.ConvertFrom( test.VolumeUnit, d );

                // TestTime has no change flag. It is copied whenever the cell parses as an
                // unsigned number, and the test-time recalculation in SubItemEndEditing relies on
                // this.
                if( Utils.TryParseUDouble( item.SubItems[(int)MtrlgyClmn.TestTime].Text, out d ) )
                    test.TestTime = d;

                // The error limits are parsed signed and the uncertainty unsigned, the same split
                // as in SubItemEndEditing. The float variable uncert is reused for all three.
                if( Utils.TryParseSFloat( item.SubItems[(int)MtrlgyClmn.ErrLimLo].Text, out uncert ) )
                    test.ErrLimLo = uncert;

                if( Utils.TryParseSFloat( item.SubItems[(int)MtrlgyClmn.ErrLimHi].Text, out uncert ) )
                    test.ErrLimHi = uncert;

                if( Utils.TryParseUFloat( item.SubItems[(int)MtrlgyClmn.Uncertainty].Text, out uncert ) )
                    test.Uncertainty = uncert;

                // Repeats accepts any integer here, matching the editor check.
                if( int.TryParse( item.SubItems[(int)MtrlgyClmn.Repeats].Text, out repeats ) )
                    test.Repeats = repeats;

                // A method name is written back only if methodCBox lists it.
                if( methodCBox.Items.Contains( item.SubItems[(int)MtrlgyClmn.Method].Text ) )
                    test.Method = item.SubItems[(int)MtrlgyClmn.Method].Text;
            }
        }

        private void metrology1ListViewEx_SubItemClicked( object sender, SubItemEventArgs e )
        {
            // When locked, only the unit columns may be edited. Changing a unit rewrites the
            // display values but not the stored base values.
            MtrlgyClmn mc = (MtrlgyClmn)e.SubItem;
            if( !unlocked &&
                ( mc != MtrlgyClmn.FlowUnit && mc != MtrlgyClmn.VolumeUnit ) )
            {
                return;
            }

            // From Protected1 upward, the name, flow bounds, percent mode and error limits of a
            // test are frozen, including in unlocked mode.
            MtrlgyClmn[] tabuClmns = new MtrlgyClmn[] { MtrlgyClmn.Name, MtrlgyClmn.Qtg, MtrlgyClmn.Qfrom, MtrlgyClmn.Qto, MtrlgyClmn.IsFromToInPct, MtrlgyClmn.ErrLimLo, MtrlgyClmn.ErrLimHi };
            if( ( e.Item.Tag as Test ).Profile >= TestProfile.Protected1 && tabuClmns.Contains( mc ) )
                return;

            // The Qtg editor list is rebuilt with only "determine" before every Qtg edit. Any
            // other value must be typed in.
            if( mc == MtrlgyClmn.Qtg )
                FillQtgComboBoxItems();

            // The editor array is indexed by column. Its order must match MtrlgyClmn and the
            // header order in PrepareMetrology1Tab.
            this.metrology1ListViewEx.StartEditing( metrology1Editors[(int)e.SubItem], e.Item, (int)e.SubItem );
        }

        private void metrology1ListViewEx_SubItemEndEditing( object sender, SubItemEndEditingEventArgs e )
        {
            Test test = e.Item.Tag as Test;

            MtrlgyClmn mc = (MtrlgyClmn)e.SubItem;
            switch( mc )
            {
                case MtrlgyClmn.Name:
                    // A name that IsGoodFName accepts is kept, and any other name is rejected.
                    if( Utils.IsGoodFName( e.DisplayText ) )
                        return;
                    break;
                case MtrlgyClmn.Part:
                    if( e.DisplayText.Equals( "-" ) )
                        return;

                    int part;
                    // A part must be "-" or an integer that Data.IsGoodPartNr accepts.
                    if( int.TryParse( e.DisplayText, out part ) && Data.IsGoodPartNr( part ) )
                        return;
                    break;
                case MtrlgyClmn.FlowUnit:
                    // Only a description that maps to a flow unit is kept. UpdateFlow first
                    // rewrites the Qtg and bound cells in the new unit, then the unit text goes
                    // into the cell.
                    Unit flowUnit = Units.FromDescription( e.DisplayText );
                    if( Units.IsFlow( flowUnit ) )
                    {
                        UpdateFlow( e.Item, flowUnit );
                        return;
                    }
                    break;
                case MtrlgyClmn.ErrLimLo:
                case MtrlgyClmn.ErrLimHi:
                    double uncert = -1;
                    // Error limits may be negative, so they use the signed parser.
                    if( Utils.TryParseSDouble( e.DisplayText, out uncert ) )
                        return;
                    break;
                case MtrlgyClmn.Uncertainty:
                    uncert = -1;
                    if( Utils.TryParseUDouble( e.DisplayText, out uncert ) )
                        return;
                    break;
                case MtrlgyClmn.Repeats:
                    int repeats;
                    // Repeats accepts any integer, including zero and negative values.
                    if( int.TryParse( e.DisplayText, out repeats ) )
                        return;
                    break;
                case MtrlgyClmn.IsFromToInPct:
                    if( e.DisplayText == Resources.Strings.no || e.DisplayText == Resources.Strings.yes )
                    {
                        // UpdateQfromQto rewrites both bound cells for the new mode before the yes
                        // or no text is stored.
                        UpdateQfromQto( e.Item, e.DisplayText == Resources.Strings.yes );
                        return;
                    }
                    break;
                case MtrlgyClmn.VolumeUnit:
                    Unit volumeUnit = Units.FromDescription( e.DisplayText );
                    if( Units.IsVolume( volumeUnit ) )
                    {
                        // A valid volume unit first converts the volume cell through UpdateVolume.
                        UpdateVolume( e.Item, volumeUnit );
                        return;
                    }
                    break;
                case MtrlgyClmn.Method:
                    // The method cell must hold a name from methodCBox.
                    if( this.methodCBox.Items.Contains( e.DisplayText ) )
                        return;
                    break;
                case MtrlgyClmn.Qtg:
                case MtrlgyClmn.Qfrom:
                case MtrlgyClmn.Qto:
                case MtrlgyClmn.Volume:
                case MtrlgyClmn.TestTime:
                    {
                        //Is the proposed value an actual change?
                        if( e.DisplayText == e.Item.SubItems[e.SubItem].Text )
                            return;

                        // These defaults are used only when a branch skips a variable. Qfrom and
                        // Qto are percent values, and Qrel and Qabs are the absolute lower and
                        // upper flows used in the Qtsec formula.
                        double Qtg = 1;
                        double Qfrom = 90;
                        double Qrel = 1;
                        double Qto = 100;
                        double Qabs = 1;
                        double volume = 0;
                        double testTime = 0;
                        bool doUpdateV = false;
                        bool doUpdateTt = false;

                        //This block attempts to compute all variables
                        //that can possibly be computed from the new parameters.
                        bool allFine = true;
                        if( mc == MtrlgyClmn.Qtg )
                        {

                            if( e.DisplayText == Resources.Strings.determine )
                            {
                                //
                                //The difference between how Qtg is handled and how Qfrom and Qto are handled
                                //lies in the replacements such as "determine" to "-1" and viceversa triggered
                                //by this column. These appear in the ProcedureDlg but not in the DB entities, i.e. Test.
                                //
                                if( e.DisplayText != e.Item.SubItems[e.SubItem].Text )
                                    test.QtgTextChngd = true;
                                return;
                            }


                            // A Qtg text that is neither "determine" nor an unsigned number sets
                            // no flag, so the code below reaches break and the edit is rejected.
                            // In percent mode the same happens when the Qfrom, Qto or Volume cell
                            // does not parse.
                            if( Utils.TryParseUDouble( e.DisplayText, out Qtg ) )
                            {
                                if( test.IsFromToInPct )
                                {
                                    allFine &= Utils.TryParseSDouble( e.Item.SubItems[4].Text, out Qfrom );
                                    allFine &= Utils.TryParseSDouble( e.Item.SubItems[5].Text, out Qto );
                                    allFine &= Utils.TryParseUDouble( e.Item.SubItems[7].Text, out volume );

                                    if( allFine )
                                    {
                                        // With Qtg in percent mode, the percent bounds become
                                        // absolute flows. For example, Qtg 2.5 with 90..110 %
                                        // gives 2.25 and 2.75.
                                        Qrel = Qtg * Qfrom / 100;
                                        Qabs = Qtg * Qto / 100;
                                        test.QtgTextChngd = true;
                                        doUpdateTt = true;
                                    }
                                }
                                else
                                {
                                    //use case is like this:
                                    //if no numeric Qfrom, Qtg and volume there is no way of
                                    //knowing what tsec is ... except for the possiblity of being
                                    //set by the individual from a value known to be good.
                                    test.QtgTextChngd = true;
                                    return;
                                }
                            }
                        }
                        else if( mc == MtrlgyClmn.Qfrom && Utils.TryParseSDouble( e.DisplayText, out Qrel ) )
                        {
                            // Percent mode needs a numeric Qtg to turn the new percentage into a
                            // flow. With "determine", the else branch treats the cells as absolute
                            // values.
                            if( test.IsFromToInPct && ( e.Item.SubItems[2].Text != Resources.Strings.determine ) )
                            {
                                // Example: Qtg 2.5, a new Qfrom of 90 and a Qto cell of 110 give a
                                // Qrel of 2.25 and a Qabs of 2.75.
                                allFine &= Utils.TryParseUDouble( e.Item.SubItems[2].Text, out Qtg );
                                Qfrom = Qrel;
                                allFine &= Utils.TryParseSDouble( e.Item.SubItems[5].Text, out Qto );
                                allFine &= Utils.TryParseUDouble( e.Item.SubItems[7].Text, out volume );

                                if( allFine )
                                {
                                    Qrel = Qtg * Qfrom / 100;
                                    Qabs = Qtg * Qto / 100;
                                    test.QfromTextChngd = true;
                                    doUpdateTt = true;
                                }
                            }
                            else
                            {
                                // In absolute mode, the new text is already Qrel, and the Qto cell
                                // supplies the upper flow directly.
                                allFine &= Utils.TryParseSDouble( e.Item.SubItems[5].Text, out Qabs );
                                allFine &= Utils.TryParseUDouble( e.Item.SubItems[7].Text, out volume );
                                if( allFine )
                                {
                                    test.QfromTextChngd = true;
                                    doUpdateTt = true;
                                }
                            }
                        }
                        else if( mc == MtrlgyClmn.Qto && Utils.TryParseSDouble( e.DisplayText, out Qabs ) )
                        {
                            if( test.IsFromToInPct && ( e.Item.SubItems[2].Text != Resources.Strings.determine ) )
                            {
                                allFine &= Utils.TryParseUDouble( e.Item.SubItems[2].Text, out Qtg );
                                allFine &= Utils.TryParseSDouble( e.Item.SubItems[4].Text, out Qrel );
                                Qto = Qabs;
                                allFine &= Utils.TryParseUDouble( e.Item.SubItems[7].Text, out volume );

                                if( allFine )
                                {
                                    // Qrel held the percent value parsed from the Qfrom cell and
                                    // is turned into an absolute flow here. Qabs is rebuilt from
                                    // the new Qto.
                                    Qrel = Qtg * Qrel / 100;
                                    Qabs = Qtg * Qto / 100;
                                    test.QtoTextChngd = true;
                                    doUpdateTt = true;
                                }
                            }
                            else
                            {
                                // In absolute mode the Qfrom cell already holds the lower flow.
                                allFine &= Utils.TryParseSDouble( e.Item.SubItems[4].Text, out Qrel );
                                allFine &= Utils.TryParseUDouble( e.Item.SubItems[7].Text, out volume );
                                if( allFine )
                                {
                                    test.QtoTextChngd = true;
                                    doUpdateTt = true;
                                }
                            }
                        }
                        else if( mc == MtrlgyClmn.Volume && Utils.TryParseUDouble( e.DisplayText, out volume ) )
                        {
                            // With Qtg "determine" no flow can be derived, so the new volume is
                            // accepted without recomputing the test time.
                            if( e.Item.SubItems[2].Text != Resources.Strings.determine )
                            {
                                // Example in percent mode: Qtg 2.5 with cells 90 and 110 gives
                                // absolute bounds of 2.25 and 2.75 before Qtsec is computed.
                                allFine &= Utils.TryParseSDouble( e.Item.SubItems[4].Text, out Qrel );
                                allFine &= Utils.TryParseSDouble( e.Item.SubItems[5].Text, out Qabs );
                                if( test.IsFromToInPct )
                                {
                                    allFine &= Utils.TryParseUDouble( e.Item.SubItems[2].Text, out Qtg );
                                    // In percent mode the two cells hold percentages of Qtg, so
                                    // both are scaled to absolute flow before Qtsec is computed.
                                    Qrel = Qtg * Qrel / 100;
                                    Qabs = Qtg * Qabs / 100;
                                }

                                if( allFine )
                                {
                                    test.VolumeTextChngd = true;
                                    doUpdateTt = true;
                                }
                            }
                            else
                            {
                                // With Qtg "determine", only the flag is set and the new volume
                                // text is kept. The test-time cell stays as it was.
                                test.VolumeTextChngd = true;
                                return;
                            }
                        }
                        else if( mc == MtrlgyClmn.TestTime && Utils.TryParseUDouble( e.DisplayText, out testTime ) )
                        {
                            // A test-time edit with Qtg "determine" falls through to return
                            // without setting any changed flag. TestTime is copied to the Test
                            // unconditionally on update anyway.
                            if( e.Item.SubItems[2].Text != Resources.Strings.determine )
                            {
                                allFine &= Utils.TryParseSDouble( e.Item.SubItems[4].Text, out Qrel );
                                allFine &= Utils.TryParseSDouble( e.Item.SubItems[5].Text, out Qabs );
                                if( test.IsFromToInPct )
                                {
                                    allFine &= Utils.TryParseUDouble( e.Item.SubItems[2].Text, out Qtg );
                                    // Same scaling as the Volume branch. Only the volume is
                                    // recomputed from the new test time.
                                    Qrel = Qtg * Qrel / 100;
                                    Qabs = Qtg * Qabs / 100;
                                }

                                // If any other cell fails to parse, doUpdateV stays false and the
                                // edit is rejected through break.
                                if( allFine )
                                    doUpdateV = true;
                            }
                            else
                            {
                                return;
                            }
                        }

                        //This part computes the test time or the volume from the mean flow,
                        //assuming the flow units of the Test item.
                        double Qtsec = Units.ConvertFrom( test.FlowUnit == Unit.Percent ? Unit.FlowMainKg : test.FlowUnit, Qrel + Qabs ) / 7.2;
                        if( doUpdateTt )
                        {
                            // Test time is the volume in base units divided by Qtsec. For example,
                            // a base volume of 10 at Qtsec 2 gives 5 s. The volume is read from
                            // the Volume cell, not from the Test.
                            testTime = Units.ConvertFrom( test.VolumeUnit, volume ) / Qtsec;
                            // Only the cell text changes here. UpdateFromMetrology1Tab later
                            // copies it into Test.TestTime, because that column has no change
                            // flag.
                            e.Item.SubItems[(int)MtrlgyClmn.TestTime].Text = testTime.ToString();
                            return;
                        }
                        else if( doUpdateV )
                        {
                            // This is the inverse of the test-time branch: volume = testTime *
                            // Qtsec. The result is converted back to the test's volume unit for
                            // display.
                            double _volume = testTime * Qtsec;
                            // Example: a test time of 5 s at a Qtsec of 2 gives a base volume of
                            // 10, which is then shown in the test's volume unit.
                            e.Item.SubItems[(int)MtrlgyClmn.Volume].Text = Units.ConvertTo( test.VolumeUnit, _volume ).ToString();
                            // Only the text is marked as changed. UpdateFromMetrology1Tab copies
                            // the cell into Test.Volume only while this flag is set.
                            test.VolumeTextChngd = true;
                            return;
                        }

                        // Reached when a branch could not parse its other cells, so neither flag
                        // was set. The edit then goes to the rejection below.
                        break;
                    }
            }

            // This is the shared rejection path: it restores the previous cell text and cancels
            // the edit.
            e.DisplayText = e.Item.SubItems[e.SubItem].Text;
            e.Cancel = true;
        }

        /// <summary>
        /// Copies one cell's text and background colour to every row below it, after a yes/no
        /// confirmation and only in unlocked mode. The clicked row keeps its value, and no
        /// EndEditing check runs on the copied cells.
        /// </summary>
        private void metrology1ListViewEx_SubItemRightClicked( object sender, SubItemEventArgs e )
        {
            if( !unlocked )
                return;

            if( DialogResult.Yes == MessageBox.Show( Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell, Resources.Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) )
            {
                int clmnIdx = e.SubItem;

                string copyStr = null;
                Color copyClr = Color.White;
                // The source value is copied only to rows below the clicked row. Rows above are
                // passed over while copyStr is still null.
                foreach( ListViewItem item in metrology1ListViewEx.Items )
                {
                    // Rows with fewer cells than the column index are left unchanged.
                    if( clmnIdx < item.SubItems.Count )
                    {
                        if( item == e.Item )
                        {
                            copyStr = item.SubItems[clmnIdx].Text;
                            copyClr = item.SubItems[clmnIdx].BackColor;
                        }
                        else if( copyStr != null )
                        {
                            item.SubItems[clmnIdx].Text = copyStr;
                            item.SubItems[clmnIdx].BackColor = copyClr;
                            // Unit and percent-mode columns also rescale the numbers in the target
                            // row, in the same way as a manual edit would.
                            switch( (MtrlgyClmn)clmnIdx )
                            {
                                case MtrlgyClmn.FlowUnit:
                                    UpdateFlow( item, Units.FromDescription( copyStr ) );
                                    break;
                                case MtrlgyClmn.VolumeUnit:
                                    UpdateVolume( item, Units.FromDescription( copyStr ) );
                                    break;
                                case MtrlgyClmn.IsFromToInPct:
                                    UpdateQfromQto( item, copyStr == Resources.Strings.yes );
                                    break;
                                // Copied flow and volume texts must set their change flags,
                                // otherwise UpdateFromMetrology1Tab would ignore them and keep the
                                // stored values. Columns without a flag, such as TestTime or the
                                // error limits, are always copied back.
                                case MtrlgyClmn.Qtg:
                                    ( (Test)item.Tag ).QtgTextChngd = true;
                                    break;
                                case MtrlgyClmn.Qfrom:
                                    ( (Test)item.Tag ).QfromTextChngd = true;
                                    break;
                                case MtrlgyClmn.Qto:
                                    ( (Test)item.Tag ).QtoTextChngd = true;
                                    break;
                                case MtrlgyClmn.Volume:
                                    ( (Test)item.Tag ).VolumeTextChngd = true;
                                    break;
                            }   //end switch( clmnIdx )
                        }   //end else if( copyStr != null )
                    }   //end if( clmnIdx < item.SubItems.Count )
                }   //end foreach( ListViewItem item in metrology1ListViewEx.Items )
            }
        }

        /// <summary>
        /// All four list tabs pass selection changes to the shared SelectedIndexChanged, which
        /// tracks SelectedTestIx and the move buttons.
        /// </summary>
        private void metrology1ListViewEx_SelectedIndexChanged( object sender, EventArgs e )
        {
            this.SelectedIndexChanged( sender, e );
        }

        /// <summary>
        /// Rewrites the Qtg and bound cells of one row in a new flow unit and stores the unit on
        /// the Test. It does nothing for a row without a Test, for a unit that is not a flow unit,
        /// or when the unit is unchanged.
        /// </summary>
        private void UpdateFlow( ListViewItem item, Unit newUnit )
        {
            Test test = item.Tag as Test;
            if( null == test || !Units.IsFlow( newUnit ) )
                return;

            if( newUnit == test.FlowUnit )
                return;

            Unit oldUnit = test.FlowUnit;
            // The old unit is kept for parsing the current cell texts. The Test takes the new unit
            // before the cells are rewritten.
            test.FlowUnit = newUnit;

            int clmnIdx = (int)MtrlgyClmn.Qtg;
            if( item.SubItems[clmnIdx].Text != Resources.Strings.determine )
            {
                // The cell text is parsed in the old unit and returned to base units. The text
                // value is used only if the user edited it, otherwise the stored Test value is
                // used to avoid rounding drift.
                double Qtg = Units.ConvertFrom( oldUnit, Utils.ParseUDouble( item.SubItems[clmnIdx].Text ) );
                item.SubItems[clmnIdx].Text = Units.ConvertTo( newUnit, test.QtgTextChngd ? Qtg : test.Qtg ).ToString();
            }
            // Percent bounds do not depend on the flow unit, so only absolute bounds are
            // re-expressed.
            if( !test.IsFromToInPct )
            {
                clmnIdx = (int)MtrlgyClmn.Qfrom;
                // Absolute bounds are signed, so they use the signed parser. The choice between
                // edited text and stored value follows the Qtg rule above.
                double Qrel = Units.ConvertFrom( oldUnit, Utils.ParseSDouble( item.SubItems[clmnIdx].Text ) );
                item.SubItems[clmnIdx].Text = Units.ConvertTo( newUnit, test.QfromTextChngd ? Qrel : test.Qfrom ).ToString();

                clmnIdx = (int)MtrlgyClmn.Qto;
                double Qabs = Units.ConvertFrom( oldUnit, Utils.ParseSDouble( item.SubItems[clmnIdx].Text ) );
                item.SubItems[clmnIdx].Text = Units.ConvertTo( newUnit, test.QtoTextChngd ? Qabs : test.Qto ).ToString();
            }
        }

        /// <summary>
        /// Converts a row's Qfrom and Qto cells between absolute flow and percent of Qtg, then
        /// stores the new mode on the Test. Qtg and the absolute bounds both come from the cells,
        /// so both are in the test's display unit and the ratio needs no unit conversion.
        /// </summary>
        private void UpdateQfromQto( ListViewItem item, bool newIsFromToInPct )
        {
            Test test = item.Tag as Test;
            int clmnIdx = (int)MtrlgyClmn.Qtg;
            string sQtg = item.SubItems[clmnIdx].Text;
            double Qtg = -1;
            if( sQtg != Resources.Strings.determine )
                Utils.TryParseUDouble( sQtg, out Qtg );

            // Switching modes needs a positive numeric Qtg as the 100 % reference. With
            // "determine" or zero, the switch is ignored and the cell keeps its new text.
            if( null == test || test.IsFromToInPct == newIsFromToInPct || Qtg <= 0 )
                return;

            if( newIsFromToInPct )
            {
                clmnIdx = (int)MtrlgyClmn.Qfrom;
                double Qabs = Utils.ParseSDouble( item.SubItems[clmnIdx].Text );
                // Absolute to percent conversion: 100 * Q / Qtg. For example, 2.25 with Qtg 2.5
                // gives 90.
                item.SubItems[clmnIdx].Text = ( 100 * Qabs / Qtg ).ToString();

                clmnIdx = (int)MtrlgyClmn.Qto;
                Qabs = Utils.ParseSDouble( item.SubItems[clmnIdx].Text );
                item.SubItems[clmnIdx].Text = ( 100 * Qabs / Qtg ).ToString();
            }
            else
            {
                clmnIdx = (int)MtrlgyClmn.Qfrom;
                // Here Qtsec holds the percent value read from the cell, not a flow per second.
                double Qtsec = Utils.ParseSDouble( item.SubItems[clmnIdx].Text );
                // Percent to absolute conversion: pct * Qtg / 100. For example, 110 with Qtg 2.5
                // gives 2.75.
                item.SubItems[clmnIdx].Text = ( Qtsec * Qtg / 100 ).ToString();

                clmnIdx = (int)MtrlgyClmn.Qto;
                Qtsec = Utils.ParseSDouble( item.SubItems[clmnIdx].Text );
                item.SubItems[clmnIdx].Text = ( Qtsec * Qtg / 100 ).ToString();
            }

            // Both bounds are marked changed so that their converted text is written back on
            // update.
            test.IsFromToInPct = newIsFromToInPct;
            test.QfromTextChngd = true;
            test.QtoTextChngd = true;
        }

        /// <summary>
        /// Rewrites a row's volume cell in a new volume unit and stores the unit on the Test. It
        /// skips rows without a Test, units that are not volume units, and unchanged units.
        /// </summary>
        private void UpdateVolume( ListViewItem item, Unit newUnit )
        {
            Test test = item.Tag as Test;
            if( null == test || !Units.IsVolume( newUnit ) )
                return;

            if( newUnit == test.VolumeUnit )
                return;

            Unit oldUnit = test.VolumeUnit;
            test.VolumeUnit = newUnit;

            int clmnIdx = (int)MtrlgyClmn.Volume;
            // Volume cells are parsed unsigned. The edited text wins over Test.Volume only while
            // VolumeTextChngd is set.
            double volume = Units.ConvertFrom( oldUnit, Utils.ParseUDouble( item.SubItems[clmnIdx].Text ) );

            item.SubItems[clmnIdx].Text = Units.ConvertTo( newUnit, test.VolumeTextChngd ? volume : test.Volume ).ToString();
        }

        /// <summary>
        /// Used by the Metrology II tab. It rewrites a row's two temperature-limit cells in a new
        /// temperature unit and stores the unit on the Test, with the same skip rules as
        /// UpdateFlow.
        /// </summary>
        private void UpdateTemperature( ListViewItem item, Unit newUnit )
        {
            Test test = item.Tag as Test;
            if( null == test || !Units.IsTemperature( newUnit ) )
                return;

            if( newUnit == test.TempUnit )
                return;

            Unit oldUnit = test.TempUnit;
            test.TempUnit = newUnit;

            int clmnIdx = (int)Mtrlgy2Clmn.TempLimLo;
            // Temperature limits follow the same rule as the flow columns: the edited text wins
            // only when its ...TextChngd flag is set.
            double tempLimLo = Units.ConvertFrom( oldUnit, Utils.ParseUDouble( item.SubItems[clmnIdx].Text ) );
            item.SubItems[clmnIdx].Text = Units.ConvertTo( newUnit, test.TempLimLoTextChngd ? tempLimLo : test.TempLimLo ).ToString();

            clmnIdx = (int)Mtrlgy2Clmn.TempLimHi;
            double tempLimHi = Units.ConvertFrom( oldUnit, Utils.ParseUDouble( item.SubItems[clmnIdx].Text ) );
            item.SubItems[clmnIdx].Text = Units.ConvertTo( newUnit, test.TempLimHiTextChngd ? tempLimHi : test.TempLimHi ).ToString();
        }

        #endregion Metrology I tab handling

        #region Metrology II tab handling

        /// <summary>
        /// Column indices of the Metrology II list. They index each row's SubItems,
        /// metrology2Editors and the headers in PrepareMetrology2Tab. ColumnsCount is 9 and bounds
        /// the right-click copy.
        /// </summary>
        public enum Mtrlgy2Clmn
        {
            Name = 0,
            Part,
            TempLimLo,
            TempLimHi,
            TempUnit,
            TempControl,
            ShortPulses,
            Publish,
            Evaluate,
            ColumnsCount,
        }

        /// <summary>
        /// Creates the nine Metrology II headers and their editors in Mtrlgy2Clmn order.
        /// </summary>
        private void PrepareMetrology2Tab()
        {
            ListView.ColumnHeaderCollection headers = this.metrology2ListViewEx.Columns;
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Test_chdr, Width = 70 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Part, Width = 40 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Temp_lim_lo_chdr, Width = 100 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Temp_lim_hi_chdr, Width = 100 } );
            headers.Add( new ColumnHeader() { Text = "Unit", Width = 50 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Control_water_temp_chdr, Width = 110 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Short_pulses, Width = 100 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Publish, Width = 100 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Evaluate, Width = 100 } );

            ComboBox publishCBox = new ComboBox();
            // Every Publish value from No to NoClass is listed by its description.
            // UpdateFromMetrology2Tab walks the same range to map the text back, so both loops
            // must cover the same values.
            for( Publish pbl = Publish.No; pbl <= Publish.NoClass; pbl++ )
                publishCBox.Items.Add( pbl.ToDescription() );

            ComboBox tempUnitCBox = new ComboBox();
            foreach( Unit u in Enum.GetValues( typeof( Unit ) ) )
            {
                if( Units.IsTemperature( u ) )
                    tempUnitCBox.Items.Add( u.ToDescription() );
            }

            // "---" is the entry for no temperature controller. It is stored as an empty
            // TempControl.
            ComboBox tempCtrlCBox = new ComboBox();
            tempCtrlCBox.Items.Add( "---" );
            foreach( ITempControl tempCtrl in this.TempControllers )
                tempCtrlCBox.Items.Add( tempCtrl.Name );

            // Evaluate offers exactly the yes and no strings that UpdateFromMetrology2Tab compares
            // against.
            ComboBox evaluateCBox = new ComboBox();
            evaluateCBox.Items.Add( Resources.Strings.yes );
            evaluateCBox.Items.Add( Resources.Strings.no );

            // Name, Part, both limits and short pulses use plain text boxes, and
            // metrology2ListViewEx_SubItemEndEditing checks their text.
            metrology2Editors = new Control[] {       new TextBox(),
                                              new TextBox(),
                                              new TextBox(),
                                              new TextBox(),
                                              tempUnitCBox,
                                              tempCtrlCBox,
                                              new TextBox(),
                                              publishCBox,
                                              evaluateCBox };

            foreach( Control ctrl in metrology2Editors )
                metrology2TabPage.Controls.Add( ctrl );
        }

        /// <summary>
        /// Rebuilds the Metrology II rows from Tests and reselects SelectedTestIx when it is in
        /// range.
        /// </summary>
        private void RefreshMetrology2Tab()
        {
            metrology2ListViewEx.Items.Clear();

            foreach( Test test in LoadedProcedure.Tests )
                this.AddToMetrology2Tab( test );

            if( 0 <= this.SelectedTestIx && this.SelectedTestIx < this.metrology2ListViewEx.Items.Count )
                this.metrology2ListViewEx.Items[this.SelectedTestIx].Selected = true;
        }

        /// <summary>
        /// Formats one test into a Metrology II row, with the temperature limits converted from
        /// base units into the test's temperature unit. Unlike AddToMetrology1Tab, this method
        /// leaves the change flags as they are.
        /// </summary>
        private void AddToMetrology2Tab( Test test )
        {
            ListViewItem item = new ListViewItem( test.Name );
            item.Tag = test;
            item.SubItems.Add( test.Part == 0 ? "-" : test.Part.ToString() );
            item.SubItems.Add( Units.ConvertTo( test.TempUnit, test.TempLimLo ).ToString() );
            item.SubItems.Add( Units.ConvertTo( test.TempUnit, test.TempLimHi ).ToString() );
            item.SubItems.Add( test.TempUnit.ToDescription() );
            item.SubItems.Add( string.IsNullOrEmpty( test.TempControl ) ? "---" : test.TempControl );
            item.SubItems.Add( test.ShortPulses.ToString() );
            // Publish is stored as a signed byte and shown through the description of the Publish
            // enum.
            item.SubItems.Add( ((Publish)test.Publish).ToDescription() );
            item.SubItems.Add( test.DoEvaluate ? Resources.Strings.yes : Resources.Strings.no );

            this.metrology2ListViewEx.Items.Add( item );
        }

        /// <summary>
        /// Writes each Metrology II row back into its Test and renumbers ItemNr from the row order.
        /// Each row has its own try block, so an exception stops only that row, leaving its later
        /// fields unchanged, and the loop goes on with the next row.
        /// </summary>
        private void UpdateFromMetrology2Tab()
        {
            for( int i = 0; i < metrology2ListViewEx.Items.Count; i++ )
            {
                try
                {
                    ListViewItem item = metrology2ListViewEx.Items[i];

                    double d;
                    Test test = (Test)item.Tag;
                    test.ItemNr = i;
                    test.Name = item.SubItems[(int)Mtrlgy2Clmn.Name].Text;
                    // int.Parse throws on text that is not a number. The catch reports the error
                    // for that row and continues with the next row.
                    test.Part = item.SubItems[(int)Mtrlgy2Clmn.Part].Text.Equals( "-" ) ? 0 : int.Parse( item.SubItems[(int)Mtrlgy2Clmn.Part].Text );
                    // "---" is saved as an empty TempControl.
                    test.TempControl = item.SubItems[(int)Mtrlgy2Clmn.TempControl].Text.Equals( "---" ) ? string.Empty : item.SubItems[(int)Mtrlgy2Clmn.TempControl].Text;
                    // ShortPulses is read with int.Parse. The editor accepts only unsigned
                    // integers, so edited cells parse.
                    test.ShortPulses = int.Parse( item.SubItems[(int)Mtrlgy2Clmn.ShortPulses].Text );
                    test.DoEvaluate = item.SubItems[(int)Mtrlgy2Clmn.Evaluate].Text.Equals( Resources.Strings.yes );

                    // Limits are written back only when their flags are set, and they are stored
                    // as float after conversion to base units.
                    if( test.TempLimLoTextChngd && Utils.TryParseUDouble( item.SubItems[(int)Mtrlgy2Clmn.TempLimLo].Text, out d ) )
                        test.TempLimLo = (float)Units.ConvertFrom( test.TempUnit, d );

                    if( test.TempLimHiTextChngd && Utils.TryParseUDouble( item.SubItems[(int)Mtrlgy2Clmn.TempLimHi].Text, out d ) )
                        test.TempLimHi = (float)Units.ConvertFrom( test.TempUnit, d );

                    // Publish is matched by description text. Text that matches no description
                    // leaves the old value.
                    for( Publish pbl = Publish.No; pbl <= Publish.NoClass; pbl++ )
                    {
                        if( item.SubItems[(int)Mtrlgy2Clmn.Publish].Text.Equals( pbl.ToDescription() ) )
                        {
                            test.Publish = (sbyte)pbl;
                            break;
                        }
                    }
                }
                catch( Exception ex )
                {
                    MessageBox.Show( string.Format( "Unexpected problem: {0}", ex.Message ) );
                }
            }
        }

        /// <summary>
        /// Opens a Metrology II editor. In locked mode only the temperature-unit column opens. From
        /// Protected1 upward, Name, both limits, Publish and Evaluate are frozen, while Part,
        /// TempUnit, TempControl and ShortPulses stay editable.
        /// </summary>
        private void metrology2ListViewEx_SubItemClicked( object sender, SubItemEventArgs e )
        {
            Mtrlgy2Clmn mc = (Mtrlgy2Clmn)e.SubItem;
            if( !unlocked &&
                ( mc != Mtrlgy2Clmn.TempUnit ) )
            {
                return;
            }

            Mtrlgy2Clmn[] tabuClmns = new Mtrlgy2Clmn[] { Mtrlgy2Clmn.Name, Mtrlgy2Clmn.TempLimLo, Mtrlgy2Clmn.TempLimHi, Mtrlgy2Clmn.Publish, Mtrlgy2Clmn.Evaluate };
            if( ( e.Item.Tag as Test ).Profile >= TestProfile.Protected1 && tabuClmns.Contains( (Mtrlgy2Clmn)e.SubItem ) )
                return;


            this.metrology2ListViewEx.StartEditing( metrology2Editors[(int)e.SubItem], e.Item, (int)e.SubItem );
        }

        /// <summary>
        /// Copies down in the same way as Metrology I, but only for the nine known columns.
        /// </summary>
        private void metrology2ListViewEx_SubItemRightClicked( object sender, SubItemEventArgs e )
        {
            if( !unlocked || e.SubItem >= (int)Mtrlgy2Clmn.ColumnsCount )
                return;

            if( DialogResult.Yes == MessageBox.Show( Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell, Resources.Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) )
            {
                int clmnIdx = e.SubItem;

                string copyStr = null;
                Color copyClr = Color.White;
                foreach( ListViewItem item in metrology2ListViewEx.Items )
                {
                    // The order differs from Metrology I: copying starts with the row after the
                    // clicked row.
                    if( null != copyStr && clmnIdx < item.SubItems.Count )
                    {
                        item.SubItems[clmnIdx].Text = copyStr;
                        item.SubItems[clmnIdx].BackColor = copyClr;

                        // A copied temperature unit also converts that row's limits.
                        if( clmnIdx == (int)Mtrlgy2Clmn.TempUnit )
                            this.UpdateTemperature( item, Units.FromDescription( copyStr ) );
                        else if( clmnIdx == (int)Mtrlgy2Clmn.TempLimLo )
                            ( (Test)item.Tag ).TempLimLoTextChngd = true;
                        else if( clmnIdx == (int)Mtrlgy2Clmn.TempLimHi )
                            ( (Test)item.Tag ).TempLimHiTextChngd = true;
                    }
                    else if( item == e.Item )
                    {
                        copyStr = item.SubItems[clmnIdx].Text;
                        copyClr = item.SubItems[clmnIdx].BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Checks a Metrology II cell. Cases that return keep the text, and the others fall through
        /// to the rejection at the end, which restores the old text.
        /// </summary>
        private void metrology2ListViewEx_SubItemEndEditing( object sender, SubItemEndEditingEventArgs e )
        {
            Test test = e.Item.Tag as Test;

            Mtrlgy2Clmn m2c = (Mtrlgy2Clmn)e.SubItem;
            switch( m2c )
            {
                case Mtrlgy2Clmn.Name:
                    if( Utils.IsGoodFName( e.DisplayText ) )
                        return;
                    break;
                case Mtrlgy2Clmn.Part:
                    if( e.DisplayText.Equals( "-" ) )
                        return;

                    int part;
                    if( int.TryParse( e.DisplayText, out part ) && Data.IsGoodPartNr( part ) )
                        return;
                    break;
                case Mtrlgy2Clmn.TempLimLo:
                    float tempLim;
                    if( Utils.TryParseUFloat( e.DisplayText, out tempLim ) )
                    {
                        // The flag is set only for a real change. Example: confirming "20" over
                        // "20" keeps the flag clear, so the stored limit stays unrounded.
                        if( e.DisplayText != e.Item.SubItems[e.SubItem].Text )
                            test.TempLimLoTextChngd = true;
                        return;
                    }
                    break;
                case Mtrlgy2Clmn.TempLimHi:
                    if( Utils.TryParseUFloat( e.DisplayText, out tempLim ) )
                    {
                        if( e.DisplayText != e.Item.SubItems[e.SubItem].Text )
                            test.TempLimHiTextChngd = true;
                        return;
                    }
                    break;
                case Mtrlgy2Clmn.TempUnit:
                    // A valid temperature unit first converts the row's limits through
                    // UpdateTemperature.
                    Unit tempUnit = Units.FromDescription( e.DisplayText );
                    if( Units.IsTemperature( tempUnit ) )
                    {
                        UpdateTemperature( e.Item, tempUnit );
                        return;
                    }
                    break;
                case Mtrlgy2Clmn.ShortPulses:
                    uint nShrtPlss;
                    // uint.TryParse rejects negative counts such as "-1".
                    if( uint.TryParse( e.DisplayText, out nShrtPlss ) )
                        return;
                    break;
                case Mtrlgy2Clmn.TempControl:
                case Mtrlgy2Clmn.Publish:
                case Mtrlgy2Clmn.Evaluate:
                    // These three columns accept only entries that are present in their ComboBox
                    // editor.
                    if( ( (ComboBox)metrology2Editors[e.SubItem] ).Items.Contains( e.DisplayText ) )
                        return;
                    break;
            }

            // This is the rejection path for every case above that breaks.
            e.DisplayText = e.Item.SubItems[e.SubItem].Text;
            e.Cancel = true;
        }

        private void metrology2ListViewEx_SelectedIndexChanged( object sender, EventArgs e )
        {
            this.SelectedIndexChanged( sender, e );
        }

        #endregion Metrology II tab handling
        #region Process tab handling

        /// <summary>
        /// Column indices of the Process list. They index each row's SubItems, processEditors and
        /// the headers in PrepareProcess. ColumnsCount is 11 and bounds the Process click handlers.
        /// </summary>
        public enum ProcessClmn
        {
            Name = 0,
            Part,
            DrainingBefore,
            DrainingAfter,
            Feeding,
            Bench,
            Output,
            Sensor,
            TrnStart,
            TrnBetween,
            TrnStop,
            ColumnsCount,
        }

        /// <summary>
        /// Creates the eleven Process headers and editors. The combo-box lists also serve as the
        /// set of accepted names in the EndEditing and UpdateFrom methods.
        /// </summary>
        private void PrepareProcess()
        {
            ListView.ColumnHeaderCollection columnHeaders = this.processListViewEx.Columns;

            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.Test_chdr, Width = 70 } );
            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.Part, Width = 40 } );
            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.Draining_before, Width = 90 } );
            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.Draining_after, Width = 90 } );
            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.Feeding_chdr, Width = 80 } );
            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.Bench_chdr, Width = 80 } );
            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.Output_chdr, Width = 80 } );
            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.Sensors_chdr, Width = 80 } );
            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.TransitionStart_chdr, Width = 100 } );
            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.TransitionBetween_chdr, Width = 100 } );
            columnHeaders.Add( new ColumnHeader() { Text = Resources.Strings.TransitionEnd_chdr, Width = 100 } );

            ComboBox drainingBeforeCBox = new ComboBox();
            drainingBeforeCBox.Items.Add( Resources.Strings.yes );
            drainingBeforeCBox.Items.Add( Resources.Strings.no );

            ComboBox drainingAfterCBox = new ComboBox();
            drainingAfterCBox.Items.Add( Resources.Strings.yes );
            drainingAfterCBox.Items.Add( Resources.Strings.no );

            // Positions 4 to 10 start as empty combo boxes. The loops below fill the four path
            // lists and the three transition lists.
            processEditors = new Control[] { new TextBox(),
                                                    new TextBox(),
                                                    drainingBeforeCBox,
                                                    drainingAfterCBox,
                                                    new ComboBox(),
                                                    new ComboBox(),
                                                    new ComboBox(),
                                                    new ComboBox(),
                                                    new ComboBox(),
                                                    new ComboBox(),
                                                    new ComboBox() };

            foreach( FeedingPath feedingPath in this.feedingPaths )
                ( (ComboBox)processEditors[(int)ProcessClmn.Feeding] ).Items.Add( feedingPath.Name );

            foreach( BenchPath benchPath in this.benchPaths )
                ( (ComboBox)processEditors[(int)ProcessClmn.Bench] ).Items.Add( benchPath.Name );

            foreach( OutputPath outputPath in this.outputPaths )
                ( (ComboBox)processEditors[(int)ProcessClmn.Output] ).Items.Add( outputPath.Name );

            foreach( MetersPath metersPath in this.metersPaths )
                ( (ComboBox)processEditors[(int)ProcessClmn.Sensor] ).Items.Add( metersPath.Name );

            ( (ComboBox)processEditors[(int)ProcessClmn.TrnStart] ).Items.Add( "---" );
            ( (ComboBox)processEditors[(int)ProcessClmn.TrnBetween] ).Items.Add( "---" );
            ( (ComboBox)processEditors[(int)ProcessClmn.TrnStop] ).Items.Add( "---" );
            // Every transition name is offered in all three transition columns, after the "---"
            // entry that stands for none.
            foreach( TransitionSequence transition in this.transitionSequences )
            {
                ( (ComboBox)processEditors[(int)ProcessClmn.TrnStart] ).Items.Add( transition.Name );
                ( (ComboBox)processEditors[(int)ProcessClmn.TrnBetween] ).Items.Add( transition.Name );
                ( (ComboBox)processEditors[(int)ProcessClmn.TrnStop] ).Items.Add( transition.Name );
            }

            foreach( Control ctrl in processEditors )
                this.processTabPage.Controls.Add( ctrl );
        }

        /// <summary>
        /// Rebuilds the Process rows from Tests and reselects SelectedTestIx when it is in range.
        /// </summary>
        private void RefreshProcessTab()
        {
            processListViewEx.Items.Clear();

            foreach( Test test in LoadedProcedure.Tests )
                this.AddToProcessTab( test );

            if( 0 <= this.SelectedTestIx && this.SelectedTestIx < this.processListViewEx.Items.Count )
                this.processListViewEx.Items[this.SelectedTestIx].Selected = true;
        }

        private void AddToProcessTab( Test test )
        {
            ITestMethod testMethod = MELSAVIA.Rig.MelsaviaComponents.FindComponent( test.Method, this.MelsaviaComponents ) as ITestMethod;
            // Methods whose DoTransitions returns false show blank process columns. Only the
            // sensor path stays visible and editable.
            bool hasSpecialMethod = null != testMethod && !testMethod.DoTransitions();

            // Both branches add nine cells after Name and Part, so every row has the eleven cells
            // that ProcessClmn expects.
            ListViewItem item = new ListViewItem( test.Name );
            item.Tag = test;
            item.SubItems.Add( test.Part == 0 ? "-" : test.Part.ToString() );
            if( hasSpecialMethod )
            {
                item.SubItems.Add( string.Empty );
                item.SubItems.Add( string.Empty );
                item.SubItems.Add( string.Empty );
                item.SubItems.Add( string.Empty );
                item.SubItems.Add( string.Empty );
                item.SubItems.Add( test.MetersPath );
                item.SubItems.Add( string.Empty );
                item.SubItems.Add( string.Empty );
                item.SubItems.Add( string.Empty );
            }
            else
            {
                item.SubItems.Add( test.DoDraining ? Resources.Strings.yes : Resources.Strings.no );
                item.SubItems.Add( test.DoDrainingAfter ? Resources.Strings.yes : Resources.Strings.no );
                item.SubItems.Add( test.FeedingPath );
                item.SubItems.Add( test.BenchPath );
                item.SubItems.Add( test.OutputPath );
                item.SubItems.Add( test.MetersPath );
                // Empty transitions show as "---", which UpdateFromProcessTab turns back into an
                // empty string.
                item.SubItems.Add( string.IsNullOrEmpty( test.TransBefore ) ? "---" : test.TransBefore );
                item.SubItems.Add( string.IsNullOrEmpty( test.TransBetween ) ? "---" : test.TransBetween );
                item.SubItems.Add( string.IsNullOrEmpty( test.TransAfter ) ? "---" : test.TransAfter );
            }

            this.processListViewEx.Items.Add( item );
        }

        /// <summary>
        /// Writes each Process row back into its Test and renumbers ItemNr from the row order. The
        /// method is looked up again for each row, so rows whose method has no transitions skip the
        /// blank cells.
        /// </summary>
        private void UpdateFromProcessTab()
        {
            for( int i = 0; i < processListViewEx.Items.Count; i++ )
            {
                ListViewItem item = processListViewEx.Items[i];

                Test test = (Test)item.Tag;

                ITestMethod testMethod = MELSAVIA.Rig.MelsaviaComponents.FindComponent( test.Method, this.MelsaviaComponents ) as ITestMethod;
                bool hasSpecialMethod = ( null != testMethod && !testMethod.DoTransitions() );

                test.Name = item.Text;
                test.ItemNr = i;
                int ipart = test.Part;
                if( item.SubItems[(int)ProcessClmn.Part].Text.Equals( "-" ) )
                    test.Part = 0;
                else if( int.TryParse( item.SubItems[(int)ProcessClmn.Part].Text, out ipart ) )
                    test.Part = ipart;

                // For such methods, the blank cells are not written back, so the Test keeps its
                // earlier paths and transitions.
                if( !hasSpecialMethod )
                {
                    test.DoDraining = item.SubItems[(int)ProcessClmn.DrainingBefore].Text.Equals( Resources.Strings.yes );
                    test.DoDrainingAfter = item.SubItems[(int)ProcessClmn.DrainingAfter].Text.Equals( Resources.Strings.yes );

                    string feedingPath = item.SubItems[(int)ProcessClmn.Feeding].Text;
                    // An empty cell is stored as empty. A non-empty value must be a known path
                    // name, otherwise the old value is kept.
                    if( string.IsNullOrEmpty( feedingPath ) || ( (ComboBox)processEditors[(int)ProcessClmn.Feeding] ).Items.Contains( feedingPath ) )
                        test.FeedingPath = feedingPath;

                    string benchPath = item.SubItems[(int)ProcessClmn.Bench].Text;
                    if( string.IsNullOrEmpty( benchPath ) || ( (ComboBox)processEditors[(int)ProcessClmn.Bench] ).Items.Contains( benchPath ) )
                        test.BenchPath = benchPath;

                    string outputPath = item.SubItems[(int)ProcessClmn.Output].Text;
                    if( string.IsNullOrEmpty( outputPath ) || ( (ComboBox)processEditors[(int)ProcessClmn.Output] ).Items.Contains( outputPath ) )
                        test.OutputPath = outputPath;
                    
                    string transitionBefore = item.SubItems[(int)ProcessClmn.TrnStart].Text;
                    // The transition lists contain "---", so that text passes the check and is
                    // saved as an empty string.
                    if( string.IsNullOrEmpty( transitionBefore ) || ( (ComboBox)processEditors[(int)ProcessClmn.TrnStart] ).Items.Contains( transitionBefore ) )
                        test.TransBefore = ( string.IsNullOrEmpty( transitionBefore ) || transitionBefore.Equals( "---" ) ) ? string.Empty : transitionBefore;

                    string transitionBetween = item.SubItems[(int)ProcessClmn.TrnBetween].Text;
                    if( string.IsNullOrEmpty( transitionBetween ) || ( (ComboBox)processEditors[(int)ProcessClmn.TrnBetween] ).Items.Contains( transitionBetween ) )
                        test.TransBetween = ( string.IsNullOrEmpty( transitionBetween ) || transitionBetween.Equals( "---" ) ) ? string.Empty : transitionBetween;

                    string transitionStop = item.SubItems[(int)ProcessClmn.TrnStop].Text;
                    if( string.IsNullOrEmpty( transitionStop ) || ( (ComboBox)processEditors[(int)ProcessClmn.TrnStop] ).Items.Contains( transitionStop ) )
                        test.TransAfter = ( string.IsNullOrEmpty( transitionStop ) || transitionStop.Equals( "---" ) ) ? string.Empty : transitionStop;
                }

                // The sensor path is written back for every method. Unlike the paths above, an
                // empty sensor cell is not accepted, so the old MetersPath stays.
                string sensorsPath = item.SubItems[(int)ProcessClmn.Sensor].Text;
                if( ( (ComboBox)processEditors[(int)ProcessClmn.Sensor] ).Items.Contains( sensorsPath ) )
                    test.MetersPath = sensorsPath;
            }
        }

        /// <summary>
        /// Opens a Process editor only in unlocked mode and only for a real column. From Protected1
        /// upward only the Name is frozen.
        /// </summary>
        private void processListViewEx_SubItemClicked( object sender, SubItemEventArgs e )
        {
            if( !unlocked || e.SubItem >= (int)ProcessClmn.ColumnsCount)
                return;

            ProcessClmn[] tabuClmns = new ProcessClmn[] { ProcessClmn.Name };
            if( ( e.Item.Tag as Test ).Profile >= TestProfile.Protected1 && tabuClmns.Contains( (ProcessClmn)e.SubItem ) )
                return;

            ITestMethod testMethod = MELSAVIA.Rig.MelsaviaComponents.FindComponent( (e.Item.Tag as Test).Method, this.MelsaviaComponents ) as ITestMethod;
            // Drain, path and transition columns are read-only for methods without transitions,
            // matching the blank cells.
            if( null != testMethod && !testMethod.DoTransitions() )
            {
                if( e.SubItem == (int)ProcessClmn.DrainingBefore || e.SubItem == (int)ProcessClmn.DrainingAfter ||
                    e.SubItem == (int)ProcessClmn.Feeding || e.SubItem == (int)ProcessClmn.Bench || e.SubItem == (int)ProcessClmn.Output ||
                    e.SubItem == (int)ProcessClmn.TrnStart || e.SubItem == (int)ProcessClmn.TrnBetween || e.SubItem == (int)ProcessClmn.TrnStop )
                {
                    return;
                }
            }

            processListViewEx.StartEditing( processEditors[e.SubItem], e.Item, e.SubItem );
        }

        /// <summary>
        /// Copies down in the same way as the other tabs. A value copied into the drain, path or
        /// transition column of a row whose method has no transitions is not written back by
        /// UpdateFromProcessTab.
        /// </summary>
        private void processListViewEx_SubItemRightClicked( object sender, SubItemEventArgs e )
        {
            if( !unlocked || e.SubItem >= (int)ProcessClmn.ColumnsCount )
                return;

            if( DialogResult.Yes == MessageBox.Show( Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell, Resources.Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) )
            {
                int clmnIdx = e.SubItem;

                string copyStr = null;
                Color copyClr = Color.White;
                foreach( ListViewItem item in processListViewEx.Items )
                {
                    if( null != copyStr && clmnIdx < item.SubItems.Count )
                    {
                        item.SubItems[clmnIdx].Text = copyStr;
                        item.SubItems[clmnIdx].BackColor = copyClr;
                    }
                    else if( item == e.Item )
                    {
                        copyStr = item.SubItems[clmnIdx].Text;
                        copyClr = item.SubItems[clmnIdx].BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Checks a Process cell. Name and Part follow the metrology rules, the drain columns need
        /// yes or no, and each path or transition column needs an entry from its own editor list.
        /// Rejected text is replaced by the old cell text.
        /// </summary>
        private void processListViewEx_SubItemEndEditing( object sender, SubItemEndEditingEventArgs e )
        {
            if( e.SubItem == (int)ProcessClmn.Name )
            {
                if( !Utils.IsGoodFName( e.DisplayText ) )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;

                    return;
                }
            }
            else if( e.SubItem == (int)ProcessClmn.Part )
            {
                if( e.DisplayText.Equals( "-" ) )
                    return;

                int part;
                bool isInt = int.TryParse( e.DisplayText, out part );
                if( !isInt || !Data.IsGoodPartNr( part ) )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;

                    return;
                }
            }
            else if( e.SubItem == (int)ProcessClmn.DrainingBefore )
            {
                if( !((ComboBox)processEditors[(int)ProcessClmn.DrainingBefore]).Items.Contains( e.DisplayText ) )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;

                    return;
                }
            }
            else if( e.SubItem == (int)ProcessClmn.DrainingAfter )
            {
                if( !((ComboBox)processEditors[(int)ProcessClmn.DrainingAfter]).Items.Contains( e.DisplayText ) )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;

                    return;
                }
            }
            else if( ( e.SubItem == (int)ProcessClmn.Feeding && !((ComboBox)processEditors[(int)ProcessClmn.Feeding]).Items.Contains( e.DisplayText ) ) ||
                     ( e.SubItem == (int)ProcessClmn.Bench && !((ComboBox)processEditors[(int)ProcessClmn.Bench]).Items.Contains( e.DisplayText ) ) ||
                     ( e.SubItem == (int)ProcessClmn.Output && !((ComboBox)processEditors[(int)ProcessClmn.Output]).Items.Contains( e.DisplayText ) ) ||
                     ( e.SubItem == (int)ProcessClmn.Sensor && !((ComboBox)processEditors[(int)ProcessClmn.Sensor]).Items.Contains(e.DisplayText) ) ||
                     ( e.SubItem == (int)ProcessClmn.TrnStart && !((ComboBox)processEditors[(int)ProcessClmn.TrnStart]).Items.Contains( e.DisplayText ) ) ||
                     ( e.SubItem == (int)ProcessClmn.TrnBetween && !((ComboBox)processEditors[(int)ProcessClmn.TrnBetween]).Items.Contains( e.DisplayText ) ) ||
                     ( e.SubItem == (int)ProcessClmn.TrnStop && !((ComboBox)processEditors[(int)ProcessClmn.TrnStop]).Items.Contains( e.DisplayText ) ) )
            {
                e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                e.Cancel = true;
            }
        }

        private void processListViewEx_SelectedIndexChanged( object sender, EventArgs e )
        {
            this.SelectedIndexChanged( sender, e );
        }

        #endregion Process tab handling
        #region Parameters tab handling

        /// <summary>
        /// Column indices of the Parameters list. They index each row's SubItems, parametersEditors
        /// and the headers in PrepareParameters. ColumnsCount is 10.
        /// </summary>
        public enum ParametersClmn
        {
            Name = 0,
            Part,
            PumpPower,
            MassRepeats,
            MassSpread,
            MassMethod,
            Time_Pump2StartV,
            Time_BeforeFlow,
            Time_Flow2Mass,
            Time_Stop2Mass,
            ColumnsCount,
        }

        /// <summary>
        /// Creates the ten Parameters headers and editors, and fills the pump-power and mass-method
        /// lists.
        /// </summary>
        private void PrepareParameters()
        {
            ListView.ColumnHeaderCollection headers = this.parametersListViewEx.Columns;

            headers.Add( new ColumnHeader() { Text = Resources.Strings.Test_chdr, Width = 70 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Part, Width = 40 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Pump_power_pct, Width = 90 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Mass_repeats, Width = 90 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Mass_spread_kg, Width = 110 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Mass_method, Width = 90 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.TimePump2StartV_chdr, Width = 70 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.TimeBeforeSettingFlow, Width = 70 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.TimeFlow2Start_chdr, Width = 70 } );
            headers.Add( new ColumnHeader() { Text = Resources.Strings.Time2MassMsrmt_chdr, Width = 70 } );

            parametersEditors = new Control[] { new TextBox(),
                                                      new TextBox(),
                                                      new ComboBox(),
                                                      new TextBox(),
                                                      new TextBox(),
                                                      new ComboBox(),
                                                      new TextBox(),
                                                      new TextBox(),
                                                      new TextBox(),
                                                      new TextBox() };
            
            ( (ComboBox)parametersEditors[(int)ParametersClmn.PumpPower] ).Items.Add( "0" );
            // The pump-power list is 0, 30..60 in steps of 10, 70..90 in steps of 5, and 92..100
            // in steps of 2. Free text from 0 to 100 is also accepted.
            for( int i = 30; i < 70; i += 10 )
                ( (ComboBox)parametersEditors[(int)ParametersClmn.PumpPower] ).Items.Add( i.ToString() );

            for( int i = 70; i < 92; i += 5 )
                ( (ComboBox)parametersEditors[(int)ParametersClmn.PumpPower] ).Items.Add( i.ToString() );

            for( int i = 92; i < 101; i += 2 )
                ( (ComboBox)parametersEditors[(int)ParametersClmn.PumpPower] ).Items.Add( i.ToString() );

            // Every MassMethod from TarePlusNetto to CMC is listed by description. The same range
            // is used when the cell is checked and when it is written back.
            for( MassMethod method = MassMethod.TarePlusNetto; method <= MassMethod.CMC; method++ )
                ( (ComboBox)parametersEditors[(int)ParametersClmn.MassMethod] ).Items.Add( method.ToDescription() );

            foreach( Control ctrl in parametersEditors )
                this.parametersTabPage.Controls.Add( ctrl );
        }

        /// <summary>
        /// Rebuilds the Parameters rows from Tests and reselects SelectedTestIx when it is in
        /// range.
        /// </summary>
        private void RefreshParametersTab()
        {
            parametersListViewEx.Items.Clear();

            foreach( Test test in LoadedProcedure.Tests )
                this.AddToParametersTab( test );

            if( 0 <= this.SelectedTestIx && this.SelectedTestIx < this.parametersListViewEx.Items.Count )
                this.parametersListViewEx.Items[this.SelectedTestIx].Selected = true;
        }

        /// <summary>
        /// Formats one test into a Parameters row: pump power with one decimal place, mass spread
        /// with four, and the four delays as integers.
        /// </summary>
        private void AddToParametersTab( Test test )
        {
            ListViewItem item = new ListViewItem( test.Name );
            item.Tag = test;
            item.SubItems.Add( test.Part == 0 ? "-" : test.Part.ToString() );
            item.SubItems.Add( test.PumpPower.ToString( "F1" ) );
            // MassRepeats below 4 is displayed as 5, and because update uses int.Parse on the
            // cell, the 5 is what gets stored.
            item.SubItems.Add( ( test.MassRepeats < 4 ? 5 : test.MassRepeats ).ToString() );
            item.SubItems.Add( test.MassSpread.ToString( "F4" ) );
            item.SubItems.Add( test.MassMethod.ToDescription() );
            item.SubItems.Add( test.TimePump2StartV.ToString() );
            item.SubItems.Add( test.TimeBeforeFlow.ToString() );
            item.SubItems.Add( test.TimeFlow2Mass.ToString() );
            item.SubItems.Add( test.TimeStop2Mass.ToString() );

            this.parametersListViewEx.Items.Add( item );
        }

        /// <summary>
        /// Writes each Parameters row back into its Test and renumbers ItemNr from the row order.
        /// Apart from MassRepeats, a cell that does not parse leaves its field unchanged.
        /// </summary>
        private void UpdateFromParametersTab()
        {
            for( int i = 0; i < parametersListViewEx.Items.Count; i++ )
            {
                ListViewItem item = parametersListViewEx.Items[i];

                Test test = (Test)item.Tag;
                test.Name = item.Text;
                test.ItemNr = i;
                int ipart = test.Part;
                if( item.SubItems[(int)ParametersClmn.Part].Text.Equals( "-" ) )
                    test.Part = 0;
                else if( int.TryParse( item.SubItems[(int)ParametersClmn.Part].Text, out ipart ) )
                    test.Part = ipart;

                float power;
                // This repeats the 0..100 check of the editor, so a value that is out of range
                // leaves the stored power as it was.
                if( Utils.TryParseUFloat( item.SubItems[(int)ParametersClmn.PumpPower].Text, out power ) &&
                    0 <= power && power <= 100 )
                    test.PumpPower = power;

                // int.Parse throws on text that is not a number. The editor accepts only 4..100,
                // so this holds for cells that were edited.
                test.MassRepeats = int.Parse( item.SubItems[(int)ParametersClmn.MassRepeats].Text );

                float mspread;
                // A negative spread fails the unsigned parse or the 0 check and leaves MassSpread
                // unchanged.
                if( Utils.TryParseUFloat( item.SubItems[(int)ParametersClmn.MassSpread].Text, out mspread ) && ( 0 <= mspread ) )
                    test.MassSpread = mspread;

                for( MassMethod method = MassMethod.TarePlusNetto; method <= MassMethod.CMC; method++ )
                {
                    // There is no break here. If two descriptions were equal, the last matching
                    // method would win.
                    if( method.ToDescription().Equals( item.SubItems[(int)ParametersClmn.MassMethod].Text ) )
                        test.MassMethod = method;
                }

                int itime;
                // The four delays are only checked for being integers here. The range from 0 to
                // 300 is enforced when a cell is edited.
                if( int.TryParse( item.SubItems[(int)ParametersClmn.Time_Pump2StartV].Text, out itime ) )
                    test.TimePump2StartV = itime;

                if( int.TryParse( item.SubItems[(int)ParametersClmn.Time_BeforeFlow].Text, out itime ) )
                    test.TimeBeforeFlow = itime;

                if( int.TryParse( item.SubItems[(int)ParametersClmn.Time_Flow2Mass].Text, out itime ) )
                    test.TimeFlow2Mass = itime;

                if( int.TryParse( item.SubItems[(int)ParametersClmn.Time_Stop2Mass].Text, out itime ) )
                    test.TimeStop2Mass = itime;
            }
        }

        /// <summary>
        /// Opens a Parameters editor only in unlocked mode and only for a real column. From
        /// Protected1 upward only the Name is frozen.
        /// </summary>
        private void parametersListViewEx_SubItemClicked( object sender, SubItemEventArgs e )
        {
            if( !unlocked || e.SubItem >= (int)ParametersClmn.ColumnsCount )
                return;

            ParametersClmn[] tabuClmns = new ParametersClmn[] { ParametersClmn.Name };
            if( ( e.Item.Tag as Test ).Profile >= TestProfile.Protected1 && tabuClmns.Contains( (ParametersClmn)e.SubItem ) )
                return;

            parametersListViewEx.StartEditing( parametersEditors[e.SubItem], e.Item, e.SubItem );
        }

        /// <summary>
        /// Copies down in the same way as the other tabs. The EndEditing checks do not run for
        /// copied cells.
        /// </summary>
        private void parametersListViewEx_SubItemRightClicked( object sender, SubItemEventArgs e )
        {
            if( !unlocked || e.SubItem >= (int)ParametersClmn.ColumnsCount )
                return;

            if( DialogResult.Yes == MessageBox.Show( Resources.Strings.Do_you_want_to_copy_this_value_to_all_cells_below_this_cell, Resources.Strings.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) )
            {
                int clmnIdx = e.SubItem;

                string copyStr = null;
                Color copyClr = Color.White;
                foreach( ListViewItem item in parametersListViewEx.Items )
                {
                    if( null != copyStr && clmnIdx < item.SubItems.Count )
                    {
                        item.SubItems[clmnIdx].Text = copyStr;
                        item.SubItems[clmnIdx].BackColor = copyClr;
                    }
                    else if( item == e.Item )
                    {
                        copyStr = item.SubItems[clmnIdx].Text;
                        copyClr = item.SubItems[clmnIdx].BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Checks a Parameters cell. Pump power must be from 0 to 100, each delay a whole number
        /// from 0 to 300, MassRepeats from 4 to 100, mass spread unsigned, and the mass method a
        /// known description. Rejected text is replaced by the old cell text.
        /// </summary>
        private void parametersListViewEx_SubItemEndEditing( object sender, SubItemEndEditingEventArgs e )
        {
            if( e.SubItem == (int)ParametersClmn.Name )
            {
                if( !Utils.IsGoodFName( e.DisplayText ) )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;

                    return;
                }
            }
            else if( e.SubItem == (int)ParametersClmn.Part )
            {
                if( e.DisplayText.Equals( "-" ) )
                    return;

                int part;
                bool isInt = int.TryParse( e.DisplayText, out part );
                if( !isInt || !Data.IsGoodPartNr( part ) )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;

                    return;
                }
            }
            else if( e.SubItem == (int)ParametersClmn.PumpPower )
            {
                float power;
                // Example: "100" is kept, while "100.5" and "-1" are rejected.
                if( !Utils.TryParseUFloat( e.DisplayText, out power ) ||
                    0 > power || power > 100 )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if( e.SubItem == (int)ParametersClmn.Time_Pump2StartV )
            {
                int itime;
                // All four delay columns accept only whole numbers from 0 to 300.
                if( !int.TryParse( e.DisplayText, out itime ) ||
                    0 > itime || itime > 300 )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if( e.SubItem == (int)ParametersClmn.Time_BeforeFlow )
            {
                int itime;
                if( !int.TryParse( e.DisplayText, out itime ) ||
                    0 > itime || itime > 300 )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if( e.SubItem == (int)ParametersClmn.Time_Flow2Mass )
            {
                int itime;
                if( !int.TryParse( e.DisplayText, out itime ) ||
                    0 > itime || itime > 300 )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if( e.SubItem == (int)ParametersClmn.Time_Stop2Mass )
            {
                int itime;
                if( !int.TryParse( e.DisplayText, out itime ) ||
                    0 > itime || itime > 300 )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if( e.SubItem == (int)ParametersClmn.MassRepeats )
            {
                // Example: 3 and 101 are rejected, while 4 and 100 are kept.
                int intVal;
                if( !int.TryParse( e.DisplayText, out intVal ) ||
                    ( intVal < 4 || 100 < intVal ) )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if( e.SubItem == (int)ParametersClmn.MassSpread )
            {
                float mspread;
                // Mass spread only needs to parse as an unsigned number. It has no upper limit.
                if( !Utils.TryParseUFloat( e.DisplayText, out mspread ) )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
            else if( e.SubItem == (int)ParametersClmn.MassMethod )
            {
                // The text must equal the description of a MassMethod from TarePlusNetto to CMC.
                bool done = false;
                for( MassMethod method = MassMethod.TarePlusNetto; method <= MassMethod.CMC; method++ )
                {
                    if( method.ToDescription().Equals( e.DisplayText ) )
                    {
                        done = true;
                        break;
                    }
                }

                if( !done )
                {
                    e.DisplayText = e.Item.SubItems[e.SubItem].Text;
                    e.Cancel = true;
                }
            }
        }

        private void parametersListViewEx_SelectedIndexChanged( object sender, EventArgs e )
        {
            this.SelectedIndexChanged( sender, e );
        }

        #endregion
        #region Refreshing of other tabs

        /// <summary>
        /// Rebuilds all four list tabs, Parameters included, from LoadedProcedure.Tests. The rows
        /// are recreated, so the list buttons write back the active tab before they change Tests.
        /// </summary>
        private void RefreshMetrology12AndProcessTabs()
        {
            this.RefreshMetrology1Tab();
            this.RefreshMetrology2Tab();
            this.RefreshProcessTab();
            this.RefreshParametersTab();
        }

        /// <summary>
        /// Asks every extra parameter control to redraw itself from the current tests and
        /// procedure.
        /// </summary>
        private void RefreshOtherTabs()
        {
            foreach( TestParamsCtrl tptab in testParamsCtrls )
                tptab.RedrawAll();

            foreach( IProcParamsCtrl proctab in procedureParamsCtrls )
                proctab.RedrawAll();
        }

        #endregion Refreshing of other tabs

        #region Event handlers

        /// <summary>
        /// Shared selection handler of the four lists. Example: in a list of five rows, selecting
        /// index 4 gives Last, which enables Up and Remove and disables Down. No selection or a
        /// multiple selection resets SelectedTestIx to -1.
        /// </summary>
        private void SelectedIndexChanged( object sender, EventArgs e )
        {
            ListViewEx curLVEx = sender as ListViewEx;

            if( null == curLVEx || curLVEx.SelectedItems.Count != 1 )
            {
                this.UpdateButtonStates( SharedButtons.SelectedItemPos.None );
                this.SelectedTestIx = -1;
            }
            else
            {
                // The selected row index is shared by all tabs and decides which move buttons are
                // active.
                this.SelectedTestIx = curLVEx.SelectedIndices[0];
                if( curLVEx.Items.Count == 1 )
                    this.UpdateButtonStates( SharedButtons.SelectedItemPos.FirstAndLast );
                else if( SelectedTestIx == 0 )
                    this.UpdateButtonStates( SharedButtons.SelectedItemPos.First );
                else if( SelectedTestIx == curLVEx.Items.Count - 1 )
                    this.UpdateButtonStates( SharedButtons.SelectedItemPos.Last );
                else
                    this.UpdateButtonStates( SharedButtons.SelectedItemPos.Middle );
            }
        }

        /// <summary>
        /// Maps the selected row's position to the Remove, Up and Down buttons. None disables all
        /// three, First and Last disable the direction that can't be used, FirstAndLast leaves only
        /// Remove, and Middle enables all three.
        /// </summary>
        public void UpdateButtonStates( SharedButtons.SelectedItemPos selectedItemPos )
        {
            if( selectedItemPos == SharedButtons.SelectedItemPos.None )
            {
                this.sharedButtons.DisableButtons( SharedButtons.Buttons.Remove |
                                                   SharedButtons.Buttons.Up |
                                                   SharedButtons.Buttons.Down );
            }
            else if( selectedItemPos == SharedButtons.SelectedItemPos.First )
            {
                this.sharedButtons.EnableButtons( SharedButtons.Buttons.Down |
                                                  SharedButtons.Buttons.Remove );
                this.sharedButtons.DisableButtons( SharedButtons.Buttons.Up );
            }
            else if( selectedItemPos == SharedButtons.SelectedItemPos.Last )
            {
                this.sharedButtons.EnableButtons( SharedButtons.Buttons.Up |
                                                  SharedButtons.Buttons.Remove );
                this.sharedButtons.DisableButtons( SharedButtons.Buttons.Down );
            }
            else if( selectedItemPos == SharedButtons.SelectedItemPos.FirstAndLast )
            {
                this.sharedButtons.EnableButtons( SharedButtons.Buttons.Remove );
                this.sharedButtons.DisableButtons( SharedButtons.Buttons.Up |
                                                   SharedButtons.Buttons.Down );
            }
            else
            {
                this.sharedButtons.EnableButtons( SharedButtons.Buttons.Up |
                                                  SharedButtons.Buttons.Down |
                                                  SharedButtons.Buttons.Remove );
            }
        }

        #endregion Event handlers

        #region Button Handlers

        /// <summary>
        /// Switches the dialog into edit mode. It sets the unlocked flag that the cell handlers
        /// check, unlocks the extra parameter controls, enables the General inputs, and refocuses
        /// the active list.
        /// </summary>
        private void Unlocked( object sender, EventArgs e )
        {
            unlocked = true;

            if( null != this.testParamsCtrls )
            {
                foreach( TestParamsCtrl tptab in testParamsCtrls )
                    tptab.Unlock();
            }

            if( null != this.procedureParamsCtrls )
            {
                foreach( IProcParamsCtrl proctab in procedureParamsCtrls )
                    proctab.Unlock();
            }

            procNameTextBox.Enabled =
                descriptionTextBox.Enabled =
                variantTextBox.Enabled = true;
            // Only members of the service group may change the protected flag.
            protectedCheckBox.Enabled = CurrentUser.IsMemberOf( GID.Service_Group );
            mustBeCompleteCheckBox.Enabled =
                manualControlDisabledCheckBox.Enabled =
                dataEntryComboBox.Enabled =
                metersKindRadioButton1.Enabled =
                metersKindRadioButton2.Enabled = 
                altProcNameTextBox.Enabled =
                altProcPeriodTextBox.Enabled = 
                printer1ComboBox.Enabled =
                printer2ComboBox.Enabled =
                printer3ComboBox.Enabled =
                fileWriter1ComboBox.Enabled =
                fileWriter2ComboBox.Enabled =
                fileWriter3ComboBox.Enabled = 
                fileWriter4ComboBox.Enabled = 
                fileWriter5ComboBox.Enabled = 
                eventTrigger1ComboBox.Enabled =
                eventTrigger2ComboBox.Enabled =
                eventTrigger3ComboBox.Enabled =
                transitionStartComboBox.Enabled =
                transitionEndComboBox.Enabled =
                notesTextBox.Enabled = true;


            ListViewEx lvEx;
            // The History tab and the General tab have no list to refocus.
            switch( selectedTab )
            {
                default:
                    return;
                case ProcedureTabs.Metrology1:
                    lvEx = metrology1ListViewEx;
                    break;
                case ProcedureTabs.Metrology2:
                    lvEx = metrology2ListViewEx;
                    break;
                case ProcedureTabs.Process:
                    lvEx = processListViewEx;
                    break;
                case ProcedureTabs.Parameters:
                    lvEx = parametersListViewEx;
                    break;
            }

            // An existing selection is set again and scrolled into view, so the list has the
            // keyboard focus after unlocking.
            if( 1 == lvEx.SelectedItems.Count )
            {
                int selIdx = lvEx.SelectedIndices[0];
                lvEx.Focus();
                lvEx.Items[selIdx].Selected = true;
                lvEx.Items[selIdx].EnsureVisible();
            }
        }

        /// <summary>
        /// Writes back the visible tab, saves the extra parameter controls, checks the name, stores
        /// the window bounds, and closes with OK. A name conflict keeps the dialog open.
        /// </summary>
        private void okButton_Click( object sender, EventArgs e )
        {
            // Only the visible tab is written back here. The other tabs were written back when
            // they were left.
            switch( selectedTab )
            {
                case ProcedureTabs.General:
                    this.UpdateFromGeneralTab();
                    break;
                case ProcedureTabs.Metrology1:
                    this.UpdateFromMetrology1Tab();
                    break;
                case ProcedureTabs.Metrology2:
                    this.UpdateFromMetrology2Tab();
                    break;
                case ProcedureTabs.Process:
                    this.UpdateFromProcessTab();
                    break;
                case ProcedureTabs.Parameters:
                    this.UpdateFromParametersTab();
                    break;
            }

            // Each failed parameter control is reported in its own message, but the dialog still
            // closes.
            foreach( TestParamsCtrl paramTab in this.testParamsCtrls )
            {
                if( !paramTab.UpdateAll() )
                    MessageBox.Show( string.Format( Resources.Strings.Error_saving_parameters_of_0, paramTab.Name, string.Empty ) );
            }

            foreach( IProcParamsCtrl paramTab in this.procedureParamsCtrls )
            {
                if( !paramTab.UpdateAll() )
                    MessageBox.Show( string.Format( Resources.Strings.Error_saving_parameters_of_0, paramTab.Name, string.Empty ) );
            }

            // The name is compared in lower case against usedNames. A conflict keeps the dialog
            // open and loses no edits.
            if( null != this.usedNames && this.usedNames.Contains( this.LoadedProcedure.Name.ToLower() ) )
            {
                // Reached when the lower-cased name is found. This can match only when usedNames
                // holds lower-case entries.
                MessageBox.Show( string.Format( "There is already a procedure named '{0}'.{1}" +
                                        "Choose another name please.", this.LoadedProcedure.Name, Environment.NewLine ),
                                Resources.Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning );

                return;
            }
            
            // Window bounds are saved on both OK and Cancel.
            this.SaveUISettings();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closes with Cancel and does not write back the visible tab. Edits written earlier into
        /// LoadedProcedure by tab changes or list buttons stay in that object.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.SaveUISettings();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion Button Handlers

        #region UI settings

        /// <summary>
        /// Stores whether the window is maximized, along with its normal bounds, in the local
        /// settings. They are written only when a value differs from the stored one.
        /// </summary>
        private void SaveUISettings()
        {
            bool maximized = this.WindowState == FormWindowState.Maximized;
            // For a maximized or minimized window the restore bounds are saved, so the normal size
            // comes back next time.
            int left = this.WindowState == FormWindowState.Normal ? this.Location.X : this.RestoreBounds.Left;
            int top = this.WindowState == FormWindowState.Normal ? this.Location.Y : this.RestoreBounds.Top;
            int width = this.WindowState == FormWindowState.Normal ? this.Size.Width : this.RestoreBounds.Width;
            int height = this.WindowState == FormWindowState.Normal ? this.Size.Height : this.RestoreBounds.Height;

            var settings = Program.LocalSettings;
            if( null != settings )
            {
                // The settings are written only if something changed.
                if( settings.OneProcedureDlgMaximized != maximized || settings.OneProcedureDlgLeft != left || settings.OneProcedureDlgTop != top || settings.OneProcedureDlgWidth != width || settings.OneProcedureDlgHeight != height )
                {
                    settings.OneProcedureDlgMaximized = maximized;
                    settings.OneProcedureDlgLeft = left;
                    settings.OneProcedureDlgTop = top;
                    settings.OneProcedureDlgWidth = width;
                    settings.OneProcedureDlgHeight = height;

                    settings.Save();
                }
            }
        }

        /// <summary>
        /// Restores the window state, size and position from the local settings. Example: a stored
        /// width of 0 gives 800, and a stored left position of 0 gives 150.
        /// </summary>
        private void LoadUISettings()
        {
            LocalSettings settings = Program.LocalSettings;

            this.WindowState = settings.OneProcedureDlgMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
            this.Width = settings.OneProcedureDlgWidth > 0 ? settings.OneProcedureDlgWidth : 800;
            this.Height = settings.OneProcedureDlgHeight > 0 ? settings.OneProcedureDlgHeight : 420;
            // A saved position of exactly 0 counts as unset and is replaced by 150.
            this.Left = settings.OneProcedureDlgLeft != 0 ? settings.OneProcedureDlgLeft : 150;
            this.Top = settings.OneProcedureDlgTop != 0 ? settings.OneProcedureDlgTop : 150;
        }

        #endregion UI settings

        #region Methods

        /// <summary>
        /// Handles every tab change. It writes the old tab back, records the new tab, sets the Add
        /// and Remove buttons, rebuilds the new tab from the model, and restores the shared row
        /// selection.
        /// </summary>
        private void tabControl_SelectedIndexChanged( object sender, EventArgs e )
        {
            // The tab being left is written back before selectedTab changes, while its edits are
            // still in its list.
            switch( selectedTab )
            {
                case ProcedureTabs.General:
                    UpdateFromGeneralTab();
                    break;
                case ProcedureTabs.Metrology1:
                    UpdateFromMetrology1Tab();
                    break;
                case ProcedureTabs.Metrology2:
                    UpdateFromMetrology2Tab();
                    break;
                case ProcedureTabs.Process:
                    UpdateFromProcessTab();
                    break;
                case ProcedureTabs.Parameters:
                    UpdateFromParametersTab();
                    break;
            }

            // The cast relies on ProcedureTabs matching the tab order set in InitializeComponent:
            // General, History, Metrology I, Metrology II, Process, Parameters. Extra tabs have
            // higher indices and reach the default case below.
            this.selectedTab = (ProcedureTabs)tabControl.SelectedIndex;
            if( ProcedureTabs.Metrology1 == selectedTab || ProcedureTabs.Metrology2 == selectedTab || ProcedureTabs.Process == selectedTab || ProcedureTabs.Parameters == selectedTab )
                this.sharedButtons.EnableButtons( SharedButtons.Buttons.Add );
            else
                this.sharedButtons.DisableButtons( SharedButtons.Buttons.Add );

            // Remove stays disabled until a row is selected on the new tab.
            this.sharedButtons.DisableButtons( SharedButtons.Buttons.Remove );

            ListViewEx curLVEx = null;
            switch( selectedTab )
            {
                case ProcedureTabs.General:
                    this.RefreshGeneralTab();
                    break;
                case ProcedureTabs.Metrology1:
                    this.RefreshMetrology1Tab();
                    curLVEx = metrology1ListViewEx;
                    break;
                case ProcedureTabs.Metrology2:
                    this.RefreshMetrology2Tab();
                    curLVEx = metrology2ListViewEx;
                    break;
                case ProcedureTabs.Process:
                    this.RefreshProcessTab();
                    curLVEx = processListViewEx;
                    break;
                case ProcedureTabs.Parameters:
                    this.RefreshParametersTab();
                    curLVEx = parametersListViewEx;
                    break;
                default:
                    {
                        // An extra tab holds its parameter control in TabPage.Tag. A
                        // TestParamsCtrl also exposes a list whose row can take the shared
                        // selection.
                        Control content = tabControl.SelectedTab.Tag as Control;
                        if( content is TestParamsCtrl )
                        {
                            ( content as TestParamsCtrl ).RedrawAll();
                            curLVEx = ( content as TestParamsCtrl ).LVEx;
                        }
                        else if( content is ProcedureParamsCtrl )
                        {
                            ( content as ProcedureParamsCtrl ).RedrawAll();
                        }
                        // No row counts as selected on an extra tab, so Remove, Up and Down are
                        // disabled.
                        this.UpdateButtonStates( SharedButtons.SelectedItemPos.None );
                    }
                    break;
            }

            // The same test index is kept selected across all tabs, because every list has one row
            // per test in the same order.
            if( null != curLVEx && 0 <= this.SelectedTestIx && this.SelectedTestIx < curLVEx.Items.Count )
            {
                curLVEx.Focus();
                curLVEx.Items[this.SelectedTestIx].Selected = true;
                curLVEx.Items[this.SelectedTestIx].EnsureVisible();
            }
        }

        #endregion Methods

        #region List methods & buttons

        /// <summary>
        /// Creates a new test through a wizard and appends it to every list. It works only on the
        /// four list tabs. The test gets the first free default name, the bench units, and, once
        /// the pages are done, paths chosen from the mean flow.
        /// </summary>
        private void addButton_Click( object sender, EventArgs e )
        {
            ListViewEx curLVEx;
            switch( selectedTab )
            {
                default:
                    return;
                case ProcedureTabs.Metrology1:
                    curLVEx = metrology1ListViewEx;
                    break;
                case ProcedureTabs.Metrology2:
                    curLVEx = metrology2ListViewEx;
                    break;
                case ProcedureTabs.Process:
                    curLVEx = processListViewEx;
                    break;
                case ProcedureTabs.Parameters:
                    curLVEx = parametersListViewEx;
                    break;
            }

            string newTestName;
            int i = 1;
            bool ret;
            // The first free name is "New test" plus 1, 2, 3 and so on. Names are compared
            // case-sensitively.
            while( true )
            {
                // Example: if the first and second numbered names are already taken, the loop goes
                // on until the third one is free.
                newTestName = Resources.Strings.New_test_name + i.ToString();
                ret = true;
                foreach( Test t in LoadedProcedure.Tests )
                {
                    if( t.Name.Equals( newTestName ) )
                    {
                        ret = false;
                    }
                }

                if( ret )
                    break;

                i++;
            };

            // Selector values of all paths are gathered without empty values or duplicates for the
            // flow wizard.
            IList<string> usedPaths = new List<string>();
            foreach( FeedingPath path in feedingPaths )
            {
                if( !string.IsNullOrEmpty( path.Selector ) && !usedPaths.Contains( path.Selector ) )
                    usedPaths.Add( path.Selector );
            }

            foreach( BenchPath path in benchPaths )
            {
                if( !string.IsNullOrEmpty( path.Selector ) && !usedPaths.Contains( path.Selector ) )
                    usedPaths.Add( path.Selector );
            }

            foreach( OutputPath path in outputPaths )
            {
                if( !string.IsNullOrEmpty( path.Selector ) && !usedPaths.Contains( path.Selector ) )
                    usedPaths.Add( path.Selector );
            }
            
            // ItemNr is the current row count, so with three rows the new test gets ItemNr 3, the
            // index it will have after the Add.
            Test test = new Test( newTestName, curLVEx.Items.Count, LoadedProcedure );
            IBenchInfo benchInfo = ProcessData.BenchInfo;
            // Without bench info the main units are used as defaults.
            test.VolumeUnit = null != benchInfo ? benchInfo.VolumeUnit : Unit.VolumeMain;
            test.FlowUnit = null != benchInfo ? benchInfo.FlowUnit : Unit.FlowMainM3;
            test.MassUnit = null != benchInfo ? benchInfo.MassUnit : Unit.MassMainKg;
            test.TempUnit = null != benchInfo ? benchInfo.TempUnit : Unit.TemperatureMainC;
            test.PressUnit = null != benchInfo ? benchInfo.PressUnit : Unit.PressMainBar;
            test.LengthUnit = null != benchInfo ? benchInfo.LengthUnit : Unit.LengthMainMm;
            test.ElectricUnit = null != benchInfo ? benchInfo.ElectricUnit : Unit.ElAmpereMilli;

            // The three ROI pages share this RoiData, which collects their input for Calculate.
            RoiData roiData = new RoiData();

            // The same page objects are shown again on every Retry.
            MethodSelection       ms      = new MethodSelection( true, false, test, TestMethods );
            FlowSelection         fs      = new FlowSelection( false, false, test, metersPaths, usedPaths );
            VolumeAndErrorSelection vees  = new VolumeAndErrorSelection( false, true, test );
            PressureSelection     ps      = new PressureSelection( false, true, test );
            HeatMetersSelection   hms     = new HeatMetersSelection( false, false, test );
            Roi1                  r1      = new Roi1( false, false, roiData );
            Roi2                  r2      = new Roi2( false, false, roiData );
            Roi3                  r3      = new Roi3( false, false, roiData );

            DialogResult wizardResult;

            // Retry in a wizard step goes back one step. Retry in the first step after the method
            // returns to method selection.
            while( true )
            {
                // Cancel on any page returns before the test is added, so the procedure and the
                // lists stay unchanged.
                if( ms.ShowDialog() == DialogResult.Cancel )
                    return;

                // The chosen method is found by the name in test.Method. With no match the result
                // is null, and none of the type checks below apply.
                ITestMethod testMethod = TestMethods.FirstOrDefault( x => x.Name.Equals( test.Method ) );
                // Outer-loop start and end markers skip the flow wizards. They are never published
                // or evaluated.
                if( testMethod is MELSAVIA.Rig.TestMethods.OuterLoop.Start.Component || testMethod is MELSAVIA.Rig.TestMethods.OuterLoop.End.Component )
                {
                    test.Publish = (sbyte)Publish.No;
                    test.DoEvaluate = false;
                    // break leaves the outer loop at once, so these markers get no flow page and
                    // no paths.
                    break;
                }
                else if( testMethod is MELSAVIA.Rig.TestMethods.PMaxTest.TestMethod || testMethod is MELSAVIA.Rig.TestMethods.LeakTest.TestMethod )
                {
                    // Pressure and leak tests show only the pressure page. Retry goes back to
                    // method selection, and these tests get no paths.
                    wizardResult = ps.ShowDialog();
                    if( wizardResult == DialogResult.Cancel )
                        return;
                    else if( wizardResult == DialogResult.Retry )
                        continue;
                    break;
                }

                bool isRoi = testMethod is RoiDetection;
                if( isRoi )
                {
                    int roiStep = 1;
                    // The three ROI pages form a back-and-forth sequence. Retry on page 1 drops
                    // roiStep to 0 and restarts method selection.
                    while( roiStep >= 1 && roiStep <= 3 )
                    {
                        if( roiStep == 1 )
                            wizardResult = r1.ShowDialog();
                        else if( roiStep == 2 )
                            wizardResult = r2.ShowDialog();
                        else
                            wizardResult = r3.ShowDialog();

                        if( wizardResult == DialogResult.Cancel )
                            return;
                        else if( wizardResult == DialogResult.Retry )
                            roiStep--;
                        else
                            roiStep++;
                    }

                    if( roiStep < 1 )
                        continue;

                    // Example: a calculated Q of 10 gives Qfrom 9.5 and Qto 10.5.
                    roiData.Calculate();
                    // ROI tests get a flow window of 95..105 % of the calculated Q.
                    test.Qfrom = 0.95 * roiData.Q;
                    test.Qto = 1.05 * roiData.Q;
                }

                bool flowSelected = false;
                // Retry on the volume page shows the flow page again. Retry on the flow page ends
                // the loop with flowSelected false.
                while( true )
                {
                    wizardResult = fs.ShowDialog();
                    if( wizardResult == DialogResult.Cancel )
                        return;
                    else if( wizardResult == DialogResult.Retry )
                        break;

                    // ROI tests skip the volume page. Their results go to the ROI cameras of the
                    // chosen sensor path.
                    if( isRoi )
                    {
                        AddProcedureParamsToRoiComponents( LoadedProcedure, test.MetersPath, roiData );
                        flowSelected = true;
                        break;
                    }

                    wizardResult = vees.ShowDialog();
                    if( wizardResult == DialogResult.Cancel )
                        return;
                    else if( wizardResult == DialogResult.Retry )
                        continue;

                    flowSelected = true;
                    break;
                }

                if( !flowSelected )
                    continue;

                // The selector chosen on the flow page narrows the path search below.
                string selector = fs.Selector;
                // Paths are chosen by the mean flow. For example, 2.25..2.75 gives 2.5. The first
                // path whose range includes it and whose selector matches wins. An empty selector
                // matches any selector.
                double Qmean = ( test.Qfrom + test.Qto ) / 2;
                // If no path covers Qmean under the selector rule, the test keeps the path it
                // already had.
                foreach( FeedingPath path in feedingPaths )
                {
                    if( path.Qfrom <= Qmean && Qmean <= path.Qto &&
                        ( string.IsNullOrEmpty( selector ) || string.IsNullOrEmpty( path.Selector ) || path.Selector == selector ) )
                    {
                        test.FeedingPath = path.Name;
                        break;
                    }
                }

                foreach( BenchPath path in benchPaths )
                {
                    if( path.Qfrom <= Qmean && Qmean <= path.Qto &&
                        ( string.IsNullOrEmpty( selector ) || string.IsNullOrEmpty( path.Selector ) || path.Selector == selector ) )
                    {
                        test.BenchPath = path.Name;
                        break;
                    }
                }

                foreach( OutputPath path in outputPaths )
                {
                    if( path.Qfrom <= Qmean && Qmean <= path.Qto &&
                        ( string.IsNullOrEmpty( selector ) || string.IsNullOrEmpty( path.Selector ) || path.Selector == selector ) )
                    {
                        test.OutputPath = path.Name;
                        break;
                    }
                }

                break;
            }

            // The test is added to the model and to all four lists, so row indices stay aligned
            // with Tests.
            LoadedProcedure.Tests.Add( test );
            AddToMetrology1Tab( test );
            AddToMetrology2Tab( test );
            AddToProcessTab( test );
            AddToParametersTab( test );

            // The extra test-parameter controls get a row for the new test as well.
            foreach( TestParamsCtrl paramsCtrl in testParamsCtrls )
                paramsCtrl.AddOne( test );

            // The new last row is selected and scrolled into view.
            if( null != curLVEx )
            {
                curLVEx.Focus();
                curLVEx.SelectedItems.Clear();
                curLVEx.Items[curLVEx.Items.Count - 1].Selected = true;
                curLVEx.Items[curLVEx.Items.Count - 1].EnsureVisible();
            }
        }

        /// <summary>
        /// Removes the selected test after writing back the active list tab. Protected tests are
        /// refused. After the removal, ItemNr values and all lists are rebuilt.
        /// </summary>
        private void removeButton_Click( object sender, EventArgs e )
        {
            ListViewEx curLVEx;
            switch( selectedTab )
            {
                default:
                    return;
                case ProcedureTabs.Metrology1:
                    this.UpdateFromMetrology1Tab();
                    curLVEx = metrology1ListViewEx;
                    break;
                case ProcedureTabs.Metrology2:
                    this.UpdateFromMetrology2Tab();
                    curLVEx = metrology2ListViewEx;
                    break;
                case ProcedureTabs.Process:
                    this.UpdateFromProcessTab();
                    curLVEx = processListViewEx;
                    break;
                case ProcedureTabs.Parameters:
                    this.UpdateFromParametersTab();
                    curLVEx = parametersListViewEx;
                    break;
            }

            // Tests is indexed with the row index, which depends on the rows keeping the order of
            // Tests.
            if( curLVEx.SelectedItems.Count != 1 )
                return;

            var index = curLVEx.SelectedIndices[0];
            // Tests at Protected1 or above can't be removed.
            if( LoadedProcedure.Tests[index].Profile >= TestProfile.Protected1 )
            {
                MessageBox.Show( "This test is protected and cannot be deleted." );
                return;
            }

            Test removedTest = LoadedProcedure.Tests[index];

            LoadedProcedure.Tests.Remove( removedTest );

            // The ItemNr of the following tests is lowered by one so that it matches its position.
            for( int i = index; i < LoadedProcedure.Tests.Count; ++i )
            {
                // Example: removing index 1 of four tests with ItemNr 0 to 3 leaves 0, 2 and 3,
                // which become 0, 1 and 2.
                LoadedProcedure.Tests[i].ItemNr--;
            }

            // The lists are rebuilt from Tests, so every tab shows the removal.
            this.RefreshMetrology12AndProcessTabs();
            foreach( TestParamsCtrl paramsCtrl in testParamsCtrls )
                paramsCtrl.RedrawAll();

            // The selection moves to the row that takes the removed row's place, if there is one.
            if( index < curLVEx.Items.Count )
            {
                curLVEx.Focus();
                curLVEx.Items[index].Selected = true;
                curLVEx.Items[index].EnsureVisible();
            }
            else
            {
                UpdateButtonStates( SharedButtons.SelectedItemPos.None );
            }
        }

        /// <summary>
        /// Moves the selected test one place up after writing back the active list tab. Nothing
        /// happens for the first row or when no single row is selected.
        /// </summary>
        private void upButton_Click( object sender, EventArgs e )
        {
            ListViewEx curLVEx;
            switch( selectedTab )
            {
                default:
                    return;
                case ProcedureTabs.Metrology1:
                    this.UpdateFromMetrology1Tab();
                    curLVEx = metrology1ListViewEx;
                    break;
                case ProcedureTabs.Metrology2:
                    this.UpdateFromMetrology2Tab();
                    curLVEx = metrology2ListViewEx;
                    break;
                case ProcedureTabs.Process:
                    this.UpdateFromProcessTab();
                    curLVEx = processListViewEx;
                    break;
                case ProcedureTabs.Parameters:
                    this.UpdateFromParametersTab();
                    curLVEx = parametersListViewEx;
                    break;
            }

            if( curLVEx.SelectedItems.Count != 1 )
                return;

            int index = curLVEx.SelectedIndices[0];

            if( index <= 0 || index >= curLVEx.Items.Count )
                return;

            // Example: selecting row 2 swaps Tests[1] and Tests[2], and their ItemNr values change
            // from 1 and 2 to 2 and 1.
            Test upTest = LoadedProcedure.Tests[index - 1];
            Test downTest = LoadedProcedure.Tests[index];

            // The two neighbours exchange ItemNr and places, then all lists are redrawn.
            upTest.ItemNr = upTest.ItemNr + 1;
            downTest.ItemNr = downTest.ItemNr - 1;

            LoadedProcedure.Tests.RemoveAt( index );
            LoadedProcedure.Tests.Insert( index - 1, downTest );

            // SelectedTestIx follows the moved test, so other tabs select it at its new place.
            if( SelectedTestIx >= 1 )
                SelectedTestIx--;

            this.RefreshMetrology12AndProcessTabs();

            curLVEx.Focus();
            curLVEx.Items[index - 1].Selected = true;
            curLVEx.Items[index - 1].EnsureVisible();
        }

        /// <summary>
        /// Moves the selected test one place down, mirroring upButton_Click. Nothing happens for
        /// the last row.
        /// </summary>
        private void downButton_Click( object sender, EventArgs e )
        {
            ListViewEx curLVEx;
            switch( selectedTab )
            {
                default:
                    return;
                case ProcedureTabs.Metrology1:
                    this.UpdateFromMetrology1Tab();
                    curLVEx = metrology1ListViewEx;
                    break;
                case ProcedureTabs.Metrology2:
                    this.UpdateFromMetrology2Tab();
                    curLVEx = metrology2ListViewEx;
                    break;
                case ProcedureTabs.Process:
                    this.UpdateFromProcessTab();
                    curLVEx = processListViewEx;
                    break;
                case ProcedureTabs.Parameters:
                    this.UpdateFromParametersTab();
                    curLVEx = parametersListViewEx;
                    break;
            }

            if( curLVEx.SelectedItems.Count != 1 )
                return;

            int index = curLVEx.SelectedIndices[0];

            if( index < 0 || index >= curLVEx.Items.Count - 1 )
                return;

            Test upTest = LoadedProcedure.Tests[index];
            Test downTest = LoadedProcedure.Tests[index + 1];

            upTest.ItemNr = upTest.ItemNr + 1;
            downTest.ItemNr = downTest.ItemNr - 1;

            LoadedProcedure.Tests.RemoveAt( index + 1 );
            LoadedProcedure.Tests.Insert( index, downTest );

            // SelectedTestIx follows the moved test one row down.
            if( SelectedTestIx >= 0 && SelectedTestIx < curLVEx.Items.Count - 1 )
                SelectedTestIx++;

            this.RefreshMetrology12AndProcessTabs();

            curLVEx.Focus();
            curLVEx.Items[index + 1].Selected = true;
            curLVEx.Items[index + 1].EnsureVisible();
        }

        /// <summary>
        /// Appends a copy of the selected test after writing back the active list tab, and selects
        /// the copy.
        /// </summary>
        private void copyButton_Click( object sender, EventArgs e )
        {
            ListViewEx curLVEx;
            switch( selectedTab )
            {
                default:
                    return;
                case ProcedureTabs.Metrology1:
                    this.UpdateFromMetrology1Tab();
                    curLVEx = metrology1ListViewEx;
                    break;
                case ProcedureTabs.Metrology2:
                    this.UpdateFromMetrology2Tab();
                    curLVEx = metrology2ListViewEx;
                    break;
                case ProcedureTabs.Process:
                    this.UpdateFromProcessTab();
                    curLVEx = processListViewEx;
                    break;
                case ProcedureTabs.Parameters:
                    this.UpdateFromParametersTab();
                    curLVEx = parametersListViewEx;
                    break;
            }

            if( curLVEx.SelectedItems.Count != 1 )
                return;

            int index = curLVEx.SelectedIndices[0];

            if( index < 0 || index >= curLVEx.Items.Count )
                return;

            Test upTest = LoadedProcedure.Tests[index];
            // The copy is appended at the end with the suffix " copy". The name is not checked for
            // uniqueness.
            Test downTest = upTest.Clone();

            // The copy takes the current row count as ItemNr, the index it gets after the Add.
            downTest.ItemNr = curLVEx.Items.Count;
            downTest.Name = upTest.Name + " copy";

            LoadedProcedure.Tests.Add( downTest );
            AddToMetrology1Tab( downTest );
            AddToMetrology2Tab( downTest );
            AddToProcessTab( downTest );
            AddToParametersTab( downTest );

            foreach( TestParamsCtrl paramsCtrl in testParamsCtrls )
                paramsCtrl.AddOne( downTest );

            if( null != curLVEx )
            {
                curLVEx.Focus();
                curLVEx.SelectedItems.Clear();
                curLVEx.Items[curLVEx.Items.Count - 1].Selected = true;
                curLVEx.Items[curLVEx.Items.Count - 1].EnsureVisible();
            }
        }

        #endregion List methods

        #region iPERL_Wizard_Button

        /// <summary>
        /// Passes ROI results to the cameras of a sensor path. For each meter slot from 0 to
        /// Data.WMsCount - 1, it finds the component whose Cfg.Name equals that slot's sensor name.
        /// Each ROI camera then receives the calculated parameters.
        /// </summary>
        private void AddProcedureParamsToRoiComponents( Config.Entities.Procedure procedure, string sensorsPathName, RoiData roiData )
        {
            IList<IComponent> cameraLines = new List<IComponent>();
            // One camera line is collected per meter slot of the selected sensor path, with null
            // where no component matches.
            Config.Entities.MetersPath sensorsPath = this.metersPaths.FirstOrDefault( x => x.Name == sensorsPathName );
            if( null != sensorsPath )
            {
                for( int i = 0; i < Data.WMsCount; ++i )
                {
                    // A slot whose sensor name matches no component adds null, and the loop below
                    // skips it.
                    IComponent component = MelsaviaComponents.FirstOrDefault( x => x.Cfg.Name.Equals( sensorsPath.GetSensor( i ) ) );
                    cameraLines.Add( component );
                }
            }

            foreach( IComponent camera in cameraLines )
            {
                if( null != camera )
                {
                    // Only components with an RoiCfg receive parameters.
                    if( camera.Cfg is Rig.Network.Camera.Roi.RoiCfg )
                    {
                        // ROI results are passed to each ROI camera, and FromDbEntity receives the
                        // loaded procedure.
                        Rig.Network.Camera.Roi.ProcedureParams p = new Rig.Network.Camera.Roi.ProcedureParams();
                        p.PulsesPerLtr = (float)roiData.PulsesPerLiter;
                        p.DetectionImagesCount = roiData.N;
                        p.DetectionPeriod1 = roiData.P1;
                        p.DetectionPeriod2 = roiData.P2;
                        p.RoiParams = roiData.GetRoiParams();
                        p.FromDbEntity( camera.Name, LoadedProcedure );
                    }
                }
            }
        }

        /// <summary>
        /// Fills the metrology data of tests that use the dummy method from a meter-type selection.
        /// It writes back the current tab, collects those tests, runs two forms, and on completion
        /// rewrites each matching test and the meter parameters of the procedure parameter
        /// controls.
        /// </summary>
        private void iPerlWizardButton_Click( object sender, EventArgs e )
        {
            ListViewEx curLVEx = null;

            switch( selectedTab )
            {
                case ProcedureTabs.General:
                    this.UpdateFromGeneralTab();
                    break;
                case ProcedureTabs.History:
                    this.UpdateFromHistoryTab();
                    break;
                case ProcedureTabs.Metrology1:
                    curLVEx = metrology1ListViewEx;
                    this.UpdateFromMetrology1Tab();
                    break;
                case ProcedureTabs.Metrology2:
                    curLVEx = metrology2ListViewEx;
                    this.UpdateFromMetrology2Tab();
                    break;
                case ProcedureTabs.Process:
                    curLVEx = processListViewEx;
                    this.UpdateFromProcessTab();
                    break;
                case ProcedureTabs.Parameters:
                    curLVEx = parametersListViewEx;
                    this.UpdateFromParametersTab();
                    break;
                default:
                    // On an extra tab the parameter controls save their values, so the type forms
                    // see the current data.
                    foreach( TestParamsCtrl paramTab in this.testParamsCtrls )
                    {
                        if( !paramTab.UpdateAll() )
                            MessageBox.Show( string.Format( Resources.Strings.Error_saving_parameters_of_0, paramTab.Name, string.Empty ) );
                    }

                    foreach( IProcParamsCtrl paramTab in this.procedureParamsCtrls )
                    {
                        if( !paramTab.UpdateAll() )
                            MessageBox.Show( string.Format( Resources.Strings.Error_saving_parameters_of_0, paramTab.Name, string.Empty ) );
                    }

                    break;
            }

            // A configuration session stays open while the forms run and is disposed when the
            // block ends.
            using( DB.CreateSession( DBKind.Configuration ) )
            {
                IList<Test> testsToUpdate = new List<Test>();
                foreach( Test test in this.LoadedProcedure.Tests )
                {
                    foreach( ITestMethod testMethod in this.TestMethods )
                    {
                        // Only tests whose method class is the dummy method are filled from the
                        // meter-type database.
                        if( testMethod.Name == test.Method && testMethod.ClassName == "TestMethods.Dummy" )
                        {
                            testsToUpdate.Add( test );
                            break;
                        }
                    }
                }

                // Without tests that use the dummy method there is nothing to fill, so the forms
                // are not shown.
                if( testsToUpdate.Count == 0 )
                {
                    MessageBox.Show( "There are no tests to be updated" );
                    return;
                }

                // Both forms get the procedure and the method list. The first one supplies the
                // selected test infos and the meter data used below.
                OracleWZTypSelection typeForm = new OracleWZTypSelection( this.LoadedProcedure, this.TestMethods );
                ConfirmUpdatingTests confirmForm = new ConfirmUpdatingTests( this.LoadedProcedure, this.TestMethods );
                Form[] forms = new Form[] { typeForm, confirmForm };

                int fIx = 0;
                // OK moves to the next form, and Retry goes back one form. Retry on the first form
                // ends the loop with fIx -1, and nothing is applied.
                while( fIx >= 0 && fIx < forms.Length )
                {
                    switch( forms[fIx].ShowDialog() )
                    {
                        case DialogResult.OK:
                            fIx++;
                            break;
                        case DialogResult.Retry:
                            fIx--;
                            break;
                        case DialogResult.Cancel:
                        case DialogResult.Abort:
                        default:
                            return;
                    }
                }

                if( fIx == forms.Length )
                {
                    // Each selected info updates every collected test that has the same name.
                    foreach( AlrenoTestInfo testInfo in typeForm.SelectedTestInfos )
                    {
                        foreach( Test test in testsToUpdate )
                        {
                            if( testInfo.TestName == test.Name )
                            {
                                double Qfrom;
                                double Qto;
                                switch( testInfo.Range )
                                {
                                    // Flow window for each range. For example, with a flow of 10:
                                    // below minimum gives 9..10, frequent gives 9.5..10.5,
                                    // overload gives 10..11, and any other range gives 10..10.
                                    case Range.BelowMinimumFlow:
                                        Qfrom = 0.9 * testInfo.Flow;
                                        Qto = testInfo.Flow;
                                        break;
                                    case Range.FrequentFlow:
                                        Qfrom = 0.95 * testInfo.Flow;
                                        Qto = 1.05 * testInfo.Flow;
                                        break;
                                    case Range.OverloadFlow:
                                        Qfrom = testInfo.Flow;
                                        Qto = 1.1 * testInfo.Flow;
                                        break;
                                    default:
                                        Qfrom = Qto = testInfo.Flow;
                                        break;
                                }

                                // Volume uses the same 7.2 factor as the editor. For example, 60 s
                                // at 9.5..10.5 gives 60 * 20 / 7.2 ≈ 166.7.
                                double volume = testInfo.TestTime * ( Qfrom + Qto ) / 7.2;

                                // The values go straight into the Tests. The rows show them after
                                // the refresh below.
                                test.Qfrom = (float)Qfrom;
                                test.Qto = (float)Qto;
                                test.TestTime = (float)testInfo.TestTime;
                                test.Volume = (float)volume;
                                // The error limits are widened by the uncertainty on both sides.
                                // For example, -2..2 with 0.5 gives -2.5..2.5.
                                test.ErrLimLo = (float)( testInfo.ErrLimLoFromDB - testInfo.Uncertainty );
                                test.ErrLimHi = (float)( testInfo.ErrLimHiFromDB + testInfo.Uncertainty );
                                test.Uncertainty = (float)testInfo.Uncertainty;
                                test.Method = testInfo.TestMethod;
                            }
                        }
                    }

                    // Each parameter provider is tested for both parameter kinds, and every
                    // provider of either kind gets values from the type form.
                    foreach( IProcParamsCtrl paramsCtrl in this.procedureParamsCtrls )
                    {
                        foreach( IParamsProvider param in paramsCtrl.CmpntsParams )
                        {
                            MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.ProcParams iPerlParams = param as MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.ProcParams;
                            if( null != iPerlParams )
                            {
                                iPerlParams.WMType_ID = typeForm.WMTypeId;
                                iPerlParams.MeterType = typeForm.MeterType;
                            }

                            MELSAVIA.Rig.WaterMeters.WaterMeter.ProcParams meterParams = param as MELSAVIA.Rig.WaterMeters.WaterMeter.ProcParams;
                            if( null != meterParams )
                            {
                                meterParams.MetrologicalClass = typeForm.MetrolKlasse;
                                meterParams.ApprovalInfo = typeForm.Zulasszeichen;
                                meterParams.Qn = (float)typeForm.Q3;

                                // AutoDetect and unknown meter types store a DN of 0.
                                switch( typeForm.MeterType )
                                {
                                    case MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.MeterType.DN15:
                                        meterParams.DN = 15;
                                        break;
                                    case MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.MeterType.DN20:
                                        meterParams.DN = 20;
                                        break;
                                    case MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.MeterType.DN25:
                                    case MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.MeterType.DN25_Q3_10:
                                        meterParams.DN = 25;
                                        break;
                                    case MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.MeterType.DN32:
                                        meterParams.DN = 32;
                                        break;
                                    case MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.MeterType.DN40:
                                        meterParams.DN = 40;
                                        break;
                                    case MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead.MeterType.AutoDetect:
                                    default:
                                        meterParams.DN = 0;
                                        break;
                                }
                            }
                        }
                    }

                    // Every list and extra tab is rebuilt, so the updated tests appear everywhere.
                    this.RefreshMetrology12AndProcessTabs();
                    this.RefreshOtherTabs();

                    // After the update the last row is selected, not the row that was selected
                    // before.
                    if( null != curLVEx )
                    {
                        curLVEx.Focus();
                        curLVEx.SelectedItems.Clear();
                        curLVEx.Items[curLVEx.Items.Count - 1].Selected = true;
                        curLVEx.Items[curLVEx.Items.Count - 1].EnsureVisible();
                    }
                }
            }
        }

        #endregion iPERL_Wizard_Button

        #region ToolTips

        /// <summary>
        /// Each General combo box runs ShowNokComponents on SelectedIndexChanged and on
        /// TextChanged, so the markers follow both list choices and typed text.
        /// </summary>
        private void dataEntryComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void transitionStartComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void transitionEndComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void printer1ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void printer2ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void printer3ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void fileWriter1ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void fileWriter2ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void fileWriter3ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void fileWriter4ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void fileWriter5ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void eventTrigger1ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void eventTrigger2ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void eventTrigger3ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        /// <summary>
        /// The TextChanged handlers cover typed text, which does not change the selected index.
        /// </summary>
        private void dataEntryComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void transitionStartComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void transitionEndComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void printer1ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void printer2ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void printer3ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void fileWriter1ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void fileWriter2ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void fileWriter3ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void fileWriter4ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void fileWriter5ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void eventTrigger1ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void eventTrigger2ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        private void eventTrigger3ComboBox_TextChanged( object sender, EventArgs e )
        {
            ShowNokComponents();
        }

        /// <summary>
        /// Shows the red marker next to each General combo box whose text is not in its list.
        /// Example: a stored printer name that is no longer listed shows its marker, and
        /// UpdateFromGeneralTab then leaves the whole printer list unchanged.
        /// </summary>
        private void ShowNokComponents()
        {
            this.dataEntryNokLabel.Visible = !this.dataEntryComboBox.Items.Contains( this.dataEntryComboBox.Text );
            this.transitionStartNokLabel.Visible = !this.transitionStartComboBox.Items.Contains( this.transitionStartComboBox.Text );
            this.transitionEndNokLabel.Visible = !this.transitionEndComboBox.Items.Contains( this.transitionEndComboBox.Text );
            this.printer1NokLabel.Visible = !this.printer1ComboBox.Items.Contains( this.printer1ComboBox.Text );
            this.printer2NokLabel.Visible = !this.printer2ComboBox.Items.Contains( this.printer2ComboBox.Text );
            this.printer3NokLabel.Visible = !this.printer3ComboBox.Items.Contains( this.printer3ComboBox.Text );
            this.fileWriter1NokLabel.Visible = !this.fileWriter1ComboBox.Items.Contains( this.fileWriter1ComboBox.Text );
            this.fileWriter2NokLabel.Visible = !this.fileWriter2ComboBox.Items.Contains( this.fileWriter2ComboBox.Text );
            this.fileWriter3NokLabel.Visible = !this.fileWriter3ComboBox.Items.Contains( this.fileWriter3ComboBox.Text );
            this.fileWriter4NokLabel.Visible = !this.fileWriter4ComboBox.Items.Contains( this.fileWriter4ComboBox.Text );
            this.fileWriter5NokLabel.Visible = !this.fileWriter5ComboBox.Items.Contains( this.fileWriter5ComboBox.Text );
            this.eventTrigger1NokLabel.Visible = !this.eventTrigger1ComboBox.Items.Contains( this.eventTrigger1ComboBox.Text );
            this.eventTrigger2NokLabel.Visible = !this.eventTrigger2ComboBox.Items.Contains( this.eventTrigger2ComboBox.Text );
            this.eventTrigger3NokLabel.Visible = !this.eventTrigger3ComboBox.Items.Contains( this.eventTrigger3ComboBox.Text );
        }

        /// <summary>
        /// Shows the length of the variant text and a type label next to it.
        /// </summary>
        private void variantTextBox_TextChanged( object sender, EventArgs e )
        {
            int variantStrLen = this.variantTextBox.Text.Length;
            bool isOk;
            string type;
            // Only these four text lengths are accepted. Each length shows its type label, and any
            // other length shows in red.
            switch( variantStrLen )
            {
                case 44:
                    isOk = true;
                    type = "S640";
                    break;
                case 51:
                    isOk = true;
                    type = "iPERL";
                    break;
                case 71:
                    isOk = true;
                    type = "S620";
                    break;
                case 76:
                    isOk = true;
                    type = "iPERL";
                    break;
                default:
                    isOk = false;
                    type = string.Empty;
                    break;
            }
            // Example: a 50-character text shows "(50) " in red.
            this.variantNokLabel.Text = string.Format( "({0}) {1}", variantStrLen.ToString(), type );
            this.variantNokLabel.ForeColor = isOk ? Color.Black : Color.Red;
            // An empty variant hides the label.
            this.variantNokLabel.Visible = variantStrLen != 0;
        }

        #endregion ToolTips

        #region Dispose

        /// <summary>
        /// Disposes the designer component container before the base form is disposed.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. It creates the controls, applies the localized resources and connects
        /// the load, tab, list-selection and combo-box handlers. The tab pages are added in the
        /// order that ProcedureTabs follows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ProcedureDlg ) );
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.generalTabPage = new System.Windows.Forms.TabPage();
            this.variantNokLabel = new System.Windows.Forms.Label();
            this.eventTrigger3NokLabel = new System.Windows.Forms.Label();
            this.eventTrigger2NokLabel = new System.Windows.Forms.Label();
            this.eventTrigger1NokLabel = new System.Windows.Forms.Label();
            this.fileWriter5NokLabel = new System.Windows.Forms.Label();
            this.fileWriter4NokLabel = new System.Windows.Forms.Label();
            this.fileWriter3NokLabel = new System.Windows.Forms.Label();
            this.fileWriter2NokLabel = new System.Windows.Forms.Label();
            this.fileWriter1NokLabel = new System.Windows.Forms.Label();
            this.printer2NokLabel = new System.Windows.Forms.Label();
            this.printer1NokLabel = new System.Windows.Forms.Label();
            this.transitionEndNokLabel = new System.Windows.Forms.Label();
            this.transitionStartNokLabel = new System.Windows.Forms.Label();
            this.dataEntryNokLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.fileWriter5ComboBox = new System.Windows.Forms.ComboBox();
            this.eventTrigger3ComboBox = new System.Windows.Forms.ComboBox();
            this.eventTrigger2ComboBox = new System.Windows.Forms.ComboBox();
            this.eventTrigger1ComboBox = new System.Windows.Forms.ComboBox();
            this.eventTriggersLabel = new System.Windows.Forms.Label();
            this.testProfileTextBox = new System.Windows.Forms.TextBox();
            this.testProfileLabel = new System.Windows.Forms.Label();
            this.altProcPeriodTextBox = new System.Windows.Forms.TextBox();
            this.altProcPeriodLabel = new System.Windows.Forms.Label();
            this.altProcNameTextBox = new System.Windows.Forms.TextBox();
            this.altProcNameLabel = new System.Windows.Forms.Label();
            this.manualControlDisabledCheckBox = new System.Windows.Forms.CheckBox();
            this.mustBeCompleteCheckBox = new System.Windows.Forms.CheckBox();
            this.protectedCheckBox = new System.Windows.Forms.CheckBox();
            this.metersKindRadioButton3 = new System.Windows.Forms.RadioButton();
            this.fileWriter4ComboBox = new System.Windows.Forms.ComboBox();
            this.fileWriter3ComboBox = new System.Windows.Forms.ComboBox();
            this.printer2ComboBox = new System.Windows.Forms.ComboBox();
            this.fileWriter2ComboBox = new System.Windows.Forms.ComboBox();
            this.metersKindRadioButton2 = new System.Windows.Forms.RadioButton();
            this.metersKindRadioButton1 = new System.Windows.Forms.RadioButton();
            this.transitionEndComboBox = new System.Windows.Forms.ComboBox();
            this.transitionEndLabel = new System.Windows.Forms.Label();
            this.transitionStartComboBox = new System.Windows.Forms.ComboBox();
            this.transitionStartLabel = new System.Windows.Forms.Label();
            this.fileWriter1ComboBox = new System.Windows.Forms.ComboBox();
            this.printer1ComboBox = new System.Windows.Forms.ComboBox();
            this.dataEntryComboBox = new System.Windows.Forms.ComboBox();
            this.fileWritersLabel = new System.Windows.Forms.Label();
            this.printersLabel = new System.Windows.Forms.Label();
            this.dataEntryLabel = new System.Windows.Forms.Label();
            this.notesTextBox = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.variantTextBox = new System.Windows.Forms.TextBox();
            this.variantLabel = new System.Windows.Forms.Label();
            this.lastChangedOnTextBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.lastChangedByTextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.createdOnTextBox = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.createdByTextBox = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.procNameTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.historyTabPage = new System.Windows.Forms.TabPage();
            this.historyListViewEx = new Common.Forms.ListViewEx();
            this.metrology1TabPage = new System.Windows.Forms.TabPage();
            this.metrology1ListViewEx = new Common.Forms.ListViewEx();
            this.metrology2TabPage = new System.Windows.Forms.TabPage();
            this.metrology2ListViewEx = new Common.Forms.ListViewEx();
            this.processTabPage = new System.Windows.Forms.TabPage();
            this.processListViewEx = new Common.Forms.ListViewEx();
            this.parametersTabPage = new System.Windows.Forms.TabPage();
            this.parametersListViewEx = new Common.Forms.ListViewEx();
            this.sharedButtons = new MELSAVIA.UI.Shared.SharedButtons();
            this.printer3NokLabel = new System.Windows.Forms.Label();
            this.printer3ComboBox = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.historyTabPage.SuspendLayout();
            this.metrology1TabPage.SuspendLayout();
            this.metrology2TabPage.SuspendLayout();
            this.processTabPage.SuspendLayout();
            this.parametersTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSplitContainer
            // 
            resources.ApplyResources( this.mainSplitContainer, "mainSplitContainer" );
            this.mainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.mainSplitContainer.Name = "mainSplitContainer";
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add( this.tabControl );
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add( this.sharedButtons );
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add( this.generalTabPage );
            this.tabControl.Controls.Add( this.historyTabPage );
            this.tabControl.Controls.Add( this.metrology1TabPage );
            this.tabControl.Controls.Add( this.metrology2TabPage );
            this.tabControl.Controls.Add( this.processTabPage );
            this.tabControl.Controls.Add( this.parametersTabPage );
            resources.ApplyResources( this.tabControl, "tabControl" );
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler( this.tabControl_SelectedIndexChanged );
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add( this.printer3NokLabel );
            this.generalTabPage.Controls.Add( this.printer3ComboBox );
            this.generalTabPage.Controls.Add( this.variantNokLabel );
            this.generalTabPage.Controls.Add( this.eventTrigger3NokLabel );
            this.generalTabPage.Controls.Add( this.eventTrigger2NokLabel );
            this.generalTabPage.Controls.Add( this.eventTrigger1NokLabel );
            this.generalTabPage.Controls.Add( this.fileWriter5NokLabel );
            this.generalTabPage.Controls.Add( this.fileWriter4NokLabel );
            this.generalTabPage.Controls.Add( this.fileWriter3NokLabel );
            this.generalTabPage.Controls.Add( this.fileWriter2NokLabel );
            this.generalTabPage.Controls.Add( this.fileWriter1NokLabel );
            this.generalTabPage.Controls.Add( this.printer2NokLabel );
            this.generalTabPage.Controls.Add( this.printer1NokLabel );
            this.generalTabPage.Controls.Add( this.transitionEndNokLabel );
            this.generalTabPage.Controls.Add( this.transitionStartNokLabel );
            this.generalTabPage.Controls.Add( this.dataEntryNokLabel );
            this.generalTabPage.Controls.Add( this.label2 );
            this.generalTabPage.Controls.Add( this.fileWriter5ComboBox );
            this.generalTabPage.Controls.Add( this.eventTrigger3ComboBox );
            this.generalTabPage.Controls.Add( this.eventTrigger2ComboBox );
            this.generalTabPage.Controls.Add( this.eventTrigger1ComboBox );
            this.generalTabPage.Controls.Add( this.eventTriggersLabel );
            this.generalTabPage.Controls.Add( this.testProfileTextBox );
            this.generalTabPage.Controls.Add( this.testProfileLabel );
            this.generalTabPage.Controls.Add( this.altProcPeriodTextBox );
            this.generalTabPage.Controls.Add( this.altProcPeriodLabel );
            this.generalTabPage.Controls.Add( this.altProcNameTextBox );
            this.generalTabPage.Controls.Add( this.altProcNameLabel );
            this.generalTabPage.Controls.Add( this.manualControlDisabledCheckBox );
            this.generalTabPage.Controls.Add( this.mustBeCompleteCheckBox );
            this.generalTabPage.Controls.Add( this.protectedCheckBox );
            this.generalTabPage.Controls.Add( this.metersKindRadioButton3 );
            this.generalTabPage.Controls.Add( this.fileWriter4ComboBox );
            this.generalTabPage.Controls.Add( this.fileWriter3ComboBox );
            this.generalTabPage.Controls.Add( this.printer2ComboBox );
            this.generalTabPage.Controls.Add( this.fileWriter2ComboBox );
            this.generalTabPage.Controls.Add( this.metersKindRadioButton2 );
            this.generalTabPage.Controls.Add( this.metersKindRadioButton1 );
            this.generalTabPage.Controls.Add( this.transitionEndComboBox );
            this.generalTabPage.Controls.Add( this.transitionEndLabel );
            this.generalTabPage.Controls.Add( this.transitionStartComboBox );
            this.generalTabPage.Controls.Add( this.transitionStartLabel );
            this.generalTabPage.Controls.Add( this.fileWriter1ComboBox );
            this.generalTabPage.Controls.Add( this.printer1ComboBox );
            this.generalTabPage.Controls.Add( this.dataEntryComboBox );
            this.generalTabPage.Controls.Add( this.fileWritersLabel );
            this.generalTabPage.Controls.Add( this.printersLabel );
            this.generalTabPage.Controls.Add( this.dataEntryLabel );
            this.generalTabPage.Controls.Add( this.notesTextBox );
            this.generalTabPage.Controls.Add( this.label18 );
            this.generalTabPage.Controls.Add( this.variantTextBox );
            this.generalTabPage.Controls.Add( this.variantLabel );
            this.generalTabPage.Controls.Add( this.lastChangedOnTextBox );
            this.generalTabPage.Controls.Add( this.label15 );
            this.generalTabPage.Controls.Add( this.lastChangedByTextBox );
            this.generalTabPage.Controls.Add( this.label16 );
            this.generalTabPage.Controls.Add( this.createdOnTextBox );
            this.generalTabPage.Controls.Add( this.label14 );
            this.generalTabPage.Controls.Add( this.createdByTextBox );
            this.generalTabPage.Controls.Add( this.label13 );
            this.generalTabPage.Controls.Add( this.descriptionTextBox );
            this.generalTabPage.Controls.Add( this.label12 );
            this.generalTabPage.Controls.Add( this.procNameTextBox );
            this.generalTabPage.Controls.Add( this.label1 );
            resources.ApplyResources( this.generalTabPage, "generalTabPage" );
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.UseVisualStyleBackColor = true;
            // 
            // variantNokLabel
            // 
            resources.ApplyResources( this.variantNokLabel, "variantNokLabel" );
            this.variantNokLabel.ForeColor = System.Drawing.Color.Black;
            this.variantNokLabel.Name = "variantNokLabel";
            // 
            // eventTrigger3NokLabel
            // 
            resources.ApplyResources( this.eventTrigger3NokLabel, "eventTrigger3NokLabel" );
            this.eventTrigger3NokLabel.ForeColor = System.Drawing.Color.Red;
            this.eventTrigger3NokLabel.Name = "eventTrigger3NokLabel";
            // 
            // eventTrigger2NokLabel
            // 
            resources.ApplyResources( this.eventTrigger2NokLabel, "eventTrigger2NokLabel" );
            this.eventTrigger2NokLabel.ForeColor = System.Drawing.Color.Red;
            this.eventTrigger2NokLabel.Name = "eventTrigger2NokLabel";
            // 
            // eventTrigger1NokLabel
            // 
            resources.ApplyResources( this.eventTrigger1NokLabel, "eventTrigger1NokLabel" );
            this.eventTrigger1NokLabel.ForeColor = System.Drawing.Color.Red;
            this.eventTrigger1NokLabel.Name = "eventTrigger1NokLabel";
            // 
            // fileWriter5NokLabel
            // 
            resources.ApplyResources( this.fileWriter5NokLabel, "fileWriter5NokLabel" );
            this.fileWriter5NokLabel.ForeColor = System.Drawing.Color.Red;
            this.fileWriter5NokLabel.Name = "fileWriter5NokLabel";
            // 
            // fileWriter4NokLabel
            // 
            resources.ApplyResources( this.fileWriter4NokLabel, "fileWriter4NokLabel" );
            this.fileWriter4NokLabel.ForeColor = System.Drawing.Color.Red;
            this.fileWriter4NokLabel.Name = "fileWriter4NokLabel";
            // 
            // fileWriter3NokLabel
            // 
            resources.ApplyResources( this.fileWriter3NokLabel, "fileWriter3NokLabel" );
            this.fileWriter3NokLabel.ForeColor = System.Drawing.Color.Red;
            this.fileWriter3NokLabel.Name = "fileWriter3NokLabel";
            // 
            // fileWriter2NokLabel
            // 
            resources.ApplyResources( this.fileWriter2NokLabel, "fileWriter2NokLabel" );
            this.fileWriter2NokLabel.ForeColor = System.Drawing.Color.Red;
            this.fileWriter2NokLabel.Name = "fileWriter2NokLabel";
            // 
            // fileWriter1NokLabel
            // 
            resources.ApplyResources( this.fileWriter1NokLabel, "fileWriter1NokLabel" );
            this.fileWriter1NokLabel.ForeColor = System.Drawing.Color.Red;
            this.fileWriter1NokLabel.Name = "fileWriter1NokLabel";
            // 
            // printer2NokLabel
            // 
            resources.ApplyResources( this.printer2NokLabel, "printer2NokLabel" );
            this.printer2NokLabel.ForeColor = System.Drawing.Color.Red;
            this.printer2NokLabel.Name = "printer2NokLabel";
            // 
            // printer1NokLabel
            // 
            resources.ApplyResources( this.printer1NokLabel, "printer1NokLabel" );
            this.printer1NokLabel.ForeColor = System.Drawing.Color.Red;
            this.printer1NokLabel.Name = "printer1NokLabel";
            // 
            // transitionEndNokLabel
            // 
            resources.ApplyResources( this.transitionEndNokLabel, "transitionEndNokLabel" );
            this.transitionEndNokLabel.ForeColor = System.Drawing.Color.Red;
            this.transitionEndNokLabel.Name = "transitionEndNokLabel";
            // 
            // transitionStartNokLabel
            // 
            resources.ApplyResources( this.transitionStartNokLabel, "transitionStartNokLabel" );
            this.transitionStartNokLabel.ForeColor = System.Drawing.Color.Red;
            this.transitionStartNokLabel.Name = "transitionStartNokLabel";
            // 
            // dataEntryNokLabel
            // 
            resources.ApplyResources( this.dataEntryNokLabel, "dataEntryNokLabel" );
            this.dataEntryNokLabel.ForeColor = System.Drawing.Color.Red;
            this.dataEntryNokLabel.Name = "dataEntryNokLabel";
            // 
            // label2
            // 
            resources.ApplyResources( this.label2, "label2" );
            this.label2.Name = "label2";
            // 
            // fileWriter5ComboBox
            // 
            this.fileWriter5ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.fileWriter5ComboBox, "fileWriter5ComboBox" );
            this.fileWriter5ComboBox.Name = "fileWriter5ComboBox";
            this.fileWriter5ComboBox.SelectedIndexChanged += new System.EventHandler( this.fileWriter5ComboBox_SelectedIndexChanged );
            this.fileWriter5ComboBox.TextChanged += new System.EventHandler( this.fileWriter5ComboBox_TextChanged );
            // 
            // eventTrigger3ComboBox
            // 
            this.eventTrigger3ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.eventTrigger3ComboBox, "eventTrigger3ComboBox" );
            this.eventTrigger3ComboBox.Name = "eventTrigger3ComboBox";
            this.eventTrigger3ComboBox.SelectedIndexChanged += new System.EventHandler( this.eventTrigger3ComboBox_SelectedIndexChanged );
            this.eventTrigger3ComboBox.TextChanged += new System.EventHandler( this.eventTrigger3ComboBox_TextChanged );
            // 
            // eventTrigger2ComboBox
            // 
            this.eventTrigger2ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.eventTrigger2ComboBox, "eventTrigger2ComboBox" );
            this.eventTrigger2ComboBox.Name = "eventTrigger2ComboBox";
            this.eventTrigger2ComboBox.SelectedIndexChanged += new System.EventHandler( this.eventTrigger2ComboBox_SelectedIndexChanged );
            this.eventTrigger2ComboBox.TextChanged += new System.EventHandler( this.eventTrigger2ComboBox_TextChanged );
            // 
            // eventTrigger1ComboBox
            // 
            this.eventTrigger1ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.eventTrigger1ComboBox, "eventTrigger1ComboBox" );
            this.eventTrigger1ComboBox.Name = "eventTrigger1ComboBox";
            this.eventTrigger1ComboBox.SelectedIndexChanged += new System.EventHandler( this.eventTrigger1ComboBox_SelectedIndexChanged );
            this.eventTrigger1ComboBox.TextChanged += new System.EventHandler( this.eventTrigger1ComboBox_TextChanged );
            // 
            // eventTriggersLabel
            // 
            resources.ApplyResources( this.eventTriggersLabel, "eventTriggersLabel" );
            this.eventTriggersLabel.Name = "eventTriggersLabel";
            // 
            // testProfileTextBox
            // 
            resources.ApplyResources( this.testProfileTextBox, "testProfileTextBox" );
            this.testProfileTextBox.Name = "testProfileTextBox";
            // 
            // testProfileLabel
            // 
            resources.ApplyResources( this.testProfileLabel, "testProfileLabel" );
            this.testProfileLabel.Name = "testProfileLabel";
            // 
            // altProcPeriodTextBox
            // 
            resources.ApplyResources( this.altProcPeriodTextBox, "altProcPeriodTextBox" );
            this.altProcPeriodTextBox.Name = "altProcPeriodTextBox";
            // 
            // altProcPeriodLabel
            // 
            resources.ApplyResources( this.altProcPeriodLabel, "altProcPeriodLabel" );
            this.altProcPeriodLabel.Name = "altProcPeriodLabel";
            // 
            // altProcNameTextBox
            // 
            resources.ApplyResources( this.altProcNameTextBox, "altProcNameTextBox" );
            this.altProcNameTextBox.Name = "altProcNameTextBox";
            // 
            // altProcNameLabel
            // 
            resources.ApplyResources( this.altProcNameLabel, "altProcNameLabel" );
            this.altProcNameLabel.Name = "altProcNameLabel";
            // 
            // manualControlDisabledCheckBox
            // 
            resources.ApplyResources( this.manualControlDisabledCheckBox, "manualControlDisabledCheckBox" );
            this.manualControlDisabledCheckBox.Name = "manualControlDisabledCheckBox";
            this.manualControlDisabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // mustBeCompleteCheckBox
            // 
            resources.ApplyResources( this.mustBeCompleteCheckBox, "mustBeCompleteCheckBox" );
            this.mustBeCompleteCheckBox.Name = "mustBeCompleteCheckBox";
            this.mustBeCompleteCheckBox.UseVisualStyleBackColor = true;
            // 
            // protectedCheckBox
            // 
            resources.ApplyResources( this.protectedCheckBox, "protectedCheckBox" );
            this.protectedCheckBox.Name = "protectedCheckBox";
            this.protectedCheckBox.UseVisualStyleBackColor = true;
            // 
            // metersKindRadioButton3
            // 
            resources.ApplyResources( this.metersKindRadioButton3, "metersKindRadioButton3" );
            this.metersKindRadioButton3.Name = "metersKindRadioButton3";
            this.metersKindRadioButton3.TabStop = true;
            this.metersKindRadioButton3.UseVisualStyleBackColor = true;
            // 
            // fileWriter4ComboBox
            // 
            this.fileWriter4ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.fileWriter4ComboBox, "fileWriter4ComboBox" );
            this.fileWriter4ComboBox.Name = "fileWriter4ComboBox";
            this.fileWriter4ComboBox.SelectedIndexChanged += new System.EventHandler( this.fileWriter4ComboBox_SelectedIndexChanged );
            this.fileWriter4ComboBox.TextChanged += new System.EventHandler( this.fileWriter4ComboBox_TextChanged );
            // 
            // fileWriter3ComboBox
            // 
            this.fileWriter3ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.fileWriter3ComboBox, "fileWriter3ComboBox" );
            this.fileWriter3ComboBox.Name = "fileWriter3ComboBox";
            this.fileWriter3ComboBox.SelectedIndexChanged += new System.EventHandler( this.fileWriter3ComboBox_SelectedIndexChanged );
            this.fileWriter3ComboBox.TextChanged += new System.EventHandler( this.fileWriter3ComboBox_TextChanged );
            // 
            // printer2ComboBox
            // 
            this.printer2ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.printer2ComboBox, "printer2ComboBox" );
            this.printer2ComboBox.Name = "printer2ComboBox";
            this.printer2ComboBox.SelectedIndexChanged += new System.EventHandler( this.printer2ComboBox_SelectedIndexChanged );
            this.printer2ComboBox.TextChanged += new System.EventHandler( this.printer2ComboBox_TextChanged );
            // 
            // fileWriter2ComboBox
            // 
            this.fileWriter2ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.fileWriter2ComboBox, "fileWriter2ComboBox" );
            this.fileWriter2ComboBox.Name = "fileWriter2ComboBox";
            this.fileWriter2ComboBox.SelectedIndexChanged += new System.EventHandler( this.fileWriter2ComboBox_SelectedIndexChanged );
            this.fileWriter2ComboBox.TextChanged += new System.EventHandler( this.fileWriter2ComboBox_TextChanged );
            // 
            // metersKindRadioButton2
            // 
            resources.ApplyResources( this.metersKindRadioButton2, "metersKindRadioButton2" );
            this.metersKindRadioButton2.Name = "metersKindRadioButton2";
            this.metersKindRadioButton2.TabStop = true;
            this.metersKindRadioButton2.UseVisualStyleBackColor = true;
            // 
            // metersKindRadioButton1
            // 
            resources.ApplyResources( this.metersKindRadioButton1, "metersKindRadioButton1" );
            this.metersKindRadioButton1.Name = "metersKindRadioButton1";
            this.metersKindRadioButton1.TabStop = true;
            this.metersKindRadioButton1.UseVisualStyleBackColor = true;
            // 
            // transitionEndComboBox
            // 
            this.transitionEndComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.transitionEndComboBox, "transitionEndComboBox" );
            this.transitionEndComboBox.Name = "transitionEndComboBox";
            this.transitionEndComboBox.SelectedIndexChanged += new System.EventHandler( this.transitionEndComboBox_SelectedIndexChanged );
            this.transitionEndComboBox.TextChanged += new System.EventHandler( this.transitionEndComboBox_TextChanged );
            // 
            // transitionEndLabel
            // 
            resources.ApplyResources( this.transitionEndLabel, "transitionEndLabel" );
            this.transitionEndLabel.Name = "transitionEndLabel";
            // 
            // transitionStartComboBox
            // 
            this.transitionStartComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.transitionStartComboBox, "transitionStartComboBox" );
            this.transitionStartComboBox.Name = "transitionStartComboBox";
            this.transitionStartComboBox.SelectedIndexChanged += new System.EventHandler( this.transitionStartComboBox_SelectedIndexChanged );
            this.transitionStartComboBox.TextChanged += new System.EventHandler( this.transitionStartComboBox_TextChanged );
            // 
            // transitionStartLabel
            // 
            resources.ApplyResources( this.transitionStartLabel, "transitionStartLabel" );
            this.transitionStartLabel.Name = "transitionStartLabel";
            // 
            // fileWriter1ComboBox
            // 
            this.fileWriter1ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.fileWriter1ComboBox, "fileWriter1ComboBox" );
            this.fileWriter1ComboBox.Name = "fileWriter1ComboBox";
            this.fileWriter1ComboBox.SelectedIndexChanged += new System.EventHandler( this.fileWriter1ComboBox_SelectedIndexChanged );
            this.fileWriter1ComboBox.TextChanged += new System.EventHandler( this.fileWriter1ComboBox_TextChanged );
            // 
            // printer1ComboBox
            // 
            this.printer1ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.printer1ComboBox, "printer1ComboBox" );
            this.printer1ComboBox.Name = "printer1ComboBox";
            this.printer1ComboBox.SelectedIndexChanged += new System.EventHandler( this.printer1ComboBox_SelectedIndexChanged );
            this.printer1ComboBox.TextChanged += new System.EventHandler( this.printer1ComboBox_TextChanged );
            // 
            // dataEntryComboBox
            // 
            this.dataEntryComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.dataEntryComboBox, "dataEntryComboBox" );
            this.dataEntryComboBox.Name = "dataEntryComboBox";
            this.dataEntryComboBox.SelectedIndexChanged += new System.EventHandler( this.dataEntryComboBox_SelectedIndexChanged );
            this.dataEntryComboBox.TextChanged += new System.EventHandler( this.dataEntryComboBox_TextChanged );
            // 
            // fileWritersLabel
            // 
            resources.ApplyResources( this.fileWritersLabel, "fileWritersLabel" );
            this.fileWritersLabel.Name = "fileWritersLabel";
            // 
            // printersLabel
            // 
            resources.ApplyResources( this.printersLabel, "printersLabel" );
            this.printersLabel.Name = "printersLabel";
            // 
            // dataEntryLabel
            // 
            resources.ApplyResources( this.dataEntryLabel, "dataEntryLabel" );
            this.dataEntryLabel.Name = "dataEntryLabel";
            // 
            // notesTextBox
            // 
            resources.ApplyResources( this.notesTextBox, "notesTextBox" );
            this.notesTextBox.Name = "notesTextBox";
            // 
            // label18
            // 
            resources.ApplyResources( this.label18, "label18" );
            this.label18.Name = "label18";
            // 
            // variantTextBox
            // 
            resources.ApplyResources( this.variantTextBox, "variantTextBox" );
            this.variantTextBox.Name = "variantTextBox";
            this.variantTextBox.TextChanged += new System.EventHandler( this.variantTextBox_TextChanged );
            // 
            // variantLabel
            // 
            resources.ApplyResources( this.variantLabel, "variantLabel" );
            this.variantLabel.Name = "variantLabel";
            // 
            // lastChangedOnTextBox
            // 
            resources.ApplyResources( this.lastChangedOnTextBox, "lastChangedOnTextBox" );
            this.lastChangedOnTextBox.Name = "lastChangedOnTextBox";
            // 
            // label15
            // 
            resources.ApplyResources( this.label15, "label15" );
            this.label15.Name = "label15";
            // 
            // lastChangedByTextBox
            // 
            resources.ApplyResources( this.lastChangedByTextBox, "lastChangedByTextBox" );
            this.lastChangedByTextBox.Name = "lastChangedByTextBox";
            // 
            // label16
            // 
            resources.ApplyResources( this.label16, "label16" );
            this.label16.Name = "label16";
            // 
            // createdOnTextBox
            // 
            resources.ApplyResources( this.createdOnTextBox, "createdOnTextBox" );
            this.createdOnTextBox.Name = "createdOnTextBox";
            // 
            // label14
            // 
            resources.ApplyResources( this.label14, "label14" );
            this.label14.Name = "label14";
            // 
            // createdByTextBox
            // 
            resources.ApplyResources( this.createdByTextBox, "createdByTextBox" );
            this.createdByTextBox.Name = "createdByTextBox";
            // 
            // label13
            // 
            resources.ApplyResources( this.label13, "label13" );
            this.label13.Name = "label13";
            // 
            // descriptionTextBox
            // 
            resources.ApplyResources( this.descriptionTextBox, "descriptionTextBox" );
            this.descriptionTextBox.Name = "descriptionTextBox";
            // 
            // label12
            // 
            resources.ApplyResources( this.label12, "label12" );
            this.label12.Name = "label12";
            // 
            // procNameTextBox
            // 
            resources.ApplyResources( this.procNameTextBox, "procNameTextBox" );
            this.procNameTextBox.Name = "procNameTextBox";
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Name = "label1";
            // 
            // historyTabPage
            // 
            this.historyTabPage.Controls.Add( this.historyListViewEx );
            resources.ApplyResources( this.historyTabPage, "historyTabPage" );
            this.historyTabPage.Name = "historyTabPage";
            this.historyTabPage.UseVisualStyleBackColor = true;
            // 
            // historyListViewEx
            // 
            this.historyListViewEx.AllowColumnReorder = true;
            resources.ApplyResources( this.historyListViewEx, "historyListViewEx" );
            this.historyListViewEx.DoubleClickActivation = false;
            this.historyListViewEx.FullRowSelect = true;
            this.historyListViewEx.GridLines = true;
            this.historyListViewEx.HideSelection = false;
            this.historyListViewEx.Name = "historyListViewEx";
            this.historyListViewEx.UseCompatibleStateImageBehavior = false;
            this.historyListViewEx.View = System.Windows.Forms.View.Details;
            this.historyListViewEx.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.historyListViewEx_MouseDoubleClick );
            // 
            // metrology1TabPage
            // 
            this.metrology1TabPage.Controls.Add( this.metrology1ListViewEx );
            resources.ApplyResources( this.metrology1TabPage, "metrology1TabPage" );
            this.metrology1TabPage.Name = "metrology1TabPage";
            this.metrology1TabPage.UseVisualStyleBackColor = true;
            // 
            // metrology1ListViewEx
            // 
            this.metrology1ListViewEx.AllowColumnReorder = true;
            resources.ApplyResources( this.metrology1ListViewEx, "metrology1ListViewEx" );
            this.metrology1ListViewEx.DoubleClickActivation = false;
            this.metrology1ListViewEx.FullRowSelect = true;
            this.metrology1ListViewEx.GridLines = true;
            this.metrology1ListViewEx.HideSelection = false;
            this.metrology1ListViewEx.Name = "metrology1ListViewEx";
            this.metrology1ListViewEx.UseCompatibleStateImageBehavior = false;
            this.metrology1ListViewEx.View = System.Windows.Forms.View.Details;
            this.metrology1ListViewEx.SelectedIndexChanged += new System.EventHandler( this.metrology1ListViewEx_SelectedIndexChanged );
            // 
            // metrology2TabPage
            // 
            this.metrology2TabPage.Controls.Add( this.metrology2ListViewEx );
            resources.ApplyResources( this.metrology2TabPage, "metrology2TabPage" );
            this.metrology2TabPage.Name = "metrology2TabPage";
            this.metrology2TabPage.UseVisualStyleBackColor = true;
            // 
            // metrology2ListViewEx
            // 
            this.metrology2ListViewEx.AllowColumnReorder = true;
            resources.ApplyResources( this.metrology2ListViewEx, "metrology2ListViewEx" );
            this.metrology2ListViewEx.DoubleClickActivation = false;
            this.metrology2ListViewEx.FullRowSelect = true;
            this.metrology2ListViewEx.GridLines = true;
            this.metrology2ListViewEx.HideSelection = false;
            this.metrology2ListViewEx.Name = "metrology2ListViewEx";
            this.metrology2ListViewEx.UseCompatibleStateImageBehavior = false;
            this.metrology2ListViewEx.View = System.Windows.Forms.View.Details;
            this.metrology2ListViewEx.SelectedIndexChanged += new System.EventHandler( this.metrology2ListViewEx_SelectedIndexChanged );
            // 
            // processTabPage
            // 
            this.processTabPage.Controls.Add( this.processListViewEx );
            resources.ApplyResources( this.processTabPage, "processTabPage" );
            this.processTabPage.Name = "processTabPage";
            this.processTabPage.UseVisualStyleBackColor = true;
            // 
            // processListViewEx
            // 
            this.processListViewEx.AllowColumnReorder = true;
            resources.ApplyResources( this.processListViewEx, "processListViewEx" );
            this.processListViewEx.DoubleClickActivation = false;
            this.processListViewEx.FullRowSelect = true;
            this.processListViewEx.GridLines = true;
            this.processListViewEx.HideSelection = false;
            this.processListViewEx.Name = "processListViewEx";
            this.processListViewEx.UseCompatibleStateImageBehavior = false;
            this.processListViewEx.View = System.Windows.Forms.View.Details;
            this.processListViewEx.SelectedIndexChanged += new System.EventHandler( this.processListViewEx_SelectedIndexChanged );
            // 
            // parametersTabPage
            // 
            this.parametersTabPage.Controls.Add( this.parametersListViewEx );
            resources.ApplyResources( this.parametersTabPage, "parametersTabPage" );
            this.parametersTabPage.Name = "parametersTabPage";
            this.parametersTabPage.UseVisualStyleBackColor = true;
            // 
            // parametersListViewEx
            // 
            this.parametersListViewEx.AllowColumnReorder = true;
            resources.ApplyResources( this.parametersListViewEx, "parametersListViewEx" );
            this.parametersListViewEx.DoubleClickActivation = false;
            this.parametersListViewEx.FullRowSelect = true;
            this.parametersListViewEx.GridLines = true;
            this.parametersListViewEx.HideSelection = false;
            this.parametersListViewEx.Name = "parametersListViewEx";
            this.parametersListViewEx.UseCompatibleStateImageBehavior = false;
            this.parametersListViewEx.View = System.Windows.Forms.View.Details;
            this.parametersListViewEx.SelectedIndexChanged += new System.EventHandler( this.parametersListViewEx_SelectedIndexChanged );
            // 
            // sharedButtons
            // 
            resources.ApplyResources( this.sharedButtons, "sharedButtons" );
            this.sharedButtons.Name = "sharedButtons";
            // 
            // printer3NokLabel
            // 
            resources.ApplyResources( this.printer3NokLabel, "printer3NokLabel" );
            this.printer3NokLabel.ForeColor = System.Drawing.Color.Red;
            this.printer3NokLabel.Name = "printer3NokLabel";
            // 
            // printer3ComboBox
            // 
            this.printer3ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this.printer3ComboBox, "printer3ComboBox" );
            this.printer3ComboBox.Name = "printer3ComboBox";
            this.printer3ComboBox.SelectedIndexChanged += new System.EventHandler( this.printer3ComboBox_SelectedIndexChanged );
            this.printer3ComboBox.TextChanged += new System.EventHandler( this.printer3ComboBox_TextChanged );
            // 
            // $this
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.mainSplitContainer );
            this.Name = "ProcedureDlg";
            this.Load += new System.EventHandler( this.ProcedureDlg_Load );
            this.mainSplitContainer.Panel1.ResumeLayout( false );
            this.mainSplitContainer.Panel2.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.mainSplitContainer ) ).EndInit();
            this.mainSplitContainer.ResumeLayout( false );
            this.tabControl.ResumeLayout( false );
            this.generalTabPage.ResumeLayout( false );
            this.generalTabPage.PerformLayout();
            this.historyTabPage.ResumeLayout( false );
            this.metrology1TabPage.ResumeLayout( false );
            this.metrology2TabPage.ResumeLayout( false );
            this.processTabPage.ResumeLayout( false );
            this.parametersTabPage.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        #endregion Windows Form Designer generated code

        #region Fields

        /// <summary>
        /// Unlocked starts in edit mode. PermanentlyLocked is used for history revisions opened
        /// read-only.
        /// </summary>
        public enum Mode
        {
            Unlocked = 0,
            /// <summary>
            /// Locked starts with editing off. Only Unlocked turns editing on.
            /// </summary>
            Locked,
            PermanentlyLocked,
        }

        /// <summary>
        /// Indices of the fixed tab pages, matching tabControl.SelectedIndex. Extra parameter tabs
        /// come after Parameters.
        /// </summary>
        private enum ProcedureTabs
        {
            General = 0,
            History,
            Metrology1,
            Metrology2,
            Process,
            Parameters,
        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger( typeof( ProcedureDlg ) );

        /// <summary>
        /// The Qtg editor is created with the form, so FillQtgComboBoxItems can fill it during
        /// PrepareMetrology1Tab.
        /// </summary>
        ComboBox qtgBox = new ComboBox();
        /// <summary>
        /// Set in PrepareMetrology1Tab and used as the list of accepted method names.
        /// </summary>
        ComboBox methodCBox;

        /// <summary>
        /// Screen DPI read when the dialog is built.
        /// </summary>
        public readonly int Dpi;

        /// <summary>
        /// Start mode that Load reads. Unlocked calls the unlock path at load.
        /// </summary>
        readonly Mode initialMode;

        /// <summary>
        /// Path lists that fill the Process editors and drive the path choice in addButton_Click.
        /// </summary>
        IList<FeedingPath> feedingPaths;
        IList<BenchPath> benchPaths;
        IList<OutputPath> outputPaths;
        IList<MetersPath> metersPaths;
        IList<HeatMetersPath> heatMetersPaths;
        /// <summary>
        /// Transition sequences offered in the three transition columns.
        /// </summary>
        IList<TransitionSequence> transitionSequences;

        /// <summary>
        /// Per-test parameter controls on extra tabs. They are kept in step with the list rows
        /// through AddOne and RedrawAll.
        /// </summary>
        IList<TestParamsCtrl> testParamsCtrls;
        IList<IProcParamsCtrl> procedureParamsCtrls;

        /// <summary>
        /// The procedure edited in place. Its Tests list is the model behind every list row.
        /// </summary>
        public Procedure LoadedProcedure;
        /// <summary>
        /// Row index shared by all list tabs, with -1 meaning none.
        /// </summary>
        public int SelectedTestIx;
        /// <summary>
        /// Names that the procedure name must not match, compared in lower case on OK.
        /// </summary>
        IList<string> usedNames;
        IList<IComponent> waterMeters;

        /// <summary>
        /// Components searched for test methods and ROI cameras.
        /// </summary>
        public IList<IComponent> MelsaviaComponents;

        public IList<IValve> Valves;
        public IList<IRegValve> RegulValves;
        /// <summary>
        /// Test methods offered in the method editor and used by the wizards.
        /// </summary>
        public IList<ITestMethod> TestMethods;
        public IList<ITestMethod> UsedTestMethods;
        /// <summary>
        /// Temperature controllers offered in the Metrology II control column.
        /// </summary>
        public IList<ITempControl> TempControllers;

        /// <summary>
        /// Set by Unlocked. Cell editing, copying and most General inputs depend on it.
        /// </summary>
        bool unlocked = false;

        /// <summary>
        /// Editor arrays indexed by column, built in the Prepare methods.
        /// </summary>
        Control[] metrology1Editors;
        Control[] metrology2Editors;
        Control[] processEditors;
        Control[] parametersEditors;

        /// <summary>
        /// Tab whose data is in the controls. Its default, General, matches the designer's start
        /// index 0.
        /// </summary>
        ProcedureTabs selectedTab;
        System.ComponentModel.IContainer components;
        SplitContainer mainSplitContainer;
        TabControl tabControl;
        TabPage historyTabPage;
        ListViewEx historyListViewEx;
        TabPage metrology1TabPage;
        ListViewEx metrology1ListViewEx;
        TabPage metrology2TabPage;
        ListViewEx metrology2ListViewEx;
        TabPage processTabPage;
        ListViewEx processListViewEx;
        /// <summary>
        /// Shared button strip that hosts the add, remove, move and unlock buttons.
        /// </summary>
        SharedButtons sharedButtons;
        private TabPage generalTabPage;
        private System.Windows.Forms.ComboBox fileWriter1ComboBox;
        private System.Windows.Forms.ComboBox printer1ComboBox;
        private System.Windows.Forms.ComboBox dataEntryComboBox;
        private System.Windows.Forms.Label fileWritersLabel;
        private System.Windows.Forms.Label printersLabel;
        private System.Windows.Forms.Label dataEntryLabel;
        private System.Windows.Forms.TextBox notesTextBox;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox variantTextBox;
        private System.Windows.Forms.Label variantLabel;
        private System.Windows.Forms.TextBox lastChangedOnTextBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox lastChangedByTextBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox createdOnTextBox;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox createdByTextBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox procNameTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox transitionEndComboBox;
        private System.Windows.Forms.Label transitionEndLabel;
        private System.Windows.Forms.ComboBox transitionStartComboBox;
        private System.Windows.Forms.Label transitionStartLabel;
        private System.Windows.Forms.RadioButton metersKindRadioButton2;
        private System.Windows.Forms.RadioButton metersKindRadioButton1;
        private TabPage parametersTabPage;
        private ListViewEx parametersListViewEx;
        private System.Windows.Forms.ComboBox fileWriter2ComboBox;
        private System.Windows.Forms.ComboBox fileWriter3ComboBox;
        private System.Windows.Forms.ComboBox printer2ComboBox;
        private System.Windows.Forms.ComboBox fileWriter4ComboBox;
        private System.Windows.Forms.RadioButton metersKindRadioButton3;
        private System.Windows.Forms.CheckBox mustBeCompleteCheckBox;
        private System.Windows.Forms.CheckBox protectedCheckBox;
        private System.Windows.Forms.CheckBox manualControlDisabledCheckBox;
        private System.Windows.Forms.TextBox altProcNameTextBox;
        private System.Windows.Forms.Label altProcNameLabel;
        private System.Windows.Forms.TextBox altProcPeriodTextBox;
        private System.Windows.Forms.Label altProcPeriodLabel;
        private System.Windows.Forms.Label testProfileLabel;
        private System.Windows.Forms.TextBox testProfileTextBox;
        private System.Windows.Forms.ComboBox eventTrigger2ComboBox;
        private System.Windows.Forms.ComboBox eventTrigger1ComboBox;
        private System.Windows.Forms.Label eventTriggersLabel;
        private System.Windows.Forms.ComboBox eventTrigger3ComboBox;
        private System.Windows.Forms.ComboBox fileWriter5ComboBox;
        private System.Windows.Forms.Label eventTrigger3NokLabel;
        private System.Windows.Forms.Label eventTrigger2NokLabel;
        private System.Windows.Forms.Label eventTrigger1NokLabel;
        private System.Windows.Forms.Label fileWriter5NokLabel;
        private System.Windows.Forms.Label fileWriter4NokLabel;
        private System.Windows.Forms.Label fileWriter3NokLabel;
        private System.Windows.Forms.Label fileWriter2NokLabel;
        private System.Windows.Forms.Label fileWriter1NokLabel;
        private System.Windows.Forms.Label printer2NokLabel;
        private System.Windows.Forms.Label printer1NokLabel;
        private System.Windows.Forms.Label transitionEndNokLabel;
        private System.Windows.Forms.Label transitionStartNokLabel;
        private System.Windows.Forms.Label dataEntryNokLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label variantNokLabel;
        private System.Windows.Forms.Label printer3NokLabel;
        private System.Windows.Forms.ComboBox printer3ComboBox;

        #endregion Fields
    }
}
