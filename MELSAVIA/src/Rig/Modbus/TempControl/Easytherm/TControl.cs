/*
 * Drives one temperature controller on a shared Modbus line. It writes the setpoint as a holding
 * register, requests the actual temperature from an input register, and decodes the replies into
 * the values shown on the schematic and read by sequences. Initialize must run first, because it
 * finds the parent Modbus component by name, registers this component under its Modbus address and
 * takes a polling number. Each cycle, RunDeviceBefore consumes at most one reply queued for that
 * address, and RunDeviceAfter acts only on this component's polling turn. Temperatures are kept in
 * °C at 0.04 °C per register count.
 */
namespace MELSAVIA.Rig.Modbus.TempControl.Easytherm
{
    using System;
    using Boxes;
    using Common;
    using global::Common;
    using Generic;
    using GenericDevices;
    using log4net;
    using SchematicDrawing;

    public class TControl : ComponentBase, ITempControl, ITempMeter, ISequenceCondition, IDrawingItCmpntWithSetpoint
    {
        /// <summary>
        /// Typed view of the configuration passed to the constructor; null when the parameterless
        /// constructor is used.
        /// </summary>
        private readonly TControlCfg easythermCfg;
        private static readonly ILog log = LogManager.GetLogger(typeof(TControl));

        private Common.Modbus modbus;
        /// <summary>
        /// Number from RegisterForPolling, handed back to IsMyTurn to learn when this component may
        /// use the line.
        /// </summary>
        private int ticketNumber;

        private double temperatureSetPoint;
        /// <summary>
        /// True once a setpoint was decoded from a reply or accepted by SetTemperatureSetpoint;
        /// lets SetTemperatureSetpoint skip resending an unchanged value.
        /// </summary>
        private bool temperatureSetPointValid;
        /// <summary>
        /// Set in RunDeviceAfter on this component's turn while no valid setpoint is known; cleared
        /// by Initialize.
        /// </summary>
        private bool temperatureSetPointRequested;

        /// <summary>
        /// Last actual temperature decoded from an input-register reply, in °C; stays 0 until the
        /// first such reply arrives.
        /// </summary>
        private double actualTemperature;

        /// <summary>
        /// Condition names and their operations share indexes, but names are added even when
        /// operations are not.
        /// </summary>
        private System.Collections.Generic.IList<string> sequenceConditionNames;
        private System.Collections.Generic.IList<IOperation> sequenceConditions;

        public override string ToString()
        {
            // Index -1 makes the config return its summary line of name, parent and address.
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region IDrawingItCmpntWithSetpoint

        public IDrawingItem DrawingItem => easythermCfg;

        public bool MsrmntAvailable => true;

        /// <summary>
        /// Returns the last decoded value; reading it causes no bus traffic.
        /// </summary>
        public double MeasuredVal => ReadTemperature();

        public double MsrdValLimLo => Units.ConvertFrom(MsrdUnit, easythermCfg.MsrdValLimLo);

        public double MsrdValLimHi => Units.ConvertFrom(MsrdUnit, easythermCfg.MsrdValLimHi);

        public Unit MsrdUnit => easythermCfg.MsrdUnit;

        public string MsrdFormat => easythermCfg.MsrdFormat;

        public string AltString => string.Empty;

        /// <summary>
        /// Writing goes through SetTemperatureSetpoint, so a value outside 5 to 95 °C (other than
        /// 0) is refused and not stored.
        /// </summary>
        public double SetpointVal { get { return temperatureSetPoint; } set { SetTemperatureSetpoint(value); } }

        /// <summary>
        /// Raises the setpoint by one step, capped at 95 °C. With rounding on, the value snaps to
        /// the step grid first: with step 1, 20.3 rounds to 20, which is not above 20.3, so the
        /// result is 21; 20.6 rounds to 21, already above, so the result is 21 again. Math.Round
        /// sends halves to even, so 20.5 rounds to 20 and the result is 21.
        /// </summary>
        public void IncreaseSetpoint()
        {
            // The step is converted only for a Fahrenheit display; isFahrenheit is false, so
            // SetpStep is used unchanged.
            var step = isFahrenheit ? 
                Units.ConvertFrom(Unit.Farenheit, easythermCfg.SetpStep) : 
                easythermCfg.SetpStep;
            double newSetpVal;
            if (easythermCfg.RoundToSetpStep)
            {
                var roundedSetpoint = step * Math.Round(temperatureSetPoint / step);
                newSetpVal = roundedSetpoint <= temperatureSetPoint ? roundedSetpoint + step : roundedSetpoint;

            }
            else
            {
                newSetpVal = temperatureSetPoint + step;
            }
            SetTemperatureSetpoint(Math.Min(newSetpVal, 95d));
        }

        /// <summary>
        /// Mirror of IncreaseSetpoint with a floor of 5 °C. With step 1, 20.6 rounds to 21, which
        /// is not below 20.6, so the result is 20; 20.3 rounds to 20, already below, so the result
        /// is 20.
        /// </summary>
        public void DecreaseSetpoint()
        {
            var step = isFahrenheit ? 
                Units.ConvertFrom(Unit.Farenheit, easythermCfg.SetpStep) : 
                easythermCfg.SetpStep;
            double newSetpVal;
            if (easythermCfg.RoundToSetpStep)
            {
                var roundedSetpoint = step * Math.Round(temperatureSetPoint / step);
                newSetpVal = roundedSetpoint >= temperatureSetPoint ? roundedSetpoint - step : roundedSetpoint;

            }
            else
            {
                newSetpVal = temperatureSetPoint - step;
            }
            SetTemperatureSetpoint(Math.Max(newSetpVal, 5d));
        }

        /// <summary>
        /// Picks the schematic shape by size and by heating and cooling state. Both flags are
        /// false, so the idle shape of the configured size is returned. Sizes other than S, M and
        /// XL use the L shapes.
        /// </summary>
        public DrawingShape GetCustomBitmap()
        {
            switch (easythermCfg.Sz)
            {
                case Sz.S:
                    return
                        isHeating ?
                            (isCooling ? TControlCfg.DSBothS : TControlCfg.DSHeatingS) :
                            (isCooling ? TControlCfg.DSCoolingS : TControlCfg.DSIdleS);
                case Sz.M:
                    return
                        isHeating ?
                            (isCooling ? TControlCfg.DSBothM : TControlCfg.DSHeatingM) :
                            (isCooling ? TControlCfg.DSCoolingM : TControlCfg.DSIdleM);
                case Sz.XL:
                    return
                        isHeating ?
                            (isCooling ? TControlCfg.DSBothXL : TControlCfg.DSHeatingXL) :
                            (isCooling ? TControlCfg.DSCoolingXL : TControlCfg.DSIdleXL);
                default:
                    return
                        isHeating ?
                            (isCooling ? TControlCfg.DSBothL : TControlCfg.DSHeatingL) :
                            (isCooling ? TControlCfg.DSCoolingL : TControlCfg.DSIdleL);
            }
        }

        #endregion

        /// <summary>
        /// Fixed to false; these drive the shape choice and the step conversion.
        /// </summary>
        private bool isHeating => false;
        private bool isCooling => false;
        private bool isFahrenheit => false;

        public TControl()
        {
        }

        /// <summary>
        /// Conditions are built with operations here, so setpoints A to E are read from the
        /// config's ProcParams once, at construction.
        /// </summary>
        public TControl(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components) : base(cfg)
        {
            easythermCfg = cfg as TControlCfg;

            CreateConditions(true);
        }

        #region IComponent

        public override void Initialize()
        {
            // The parent is looked up by the configured ParentName and must be a Common.Modbus;
            // anything else ends in the exception below.
            modbus = MelsaviaComponents.FindComponent(easythermCfg.ParentName) as Common.Modbus;
            if (modbus == null)
            {
                throw new Exception("Cannot find " + Name + " parent");
            }

            // Clearing both flags makes the setpoint count as unknown after every initialization.
            temperatureSetPointValid = false;
            temperatureSetPointRequested = false;

            modbus.ComponentNames[easythermCfg.ModbusAddress] = Name;

            // The returned number is kept for IsMyTurn in RunDeviceAfter.
            ticketNumber = modbus.RegisterForPolling();

            log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        /// <summary>
        /// Takes at most one queued reply for this address per call and decodes it by function
        /// code: 0x03 carries the setpoint and 0x04 the actual temperature. A frame of any other
        /// shape is still dequeued and dropped. Byte 0 is not checked here.
        /// </summary>
        public void RunDeviceBefore()
        {
            if (modbus.ReceivedTelegrams[easythermCfg.ModbusAddress].Count > 0)
            {
                var recvMsg = modbus.ReceivedTelegrams[easythermCfg.ModbusAddress].Dequeue();

                // 01-03-02-HH-LL-CC-CC response format
                if (recvMsg.Length == 7 && recvMsg[1] == 0x03 && recvMsg[2] == 0x02)
                {
                    // Big-endian register value: bytes 0x01 and 0xF4 give 500, and 500 × 0.04 =
                    // 20.0 °C.
                    var val = (UInt16)((recvMsg[3] << 8) | recvMsg[4]);
                    temperatureSetPoint = Convert.ToDouble(val) * 0.04;
                    temperatureSetPointValid = true;
                    log.InfoFormat("{0} - Received current temperature setpoint = {1}", Name, temperatureSetPoint);
                }
                // 01-04-02-HH-LL-CC-CC response format
                else if (recvMsg.Length == 7 && recvMsg[1] == 0x04 && recvMsg[2] == 0x02)
                {
                    var val = (UInt16) ((recvMsg[3] << 8) | recvMsg[4]);
                    actualTemperature = Convert.ToDouble(val) * 0.04;
                    log.InfoFormat("{0} - Received actual temperature = {1}", Name, actualTemperature);
                }
            }



        }

        /// <summary>
        /// Does nothing in debug modes On and Total. Otherwise, on its polling turn with no known
        /// setpoint and no request pending, it only sets the request flag; no telegram is sent from
        /// here.
        /// </summary>
        public void RunDeviceAfter()
        {
            if (DebugLevel == DebugMode.On || DebugLevel == DebugMode.Total) { return; }

            if (modbus.IsMyTurn(ticketNumber))
            {
                if (!temperatureSetPointValid && !temperatureSetPointRequested)
                {
                    temperatureSetPointRequested = true;
                }
            }
        }

        public void StopDevice() { }

        public void StopDevice2() { }

        #endregion

        #region ITempControl

        /// <summary>
        /// Accepts 0 or a value from 5 to 95 °C, and returns false without storing anything for
        /// other input. An unchanged value with a valid setpoint returns true without sending. Any
        /// other nonzero value is written to register 2 at 25 counts per °C, so 20 °C becomes 500,
        /// and 20.03 also truncates to 500. A value of 0 is stored and marked valid but not sent.
        /// </summary>
        public bool SetTemperatureSetpoint(double temperatureC)
        {
            if (temperatureC != 0)
            {
                if (temperatureC < 5 || temperatureC > 95)
                {
                    return false;
                }
            }

            if (temperatureSetPointValid && temperatureC == temperatureSetPoint)
            {
                return true;
            }

            if (temperatureC != 0)
            {
                // SET TEMPERATURE SETPOINT
                var val = (UInt16)(25 * temperatureC); // 0.04˚C precision

                const UInt16 addr = 2;

                SendValueToEasytherm(Function.PresetSingleRegister, addr, val);
            }

            temperatureSetPoint = temperatureC;
            temperatureSetPointValid = true;

            return true;
        }

        /// <summary>
        /// Asks for one input register starting at address 0; the reply arrives later through
        /// RunDeviceBefore with function code 0x04.
        /// </summary>
        public void RequestActualTemperature()
        {
            SendValueToEasytherm(Function.ReadInputRegister, 0, 1);
        }

        /// <summary>
        /// Builds an 8-byte frame: device address, function code, then the register address and the
        /// value, each high byte first. Bytes 6 and 7 stay zero in this method before the frame
        /// goes to the parent's SendMessage.
        /// </summary>
        private void SendValueToEasytherm(Function function, UInt16 address, UInt16 value)
        {
            var bytes = new byte[8];
            // The cast keeps only the low byte of ModbusAddress; the config validates a range of 1
            // to 254.
            bytes[0] = (byte)easythermCfg.ModbusAddress;
            bytes[1] = (byte)function;
            bytes[2] = (byte)(address >> 8);
            bytes[3] = (byte) (address & 0x00FF);
            bytes[4] = (byte)(value >> 8);
            bytes[5] = (byte)(value & 0x00FF);

            modbus.SendMessage(bytes, Name);
        }

        #endregion

        #region ITempMeter

        public double ReadTemperature()
        {
            return actualTemperature;
        }
        #endregion

        #region device operations

        /// <summary>
        /// The temperature is fixed when the operation is created.
        /// </summary>
        public IOperation SetTemperatureSetpointOp(double temperature)
        {
            return new SetTemperatureSetpointOp(this, temperature);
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

        #region ISequenceCondition

        /// <summary>
        /// Counts operations only; because names are added even when operations are not, the two
        /// lists can differ in length.
        /// </summary>
        public int ConditionsCount => sequenceConditions == null ? 0 : sequenceConditions.Count;

        /// <summary>
        /// An out-of-range index or a missing list gives an empty name instead of an exception.
        /// </summary>
        public string ConditionName(int i)
        {
            return (sequenceConditionNames != null
                        && (i < sequenceConditionNames.Count)
                        && (i >= 0))
                ? sequenceConditionNames[i]
                : string.Empty;
        }

        /// <summary>
        /// Returns null for an out-of-range index or before any conditions exist.
        /// </summary>
        public IOperation ConditionOp(int i)
        {
            return (sequenceConditions != null
                        && (i < sequenceConditions.Count)
                        && (i >= 0))
                ? sequenceConditions[i]
                : null;
        }

        /// <summary>
        /// Replaces both lists, so conditions from an earlier call are dropped.
        /// </summary>
        private void ClearConditions()
        {
            sequenceConditionNames = new System.Collections.Generic.List<string>();
            sequenceConditions = new System.Collections.Generic.List<IOperation>();
        }

        private void AddCondition(string conditionName, bool createOperation, IOperation conditionOperation)
        {
            sequenceConditionNames.Add(conditionName);
            if (createOperation)
            {
                sequenceConditions.Add(conditionOperation);
            }
        }

        /// <summary>
        /// Builds five conditions, A to E, each setting the setpoint to the matching ProcParams
        /// temperature. The operations are built even when createOps is false, and are then
        /// discarded.
        /// </summary>
        private void CreateConditions(bool createOps)
        {
            ClearConditions();
            AddCondition("Set temperature setpoint A", createOps, SetTemperatureSetpointOp(easythermCfg.ProcParams.Temp_A));
            AddCondition("Set temperature setpoint B", createOps, SetTemperatureSetpointOp(easythermCfg.ProcParams.Temp_B));
            AddCondition("Set temperature setpoint C", createOps, SetTemperatureSetpointOp(easythermCfg.ProcParams.Temp_C));
            AddCondition("Set temperature setpoint D", createOps, SetTemperatureSetpointOp(easythermCfg.ProcParams.Temp_D));
            AddCondition("Set temperature setpoint E", createOps, SetTemperatureSetpointOp(easythermCfg.ProcParams.Temp_E));
        }

        #endregion
    }
}
