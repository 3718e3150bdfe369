/*
 * Drives the data-entry forms that an operator fills in around a test cycle and its tests, and
 * carries their results back into the water-meter records and state arrays. A sequence first calls
 * one Show…Op method, which records the current operation and its inputs and returns this object.
 * Start then opens the matching modeless form on the main window's thread. Run is polled: it
 * reports the form as open until the form completes, then copies the results once and drops the
 * form. Stop returns the object to idle so the next Show…Op call is accepted; Initialize must run
 * first to size the arrays.
 */
namespace MELSAVIA.Rig.DataEntry.Standard12
{
  using System;
  using System.Windows.Forms;
  using Generic;
  using GenericDevices;
  using log4net;
  using Results.Entities;
  using MELSAVIA.UiBridge;

  /// <summary>
  /// Adds IHasWMStatesForm to the base class, whose start, end and cycle-end state getters satisfy
  /// it.
  /// </summary>
  public class EntryForm : EntryFormNoStartEnd, IHasWMStatesForm
  {
    public EntryForm()
    {
    }

    public EntryForm(IComponentCfg cfg) : base(cfg) { }
  }

  public class EntryFormNoStartEnd : ComponentBase, IOperation, IDataEntry, IHasCycleBeginForm, IHasCycleEndForm
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(EntryFormNoStartEnd));

    private readonly EntryFormCfg entryFormCfg;
    private IRegReader[] regReaders;
    /// <summary>
    /// Per-meter flags taken from the cycle-beginning form; Start does not reset them, so they
    /// still exclude meters when the test start and end forms are later read.
    /// </summary>
    private bool[] disabled;
    private string[] wmCycleEndState;
    private double[] wmStartState;
    private double[] wmEndState;
    /// <summary>
    /// Start readings as text, kept so the test-end form can be built from them.
    /// </summary>
    private string[] wmStartStateStr;
    /// <summary>
    /// Form opened by Start; Run sets it to null after saving results, and Stop does the same after
    /// closing it.
    /// </summary>
    private Form modelessDlg;
    private double refVolume;
    private double errLimLo;
    private double errLimHi;
    /// <summary>
    /// Keeps Run from copying results more than once per Start; later calls just return
    /// ModelessFormClosed.
    /// </summary>
    private bool resultSaved = false;
    private System.Collections.Generic.IList<WaterMeter> waterMeters;

    public enum CurrentOp
    {
      None,
      ShowFormAtCycleBeginning,
      ShowFormAtCycleEnd,
      EnterTestStartStates,
      EnterTestEndStates
    }

    /// <summary>
    /// None means idle; every Show…Op throws unless it is None, and only Stop sets it back.
    /// </summary>
    private CurrentOp currentOp;

    /// <summary>
    /// Signature used with Invoke so the forms are created on the main window's thread.
    /// </summary>
    private delegate void EntryFormDlgt(EntryFormNoStartEnd myRef);

    public override string ToString()
    {
      return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
    }

    public bool UsesCameras()
    {
      return false;
    }

#region IHasWMStatesForm Members
	/// <summary>
	/// wm cycle end state string
	/// </summary>
    public string WMCycleEndState(int wmNr) { return (0 <= wmNr && wmNr < wmCycleEndState.Length) ? wmCycleEndState[wmNr] : string.Empty; }
	/// <summary>
	/// wm register value at start state
	/// </summary>

    public double WMStartState(int wmNr) { return (0 <= wmNr && wmNr < wmStartState.Length) ? wmStartState[wmNr] : 0.0; }
	/// <summary>
	/// wm register value at end state
	/// </summary>

    public double WMEndState(int wmNr) { return (0 <= wmNr && wmNr < wmEndState.Length) ? wmEndState[wmNr] : 0.0; }

    public bool Completed 
	{
      get 
	  {
        // Reports true when there is no form, or when the form does not implement IHasCompleted.
        return !(modelessDlg is IHasCompleted) ? true : (modelessDlg as IHasCompleted).Completed;
      }
    }
    #endregion

    public EntryFormNoStartEnd()
    {
    }

    public EntryFormNoStartEnd(IComponentCfg cfg)
      : base(cfg)
    {
      // Null if cfg is some other type; Start and Run read entryFormCfg without a check, so cfg
      // must be an EntryFormCfg.
      entryFormCfg = cfg as EntryFormCfg;
    }

    public override void Initialize()
    {
      // Every array has Data.WMsCount slots, and meter i uses index i in each one.
      disabled = new bool[Data.WMsCount];
      wmStartState = new double[Data.WMsCount];
      wmStartStateStr = new string[Data.WMsCount];
      wmEndState = new double[Data.WMsCount];
      wmCycleEndState = new string[Data.WMsCount];

      currentOp = CurrentOp.None;

      log.FatalFormat("{0} initialized: {1}", Name, this);
    }

    public IOperation ShowCycleBeginFormOp()
    {
      if (currentOp != CurrentOp.None) throw new Exception("Sequence error");

      currentOp = CurrentOp.ShowFormAtCycleBeginning;
      // The cycle-beginning form edits the current batch's meters rather than a list passed in.
      waterMeters = MELSAVIA.Rig.Sequences.ProcessData.BatchRslts.Batch.WaterMeters;
      return this;
    }

    public IOperation ShowCycleEndFormOp(System.Collections.Generic.IList<WaterMeter> waterMeters)
    {
      if (currentOp != CurrentOp.None) throw new Exception("Sequence error");

      currentOp = CurrentOp.ShowFormAtCycleEnd;
      this.waterMeters = waterMeters;
      return this;
    }

    public IOperation ShowTestStartFormOp(IRegReader[] regReaders)
    {
      if (currentOp != CurrentOp.None) throw new Exception("Sequence error");

      currentOp = CurrentOp.EnterTestStartStates;
      this.regReaders = regReaders;
      return this;
    }

    public IOperation ShowAdvancedTestStartFormOp(IRegReader[] regReaders, System.Collections.Generic.IList<WaterMeter> waterMeters, bool isCondOp)
    {
      return null;
    }

    public IOperation ShowTestCollectFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi)
    {
      return null;
    }

    public IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi)
    {
      if (currentOp != CurrentOp.None) throw new Exception("Sequence error");

      currentOp = CurrentOp.EnterTestEndStates;
      this.regReaders = regReaders;
      this.refVolume = refVolume;
      this.errLimLo = errLimLo;
      this.errLimHi = errLimHi;
      return this;
    }

    private void OpenBeginningDlg(EntryFormNoStartEnd myRef)
    {
      // Start passes this as myRef, so modelessDlg on the next line is the form just assigned.
      myRef.modelessDlg = new CycleBeginningForm(myRef.waterMeters, entryFormCfg.EnterSerialNrsAtTheEnd, entryFormCfg.AlrenoExtensions, entryFormCfg.PlusKeyIsOK);
      modelessDlg.Show();
    }

    private void OpenEndDlg(EntryFormNoStartEnd myRef)
    {
      myRef.modelessDlg = new CycleEndForm(Data.WMsCount);
      modelessDlg.Show();
    }

    private void OpenTestStartStatesDlg(EntryFormNoStartEnd myRef)
    {
      myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, disabled);
      modelessDlg.Show();
    }

    private void OpenTestEndStatesDlg(EntryFormNoStartEnd myRef)
    {
      // Unlike the start form, this one also gets the saved start texts, the reference volume and
      // the error limits.
      myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, wmStartStateStr, disabled, refVolume, errLimLo, errLimHi);
      modelessDlg.Show();
    }

    public void Start()
    {
      resultSaved = false;

      // With EnterSerialNrsAtTheEnd set, the beginning operation opens nothing and the end
      // operation opens the beginning form instead. Without it, the beginning form opens first,
      // and the end form opens only when ShowCycleEndForm is set. If no form opens, modelessDlg
      // stays null and Run saves at once.
      switch (currentOp)
      {
        default: return;

        case CurrentOp.ShowFormAtCycleBeginning:
          if (!entryFormCfg.EnterSerialNrsAtTheEnd)
          {
            Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), new object[] { this });
          }
          break;

        case CurrentOp.ShowFormAtCycleEnd:
          if (entryFormCfg.EnterSerialNrsAtTheEnd)
          {
            Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), new object[] { this });
          }
          else if (entryFormCfg.ShowCycleEndForm)
          {
            Program.MainWnd.Invoke(new EntryFormDlgt(OpenEndDlg), new object[] { this });
          }
          break;

        case CurrentOp.EnterTestStartStates:
          Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestStartStatesDlg), new object[] { this });
          break;

        case CurrentOp.EnterTestEndStates:
          Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestEndStatesDlg), new object[] { this });
          break;
      }
    }

    public Event Run()
    {
      // wait for form to close
      if (modelessDlg is IHasCompleted && !((modelessDlg as IHasCompleted).Completed)) return Event.ModelessFormIsOpen;

      if (!resultSaved)
      {
        // This condition matches the cases in which Start opened a CycleBeginningForm.
        if ((!entryFormCfg.EnterSerialNrsAtTheEnd && currentOp == CurrentOp.ShowFormAtCycleBeginning) ||
          (entryFormCfg.EnterSerialNrsAtTheEnd && currentOp == CurrentOp.ShowFormAtCycleEnd))
        {
          CycleBeginningForm dlg = modelessDlg as CycleBeginningForm;

          if (dlg != null)
          {
            // Copies only rows that exist on both sides. For example, 12 form rows and 10 meters
            // give 10 copies.
            for (int i = 0; i < Math.Min(dlg.WaterMetersCount, waterMeters.Count); i++)
            {
              if (waterMeters[i] != null)
              {
                // Writes the disabled flag to both the meter and the local array, so later test
                // forms skip that meter.
                waterMeters[i].Disabled = disabled[i] = dlg.Disabled[i];
                waterMeters[i].SerialNr = dlg.SNText[i];
                // A null purchase order leaves the meter's existing value unchanged.
                if (dlg.PurchaseOrder != null) waterMeters[i].PurchaseOrder = dlg.PurchaseOrder;
              }
            }
          }
        }
        else if (entryFormCfg.ShowCycleEndForm && currentOp == CurrentOp.ShowFormAtCycleEnd)
        {
          CycleEndForm dlg = modelessDlg as CycleEndForm;

          // If there is no form, n stays at the meter count and every meter's end state is set to
          // an empty string.
          int n = waterMeters.Count;
          if (dlg != null && n > dlg.WaterMetersCount) n = dlg.WaterMetersCount;

          for (int i = 0; i < n; i++)
          {
            if (waterMeters[i] != null)
            {
              wmCycleEndState[i] = waterMeters[i].EndState = dlg != null ? dlg.EndStateText[i] : string.Empty;
            }
          }
        }
        else if (modelessDlg is TestStartEndForm && currentOp == CurrentOp.EnterTestStartStates)
        {
          var dlg = modelessDlg as TestStartEndForm;
          if (dlg != null)
          {
            // An index past the end of disabled or regReaders counts as enabled with a reader. For
            // example, with 8 readers, meter 9 is still copied.
            for (int i = 0; i < dlg.WaterMetersCount; i++)
              if (i >= disabled.Length || !disabled[i])
                if (i >= regReaders.Length || regReaders[i] != null)
                {
                  wmStartState[i] = dlg.WMStartState[i];
                  wmStartStateStr[i] = dlg.WMStartStateStr[i];
                }
          }
        }
        else if (modelessDlg is TestStartEndForm && currentOp == CurrentOp.EnterTestEndStates)
        {
          var dlg = modelessDlg as TestStartEndForm;
          if (dlg != null)
          {
            for (int i = 0; i < dlg.WaterMetersCount; i++)
              if (i >= disabled.Length || !disabled[i])
                if (i >= regReaders.Length || regReaders[i] != null)
                {
                  wmEndState[i] = dlg.WMEndState[i];
                }
          }
        }

        // Marks the results as saved and drops the form, so later polls skip the copy and
        // Completed reports true.
        resultSaved = true;
        modelessDlg = null;
      }

      return Event.ModelessFormClosed;
    }

    public void Stop()
    {
      // Notifies the bridge only when a form is still referenced, meaning results were not saved
      // yet.
      if (modelessDlg is IHasCompleted)
      {
        Bridge.OnCloseModelessForm(this, null);
        modelessDlg = null;
      }
      currentOp = CurrentOp.None;
    }
  }
}
