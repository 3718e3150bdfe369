/*
 * Keeps the iPerl data-entry settings and runs the operator dialogs of a test sequence.
 * EntryFormCfg exposes two settings, Direction and Orders, through an index-based parameter
 * interface whose values are enum descriptions. EntryForm is an operation that the sequence arms
 * with one of the Show…Op methods, which throw unless no operation is pending. Start then opens
 * the matching dialog on the main window thread, and Run is polled until the dialog reports
 * completion. At that point Run copies the results once into per-meter arrays or onto the water
 * meter entities. Stop force-closes any open dialog and resets the pending operation, which must
 * happen before the next operation can be armed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using System.Xml;
using System.Xml.Serialization;
using Common;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.iPerl
{

    /// <summary>
    /// Parameter index 0 is Direction and index 1 is Orders, in every method below.
    /// </summary>
    public class EntryFormCfg : ComponentCfgBase, Rig.Generic.IComponentCfg, Common.IParamsProvider
    {
        /// <summary>
        /// Created once for the type and handed out by GetSerializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new [] {typeof(EntryFormCfg) })[0];

        /// <summary>
        /// Both fields are public so that XML serialization includes them. InitializeAll sets their
        /// defaults.
        /// </summary>
        public Direction Direction;
        public Orders Orders;

        /// <summary>
        /// The array order fixes the index mapping. ParamName and ParamsCount read it directly, so
        /// an index outside 0–1 throws IndexOutOfRangeException in ParamName.
        /// </summary>
        private string[] paramNames = new string[] {
            Resources.Strings.Direction, Resources.Strings.Orders};

        /// <summary>
        /// Used by Clone. The new instance gets only Direction and Orders copied in, so Name,
        /// Factory and ParentName stay at the base defaults.
        /// </summary>
        private EntryFormCfg()
            : base()
        {
        }

        public EntryFormCfg(string name, Rig.Generic.IComponentFactory factory)
            : this()
        {
            this.Name = name;
            this.Factory = factory;
            ParentName = string.Empty;
            InitializeAll();
        }

        public string ComponentName { get { return Name; } }

        public void InitializeAll()
        {
            Direction = Direction.Forward_RL;
            Orders = Orders.Arbitrary;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public string ParamName(int i)
        {
            return paramNames[i];
        }

        public int ParamsCount() { return paramNames.Length; }

        /// <summary>
        /// Walks every integer value from the first to the last named member and adds each
        /// description. The list order is the same order UpdateParam searches. Any other index
        /// returns null.
        /// </summary>
        public ICollection<string> ParamValues(int i)
        {
            List<string> strs = new List<string>();
            switch (i)
            {
                case 0:

                    for (Direction e = Direction.Forward_RL; e < Direction.Reversed_LR + 1; e++)
                        strs.Add(GetDescription.ToDescription(e));
                    return strs;
                case 1:
                    for (Orders e = Orders.Arbitrary; e < Orders.CombinedAndFromTracingDB + 1; e++)
                        strs.Add(GetDescription.ToDescription(e));
                    return strs;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Indexes 0 and 1 give the description text that UpdateParam accepts back. Any other
        /// index, such as the -1 used by EntryForm.ToString, gives a one-line summary.
        /// </summary>
        public string ToString(int i)
        {
            switch(i)
            {
                case 0:
                    return Common.GetDescription.ToDescription(Direction);
                case 1:
                    return Common.GetDescription.ToDescription(Orders);
                default:
                    return string.Format("Name={0}, Direction={1}, Orders={2}", Name, Direction, Orders);
            }
        }

        /// <summary>
        /// The first value whose description equals str is stored, and the call reports
        /// UpdatedFromUi. Example: passing the description of Orders.FromOracle sets Orders to
        /// FromOracle. Text matching no description leaves the field unchanged and returns
        /// Unaffected.
        /// </summary>
        public Common.CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0:
                    for (Direction d = Direction.Forward_RL; d < Direction.Reversed_LR + 1; d++)
                        if (Common.GetDescription.ToDescription(d) == str)
                        {
                            Direction = d;
                            return CfgUpdateFlags.UpdatedFromUi;
                        }
                    break;
                case 1:
                    for (Orders o = Orders.Arbitrary; o < Orders.CombinedAndFromTracingDB + 1; o++)
                        if (Common.GetDescription.ToDescription(o) == str)
                        {
                            Orders = o;
                            return CfgUpdateFlags.UpdatedFromUi;
                        }
                    break;
            }
            return CfgUpdateFlags.Unaffected;
        }

        /// <summary>
        /// Validates a given string as a representation of a paramater having given index.
        /// </summary>
        /// <param name="i">The index identifying the paramater.</param>
        /// <param name="str">The string representing a valid object of the paramater.</param>
        /// <param name="message">Outputs the message in case of invalid string.</param>
        /// <returns>true if string is valid, otherwise false.</returns>
        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    if (ParamValues(0).Contains(str))
                        return true;
                    break;
                case 1:
                    if (ParamValues(1).Contains(str))
                        return true;
                    break;
                // This path returns before ParamName is called, which would throw for an index
                // outside the name array.
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        /// <summary>
        /// Copies content of current param to given param.
        /// </summary>
        /// <param name="prms">The param to save to.</param>
        private void CopyContentTo(EntryFormCfg prms)
        {
            prms.Direction = Direction;
            prms.Orders = Orders;
        }

        /// <summary>
        /// Clones current param.
        /// </summary>
        /// <returns>The cloned param.</returns>
        public Common.IParamsProvider Clone()
        {
            EntryFormCfg newSet = new EntryFormCfg();
            CopyContentTo(newSet);
            return newSet;
        }

        /// <summary>
        /// The component entities are ignored. The control edits this object through the parameter
        /// interface above.
        /// </summary>
        public Rig.Generic.IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) { return new Configs.ParamsProvider.ComponentCfgCtrl(this, null); }

        /// <summary>
        /// Returns true without changing anything.
        /// </summary>
        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }

    /// <summary>
    /// Only one operation can be pending at a time, tracked by currentOp. The dialog object is
    /// shared between Start, Run, Completed and Stop through modelessDlg.
    /// </summary>
    public class EntryForm : ComponentBase, IOperation, GenericDevices.IDataEntry, Rig.Generic.IComponent, GenericDevices.IHasCycleBeginForm, GenericDevices.IHasWMStatesForm
    {
        /// <summary>
        /// None means idle, and each Show…Op method requires it. The other values select which
        /// dialog Start opens and which results Run copies.
        /// </summary>
        public enum CurrentOp {None, ShowFormAtCycleBeginning, EnterTestStartStates, EnterTestEndStates };

        private static readonly ILog log = LogManager.GetLogger(typeof(EntryForm));
        /// <summary>
        /// Lets dialog creation run on the main window's thread through Control.Invoke.
        /// </summary>
        private delegate void EntryFormDlgt(EntryForm myRef);

        /// <summary>
        /// Null when the configuration is not an EntryFormCfg or the parameterless constructor was
        /// used. Start and Run read its Direction.
        /// </summary>
        private readonly EntryFormCfg entryFormCfg;      

        private GenericDevices.IRegReader[] regReaders;
        /// <summary>
        /// The same array instance goes to both test dialogs.
        /// </summary>
        private bool[] disabled;
        private string[] wmCycleEndState;// cycle end states of indication
        private double[] wmStartState;// test start states, volume units
        private double[] wmEndState;// test end states, volume units
        private string[] wmStartStateStr;// test start states
        
        /// <summary>
        /// The dialog opened by Start. It is null when no dialog is open, after Run has copied
        /// results, after Stop, or when the cycle-begin dialog was skipped.
        /// </summary>
        private Form modelessDlg;

        /// <summary>
        /// These test-end parameters are stored by ShowTestEndFormOp and passed unchanged to the
        /// end-states dialog.
        /// </summary>
        private double refVolume;
        private double errLimLo;
        private double errLimHi;

        /// <summary>
        /// Reset by Start and set by Run after copying, so results are copied once per Start even
        /// though Run is polled repeatedly.
        /// </summary>
        private bool resultSaved;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region IDataEntry Members

        public bool UsesCameras()
        {
            return false;
        }

        public string WMCycleEndState(int wmNr)
        {
            // Initialize must run first, because the arrays are null before it. An index outside
            // the array gives an empty string instead of an exception.
            if (wmNr < 0 || wmNr >= wmCycleEndState.Length) return string.Empty;

            return wmCycleEndState[wmNr];
        }

        public double WMStartState(int wmNr)
        {
            if (wmNr < 0 || wmNr >= wmStartState.Length) return 0;
            return wmStartState[wmNr];
        }

        public double WMEndState(int wmNr)
        {
            if (wmNr < 0 || wmNr >= wmEndState.Length) return 0;

            return wmEndState[wmNr];
        }

        /// <summary>
        /// True when there is no dialog, or when the dialog does not implement IHasCompleted. This
        /// covers the time after Run has cleared modelessDlg and the cycle-begin case where no
        /// dialog was shown.
        /// </summary>
        public bool Completed
        {
            get
            {
                if (!(modelessDlg is GenericDevices.IHasCompleted))
                    return true;
                else
                    return (modelessDlg as GenericDevices.IHasCompleted).Completed;
            }
        }

        #endregion

        #region IComponent Members

        public EntryForm() : base() { }

        public EntryForm(Rig.Generic.IComponentCfg cfg)
            : base(cfg) { entryFormCfg = cfg as EntryFormCfg; }

        /// <summary>
        /// Arrays are sized to the rig's water meter count. The operation is reset to None so the
        /// first Show…Op call is accepted.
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

        #region IOperation Members


        CurrentOp currentOp;    // code of operation to be performed

        /// <summary>
        /// Prepares operation of entering cycle beginning states.
        /// </summary>
        /// <returns>The IOperation to be returned by the ProcedureProvider.</returns>
        public IOperation ShowCycleBeginFormOp()
        {
            // An operation that was armed and not cleared by Stop makes every Show…Op call throw.
            if (currentOp != CurrentOp.None)
                throw new Exception("Sequence error");

            currentOp = CurrentOp.ShowFormAtCycleBeginning;
            // The batch's water meter list is captured now. Run writes the chosen purchase order
            // into these entities.
            waterMeters = Sequences.ProcessData.BatchRslts.Batch.WaterMeters;
            return this;
        }

        /// <summary>
        /// Prepares operation of entering test begginning states.
        /// </summary>
        /// <param name="regReaders">The register readers.</param>
        /// <returns>The IOperation to be returned by the ProcedureProvider.</returns>
        public IOperation ShowTestStartFormOp(GenericDevices.IRegReader[] regReaders)
        {
            if (currentOp != CurrentOp.None)
                throw new Exception("Sequence error");

            currentOp = CurrentOp.EnterTestStartStates;
            this.regReaders = regReaders;
            return this;
        }

        /// <summary>
        /// Like ShowCycleEndFormOp, these return null and leave currentOp unchanged.
        /// </summary>
        public IOperation ShowAdvancedTestStartFormOp(GenericDevices.IRegReader[] regReaders, IList<Results.Entities.WaterMeter> waterMeters, bool isCondOp) { return null; }

        public IOperation ShowTestCollectFormOp(GenericDevices.IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi) { return null; }

        /// <summary>
        /// This form has no cycle end form; returns null, so the sequence adds no operation.
        /// </summary>
        public IOperation ShowCycleEndFormOp(IList<Results.Entities.WaterMeter> waterMeters) { return null; }

        /// <summary>
        /// Prepares operation of entering test end states.
        /// </summary>
        /// <param name="regReaders">The register readers.</param>
        /// <param name="refVolume">Expected change in indications.</param>
        /// <returns>The IOperation to be returned by the ProcedureProvider.</returns>
        public IOperation ShowTestEndFormOp(GenericDevices.IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi)
        {
            if (currentOp != CurrentOp.None)
                throw new Exception("Sequence error");

            currentOp = CurrentOp.EnterTestEndStates;
            this.regReaders = regReaders;
            this.refVolume = refVolume;
            this.errLimLo = errLimLo;
            this.errLimHi = errLimHi;

            return this;
        }

        /// <summary>
        /// Assigned only by ShowCycleBeginFormOp. OpenTestStartStatesDlg and Run read it, so a
        /// cycle-begin operation must have been armed on this instance before either uses it.
        /// </summary>
        private IList<Results.Entities.WaterMeter> waterMeters;
        private void OpenBeginningDlg(EntryForm myRef)
        {
            // The selected procedure's order name is passed as the preselection, or an empty
            // string when there is none. CycleBeginningForm treats empty as no preselection and
            // falls back to the history.
            myRef.modelessDlg = new CycleBeginningForm(Data.WMsCount, myRef.entryFormCfg,
              Sequences.ProcessData.SelectedProcedure.OrderInfo != null ? Sequences.ProcessData.SelectedProcedure.OrderInfo.POName : string.Empty);
            modelessDlg.Show();
        }

        private void OpenTestStartStatesDlg(EntryForm myRef)
        {
            myRef.modelessDlg = new TestStartEndForm(myRef.waterMeters.Count, myRef.regReaders, this.disabled);
            modelessDlg.Show();
        }

        private void OpenTestEndStatesDlg(EntryForm myRef)
        {
            // The start-state strings captured by Run after the start dialog are passed here
            // together with the reference volume and error limits.
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, myRef.wmStartStateStr, this.disabled, myRef.refVolume, myRef.errLimLo, myRef.errLimHi);
            modelessDlg.Show();
        }

        /// <summary>
        /// Brings up modeless dialog form of data entry.
        /// </summary>
        public void Start()
        {
            // The reset lets Run copy results of this operation even if an earlier operation on
            // this instance already copied its own.
            resultSaved = false;
            switch (currentOp)
            {
                case CurrentOp.ShowFormAtCycleBeginning:
                    // The dialog is skipped only when an order is already selected and the
                    // direction is S640. Example: an order is present but the direction is
                    // Forward_RL, so the dialog still opens.
                    if (Sequences.ProcessData.SelectedProcedure.OrderInfo == null || entryFormCfg.Direction != Direction.S640)
                        Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), new object[] { this });
                    else modelessDlg = null;                        // if order was selected by inbound link, do not show dialog
                    break;

                case CurrentOp.EnterTestStartStates:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestStartStatesDlg), new object[] { this });
                    break;

                case CurrentOp.EnterTestEndStates:
                    Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestEndStatesDlg), new object[] { this });
                    break;
            }
        }

        /// <summary>
        /// Waits until an event occurs. 
        /// In this case is does not wait for anything, returns immediately.
        /// </summary>
        /// <returns>Code of the event.</returns>
        public Event Run()
        {
            // In the skipped-dialog case every call writes the procedure's order name onto each
            // non-null water meter and reports closed, without setting resultSaved.
            if (currentOp == CurrentOp.ShowFormAtCycleBeginning && Sequences.ProcessData.SelectedProcedure.OrderInfo != null && entryFormCfg.Direction == Direction.S640) // no form was opened upon initialization of new cycle when order is selected by link
            {                
                for (int i = 0; i < waterMeters.Count; i++)
                {
                    if (waterMeters[i] == null) continue;
                    waterMeters[i].PurchaseOrder = Sequences.ProcessData.SelectedProcedure.OrderInfo.POName; //use of PO sent with link when show condensated form
                }
                return Event.ModelessFormClosed;
            }
            // While the dialog is open and not completed, callers keep polling. A dialog
            // force-closed with Cancel never completes, so this keeps being returned until Stop
            // clears modelessDlg.
            if (modelessDlg is GenericDevices.IHasCompleted && !(modelessDlg as GenericDevices.IHasCompleted).Completed)
                return Event.ModelessFormIsOpen;

            if (!resultSaved)
            {
                if (currentOp == CurrentOp.ShowFormAtCycleBeginning)
                {
                    CycleBeginningForm frm = modelessDlg as CycleBeginningForm;
                    if (frm != null)
                    {                        
                        // The bound is the smaller of the two counts. Example: a form count of 6
                        // with 4 water meters writes meters 0–3 only.
                        for (int i = 0; i < Math.Min(frm.WaterMetersCount, waterMeters.Count); i++)
                        {                         
                            if (waterMeters[i] == null || frm.PurchaseOrder == null) continue;
                            waterMeters[i].PurchaseOrder = frm.PurchaseOrder;
                        }
                    }
                }
                else if (modelessDlg is TestStartEndForm && currentOp == CurrentOp.EnterTestStartStates)
                {
                    // Copies up to the dialog's own count into arrays sized by Initialize.
                    TestStartEndForm frm = modelessDlg as TestStartEndForm;
                    if (frm != null)
                        for (int i = 0; i < frm.WaterMetersCount; i++)
                        {
                            wmStartState[i] = frm.WMStartState[i];
                            wmStartStateStr[i] = frm.WMStartStateStr[i];
                        }
                }
                else if (modelessDlg is TestStartEndForm && currentOp == CurrentOp.EnterTestEndStates)
                {
                    TestStartEndForm frm = modelessDlg as TestStartEndForm;
                    if (frm != null)
                        for (int i = 0; i < frm.WaterMetersCount; i++)
                            wmEndState[i] = frm.WMEndState[i];
                }
                resultSaved = true;
                // Dropping the dialog makes later Run calls return ModelessFormClosed without
                // copying, and makes Completed return true.
                modelessDlg = null;
            }
            return Event.ModelessFormClosed;
        }

        /// <summary>
        /// Cancels last started operation.
        /// </summary>
        public void Stop()
        {
            if (modelessDlg is GenericDevices.IHasCompleted)
            {
                // CycleBeginningForm listens on the bridge's CloseModelessFormHandler and closes
                // with Cancel when it is raised.
                Bridge.OnCloseModelessForm(this, null);
                modelessDlg = null;
            }

            // Returning to None is what lets the next Show…Op call be accepted.
            currentOp = CurrentOp.None;
        }

        #endregion
    }
}
