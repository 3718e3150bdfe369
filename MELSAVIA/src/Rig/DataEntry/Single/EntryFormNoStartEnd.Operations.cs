/*
 * Runs a data-entry component as a sequence operation that shows one modeless form at a time. A
 * Show*Op call picks the form by setting currentOp, and it only succeeds while currentOp is None.
 * Start then opens the form on the main window thread. The sequence polls Run, which returns
 * ModelessFormIsOpen until the form reports Completed; Run then copies the entered values into the
 * water meters and the per-meter arrays exactly once. Stop closes any form that is still open and
 * resets currentOp to None so that the next Show*Op call is accepted. WMStartState and WMEndState
 * read the stored values back later.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using log4net;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.DataEntry.Single
{
	public partial class EntryFormNoStartEnd : ComponentBase, IOperation, IDataEntry, IHasCycleBeginForm, IHasCycleEndForm
	{
		static readonly ILog log = LogManager.GetLogger(typeof(EntryFormNoStartEnd));

		readonly EntryFormCfg entryFormCfg;

		IRegReader[] regReaders;

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		/// <summary>
		/// The pending form. None is the only state in which a new Show*Op call is allowed.
		/// </summary>
		public enum CurrentOp
		{
			None,
			ShowFormAtCycleBeginning,
			ShowFormAtCycleEnd,
			EnterTestStartStates,
			EnterTestEndStates,
		}

		/// <summary>
		/// Filled from the cycle-beginning form and passed on to the test forms, so meters disabled
		/// there get no input boxes.
		/// </summary>
		private bool[] disabled;
		private string[] wmCycleEndState;
		private double[] wmStartState;
		private double[] wmEndState;
		/// <summary>
		/// The start readings exactly as typed. The end-state form shows them again next to each
		/// end box.
		/// </summary>
		private string[] wmStartStateStr;
		private Form modelessDlg;
		private double refVolume;
		private double errLimLo;
		private double errLimHi;
		/// <summary>
		/// Guards Run so results are copied only once per Start, even if Run is polled again
		/// afterwards.
		/// </summary>
		private bool resultSaved;
		private IList<WaterMeter> waterMeters;
		private CurrentOp currentOp;

		public bool UsesCameras() => false;

		/// <summary>
		/// Used with Invoke so that each Open*Dlg method builds and shows its form on the main
		/// window's UI thread.
		/// </summary>
		private delegate void EntryFormDlgt(EntryFormNoStartEnd myRef);

		public EntryFormNoStartEnd()
		{
		}

		public EntryFormNoStartEnd(IComponentCfg cfg) : base(cfg)
		{
			entryFormCfg = cfg as EntryFormCfg;
		}

		/// <summary>
		/// Sizes every per-meter array to Data.WMsCount. It must run before any Show*Op call or
		/// Run, because those index these arrays.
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

		/// <summary>
		/// Takes its meter list from the current batch results. ShowCycleEndFormOp instead takes
		/// the list from its caller.
		/// </summary>
		public IOperation ShowCycleBeginFormOp()
		{
			if (currentOp != CurrentOp.None)
				throw new Exception("Sequence error");
			currentOp = CurrentOp.ShowFormAtCycleBeginning;
			waterMeters = ProcessData.BatchRslts.Batch.WaterMeters;
			return this;
		}

		public IOperation ShowCycleEndFormOp(IList<WaterMeter> waterMeters)
		{
			if (currentOp != CurrentOp.None)
				throw new Exception("Sequence error");
			currentOp = CurrentOp.ShowFormAtCycleEnd;
			this.waterMeters = waterMeters;
			return this;
		}

		public IOperation ShowTestStartFormOp(IRegReader[] regReaders)
		{
			if (currentOp != CurrentOp.None)
				throw new Exception("Sequence error");
			currentOp = CurrentOp.EnterTestStartStates;
			this.regReaders = regReaders;
			return this;
		}

		public IOperation ShowAdvancedTestStartFormOp(IRegReader[] regReaders, IList<WaterMeter> waterMeters, bool isCondOp)
		{
			return null;
		}

		public IOperation ShowTestCollectFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi)
		{
			return null;
		}

		/// <summary>
		/// Stores the reference volume and error limits that the end-state form uses to flag
		/// readings outside the limits.
		/// </summary>
		public IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi)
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

		private void OpenBeginningDlg(EntryFormNoStartEnd myRef)
		{
			myRef.modelessDlg = new CycleBeginningForm(Data.WMsCount);
			modelessDlg.Show();
		}

		private void OpenEndDlg(EntryFormNoStartEnd myRef)
		{
			myRef.modelessDlg = new CycleEndForm(Data.WMsCount, Data.LineSize);
			modelessDlg.Show();
		}

		private void OpenTestStartStatesDlg(EntryFormNoStartEnd myRef)
		{
			myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, Data.LineSize, regReaders, disabled);
			modelessDlg.Show();
		}

		private void OpenTestEndStatesDlg(EntryFormNoStartEnd myRef)
		{
			myRef.modelessDlg = new Single.TestStartEndForm(Data.WMsCount, Data.LineSize, regReaders, wmStartStateStr, disabled, refVolume, errLimLo, errLimHi);
			modelessDlg.Show();
		}

		/// <summary>
		/// Shows modeless form. Completes immediately after showing the form.
		/// </summary>
		public void Start()
		{
			// A switch without a matching case returns early, so no form is opened and Run reports
			// the form closed on its first poll.
			resultSaved = false;
			switch (currentOp)
			{
			default:
				return;
			case CurrentOp.ShowFormAtCycleBeginning:
				if (false == entryFormCfg.EnterSerialNrsAtTheEnd)
					Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), this);
				break;
			// When EnterSerialNrsAtTheEnd is set, the serial-number form moves from cycle
			// beginning to cycle end and replaces the end-state form. When neither flag is set, no
			// form is shown.
			case CurrentOp.ShowFormAtCycleEnd:
				if (entryFormCfg.EnterSerialNrsAtTheEnd)
					Program.MainWnd.Invoke(new EntryFormDlgt(OpenBeginningDlg), this);
				else if (entryFormCfg.ShowCycleEndForm)
					Program.MainWnd.Invoke(new EntryFormDlgt(OpenEndDlg), this);
				break;
			case CurrentOp.EnterTestStartStates:
				Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestStartStatesDlg), this);
				return;
			case CurrentOp.EnterTestEndStates:
				Program.MainWnd.Invoke(new EntryFormDlgt(OpenTestEndStatesDlg), this);
				break;
			}
		}

		/// <summary>
		/// Returns the Event.ModelessFormIsOpen while the modeless form is not completed by the user.
		/// When completed returns data entered by the user.
		/// </summary>
		public Event Run()
		{
			// A null or already-cleared form is not IHasCompleted, so the check falls through and
			// the stored results are handled at once.
			if (modelessDlg is IHasCompleted && false == (modelessDlg as IHasCompleted).Completed)
				return Event.ModelessFormIsOpen;
			if (!resultSaved)
			{
				// !!!the BeginningForm must be used instead of the EndForm when EnterSerialNrsAtTheEnd is set
				if ((entryFormCfg.EnterSerialNrsAtTheEnd && currentOp == CurrentOp.ShowFormAtCycleEnd)
				|| (false == entryFormCfg.EnterSerialNrsAtTheEnd && currentOp == CurrentOp.ShowFormAtCycleBeginning))
				{
					// The loop stops at the shorter of the form's meter count and the meter list.
					// Null entries in the list keep their previous values.
					if (modelessDlg is CycleBeginningForm cycleBeginningForm)
					{
						for (int i = 0; i < Math.Min(cycleBeginningForm.WaterMetersCount, waterMeters.Count); ++i)
						{
							if (null == waterMeters[i])
								continue;
							waterMeters[i].Disabled = disabled[i] = cycleBeginningForm.Disabled[i];
							waterMeters[i].SerialNr = cycleBeginningForm.SNText[i];
							if( null != cycleBeginningForm.PurchaseOrder )
								waterMeters[i].PurchaseOrder = cycleBeginningForm.PurchaseOrder;
						}
					}
				}
				else if (entryFormCfg.ShowCycleEndForm && currentOp == CurrentOp.ShowFormAtCycleEnd)
				{
					// If the form is not a CycleEndForm, every end state becomes an empty string.
					// Otherwise at most the form's meter count is copied; for example, 10 meters
					// with an 8-meter form copy only indices 0 to 7.
					CycleEndForm form = modelessDlg as CycleEndForm;
					var count = waterMeters.Count;
					if ((null != form) && (count > form.WaterMetersCount))
						count = form.WaterMetersCount;
					for (int i = 0; i < count; ++i)
					{
						if (null == waterMeters[i])
							continue;
						wmCycleEndState[i] = waterMeters[i].EndState = (null == form ? String.Empty : form.EndStateText[i]);
					}
				}
				else if ((modelessDlg is TestStartEndForm) && currentOp == CurrentOp.EnterTestStartStates)
				{
					TestStartEndForm dlg = modelessDlg as TestStartEndForm;
					for (int i = 0; i < dlg.WaterMetersCount; ++i)
					{
						// A meter is skipped when it is disabled or has a null reader. Indices
						// past either array are not skipped.
						if ((i < disabled.Length) && disabled[i])
							continue;
						if ((i < regReaders.Length) && (null == regReaders[i]))
							continue;
						wmStartState[i] = dlg.WMStartState[i];
						wmStartStateStr[i] = dlg.WMStartStateStr[i];
					}
				}
				else if ((modelessDlg is TestStartEndForm) && currentOp == CurrentOp.EnterTestEndStates)
				{
					TestStartEndForm dlg = modelessDlg as TestStartEndForm;
					for (int i = 0; i < dlg.WaterMetersCount; ++i)
					{
						if ((i < disabled.Length) && disabled[i])
							continue;
						if ((i < regReaders.Length) && (null == regReaders[i]))
							continue;
						wmEndState[i] = dlg.WMEndState[i];
					}
				}
				// Dropping the form reference makes later Run polls return at once, and lets Stop
				// skip the forced close.
				resultSaved = true;
				modelessDlg = null;
			}
			return Event.ModelessFormClosed;
		}

		/// <summary>
		/// Forces a close only while an unfinished or unsaved form is still referenced. It always
		/// resets currentOp for the next operation.
		/// </summary>
		public void Stop()
		{
			if (modelessDlg is IHasCompleted)
			{
				Bridge.OnCloseModelessForm(this, null);
				modelessDlg = null;
			}
			currentOp = CurrentOp.None;
		}

		/// <summary>
		/// Any index outside the array, including a negative one, reads as 0.0.
		/// </summary>
		public double WMStartState(int wmNr)
		{
			if ((wmNr < 0) || (wmStartState.Length <= wmNr))
				return 0.0;
			return wmStartState[wmNr];
		}

		public double WMEndState(int wmNr)
		{
			if ((wmNr < 0) || (wmEndState.Length <= wmNr))
				return 0.0;
			return wmEndState[wmNr];
		}

		/// <summary>
		/// Reports true when no completable form is referenced, so a step without a form finishes
		/// immediately.
		/// </summary>
		public bool Completed {
			get
			{
				if (modelessDlg is IHasCompleted)
					return (modelessDlg as IHasCompleted).Completed;
				return true;
			}
		}
	}
}
