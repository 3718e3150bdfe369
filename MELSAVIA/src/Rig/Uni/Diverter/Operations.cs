/*
 * Two state-machine operations for the Uni diverter. ReadDiverterStateOp waits a set delay and
 * then reports the diverter's digital input as ToSink or ToTank. SwitchDiverterOp sends the switch
 * command from Start, and its Run reports ConditionMet right away without waiting for any
 * feedback.
 */
using System;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Uni.Diverter
{
	public class ReadDiverterStateOp : IOperation
	{
		readonly Diverter div;
		readonly int delay;
		int startTime;
        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MELSAVIA.Rig.Uni.Diverter.ReadDiverterStateOp));

        public override string ToString()
		{
			return string.Format("ReadDiverterStateOp(div={0}, delay={1})", div.Name, delay);
		}

		public ReadDiverterStateOp(IDiverter div, int delay)
		{
            this.div = div as Diverter;
			if (div == null)
				throw new ArgumentNullException();
			this.delay = delay;
            log.Debug(ToString());
		}

		public ReadDiverterStateOp(IDiverter div) : this(div, 0)
		{
		}

		public void Start()
		{
			// Start must run before Run, because the delay is measured from this time.
			startTime = StateMachine.Time;
		}

		public Event Run()
		{
			// Run returns None until more than delay time units have passed since Start; even with
			// delay 0, the time must advance by at least 1.
			if (StateMachine.Time - startTime <= delay) { 
				return Event.None;
			}
			if (!div.State) { // digital input is pull-up, state=false - not pulled down - diverter closed
				return Event.ToSink; 
			}
			else { 
				return Event.ToTank; 
			}
		}

		public void Stop()
		{
			
		}
	}

	public class SwitchDiverterOp : IOperation
	{
        private readonly UniCB cBoard;
		private readonly int diverterNr;
		private readonly bool toTank;

        public SwitchDiverterOp(UniCB cBoard, int diverterNr, bool toTank)
		{
			this.cBoard = cBoard;
			this.diverterNr = diverterNr;
			this.toTank = toTank;
		}

		public void Start()
		{
            // The command is sent once, when the state starts this operation.
            cBoard.SwitchDiverter(false, diverterNr, toTank);
		}

		public Event Run()
		{
			return Event.ConditionMet;
		}

		public void Stop()
		{
		}
	}
}
