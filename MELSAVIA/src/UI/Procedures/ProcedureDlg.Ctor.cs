/*
 * Sets up the procedure dialog: the constructor stores the procedure, the forbidden names and the
 * start mode, configures the shared buttons and wires the in-place cell editing of four lists. It
 * then reads the bench's paths, transitions and components from the configuration database and
 * sorts the components into lists by the interfaces they implement. Those lists fill the General
 * tab's combo boxes and, last, CreateParamsTabs builds the parameter tabs from them. The chained
 * parameterless constructor runs first, so the controls used here have to exist when it returns.
 */
namespace MELSAVIA.UI.Procedures
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Common;
    using Config.Entities;
    using NHibernate;
    using MELSAVIA.Rig.Generic;
    using MELSAVIA.Rig.GenericDevices;
    using UI.Shared;
    using FeedingPath = Config.Entities.FeedingPath;
    using BenchPath = Config.Entities.BenchPath;
    using OutputPath = Config.Entities.OutputPath;
    using MetersPath = Config.Entities.MetersPath;
    using HeatMetersPath = Config.Entities.HeatMetersPath;

    public partial class ProcedureDlg
    {
        /// <summary>
        /// Edits one procedure: its general data, history, tests (metrology, process) and the
        /// parameters of the bench's components for it. The bench's paths, transitions and
        /// components are read from the configuration database here; the tabs are filled when
        /// the dialog loads.
        /// </summary>
        /// <param name="procedure">The procedure edited (or only shown).</param>
        /// <param name="usedNames">Names (lower case) the procedure must not take.</param>
        /// <param name="initialMode">Whether it opens unlocked, locked, or can never be unlocked.</param>
        /// <param name="parentForm">The form whose login an unlocking belongs to.</param>
        public ProcedureDlg(Procedure procedure, IList<string> usedNames, Mode initialMode, Form parentForm)
            : this()
        {
            // LoadedProcedure is set before CreateParamsTabs runs, which leaves its lists empty
            // and adds no tabs when this is null.
            this.LoadedProcedure = procedure;
            this.usedNames = usedNames;
            this.initialMode = initialMode;

            // With no parent form given, the dialog itself is used.
            this.sharedButtons.ParentForm = parentForm ?? this;
            // Unlocking is limited to the ENGINEERS and ADMINISTRATORS groups.
            this.sharedButtons.RequiredGroupMembership = new GID[] { GID.ENGINEERS, GID.ADMINISTRATORS };
            // A permanently locked dialog shows no optional buttons; in any other mode it shows
            // Add, Remove, Up, Down and Copy.
            this.sharedButtons.OptionalButtons = initialMode == Mode.PermanentlyLocked
                ? SharedButtons.Buttons.None
                : SharedButtons.Buttons.Add | SharedButtons.Buttons.Remove | SharedButtons.Buttons.Up |
                  SharedButtons.Buttons.Down | SharedButtons.Buttons.Copy;
            // Every shared button is routed to this dialog's own handlers, so the unlock, OK and
            // Cancel logic stays in the dialog.
            this.sharedButtons.Unlocked += this.Unlocked;
            this.sharedButtons.OKClicked += this.okButton_Click;
            this.sharedButtons.CancelClicked += this.cancelButton_Click;
            this.sharedButtons.AddClicked += this.addButton_Click;
            this.sharedButtons.RemoveClicked += this.removeButton_Click;
            this.sharedButtons.UpClicked += this.upButton_Click;
            this.sharedButtons.DownClicked += this.downButton_Click;
            this.sharedButtons.CopyClicked += this.copyButton_Click;

            // The tabs' cells are edited in place through their lists' cell events; a right click copies a cell down.
            this.metrology1ListViewEx.SubItemClicked += this.metrology1ListViewEx_SubItemClicked;
            this.metrology1ListViewEx.SubItemEndEditing += this.metrology1ListViewEx_SubItemEndEditing;
            this.metrology1ListViewEx.SubItemRightClicked += this.metrology1ListViewEx_SubItemRightClicked;
            this.metrology2ListViewEx.SubItemClicked += this.metrology2ListViewEx_SubItemClicked;
            this.metrology2ListViewEx.SubItemEndEditing += this.metrology2ListViewEx_SubItemEndEditing;
            this.metrology2ListViewEx.SubItemRightClicked += this.metrology2ListViewEx_SubItemRightClicked;
            this.processListViewEx.SubItemClicked += this.processListViewEx_SubItemClicked;
            this.processListViewEx.SubItemEndEditing += this.processListViewEx_SubItemEndEditing;
            this.processListViewEx.SubItemRightClicked += this.processListViewEx_SubItemRightClicked;
            this.parametersListViewEx.SubItemClicked += this.parametersListViewEx_SubItemClicked;
            this.parametersListViewEx.SubItemEndEditing += this.parametersListViewEx_SubItemEndEditing;
            this.parametersListViewEx.SubItemRightClicked += this.parametersListViewEx_SubItemRightClicked;

            // Every configuration query runs inside this one session, which is disposed at the end
            // of the block. The results are kept as lists, so they are used after that.
            using( ISession session = DB.CreateSession( DBKind.Configuration ) )
            {
                // The path lists come back ordered by ItemNr ascending. The transition sequences
                // are not ordered, so their combo-box order is whatever the query returns.
                this.feedingPaths = session.QueryOver<FeedingPath>().OrderBy( x => x.ItemNr ).Asc.List();
                this.benchPaths = session.QueryOver<BenchPath>().OrderBy( x => x.ItemNr ).Asc.List();
                this.outputPaths = session.QueryOver<OutputPath>().OrderBy( x => x.ItemNr ).Asc.List();
                this.metersPaths = session.QueryOver<MetersPath>().OrderBy( x => x.ItemNr ).Asc.List();
                this.heatMetersPaths = session.QueryOver<HeatMetersPath>().OrderBy( x => x.ItemNr ).Asc.List();
                this.transitionSequences = session.QueryOver<TransitionSequence>().List();

                IList<Component> cmpntEntities = session.QueryOver<Component>().OrderBy( x => x.ItemNr ).Asc.List();
                // Every later list and tab is built from this MelsaviaComponents collection.
                this.MelsaviaComponents = MELSAVIA.Rig.MelsaviaComponents.LoadComponentsFromDB( cmpntEntities );
            }

            // These lists filter by interface, so a component that implements several of them
            // appears in each matching list.
            this.Valves = this.MelsaviaComponents.OfType<IValve>().ToList();
            this.RegulValves = this.MelsaviaComponents.OfType<IRegValve>().ToList();
            this.TestMethods = this.MelsaviaComponents.OfType<ITestMethod>().ToList();
            this.TempControllers = this.MelsaviaComponents.OfType<ITempControl>().ToList();
            // Water meters are picked by an exact, case-sensitive match on the class name rather
            // than by an interface.
            this.waterMeters = this.MelsaviaComponents.Where( x => x.ClassName == "WaterMeter" ).ToList();

            // Collects the method name of each test in the procedure; duplicate names collapse
            // into one entry. A null procedure or null Tests leaves the set empty, and
            // UsedTestMethods is then empty too.
            HashSet<string> methodsOfTests = new HashSet<string>();
            if( procedure != null && procedure.Tests != null )
            {
                foreach( Test test in procedure.Tests )
                    methodsOfTests.Add( test.Method );
            }
            // UsedTestMethods keeps the order of TestMethods and matches names exactly.
            this.UsedTestMethods = this.TestMethods.Where( x => methodsOfTests.Contains( x.Name ) ).ToList();

            // The General tab's combo boxes offer "---" (none) and the names of the bench's
            // components, or transitions, of the fitting kind.
            FillNamesComboBoxes( new ComboBox[] { this.dataEntryComboBox },
                this.MelsaviaComponents.OfType<IDataEntry>().Select( x => x.Name ) );
            // The start and end transition boxes get the same list of transition names.
            FillNamesComboBoxes( new ComboBox[] { this.transitionStartComboBox, this.transitionEndComboBox },
                this.transitionSequences.Select( x => x.Name ) );
            FillNamesComboBoxes( new ComboBox[] { this.printer1ComboBox, this.printer2ComboBox, this.printer3ComboBox },
                this.MelsaviaComponents.OfType<IResultsPrinter>().Select( x => x.Name ) );
            FillNamesComboBoxes( new ComboBox[] { this.fileWriter1ComboBox, this.fileWriter2ComboBox, this.fileWriter3ComboBox,
                    this.fileWriter4ComboBox, this.fileWriter5ComboBox },
                this.MelsaviaComponents.OfType<IResultsWriter>().Select( x => x.Name ) );
            FillNamesComboBoxes( new ComboBox[] { this.eventTrigger1ComboBox, this.eventTrigger2ComboBox, this.eventTrigger3ComboBox },
                this.MelsaviaComponents.OfType<IEventTrigger>().Select( x => x.Name ) );

            // Runs last because it reads LoadedProcedure, TestMethods, waterMeters and
            // MelsaviaComponents, all of which are set above.
            CreateParamsTabs();
        }

        /// <summary>
        /// Each box gets "---" at index 0 followed by the names in order, so a name's index is its
        /// position plus one. For example, with two printers the second one is at index 2. Nothing
        /// is cleared first, and names is enumerated once per box.
        /// </summary>
        private static void FillNamesComboBoxes( ComboBox[] comboBoxes, IEnumerable<string> names )
        {
            foreach( ComboBox comboBox in comboBoxes )
            {
                comboBox.Items.Add( "---" );
                foreach( string name in names )
                    comboBox.Items.Add( name );
            }
        }

        /// <summary>
        /// One tab with the test parameters of every test method that has any, one tab with the
        /// procedure parameters of the water meters (a row per position) and one with those of the
        /// other components that have any. The tabs fill themselves in Initialize, at Load.
        /// </summary>
        private void CreateParamsTabs()
        {
            // Both lists are created before the null check, so they are empty rather than null
            // when no procedure is loaded.
            this.testParamsCtrls = new List<TestParamsCtrl>();
            this.procedureParamsCtrls = new List<IProcParamsCtrl>();
            if( this.LoadedProcedure == null )
                return;

            foreach( ITestMethod testMethod in this.TestMethods )
            {
                // A test method that is not an IComponent, or whose configuration creates no
                // test-parameter provider, gets no tab.
                IComponent cmpnt = testMethod as IComponent;
                if( cmpnt == null || cmpnt.Cfg.CreateTestParamsProvider() == null )
                    continue;

                TestParamsCtrl ctrl = new TestParamsCtrl( this, cmpnt, true );
                this.testParamsCtrls.Add( ctrl );
                AddParamsTab( cmpnt.Name, ctrl );
            }

            // One shared tab is added when at least one water meter has a procedure-parameter
            // provider. That tab is then given every water meter, not just the ones with
            // providers.
            if( this.waterMeters.Count > 0 && this.waterMeters.Any( x => x.Cfg.CreateProcParamsProvider() != null ) )
            {
                IList<string> names = new List<string>();
                // Rows are named by position, starting at 1; three water meters give the names
                // "1", "2" and "3".
                for( int i = 0; i < this.waterMeters.Count; i++ )
                    names.Add( ( i + 1 ).ToString() );
                ProcedureParamsCtrl ctrl = new ProcedureParamsCtrl( this, this.waterMeters, names );
                this.procedureParamsCtrls.Add( ctrl );
                AddParamsTab( Resources.Strings.Water_meters, ctrl );
            }

            // Water meters and test methods are excluded here, so those components are not listed
            // again on the Components tab.
            IList<IComponent> others = this.MelsaviaComponents
                .Where( x => x.ClassName != "WaterMeter" && !( x is ITestMethod ) && x.Cfg.CreateProcParamsProvider() != null )
                .ToList();
            if( others.Count > 0 )
            {
                ProcedureParamsMixedCtrl ctrl = new ProcedureParamsMixedCtrl( this, others );
                this.procedureParamsCtrls.Add( ctrl );
                AddParamsTab( Resources.Strings.Components, ctrl );
            }
        }

        private void AddParamsTab( string text, Control ctrl )
        {
            // Each call appends a page, so the tabs come in this order: the test-method tabs, then
            // Water meters, then Components.
            TabPage page = new TabPage( text );
            // Docking fills the page, so the control resizes with the tab.
            ctrl.Dock = DockStyle.Fill;
            page.Controls.Add( ctrl );
            // The tab switch finds the params control under the page's Tag.
            page.Tag = ctrl;
            this.tabControl.TabPages.Add( page );
        }
    }
}
