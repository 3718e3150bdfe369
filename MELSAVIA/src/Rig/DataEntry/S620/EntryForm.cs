/*
 * Shows modeless data-entry dialogs for water meters at cycle start, cycle end, test start and
 * test end, and copies the entered values back. A sequence first calls a Show…Op method, which is
 * accepted only from the None state, stores its inputs, sets currentOp and returns this instance
 * as the operation. Start then builds and shows the matching dialog on the main window's thread,
 * and Run polls it until it reports completion. Run then copies disabled flags, serial numbers or
 * register states into the per-meter arrays, and Stop closes any open dialog and returns to None.
 * Initialize must run first, because it allocates those arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NHibernate.Criterion;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Output.DB.ProductionTracing;
using MELSAVIA.UiBridge;
using Results.Entities;

using log4net;

namespace MELSAVIA.Rig.DataEntry.S620
{
    /// <summary>
    /// Each run moves through one cycle: a Show…Op method sets currentOp, then Start, then repeated
    /// Run calls, then Stop resets currentOp to None.
    /// </summary>
    public class EntryForm : ComponentBase, // a Component which displays a modless dialog box for data entry
        IOperation, IDataEntry, IHasCycleBeginForm, IHasCycleEndForm, IHasWMStatesForm
    {
        static readonly ILog log = LogManager.GetLogger(typeof(EntryForm));
        /// <summary>
        /// None is the only state in which a Show…Op method is accepted; any other state makes it
        /// throw "Sequence error" until Stop resets it.
        /// </summary>
        public enum CurrentOp { None, ShowFormAtCycleBeginning, ShowFormAtCycleEnd, EnterTestStartStates, EnterTestEndStates }; // internal values of state machine
        /// <summary>
        /// Takes the instance as its single argument so that Control.Invoke can pass this and run
        /// the handler on the GUI thread.
        /// </summary>
        private delegate void EntryFormDlgt(EntryForm myRef); // delegate to call OnCycleBeginning or OnCycleEnding EntryForm function from GUI loop

        private readonly EntryFormCfg entryFormCfg; // configuration of this component - saved in Data\Config\Devices.xml
        private readonly Tracing tracing; // parent production tracing component

        private IRegReader[] regReaders; // Ref. to register reader interface from unit testing - TestStart/EndStatesDlg converts it to register values
        /// <summary>
        /// Filled by Run from the cycle begin or end form, then handed to TestStartEndForm and used
        /// by Run to skip disabled meters when it copies test states.
        /// </summary>
        private bool[] disabled; // state of individual water meters
        private string[] wmCycleEndState; // water meter internal states which are reset on the next cycle
        /// <summary>
        /// A state stays at its previous value when Run skips the meter because it is disabled or
        /// has no register reader.
        /// </summary>
        private double[] wmStartState, wmEndState; // water meter internal states which are relevant for function of TestReport class
        private string[] wmStartStateStr; // water meter password strings - display start states string is converted to hex representation and stored in wmStartState

        /// <summary>
        /// Created on the GUI thread by Start, then set back to null by Run after its values are
        /// copied, or by Stop.
        /// </summary>
        private Form modelessDlg = null; // The dialog box opened by this component
        private double refVolume, errLimLo, errLimHi; // parameters from TestReport and Counter class how to check wm reader recalculation test passed or not
        /// <summary>
        /// Start clears this flag and Run sets it after copying, so values are copied once per
        /// Start; later Run calls return ModelessFormClosed at once.
        /// </summary>
        private bool resultSaved = false; // resolves issue when component's step is called before actual data is displayed and Completed handshake is set

        /// <summary>
        /// Taken from the batch results for the cycle begin form, or supplied by the caller for the
        /// cycle end form.
        /// </summary>
        private IList<WaterMeter> waterMeters;
        private CurrentOp currentOp;  // state machine controling the component's flow

        public override string ToString() // used for ComponentCfgCtrl UI
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }

        public bool UsesCameras()
        {
            return false;
        }

        /// <summary>
        /// An index outside the array yields an empty string instead of throwing.
        /// </summary>
        public string WMCycleEndState(int wmNr) // get water meter cycle end state (in string)
        {
            if (wmNr >= 0 && wmNr < wmCycleEndState.Length)
            {
                return wmCycleEndState[wmNr];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// An index outside the array yields 0, which is the same value a meter gets when its state
        /// was never read.
        /// </summary>
        public double WMStartState(int wmNr) // get WMStartState (as a double converted from hex)
        {
            if (wmNr >= 0 && wmNr < wmStartState.Length)
            {
                return wmStartState[wmNr];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Out-of-range indexes return 0, as in WMStartState.
        /// </summary>
        public double WMEndState(int wmNr) // get WMEndState (as a double converted from hex)
        {
            if (wmNr >= 0 && wmNr < wmEndState.Length)
            {
                return wmEndState[wmNr];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Reports true when no dialog is open: after Run or Stop sets modelessDlg to null, the
        /// is-check fails, so the getter returns true.
        /// </summary>
        public bool Completed
        {
            get
            {
                if (!(modelessDlg is IHasCompleted))
                {
                    return true;
                }
                else
                {
                    return ((IHasCompleted)modelessDlg).Completed;
                }
            }
        }
#region Constructors

        public EntryForm() // used for ComponentCfgCtrl UI
        {
        }

        /// <summary>
        /// If cfg is not an EntryFormCfg, the as-cast leaves entryFormCfg null. tracing is null
        /// when ParentName is empty or when the named component is not a Tracing.
        /// </summary>
        public EntryForm(IComponentCfg cfg, IList<IComponent> components) : base(cfg) // this is used for automatic component generation from database
        {
            entryFormCfg = cfg as EntryFormCfg;
            tracing = string.IsNullOrEmpty(cfg.ParentName) ? null : MelsaviaComponents.FindComponent(cfg.ParentName, components) as Tracing;
        }

#endregion
#region IOperation

        /// <summary>
        /// Sizes every per-meter array to Data.WMsCount and replaces any earlier arrays, so all
        /// values from the previous run are lost; the Show…Op methods and Run index these arrays
        /// and need them to exist.
        /// </summary>
        public override void Initialize()
        {
            disabled = new bool[Data.WMsCount];
            wmStartState = new double[Data.WMsCount];
            wmStartStateStr = new string[Data.WMsCount];
            wmEndState = new double[Data.WMsCount];
            wmCycleEndState = new string[Data.WMsCount];
            currentOp = CurrentOp.None;

            log.FatalFormat("{0} initialized: {1}", Name, this);
        }
#endregion
#region IHasCycleBeginForm

        public IOperation ShowCycleBeginFormOp()
        {
            if (currentOp != CurrentOp.None)
            {
                throw new Exception("Sequence error");
            }
            
            currentOp = CurrentOp.ShowFormAtCycleBeginning;
            // The batch's meter list is read when the operation is requested, not when the form is
            // shown.
            waterMeters = ProcessData.BatchRslts.Batch.WaterMeters;
            
            return this;
        }
#endregion
#region IModelessFormDataEntry

        public IOperation ShowCycleEndFormOp(IList<WaterMeter> waterMeters)
        {
            if (currentOp != CurrentOp.None)
            {
                throw new Exception("Sequence error");
            }

            currentOp = CurrentOp.ShowFormAtCycleEnd;
            this.waterMeters = waterMeters;
            
            return this;
        }

        /// <summary>
        /// regReaders is kept for the dialog and for Run, where a null entry causes that meter's
        /// start state to be skipped.
        /// </summary>
        public IOperation ShowTestStartFormOp(IRegReader[] regReaders) 
        {
            if (currentOp != CurrentOp.None)
            {
                throw new Exception("Sequence error");
            }

            currentOp = CurrentOp.EnterTestStartStates;
            this.regReaders = regReaders;

            return this;
        }
        
        public IOperation ShowAdvancedTestStartFormOp(
            IRegReader[] regReaders,
            IList<WaterMeter> waterMeters,
            Boolean isCondOp)
        {
            return null;
        }

        public IOperation ShowTestCollectFormOp(
            IRegReader[] regReaders,
            double volumeRef, double errLimLo, double errLimHi)
        {
            return null;
        }

        /// <summary>
        /// The reference volume and the two error limits are only stored here and passed to the
        /// end-state dialog.
        /// </summary>
        public IOperation ShowTestEndFormOp(
            IRegReader[]regReaders, 
            double refVolume,
            double errLimLo,
            double errLimHi)
        {
            if (currentOp != CurrentOp.None)
            {
                throw new Exception("Sequence error");
            }

            currentOp = CurrentOp.EnterTestEndStates;

            this.regReaders = regReaders;
            this.refVolume = refVolume;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;
            
            return this; ;
        }


#endregion
#region State machine helpers

        /// <summary>
        /// Reads the order for the selected procedure's PO name. Only when exactly one row matches
        /// does it set OrderInfo and the workflow; otherwise both become null, for example when two
        /// rows match. The workflow summary is then read for that workflow. When the database or
        /// order info is missing, or the query throws, both out values are empty strings and the
        /// shared order and workflow data are cleared.
        /// </summary>
        private void UpdateOrderWorkflow(out string order, out string workflow)
        {
            // A lookup without exactly one match sets ProcessData.OrderInfo to null, so every
            // later call takes the else branch until some other code sets OrderInfo again.
            if(ProcessData.OrderInfo != null && ProcessData.TracingDB != null)
            {
                try
                {
                    var session = ProcessData.TracingDB.SessionFactory.OpenSession();
                    order = Program.MainWnd.SelectedProcedure.OrderInfo.POName;
                    var queryResult = session.QueryOver<SharedDatabase.Entities.OrderInfo>()
                            .Where(x => x.POName == Program.MainWnd.SelectedProcedure.OrderInfo.POName)
                            .List<SharedDatabase.Entities.OrderInfo>();
                    ProcessData.OrderInfo = queryResult.Count == 1 ? queryResult[0] : null;
                    workflow = queryResult.Count == 1 ? queryResult[0].Workflow : null;
                    ProcessData.WorkflowSummary = SharedDatabase.WorkflowSummary.ReadFromDB(workflow, "test", session);
                    session.Close();
                }
                catch (Exception x)
                {
                    order = string.Empty;                                   
                    workflow = string.Empty;
                    ProcessData.OrderInfo = null;
                    ProcessData.WorkflowSummary = null;
                    log.ErrorFormat("Unable to load order, workflow or workstep: {0}", x.Message);
                }
            }
            else
            {
                order = string.Empty;
                workflow = string.Empty;
                ProcessData.OrderInfo = null;
                ProcessData.WorkflowSummary = null;
            }
        }
                

        /// <summary>
        /// Runs on the GUI thread through Invoke. The tracing form also receives the order and
        /// workflow that were just looked up. Without tracing, the workflow summary is cleared
        /// here, which OnCycleEnd does not do.
        /// </summary>
        private void OnCycleStart(EntryForm myRef) // shows hanly entry form at the beginning of a cycle
        {
            if (entryFormCfg.ProductionTracing)
            {
                UpdateOrderWorkflow(out string order, out string workflow);

                myRef.modelessDlg = new FormForMechanicalMetersWithTracing(waterMeters, entryFormCfg.MaxWMsCount, entryFormCfg.CloseButton, false, true, 
                    entryFormCfg.OrdersFromProdTracing, order, workflow);
            }
            else
            {
                ProcessData.WorkflowSummary = null;
                myRef.modelessDlg = new FormForMechanicalMeters(waterMeters, entryFormCfg.MaxWMsCount, entryFormCfg.CloseButton, false, false);
            }
            // Show, not ShowDialog, returns at once, so Invoke does not block and Run has to poll
            // Completed.
            modelessDlg.Show();
        }

        private void OnCycleEnd(EntryForm myRef) // shows handy entry form at the end of a cycle
        {
            if (entryFormCfg.ProductionTracing)
            {
                UpdateOrderWorkflow(out string order, out string workflow);

                myRef.modelessDlg = new FormForMechanicalMetersWithTracing(waterMeters, entryFormCfg.MaxWMsCount, entryFormCfg.CloseButton, true, true, entryFormCfg.OrdersFromProdTracing,
                order, workflow);
            }
            else
            {
                myRef.modelessDlg = new FormForMechanicalMeters(waterMeters, entryFormCfg.MaxWMsCount, entryFormCfg.CloseButton, true, false);
            }
            modelessDlg.Show();
        }

        private void OpenTestStartStatesDlg(EntryForm myRef) // opens TestStartEndForm dialog box
        {
            // Passes the disabled array that Run filled from the cycle form, so the cycle form has
            // to finish before this dialog opens.
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, disabled);
            modelessDlg.Show();
        }

        private void OpenTestEndStatesDlg(EntryForm myRef) // opens TestStartEndForm dialog box
        {
            // Needs wmStartStateStr, which Run copied from the start-state dialog, so that dialog
            // must have completed in an earlier run.
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, // gets references to register reader interface from unit testing
                                                     wmStartStateStr, // start state display strings get's to End Form (so the end start states can be counted in TestStartEndForm)
                                                     disabled, refVolume, errLimLo, errLimHi);
            modelessDlg.Show();
        }
#endregion
#region Run-time
        /// <summary>
        /// Control.Invoke is synchronous, so the dialog already exists when Start returns. When
        /// currentOp is None, no case matches and no dialog opens.
        /// </summary>
        public void Start()
        {
            resultSaved = false;
            switch (currentOp)
            {
                case CurrentOp.ShowFormAtCycleBeginning:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OnCycleStart), this);
                    break;

                case CurrentOp.ShowFormAtCycleEnd:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OnCycleEnd), this);
                    break;

                case CurrentOp.EnterTestStartStates:      
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestStartStatesDlg), this);
                    break;

                case CurrentOp.EnterTestEndStates:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestEndStatesDlg), this);
                    break;
            }
        }

        public Event Run()
        {
            // While the dialog is still open, Run reports that and copies nothing.
            if (modelessDlg is IHasCompleted && !((IHasCompleted)modelessDlg).Completed)
            {
                return Event.ModelessFormIsOpen;
            }

            if (!resultSaved) // needed resolve cases when Start is called before UI had time to updtae the dialog box
            {
                if (currentOp == CurrentOp.ShowFormAtCycleBeginning) // in case of ShowForm we'll read Disabled & BodyNrText properties
                {
                    var owner = modelessDlg as ICycleBeginOrEndForm;
                    if (owner != null)
                    {
                        // Empty (null) meter slots are skipped. The disabled flag is written to
                        // both the meter and the local array that the later test dialogs use.
                        for (int i = 0; i < waterMeters.Count; i++)
                        {
                            if (waterMeters[i] != null)
                            {
                                disabled[i] = waterMeters[i].Disabled = owner.Disabled[i];
                                waterMeters[i].SerialNr = owner.BodyNrText[i];
                            }
                        }
                    }
                }
                else if (currentOp == CurrentOp.ShowFormAtCycleEnd) // in case of ShowForm we'll read Disabled & BodyNrText properties
                {
                    var owner = modelessDlg as ICycleBeginOrEndForm;
                    if (owner != null)
                    {
                        for (int i = 0; i < waterMeters.Count; i++)
                        {
                            if (waterMeters[i] != null)
                            {
                                disabled[i] = waterMeters[i].Disabled = owner.Disabled[i];
                                waterMeters[i].SerialNr = owner.BodyNrText[i];

                                // A null purchase order from the form leaves each meter's existing
                                // order unchanged.
                                if (owner.PurchaseOrder != null)
                                {
                                    waterMeters[i].PurchaseOrder = owner.PurchaseOrder;
                                }
                            }
                        }
                    }
                }
                else if(modelessDlg is TestStartEndForm && currentOp == CurrentOp.EnterTestStartStates)
                {
                    var owner = modelessDlg as TestStartEndForm;
                    if (owner != null)
                    {
                        for (int i = 0; i < owner.WaterMetersCount; i++)
                        {
                            // An index past the end of disabled counts as enabled. For example,
                            // with disabled[2] true, wmStartState[2] keeps its old value.
                            if (i >= disabled.Length || disabled[i] == false)
                            {
                                // An index past the end of regReaders counts as having a reader; a
                                // null reader skips the meter.
                                if (i >= regReaders.Length || regReaders[i] != null)
                                {
                                    wmStartState[i] = owner.WMStartState[i];
                                    wmStartStateStr[i] = owner.WMStartStateStr[i];
                                }
                            }
                        }
                    }
                }
                else if(modelessDlg is TestStartEndForm && currentOp == CurrentOp.EnterTestEndStates)
                {
                    var owner = modelessDlg as TestStartEndForm;
                    if (owner != null)
                    {
                        for (int i = 0; i < owner.WaterMetersCount; i++)
                        {
                            if (i >= disabled.Length || disabled[i] == false)
                            {
                                if (i >= regReaders.Length || regReaders[i] != null)
                                {
                                    wmEndState[i] = owner.WMEndState[i];
                                }
                            }
                        }
                    }
                }

                // Also reached when the dialog type does not match currentOp; nothing is copied in
                // that case, yet the result still counts as saved.
                resultSaved = true;
                modelessDlg = null;
            }
            return Event.ModelessFormClosed;
        }

        /// <summary>
        /// Closes a still-open dialog through the bridge and always returns to None. Without this
        /// call, the next Show…Op throws "Sequence error".
        /// </summary>
        public void Stop()
        {
            if (modelessDlg is IHasCompleted)
            {
                Bridge.OnCloseModelessForm(this, null); // display will be done in GUI loop
                modelessDlg = null;
            }
            currentOp = CurrentOp.None;
        }
#endregion
    }
}
