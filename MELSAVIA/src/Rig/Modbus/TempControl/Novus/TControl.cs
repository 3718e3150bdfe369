/*
 * Drives a temperature controller that sits on a shared Modbus bus owned by a parent component, or
 * simulates it when the debug level is Hardware. Initialize finds the parent, registers this
 * device's bus address and takes a polling ticket. Each cycle, RunDeviceBefore drains and decodes
 * replies queued for that address, and RunDeviceAfter sends a holding-register read when the
 * ticket's turn comes. Decoded replies refresh the setpoint, process temperature and status words.
 * Setpoint changes from the UI, sequence operations or SetpointVal go out as single-register
 * writes.
 */
using System;
using System.Collections.Generic;
using Common;
using SchematicDrawing;
using MELSAVIA;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Modbus.Common;
using MELSAVIA.UiBridge;
using log4net;

namespace MELSAVIA.Rig.Modbus.TempControl.Novus
{
    /// <summary>
    /// Implements metering, setpoint control, schematic drawing and sequence conditions. All of
    /// these read the same fields, which are refreshed by decoded poll replies.
    /// </summary>
    public class TControl : ComponentBase, IDevice, ITempControl, ITempMeter, ISequenceCondition,
        IDrawingItCmpntWithSetpoint, IDrawingItCmpntWithMeasuredVal, IDrawingItCmpntWithCustomBmp
    {
        #region variables

		private static readonly ILog log = LogManager.GetLogger(typeof(TControl));

		/// <summary>
		/// This is null when the constructor gets a config of another type, and also after the
		/// parameterless constructor.
		/// </summary>
		private readonly TControlCfg novusCfg;
		private Modbus.Common.Modbus modbus;
		/// <summary>
		/// Handed out by the parent's RegisterForPolling; RunDeviceAfter passes it to IsMyTurn so
		/// this device only transmits in its own slot.
		/// </summary>
		private int ticketNumber;

		/// <summary>
		/// Stays false from Initialize until the first well-formed register reply arrives. While
		/// false, SetTemperatureSetpoint always sends, even when the value looks unchanged.
		/// </summary>
		private bool novusDataValid;

		// status registers contents received from novus
		private short status1;
		/// <summary>
		/// Bits read by the properties below: 0x0200 means Fahrenheit display, 0x0800 heating and
		/// 0x1000 cooling.
		/// </summary>
		private short status2;
		// fw version received from novus
		private short fwVersion;
		// controller identifier (front panel eeprom value) received from novus
		private short controllerId;

		/// <summary>
		/// Kept in the unit that SetTemperatureSetpoint takes; values read in Fahrenheit mode are
		/// converted back before they are stored.
		/// </summary>
		private double temperatureSetpoint;
		private double actualTemperature;

		#region register addresses
		/// <summary>
		/// Each poll reads from register 0, so an address minus SetpointAddress is that register's
		/// index in the decoded reply.
		/// </summary>
		private const ushort SetpointAddress = 0x0000;
		private const ushort ProcessValueAddress = 0x0001;

		private const ushort N1200_FWVerAddr = 0x0007;
		private const ushort N1200_CtrlIdAddr = 0x0008;
		private const ushort N1200_Status1Addr = 0x0006;
		private const ushort N1200_Status2Addr = 0x0009;
		/// <summary>
		/// Words read per poll. A valid reply is 2 * 10 + 5 = 25 bytes.
		/// </summary>
		private const int N1200_WordsCount = 10;

		private const ushort N1040_FWVerAddr = 0x0008;
		private const ushort N1040_CtrlIdAddr = 0x0009;
		private const ushort N1040_Status1Addr = 0x000c;
		private const ushort N1040_Status2Addr = 0x000D;
		/// <summary>
		/// A valid reply is 2 * 14 + 5 = 33 bytes.
		/// </summary>
		private const int N1040_WordsCount = 14;
		#endregion

		/// <summary>
		/// Parallel to sequenceConditions: entry i of each list belongs to the same condition.
		/// </summary>
		private IList<string> sequenceConditionNames;
		private IList<IOperation> sequenceConditions;

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}
		#endregion

		public IDrawingItem DrawingItem { get { return novusCfg; } }

		/// <summary>
		/// Returns 0 when the config has no process parameters. SetTemperatureSetpoint accepts 0 as
		/// "no setpoint" and sends nothing.
		/// </summary>
		public double ProcParamA
		{
			get
			{
				if (novusCfg.ProcParams == null)
					return 0;

				return novusCfg.ProcParams.Temp_A;
			}
		}

		public double ProcParamB
		{
			get
			{
				if (novusCfg.ProcParams == null)
					return 0;

				return novusCfg.ProcParams.Temp_B;
			}
		}

		public double ProcParamC
		{
			get
			{
				if (novusCfg.ProcParams == null)
					return 0;

				return novusCfg.ProcParams.Temp_C;
			}
		}

		public double ProcParamD
		{
			get
			{
				if (novusCfg.ProcParams == null)
					return 0;

				return novusCfg.ProcParams.Temp_D;
			}
		}

		public double ProcParamE
		{
			get
			{
				if (novusCfg.ProcParams == null)
					return 0;

				return novusCfg.ProcParams.Temp_E;
			}
		}

		#region IMeter members
		/// <summary>
		/// Reports true even before the first reply, when MeasuredVal is still the field default 0
		/// outside simulation.
		/// </summary>
		public bool MsrmntAvailable { get { return true; } }
		public double MeasuredVal { get { return ReadTemperature(); } }
		public double MsrdValLimLo { get { return Units.ConvertFrom(MsrdUnit, novusCfg.MsrdValLimLo); } }
		public double MsrdValLimHi { get { return Units.ConvertFrom(MsrdUnit, novusCfg.MsrdValLimHi); } }
		public Unit MsrdUnit { get { return novusCfg.MsrdUnit; } }
		public string MsrdFormat { get { return novusCfg.MsrdFormat; } }
		public string AltString { get { return string.Empty; } }
		#endregion

		/// <summary>
		/// The setter drops the bool result, so an out-of-range value is ignored silently.
		/// </summary>
		public double SetpointVal
		{
			get
			{
				return temperatureSetpoint;
			}

			set
			{
				SetTemperatureSetpoint(value);
			}
		}

		public void IncreaseSetpoint()
		{
			// In Fahrenheit mode the step is the difference of two conversions (SetpStep and 0),
			// so only the scale of the conversion applies, not its offset.
			double step = isFahrenheit ? 
				(Units.ConvertFrom(Unit.Fahrenheit, novusCfg.SetpStep) - Units.ConvertFrom(Unit.Fahrenheit, 0.0)) : 
				novusCfg.SetpStep;

			double newSetpoint;
			if (novusCfg.RoundToSetpStep)
			{
				// Snaps to the step grid. With step 0.5 and setpoint 20.3, 40.6 rounds to 41,
				// giving 20.5, which is above 20.3 and is used. From 20.5 the result is 21.0.
				double rounded = step * Math.Round(temperatureSetpoint / step);
				newSetpoint = rounded <= temperatureSetpoint ? rounded + step : rounded; ;
			}
			else
			{
				newSetpoint = temperatureSetpoint + step;
			}

			// limit to 95 degrees celcius
			SetTemperatureSetpoint(Math.Min(newSetpoint, 95.0));
		}

		public void DecreaseSetpoint()
		{
			double step = isFahrenheit ?
				(Units.ConvertFrom(Unit.Fahrenheit, novusCfg.SetpStep) - Units.ConvertFrom(Unit.Fahrenheit, 0.0)) :
				novusCfg.SetpStep;

			double newSetpoint;
			if (novusCfg.RoundToSetpStep)
			{
				// With step 0.5 and setpoint 20.3 the result is 20.5, which is not below 20.3, so
				// 20.0 is used.
				double rounded = step * Math.Round(temperatureSetpoint / step);
				newSetpoint = rounded >= temperatureSetpoint ? rounded - step : rounded; ;
			}
			else
			{
				newSetpoint = temperatureSetpoint - step;
			}

			// limit to 5 degrees celcius
			SetTemperatureSetpoint(Math.Max(newSetpoint, 5.0));
		}

		public DrawingShape GetCustomBitmap()
		{
			// Picks the bitmap set by drawing size, then the variant by the heating and cooling
			// flags: both, heating only, cooling only or idle.
			switch (novusCfg.Sz)
			{
				case Sz.S:
					return isHeating ? (isCooling ? TControlCfg.DSBothS : TControlCfg.DSHeatingS) :
						(isCooling ? TControlCfg.DSCoolingS : TControlCfg.DSIdleS);

				case Sz.M:
					return isHeating ? (isCooling ? TControlCfg.DSBothM : TControlCfg.DSHeatingM) :
						(isCooling ? TControlCfg.DSCoolingM : TControlCfg.DSIdleM);

				case Sz.XL:
					return isHeating ? (isCooling ? TControlCfg.DSBothXL : TControlCfg.DSHeatingXL) :
						(isCooling ? TControlCfg.DSCoolingXL : TControlCfg.DSIdleXL);

				// Size L and any unlisted size share the L bitmaps.
				case Sz.L:
				default:
					return isHeating ? (isCooling ? TControlCfg.DSBothL : TControlCfg.DSHeatingL) :
						(isCooling ? TControlCfg.DSCoolingL : TControlCfg.DSIdleL);
			}
		}

		private bool temperatureSetPointValid { get { return novusDataValid; } }

		private bool isHeating
		{
			get
			{
				// Only the N1200 types decode these bits; for N1040 both flags stay false, so its
				// bitmap is always idle.
				switch (novusCfg.Type)
				{
					case Type.N1200HC: 
					case Type.N1200:
						return (status2 & 0x0800) != 0;

					case Type.N1040:
						break;
				}

				return false;
			}
		}

		private bool isCooling
		{
			get
			{
				switch (novusCfg.Type)
				{
					case Type.N1200HC:
					case Type.N1200:
						return (status2 & 0x1000) != 0;

					case Type.N1040:
						break;
				}

				return false;
			}
		}

		/// <summary>
		/// Unlike heating and cooling, this bit is read for every controller type.
		/// </summary>
		private bool isFahrenheit { get { return (status2 & 0x0200) != 0; } }

		#region constructor
		public TControl()
		{
        }

        public TControl(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            // A null result here makes every later access to novusCfg throw.
            novusCfg = cfg as TControlCfg;
                    
            // Built at construction so the conditions exist before Initialize runs.
            CreateConditions();
        }
        #endregion

		#region methods
		public override void Initialize()
		{
			novusDataValid = false;

			// Simulation sets fixed temperatures and returns before the bus lookup, so modbus
			// stays null. The run methods and SetTemperatureSetpoint skip the bus in this mode.
			if (novusCfg.DebugLevel == DebugMode.Hardware)
			{
				actualTemperature = 22.0;
				temperatureSetpoint = 18.0;

				log.FatalFormat("{0} simulated: {1}", Name, this);

				return;
			}

			modbus = MelsaviaComponents.FindComponent(novusCfg.ParentName) as Modbus.Common.Modbus;
			if (modbus == null)
				throw new Exception("Cannot find " + Name + " parent");

			// Labels this bus address with the component name on the parent bus.
			modbus.ComponentNames[novusCfg.ModbusAddress] = Name;
			ticketNumber = modbus.RegisterForPolling();

			// Reacts only to UI events that carry this component's name, stepping the setpoint one
			// increment up or down.
			Bridge.SetpointChangeHandler += ((sndr, args) =>
			{
				if (args.Name == Name)
				{
					if (args.Increase)
						IncreaseSetpoint();
					else
						DecreaseSetpoint();
				}
			});

			log.FatalFormat("{0} initialized: {1}", Name, this);
		}

		public void RunDeviceBefore()
		{
			// Hardware and Disabled modes never read the bus; only Hardware simulates status bits.
			if (DebugLevel == DebugMode.Hardware || DebugLevel == DebugMode.Disabled)
			{
				// simulated heating / cooling status cycles with time
				if (novusCfg.DebugLevel == DebugMode.Hardware)
				{
					// Time / 3 % 3 steps status2 through idle, heating bit and cooling bit, so the
					// bitmap cycles through the three states.
					switch (StateMachine.Time / 3 % 3)
					{
						case 0:
							status2 = 0;
							break;

						case 1:
							status2 = 0x0800;
							break;

						case 2:
							status2 = 0x1000;
							break;
					}
				}

				return;
			}

			// receive telegrams from novus
			while (modbus.ReceivedTelegrams[novusCfg.ModbusAddress].Count > 0)
				ProcessReceivedMessage(modbus.ReceivedTelegrams[novusCfg.ModbusAddress].Dequeue());
		}

		public void RunDeviceAfter()
		{
			if (DebugLevel == DebugMode.Hardware || DebugLevel == DebugMode.Disabled)
				return;

			// send telegram to novus
			if (!modbus.IsMyTurn(ticketNumber))
				return;

			switch (novusCfg.Type)
			{
				case Type.N1200HC:
				case Type.N1200:
					// Function 3 from register 0. The value field carries the word count, which is
					// the quantity field of the request.
					SendValueToNovus(Function.ReadHoldingRegisters, 0, N1200_WordsCount);
					break;

				case Type.N1040:
					SendValueToNovus(Function.ReadHoldingRegisters, 0, N1040_WordsCount);
					break;
			}
		}

		public void StopDevice()
		{
		}

		public void StopDevice2()
		{
		}
		#endregion

        /// <summary>
        /// Returns false only for non-zero values outside 5..95. A value of 0 is stored without
        /// being sent. An unchanged value after valid data returns true without a write.
        /// </summary>
        public bool SetTemperatureSetpoint(double temperatureC)
        {
			// 0	= no setpoint sent
			// >= 5	= valid setpoints
			if (temperatureC != 0 && (temperatureC < 5.0 || temperatureC > 95.0))
                return false;

			// if there was no change in setpoint, just return true
			if (novusDataValid && temperatureC == temperatureSetpoint)
				return true;

			// if new setpoint value is zero, skip to sending command
			if (temperatureC != 0 && novusCfg.DebugLevel != DebugMode.Hardware)
			{
				double value = isFahrenheit ? Units.ConvertTo(Unit.Fahrenheit, temperatureC) :
					temperatureC;
				// The register holds tenths of a degree. 37.25 becomes 372.5, which Math.Round
				// rounds to even, giving 372.
				short arg2 = Convert.ToInt16(Math.Round(10 * value));
				ushort address = SetpointAddress;

				SendValueToNovus(Function.PresetSingleRegister, address, arg2);
			}

			// update setpoint
			temperatureSetpoint = temperatureC;

			return true;
        }

		/// <summary>
		/// Builds the 8-byte request: slave address, function code, then the register address and
		/// the value, each high byte first.
		/// </summary>
		private void SendValueToNovus(Function function, ushort address, short value)
		{
			var telegram = new byte[8];

			telegram[0] = (byte)novusCfg.ModbusAddress;
			telegram[1] = (byte)function;
			telegram[2] = (byte)(address >> 8);
			telegram[3] = (byte)(address);
			telegram[4] = (byte)(value >> 8);
			telegram[5] = (byte)(value);

			modbus.SendMessage(telegram, Name);
		}

		private void ProcessReceivedMessage(byte[] message)
		{
			// A 5-byte reply carries no register data; it is logged and dropped.
			if (message.Length == 5)
			{
				log.InfoFormat("[{0}] received 5 bytes", Name);
				return;
			}
            switch (novusCfg.Type)
			{
				case Type.N1200HC:
				case Type.N1200:
					// Accepts only a read reply (function 0x03) whose byte-count field and total
					// length match the words requested.
					if (message.Length == 2 * N1200_WordsCount + 5 && message[1] == 0x03 && message[2] == 2 * N1200_WordsCount)
					{
						short[] values = new short[N1200_WordsCount];
						for (int i = 0; i < values.Length; i++)
							values[i] = (short)(256 * message[2 * i + 3] + message[2 * i + 4] - ((message[2 * i + 3] & 0x80) != 0 ? 0x10000 : 0));
						status1 = values[(N1200_Status1Addr - SetpointAddress)];
						status2 = values[(N1200_Status2Addr - SetpointAddress)];

						fwVersion = values[(N1200_FWVerAddr - SetpointAddress)];
						controllerId = values[(N1200_CtrlIdAddr - SetpointAddress)];

						// Registers are in tenths: a raw 235 becomes 23.5, then is converted back
						// if the display is in Fahrenheit.
						double t1 = values[(SetpointAddress - SetpointAddress)] * 0.1;
						temperatureSetpoint = isFahrenheit ? Units.ConvertFrom(Unit.Fahrenheit, t1) : t1;
						double t2 = values[(ProcessValueAddress - SetpointAddress)] * 0.1;
						actualTemperature = isFahrenheit ? Units.ConvertFrom(Unit.Fahrenheit, t2) : t2;
						// Setting this flag after the fields are filled makes the no-change
						// shortcut in SetTemperatureSetpoint compare against the value the
						// controller reported.
						novusDataValid = true;

						log.InfoFormat("[{0}] setpoint = {1} temperature = {2}", Name, temperatureSetpoint, actualTemperature);
						log.InfoFormat("[{0}] s1=0x{1} s2=0x{2} fw={3} id={4}",
							Name, status1.ToString("X4"), status2.ToString("X4"), fwVersion,
							controllerId == 18 ? "N1200HC" : (controllerId == 48 ? "N1200" : "unknown"));
						return;
					}
					break;
				case Type.N1040:
					// Same decoding with the N1040 layout, which has more words and places the
					// status, firmware and id registers at other offsets.
					if (message.Length == 2 * N1040_WordsCount + 5 && message[1] == 0x03 && message[2] == 2 * N1040_WordsCount)
					{
						short[] values = new short[N1040_WordsCount];
						for (int i = 0; i < values.Length; i++)
							values[i] = (short)(256 * message[2 * i + 3] + message[2 * i + 4] - ((message[2 * i + 3] & 0x80) != 0 ? 0x10000 : 0));
						status1 = values[(N1040_Status1Addr - SetpointAddress)];
						status2 = values[(N1040_Status2Addr - SetpointAddress)];

						fwVersion = values[(N1040_FWVerAddr - SetpointAddress)];
						controllerId = values[(N1040_CtrlIdAddr - SetpointAddress)];

						double t1 = values[(SetpointAddress - SetpointAddress)] * 0.1;
						temperatureSetpoint = isFahrenheit ? Units.ConvertFrom(Unit.Fahrenheit, t1) : t1;
						double t2 = values[(ProcessValueAddress - SetpointAddress)] * 0.1;
						actualTemperature = isFahrenheit ? Units.ConvertFrom(Unit.Fahrenheit, t2) : t2;
						novusDataValid = true;

						log.InfoFormat("[{0}] setpoint = {1} temperature = {2}", Name, temperatureSetpoint, actualTemperature);
						log.InfoFormat("[{0}] s1=0x{1} s2=0x{2} fw={3} id={4}",
							Name, status1.ToString("X4"), status2.ToString("X4"), fwVersion,
							controllerId == 66 ? "N1040" : "unknown");
						return;
					}

					break;
			}

			// Any other frame is only logged, for example an 8-byte reply or a reply that fails
			// the length check.
			log.InfoFormat("[{0}] received soemthing else", Name);
		}

		#region Public methods
		/// <summary>
		/// Returns the last decoded or simulated value; it does not read the bus.
		/// </summary>
		public double ReadTemperature()
        {
            return actualTemperature;
        }
        #endregion

        #region IOperation creation
        public IOperation SetTemperatureSetpointOp(double temperature)
        {
            // Takes its setpoint from the temperature argument, unlike the sequence conditions,
            // which name a process parameter as their source.
            return new SetTemperatureSetpointOp(this, SetpSource.TempArgument, temperature, Event.ConditionNotMet);
        }

        public IOperation ReadTempOp(ref DoubleBox temp)
        {
            return new ReadTempOp(this, ref temp);
        }

        public IOperation ReadTempOp(ref DoubleBox temp, Event eventDone)
        {
            return new ReadTempOp(this, ref temp, eventDone);
        }
        #endregion

        #region ISequenceCondition members
        /// <summary>
        /// The null check covers the parameterless constructor, which never builds the lists.
        /// </summary>
        public int ConditionsCount
		{
			get
			{
				if (sequenceConditions == null)
					return 0; 
				
				return sequenceConditions.Count;
			}
		}

		public string ConditionName(int i)
		{
			if (sequenceConditionNames != null &&
				i < sequenceConditionNames.Count && i >= 0)
			{
				return sequenceConditionNames[i];
			}

			return string.Empty;
		}

		public IOperation ConditionOp(int i)
		{
			if (sequenceConditions != null &&
				i < sequenceConditions.Count && i >= 0)
			{
				return sequenceConditions[i];
			}

			return null;
		}
		#endregion

		#region creation of sequence conditions
		private void ClearConditions()
		{
			sequenceConditionNames = new List<string>();
			sequenceConditions = new List<IOperation>();
		}

		private void AddCondition(string conditionName, IOperation conditionOperation)
		{
			sequenceConditionNames.Add(conditionName);
			sequenceConditions.Add(conditionOperation);
		}

		/// <summary>
		/// Adds five setpoint conditions, A to E, each reading from its matching process parameter.
		/// The list order keeps ConditionName(i) and ConditionOp(i) paired.
		/// </summary>
		private void CreateConditions()
		{
			ClearConditions();

			// SetTemperatureSetpointOp
			AddCondition(String.Format("Set {0} setpoint A", Name),
                new SetTemperatureSetpointOp(this, SetpSource.ProcParamA, 0, Event.ConditionNotMet));

			AddCondition(String.Format("Set {0} setpoint B", Name),
                new SetTemperatureSetpointOp(this, SetpSource.ProcParamB, 0, Event.ConditionNotMet));

			AddCondition(String.Format("Set {0} setpoint C", Name),
                new SetTemperatureSetpointOp(this, SetpSource.ProcParamC, 0, Event.ConditionNotMet));

			AddCondition(String.Format("Set {0} setpoint D", Name),
                new SetTemperatureSetpointOp(this, SetpSource.ProcParamD, 0, Event.ConditionNotMet));

			AddCondition(String.Format("Set {0} setpoint E", Name),
                new SetTemperatureSetpointOp(this, SetpSource.ProcParamE, 0, Event.ConditionNotMet));

		}
		#endregion
	}
}
