/*
 * Runs the operator data entry dialogs of a test rig as sequence operations. A Show...Op method
 * records the pending operation and its inputs and returns this object, Start opens the matching
 * modeless form on the main window's thread, and Run is polled until the form reports Completed,
 * then copies its entries once into the per-meter arrays and WaterMeter records. Stop closes a
 * still-open form and returns to no operation; every Show...Op throws while an operation is
 * pending, so Stop must run between two operations. Initialize sizes the per-meter arrays to
 * Data.WMsCount and must come before any of this.
 */
using System;
using System.Collections.Generic;

using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;



namespace MELSAVIA.Rig.DataEntry.Standard24
{
	public class EntryFormNoStartEnd : ComponentBase, IOperation, IDataEntry, IHasCycleBeginForm, IHasCycleEndForm
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(EntryFormNoStartEnd));
		private readonly EntryFormCfg              entryFormCfg;

		/// <summary>
		/// Per-meter register readers of the current test; a null entry marks a meter that is not
		/// in the test.
		/// </summary>
		private         IRegReader[]                   regReaders;
		/// <summary>
		/// Meters disabled on the serial number form; their test start and end values are not
		/// copied.
		/// </summary>
		private         bool[]                         disabled;
		/// <summary>
		/// Per-meter numeric and text states filled by Run; the start texts are later handed to the
		/// end form.
		/// </summary>
		private         double[]                       wmStartState;
		private         string[]                       wmStartStateStr;
		private         double[]                       wmEndState;
		private         string[]                       wmEndStateStr;
        /// <summary>
        /// When set, Run reports ConditionNotMet/ConditionMet instead of form open/closed; only the
        /// advanced start operation can set it.
        /// </summary>
        private         bool                           isConditionOp;
        private         System.Windows.Forms.Form      modelessDlg;   //	each operation uses its own dialog
		private         Common.Unit                    volumeUnit;    //  required from TestStartForm
		private         double                         refVolume;
		private         double                         errLimLo, errLimHi;
		/// <summary>
		/// Cleared by Start and set once Run has copied the results, so the copy happens only once
		/// per Start.
		/// </summary>
		private         bool                           resultSaved;


        private IList<WaterMeter> waterMeters;
        #region operation

        public enum CurrentOp { None, ShowFormAtCycleBeginning, ShowFormAtCycleEnd, EnterTestStartStates, EnterAdvancedTestStartStates, EnterTestEndStates };
		/// <summary>
		/// None means idle: each Show...Op requires it and Stop restores it.
		/// </summary>
		private CurrentOp currentOp = CurrentOp.None;

		#endregion

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		public bool UsesCameras()
		{
			return false;
		}


		public double WMStartState(int wmNr)
		{
			// An out-of-range meter number gives 0; e.g. with 6 meters, wmNr 6 returns 0.
			if(wmNr < 0 || wmNr >= wmStartState.Length)
			{
				return 0;
			}
			return wmStartState[wmNr];
		}


		public double WMEndState(int wmNr)
		{
			if(wmNr < 0 || wmNr >= wmEndState.Length)
			{
				return 0;
			}
			return wmEndState[wmNr];
		}


		public string WMEndStateStr(int wmNr)
		{
			// Out-of-range numbers give an empty string; slots never filled return null.
			if(wmNr < 0 || wmNr >= wmEndStateStr.Length)
			{
				return string.Empty;
			}
			return wmEndStateStr[wmNr];
		}

		/// <summary>
		/// The cycle end state is the end state text entered in the cycle end form, the same
		/// value WMEndStateStr returns.
		/// </summary>
		public string WMCycleEndState(int wmNr)
		{
			return WMEndStateStr(wmNr);
		}

        private delegate void EntryFormDlgt(EntryFormNoStartEnd myRef);

        public bool Completed
        {
            get
            {
                // With no IHasCompleted form held, including after Run has dropped it, this
                // reports true.
                if (!(modelessDlg is IHasCompleted)) { return true; }
                return (modelessDlg as IHasCompleted).Completed;
            }
        }


        public EntryFormNoStartEnd() { }


        public EntryFormNoStartEnd(IComponentCfg cfg) : base(cfg)
		{
			this.entryFormCfg = cfg as EntryFormCfg;
		}


        public override void Initialize()
		{
			// Reallocates every per-meter array, discarding earlier entries.
			this.disabled       = new bool[Data.WMsCount];
			this.wmStartState   = new double[Data.WMsCount];
			this.wmStartStateStr = new string[Data.WMsCount];
			this.wmEndState     = new double[Data.WMsCount];
			this.wmEndStateStr  = new string[Data.WMsCount];

            if (ProcessData.BenchInfo != null)
            {
                volumeUnit = (Common.Unit)ProcessData.BenchInfo.VolumeUnit;
            }
            else
            {
                // Without bench info the volume unit falls back to litres.
                volumeUnit = Common.Unit.L;
            }

            currentOp = CurrentOp.None;

			log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        //==========================================

        public IOperation ShowCycleBeginFormOp()
        {
			if(currentOp != CurrentOp.None)
			{
				throw new Exception("Sequence error");
			}

			currentOp   = CurrentOp.ShowFormAtCycleBeginning;
            isConditionOp = false;
            // The beginning form's entries go into the current batch's meters rather than a passed
            // list.
            waterMeters = ProcessData.BatchRslts.Batch.WaterMeters;

            return this;
        }

        public IOperation ShowCycleEndFormOp(IList<WaterMeter> waterMeters)
        {
			if(currentOp != CurrentOp.None)
			{
				throw new Exception("Sequence error");
			}

			currentOp   = CurrentOp.ShowFormAtCycleEnd;                   
            isConditionOp = false;
            this.waterMeters = waterMeters;

            return this;
        }


        public IOperation ShowTestStartFormOp(IRegReader[] regReaders)
		{
			if(currentOp != CurrentOp.None)
			{
				throw new Exception("Sequence error");
			}

			currentOp    = CurrentOp.EnterTestStartStates;
            isConditionOp = false;
            this.regReaders  = regReaders;

			return this;
		}


        public IOperation ShowAdvancedTestStartFormOp(IRegReader[] regReaders, IList<WaterMeter> waterMeters, bool isConditionOp = false)
        {
			if(currentOp != CurrentOp.None)
			{
				throw new Exception("Sequence error");
			}

			currentOp       = CurrentOp.EnterAdvancedTestStartStates;
			this.isConditionOp  = isConditionOp;
			this.regReaders     = regReaders;
            this.waterMeters    = waterMeters;

            return this;
        }


        public IOperation ShowTestCollectFormOp(IRegReader[] regReaders, double volumeRef, double errLimLo, double errLimHi)
		{
			//	not used here
			return null;
		}


        public IOperation ShowTestEndFormOp(IRegReader[] regReaders, double refVolume, double errLimLo, double errLimHi)
		{
			// The reference volume and error limits are kept for the end form.
			if(currentOp != CurrentOp.None)
			{
				throw new Exception("Sequence error");
			}

			currentOp    = CurrentOp.EnterTestEndStates;
            isConditionOp = false;
            this.regReaders  = regReaders;
			this.refVolume   = refVolume;
			this.errLimLo    = errLimLo;
			this.errLimHi    = errLimHi;

			return this;
		}


		#region functions controling the form

		private void OpenBeginningDlg(EntryFormNoStartEnd myRef)
		{
			// Called on the UI thread through Invoke; the form is stored before Show so Run and
			// Stop can see it.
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
			myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, myRef.disabled, entryFormCfg.CloseFormKeys, volumeUnit);
            modelessDlg.Show();
		}


        private void OpenAdvancedTestStartStatesDlg(EntryFormNoStartEnd myRef)
        {
            // Prefills end state texts only when the counts match exactly; e.g. 6 slots and 5
            // meters leave them unchanged.
            if (wmEndStateStr.Length == waterMeters.Count)
            {
                for (int n = 0; n < waterMeters.Count; n++)
                {
                    wmEndStateStr[n] = waterMeters[n].EndState;
                }
            }
            myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, wmEndStateStr, myRef.disabled);
            modelessDlg.Show();
        }


        private void OpenTestEndStatesDlg(EntryFormNoStartEnd myRef)
		{
			// Uses the start texts entered earlier, so Initialize must not run between the start
			// and end operations.
			myRef.modelessDlg = new TestStartEndForm(Data.WMsCount, myRef.regReaders, wmStartStateStr, disabled, refVolume, errLimLo, errLimHi, volumeUnit);
			modelessDlg.Show();
		}

        #endregion

        #region IOperation functions

        /// <summary>
        /// EnterSerialNrsAtTheEnd moves the serial number form from the cycle beginning to the
        /// cycle end, where it replaces the cycle end form; otherwise the end form opens only when
        /// ShowCycleEndForm is set. When no form opens, Run finds nothing pending and reports
        /// closed on its first call.
        /// </summary>
        public void Start()
		{
			this.resultSaved = false;


			switch(currentOp)
			{
				case CurrentOp.ShowFormAtCycleBeginning:
					if(!entryFormCfg.EnterSerialNrsAtTheEnd)
					{
						// Invoke blocks until the form is shown, so modelessDlg is set when Start
						// returns.
						Program.MainWnd.Invoke(new EntryFormDlgt(this.OpenBeginningDlg), this);
					}
					break;
				case CurrentOp.ShowFormAtCycleEnd:
					if(entryFormCfg.EnterSerialNrsAtTheEnd)
					{
						Program.MainWnd.Invoke(new EntryFormDlgt(this.OpenBeginningDlg), this);
					}
					else if(entryFormCfg.ShowCycleEndForm)
					{
						Program.MainWnd.Invoke(new EntryFormDlgt(this.OpenEndDlg), this);
					}
					break;
				case CurrentOp.EnterTestStartStates:
					Program.MainWnd.Invoke(new EntryFormDlgt(this.OpenTestStartStatesDlg), this);
					break;

				case CurrentOp.EnterAdvancedTestStartStates:
					Program.MainWnd.Invoke(new EntryFormDlgt(this.OpenAdvancedTestStartStatesDlg), this);
					break;

				case CurrentOp.EnterTestEndStates:
					Program.MainWnd.Invoke(new EntryFormDlgt(this.OpenTestEndStatesDlg), this);
					break;
			}
		}
		
		
		/// <summary>
		/// While the form is incomplete, returns the open (or condition-not-met) event; afterwards
		/// it copies the entries once, drops the form, and returns closed (or condition met) on
		/// this and later calls.
		/// </summary>
		public Event Run()
		{
			if(modelessDlg is IHasCompleted && !(modelessDlg as IHasCompleted).Completed)
			{
                
				if (!isConditionOp) { return Event.ModelessFormIsOpen; }
                else { return Event.ConditionNotMet; }
			}

			if(!resultSaved)
			{
				if( (!entryFormCfg.EnterSerialNrsAtTheEnd && currentOp == CurrentOp.ShowFormAtCycleBeginning) ||
						 (entryFormCfg.EnterSerialNrsAtTheEnd && currentOp == CurrentOp.ShowFormAtCycleEnd) )
				{
					CycleBeginningForm dlg = modelessDlg as CycleBeginningForm;
                    if (dlg != null)
                    {
                        // Copies only as many meters as both the form and the list hold; e.g. a
                        // form of 8 and a list of 6 copy 6. Null meters are skipped.
                        int wmsCount = System.Math.Min(dlg.WaterMetersCount, waterMeters.Count);
                        for (int i = 0; i < wmsCount; i++)
                        {
                            if (waterMeters[i] != null)
                            {
                                // The disabled flag is also kept locally, so later test start and
                                // end copies skip these meters.
                                waterMeters[i].Disabled = disabled[i] = dlg.Disabled[i];
                                waterMeters[i].SerialNr = dlg.SNText[i];
                                // The purchase order is overwritten only when the form provides
                                // one.
                                if (dlg.PurchaseOrder != null)  //  8933
                                {
                                    waterMeters[i].PurchaseOrder = dlg.PurchaseOrder;
                                }
                            }
                        }
                    }
				}
                else if(entryFormCfg.ShowCycleEndForm && currentOp == CurrentOp.ShowFormAtCycleEnd)
                {
					CycleEndForm dlg = modelessDlg as CycleEndForm;

                    int                 cnt = waterMeters.Count;
                    if (dlg != null) { if (cnt > dlg.WMsCount) { cnt = dlg.WMsCount; } }

                    for (int i = 0; i < cnt; i++)
                    {
                        if (waterMeters[i] != null)
                        {
                            // Without a form, each non-null meter gets an empty end state.
                            wmEndStateStr[i] = waterMeters[i].EndState = dlg != null ? dlg.EndStateText[i] : string.Empty;
                        }
                    }
                }
				else if(modelessDlg is TestStartEndForm && (currentOp == CurrentOp.EnterTestStartStates || currentOp == CurrentOp.EnterAdvancedTestStartStates))
				{
					TestStartEndForm dlg = modelessDlg as TestStartEndForm;
					if(dlg != null)
					{
						// The unit chosen in the form is kept and used for the next form opened.
						volumeUnit = dlg.VolumeUnit;
						for(int i = 0; i < dlg.WaterMetersCount; i++)
						{
							// A meter is copied unless it is disabled, and only if its reader is
							// non-null; indexes past either array are copied anyway.
							if(i >= disabled.Length || !disabled[i])    //  7415
							{
                           		if(i >= regReaders.Length || regReaders[i] != null)  // this WM is in the test
								{
									wmStartState[i] = dlg.WMStartState[i];
									wmStartStateStr[i] = dlg.WMStartStateStr[i];
								}
							}
						}
					}
				}
				else if(modelessDlg is TestStartEndForm && currentOp == CurrentOp.EnterTestEndStates)
				{
					TestStartEndForm dlg = modelessDlg as TestStartEndForm;
					if(dlg != null)
					{
						volumeUnit = dlg.VolumeUnit;
						for(int i = 0; i < dlg.WaterMetersCount; i++)
						{
							if(i >= disabled.Length || !disabled[i])    //  7415
							{
                            	if(i >= regReaders.Length || regReaders[i] != null)  // this WM is in the test
								{
									wmEndState[i] = dlg.WMEndState[i];
									// ShowTestEndFormOp does not set waterMeters, so this writes
									// into the list from the previous operation.
									waterMeters[i].EndState = wmEndStateStr[i] = dlg.WMEndStateStr[i];
								}
							}
						}
					}
				}
				resultSaved = true;
				// Dropping the form makes Completed report true and lets Stop skip closing it.
				modelessDlg = null;
			}

            if (!isConditionOp) { return Event.ModelessFormClosed; }
            else { return Event.ConditionMet; }
        }


		/// <summary>
		/// Asks the UI bridge to close a form that is still held, then returns to None in every
		/// case.
		/// </summary>
		public void Stop()
		{
			if(modelessDlg is IHasCompleted)
			{
		        Bridge.OnCloseModelessForm(this, null);

				modelessDlg = null;
			}
			currentOp = CurrentOp.None;
        }

		#endregion
	}

}   //  namespace
