/*
 * Register reader for StandingStartStop measurement. It holds begin and end WM states that callers
 * set, and reports their difference both as a volume and as a pulse count through the configured
 * pulses per litre. The reader is its own read operation: Start and Run copy the reference pulse
 * count from the parent control board found at construction. Clear, which Initialize also runs,
 * resets all three values to zero.
 */
using System;
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;


namespace MELSAVIA.Rig.RegisterReaders.StandingStartStop {
	public class RegisterReader : ComponentBase, IRegReader, IComponent, IOperation {
		public override string ToString() {
			return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}


		private readonly RRCfg registerReaderCfg;
		private readonly IControlBoard controlBoard;


		/// <summary>
		/// Parses from the first digit to the end of Name, so "RR12" gives 12. A name such as
		/// "RR1a" fails to parse and gives 0, and so does a name with no digit.
		/// </summary>
		public int Position {
			get {
				int i = Name.IndexOfAny(new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' });
				if (i >= 0) {
					if (!Int32.TryParse(Name.Substring(i), out int nr))
						return 0;
					return nr;
				}
				return 0;
			}
		}


		public RegisterReaderType RegisterReaderType {
			get {
				return RegisterReaderType.StandingStartStop;
			}
		}
		public double PulsesPerLtr {
			get {
				return registerReaderCfg.ProcParams.PulsesPerLtr;
			}
		}
		public double LtrsPerPulse {
			get {
				// A PulsesPerLtr at or below float.Epsilon, meaning zero or negative, falls back
				// to 1 litre per pulse. For example, 4 pulses per litre gives 0.25.
				return !(PulsesPerLtr <= float.Epsilon) ? 1 / PulsesPerLtr : 1;
			}
		}


		private double beginWMState;
		private double endWMState;
		private int wmRefPulses;

		public double BeginWMState {
			get {
				return beginWMState;
			}
			set {
				beginWMState = value;
			}
		}
		public double EndWMState {
			get {
				return endWMState;
			}
			set {
				endWMState = value;
			}
		}
		public double WMVolume {
			get {
				return endWMState - beginWMState;
			}
		}
		public int WMPulses {
			get {
				// Divides the volume by the litres per pulse and truncates toward zero. For
				// example, begin 10 and end 12.5 at 0.25 litres per pulse give 10 pulses.
				return (int)(WMVolume / LtrsPerPulse);
			}
		}
		public int WMRefPulses {
			get {
				return wmRefPulses;
			}
		}



		public RegisterReader() : base() {
		}
		/// <summary>
		/// Throws unless the component looked up by cfg.ParentName in the components list is an
		/// IControlBoard, so that board must already be in the list.
		/// </summary>
		public RegisterReader(IComponentCfg cfg, IList<IComponent> components)
				: base(cfg) {
			this.registerReaderCfg = cfg as RRCfg;
			this.controlBoard = MelsaviaComponents.FindComponent(cfg.ParentName, components) as IControlBoard;
			if (controlBoard == null)
				throw new Exception("Cannot find " + Name + " parent");

			log.Warn(ToString());
		}


		public override void Initialize() {
			this.Clear();
		}
		public void Clear() {
			log.DebugFormat("{0}:Clear()", Name);
			beginWMState = 0;
			endWMState = 0;
			wmRefPulses = 0;
		}



		/// <summary>
		/// Returns the same instance each time, so the operation and the reader share their state.
		/// </summary>
		public IOperation ReadRegisterOp() {
			return this;
		}
		private void ReadPulses() {
			wmRefPulses = controlBoard.RefPulses;
		}
		public void Start() {
			ReadPulses();
		}
		/// <summary>
		/// Reads the pulses again on each call and finishes in one step.
		/// </summary>
		public Event Run() {
			ReadPulses();
			return Event.ReadRegisterDone;
		}
		public void Stop() {
		}


		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RegisterReader));
	}
}
