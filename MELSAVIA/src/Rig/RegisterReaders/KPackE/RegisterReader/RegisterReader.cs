/*
 * Register reader that gets its meter state through a parent radio and reference pulses from the
 * main Uni control board. The constructor resolves both and throws if either is missing.
 * Initialize registers the reader with the radio, and StopDevice unregisters it. The radio
 * delivers readings through WMStateReceived, which fills the begin or end state depending on
 * IsEndOfTest. As an IOperation, Start and Run sample the control board's reference pulse count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MELSAVIA.Rig.Generic;
using IComponent = MELSAVIA.Rig.Generic.IComponent;
using log4net;
using MELSAVIA.Rig.GenericDevices;


namespace MELSAVIA.Rig.RegisterReaders.KPackE.RegisterReader
{

	public class RegisterReader : ComponentBase, IDevice, IRegReader, IOperation
	{
		static readonly ILog log = LogManager.GetLogger(typeof( RegisterReader ));

		readonly RRCfg rrCfg;

		readonly KPackE.Radio.Radio radio;
        readonly MELSAVIA.Rig.ControlBoard.Uni.UniCB uniCB;

		public string SerialNr;
		public bool IsEndOfTest;



		public override String ToString()
		{
			return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}




		public int Position
		{
			get
			{
				// The number starts at the first digit in Name and runs to the end. "Reader12"
				// gives 12, while "RR1a" fails to parse and gives 0, as does a name with no
				// digits.
				int index = Name.IndexOfAny( "1234567890".ToCharArray() );
				if( index >= 0 )
				{
					int position;
					if( !int.TryParse( Name.Substring( index ), out position ) )
						return 0;
					return position;
				}
				return 0;
			}			
		}

		public Common.RegisterReaderType RegisterReaderType { get { return Common.RegisterReaderType.RegisterReaderPulse; } }


		public double PulsesPerLtr { get { return rrCfg.ProcParams.PulsesPerLtr; } }

		public double LtrsPerPulse
		{
			// A zero or near-zero PulsesPerLtr falls back to 1.0. Otherwise 400 pulses per litre
			// gives 0.0025 L per pulse.
			get { return (PulsesPerLtr > float.Epsilon ? 1.0/PulsesPerLtr : 1.0); }
		}

		public RegisterReader()
		{
			
		}

		public RegisterReader( IComponentCfg cfg, IList<IComponent> components ) : base( cfg )
		{
            rrCfg = cfg as RRCfg;

			// The cast throws if the component found under ParentName is not a KPackE Radio.
			radio = (KPackE.Radio.Radio)MelsaviaComponents.FindComponent( cfg.ParentName, components );
			if( radio == null )
				throw new Exception( string.Format( "Cannot find a parent of {0}", Name ) );
            
            uniCB = StateMachine.ControlBoardMain as MELSAVIA.Rig.ControlBoard.Uni.UniCB;
            if (uniCB == null)
                throw new Exception("Missing ALVOVIA control board");

            // The reader's summary is logged once when it is created.
            log.Warn(this.ToString());
		}

		public override void Initialize()
		{
			// The counters are cleared after registering, so any reading from an earlier run is
			// dropped.
			radio.Register(this);
			Clear();
		}

		public void Clear()
		{
			BeginWMState = 0;
			EndWMState = 0;	
			WMRefPulses = 0;
		}


		public void StopDevice()
		{
			radio.Unregister( this );
		}

		public void RunDeviceBefore()
		{
		}
        

		public void RunDeviceAfter()
		{
		}

		public void StopDevice2()
		{
		}

		public IOperation ReadRegisterOp()
		{
			return this;
		}

        void ReadPulses()
        {
            WMRefPulses = (uniCB != null) ? uniCB.RefPulses : 0;
        }

        /// <summary>
        /// Every reading updates WMPulses. It is then stored as the end state if IsEndOfTest is
        /// set, and as the begin state otherwise.
        /// </summary>
        public void WMStateReceived(int wmState)
		{
            WMPulses = wmState;
            if (IsEndOfTest)
            {
                EndWMState = wmState;
                return;
            }
            BeginWMState = wmState;
        }

        public int WMPulses { get; set; }

        public int WMRefPulses { get; set; }

    

		public double WMVolume
		{
		  // For example, 800 pulses × 0.0025 L gives 2.0 L.
		  get { return WMPulses*LtrsPerPulse; }
		}

		public double BeginWMState
		{
			get;
			set;
		}

		public double EndWMState
		{
			get;
			set;
		}




		// IOperation

		public void Start()
		{
            ReadPulses();
		}

		public Event Run()
		{
            ReadPulses();
            // The reference pulses are sampled again, and the operation reports completion
            // straight away.
            return Event.ReadRegisterDone;
		}

		public void Stop()
		{
		}

	}
}
