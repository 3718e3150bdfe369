/*
 * Reads a single floating-point value from a device on the shared Modbus bus. The parent Modbus
 * component, found by ParentName, carries the traffic. Initialize claims the device's address name
 * and a polling ticket. On its turn, RunDeviceAfter queues a function 0x04 request for two
 * registers. RunDeviceBefore takes one reply from the address queue, turns it into amps, maps that
 * through an optional two-point local table to receivedValue, and ReadPressure then applies the
 * base Corrections. The constructor builds a fixed set of wait conditions for sequences.
 */
using System;
using System.Collections.Generic;
using Common;
using Config.Entities;
using log4net;
using SchematicDrawing;
using MELSAVIA.Boxes;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Modbus.Common;

namespace MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale
{
    public class AdjustableMeter : ComponentBase, IAdjustableMeter
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AdjustableMeter));

        private readonly AdjustableMeterCfg _adjustableMtrCfg;
        private Modbus.Common.Modbus modbus;
        /// <summary>
        /// Value after the local two-point mapping. It is read back by MeasuredVal directly and by
        /// ReadPressure after the base corrections.
        /// </summary>
        private double receivedValue;
        private double receivedAmpers;
        /// <summary>
        /// Ticket from RegisterForPolling, used with IsMyTurn so that this device sends requests
        /// only in its window.
        /// </summary>
        private int ticketNumber;

        //localcorrections
        private IList<MeasurementCorrection> CorrectionsLocal;

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region Constructors
        public AdjustableMeter()
        {
        }

        public AdjustableMeter(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            _adjustableMtrCfg = cfg as AdjustableMeterCfg;
            // Conditions are built here and not in Initialize, so they exist even in simulated
            // mode.
            CreateConditions();
        }
        #endregion

        public override void Initialize()
        {
            // In simulated mode modbus stays unset. RunDeviceBefore and RunDeviceAfter check the
            // same DebugLevel before touching it.
            if (DebugLevel == DebugMode.None)
            {
                InitModbus();
                // The local table is built only when a correction current is non-zero. Its two
                // points map CorrectionValLo to MsrdValLimLo and CorrectionValHi to MsrdValLimHi,
                // and the interpolation search expects Lo below Hi.
                if (CorrectionValLo != 0 || CorrectionValHi != 0)
                {
                    CorrectionsLocal = new List<MeasurementCorrection>();
                    var corr1 = new MeasurementCorrection(1) { Measurement = CorrectionValLo, Correction = MsrdValLimLo };
                    CorrectionsLocal.Add(corr1);
                    var corr2 = new MeasurementCorrection(2) { Measurement = CorrectionValHi, Correction = MsrdValLimHi };
                    CorrectionsLocal.Add(corr2);
                    log.FatalFormat("{0} Correction initialised - CorrectionValLo: {1} CorrectionValHi: {2}", Name, CorrectionValLo, CorrectionValHi);
                }
            }
            else
            {
                log.FatalFormat("{0} simulated: {1}", Name, this);
            }
        }
        private void InitModbus()
        {
            // Throws when no component has that name or when it is not a Modbus, so a
            // misconfigured parent stops initialization.
            modbus = MelsaviaComponents.FindComponent(_adjustableMtrCfg.ParentName) as Modbus.Common.Modbus;
            if (modbus == null)
            {
                throw new Exception("Cannot find " + Name + " parent");
            }
            // The index is the configured address, which also selects the receive queue this
            // device reads in RunDeviceBefore.
            modbus.ComponentNames[_adjustableMtrCfg.ModbusAddress] = Name;
            ticketNumber = modbus.RegisterForPolling();
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        public void RunDeviceBefore()
        {
            if (DebugLevel == DebugMode.None)
            {
                //read data from modbus
                if (modbus.ReceivedTelegrams[_adjustableMtrCfg.ModbusAddress].Count > 0)
                {
                    // At most one telegram is taken per tick. Telegrams that fail the shape check
                    // below are removed and ignored.
                    byte[] data = modbus.ReceivedTelegrams[_adjustableMtrCfg.ModbusAddress].Dequeue();

                    // Expects 9 bytes: address, function 0x04, byte count 4, four data bytes, two
                    // CRC bytes.
                    if (data.Length == 9 && data[1] == 0x04 && data[2] == 0x04)
                    {
                        byte temp;

                        /* reverse word (something with high and low byte inverted) */
                        temp = data[3];
                        // Reverses bytes 3..6 in place. On a little-endian machine BitConverter
                        // then reads the original byte 3 as the most significant byte of the
                        // float.
                        data[3] = data[6];
                        data[6] = temp;
                        temp = data[4];
                        data[4] = data[5];
                        data[5] = temp;
                        receivedAmpers = Units.ConvertFrom(Unit.A, BitConverter.ToSingle(data, 3));
                        if (CorrectionsLocal != null)
                        {
                            receivedValue = GetCorrectionLimitLessHi(receivedAmpers, CorrectionsLocal);                            
                        }
                        else
                        {
                            receivedValue = receivedAmpers;
                        }
                        log.WarnFormat("Adjustable meter: {0}={1} Unit interpolated from Ampers: {2}", Name, receivedValue.ToString("F3"), receivedAmpers.ToString("F3"));
                    }
                }
            }
        }

        /// <summary>
        /// Linear interpolation over points sorted by Measurement. Below the first point it returns
        /// the first Correction. Past the last point it extrapolates along the last two points.
        /// With points (4→0) and (20→10): input 12 gives (0·8+10·8)/16=5, input 24 gives
        /// (0·(−4)+10·20)/16=12.5, input 2 gives 0. An empty or null list gives 0.
        /// </summary>
        public static double GetCorrectionLimitLessHi(double rawValue, IList<MeasurementCorrection> corrections)
        {
            if (corrections == null || corrections.Count == 0) return 0d;
            if (rawValue < corrections[0].Measurement)
            {
                return corrections[0].Correction;
            }

            for (var i = 1; i < corrections.Count; i++)
            {
                if (rawValue < corrections[i].Measurement)
                {
                    var interpHi = rawValue - corrections[i - 1].Measurement;
                    var interpLo = corrections[i].Measurement - rawValue;
                    // Guards equal neighbouring Measurement values, which would make the
                    // denominator zero. The two Corrections are averaged instead.
                    if (interpHi + interpLo <= float.Epsilon)
                    {
                        return (corrections[i - 1].Correction + corrections[i].Correction) / 2;
                    }
                    return (corrections[i - 1].Correction * interpLo + corrections[i].Correction * interpHi) / (interpHi + interpLo);
                }
            }
            //value is above all limits
            var i1 = corrections.Count - 1;
            // With a single point there is nothing to extrapolate from, so its Correction is
            // returned.
            if (i1 > 0)
            {
                var interpHi = rawValue - corrections[i1 - 1].Measurement;
                var interpLo = corrections[i1].Measurement - rawValue;
                return (corrections[i1 - 1].Correction * interpLo + corrections[i1].Correction * interpHi) / (interpHi + interpLo);
            }
            return corrections[corrections.Count - 1].Correction;
        }

        public void RunDeviceAfter()
        {
            if (DebugLevel == DebugMode.None && modbus.IsMyTurn(ticketNumber))
            {
                //send the message to the probes to get data
                modbus.SendMessage((byte)_adjustableMtrCfg.ModbusAddress, 0x04, 0x0000, 0x0002, Name);
            }
        }

        public void StopDevice()
        {
        }

        public void StopDevice2()
        {
        }

        public double ReadPressure()
        {
            switch (DebugLevel)
            {
                case DebugMode.None:
                    // Applies the base-class Corrections on top of receivedValue. DebugMode.One
                    // returns a fixed 1.0 and any other simulated mode returns 0.0.
                    return MeasurementCorrection.CorrectedValue(receivedValue, Corrections);
                case DebugMode.One:
                    return 1.0;
                default: return 0.0;
            }
        }

        public IOperation ReadAdjustableOp(ref DoubleBox value)
        {
            return new ReadValueOp(this, ref value);
        }

        public IOperation ReadAdjustableOp(ref DoubleBox value, Event valueDone)
        {
            return new ReadValueOp(this, ref value, valueDone);
        }





        #region IDrawingItCmpntWithMeasuredVal Members

        public SchematicDrawing.IDrawingItem DrawingItem
        {
            get
            {
                // The configuration object itself serves as the drawing item.
                return _adjustableMtrCfg;
            }
        }


        #endregion

        #region IPressureMeter Members

        /// <summary>
        /// Triggers an operation which reads pressure value.
        /// The "Valid" property of the OpTag shoud return TRUE when the pressure is successfully read and false otherwise.
        /// </summary>
        /// <param name="pressure">
        /// The variable to update with the current reading.
        /// </param>
        /// <returns></returns>
        public IOperation ReadPressureOp(ref DoubleBox pressure)
        {
            // The pressure operations forward to the general read operations, so both interfaces
            // share one ReadValueOp implementation.
            return ReadAdjustableOp(ref pressure);
        }

        /// <summary>
        /// Triggers an operation which reads pressure value.
        /// The "Valid" property of the OpTag shoud return TRUE when the pressure is successfully read and false otherwise.
        /// </summary>
        /// <param name="pressure">
        /// The variable to update with the current reading.
        /// </param>
        /// <param name="pressureDone">
        /// An event to launch when this operation succesfully completes.
        /// </param>
        /// <returns></returns>
        public IOperation ReadPressureOp(ref DoubleBox pressure, Event pressureDone)
        {
            return ReadAdjustableOp(ref pressure, pressureDone);
        }

        #endregion

        #region IMsrmntCmpnt Members

        public bool MsrmntAvailable
        {
            get { return true; }
        }

        public double MeasuredVal
        {
            // Returns the locally mapped value without the Corrections that ReadPressure applies.
            get { return receivedValue; }
        }

        public double MsrdValLimLo
        {
            get
            {
                return Units.ConvertFrom(MsrdUnit, _adjustableMtrCfg.MsrdValLimLo);
            }
        }

        public double MsrdValLimHi
        {
            get
            {
                return Units.ConvertFrom(MsrdUnit, _adjustableMtrCfg.MsrdValLimHi);
            }
        }

        public Unit MsrdUnit
        {
            get { return _adjustableMtrCfg.MsrdUnit; }
        }

        public string MsrdFormat
        {
            get { return _adjustableMtrCfg.MsrdFormat; }
        }

        public string AltString
        {
            get { return string.Empty; }
        }

        public double CorrectionValLo
        {
            get
            {
                // Correction points are converted from amps, the same unit as receivedAmpers, so
                // table lookups compare like with like.
                return Units.ConvertFrom(Unit.A, _adjustableMtrCfg.CorrectionValLo);
            }
        }

        public double CorrectionValHi
        {
            get
            {
                return Units.ConvertFrom(Unit.A, _adjustableMtrCfg.CorrectionValHi);
            }
        }
        #endregion

        #region ISequenceCondition members

        private IList<string> sequenceConditionNames;
        private IList<IOperation> sequenceConditions;

        /// <summary>
        /// Number of atomic conditions this device can handle.
        /// </summary>
        public int ConditionsCount
        {
            get { return sequenceConditions == null ? 0 : sequenceConditions.Count; }
        }

        /// <summary>
        /// Gets the name of the condition with given index i.
        /// </summary>
        /// <param name="i">
        /// Index of the condition
        /// </param>
        /// <returns>
        /// Name of the condition
        /// </returns>
        public string ConditionName(int i)
        {
            // An out-of-range index yields an empty name rather than an exception, and ConditionOp
            // below yields null in the same case.
            return (sequenceConditionNames != null && i < sequenceConditionNames.Count && i >= 0)
                ? sequenceConditionNames[i]
                : string.Empty;
        }

        /// <summary>
        /// Gets the operation which pools if the condition is met.
        /// </summary>
        /// <param name="i">
        /// Index of the condition
        /// </param>
        /// <returns>
        /// IOperation which will poll if the condition is met
        /// </returns>
        public IOperation ConditionOp(int i)
        {
            return (sequenceConditions != null && i < sequenceConditions.Count && i >= 0)
                ? sequenceConditions[i]
                : null;
        }

        /// <summary>
        /// Removes all atomic conditions this device can handle.
        /// </summary>
        private void ClearConditions()
        {
            sequenceConditionNames = new List<string>();
            sequenceConditions = new List<IOperation>();
        }

        /// <summary>
        /// Register a new atomic condition to the list of ones this device can handle.
        /// </summary>
        private void AddCondition(string conditionName, IOperation conditionOperation)
        {
            sequenceConditionNames.Add(conditionName);
            sequenceConditions.Add(conditionOperation);
        }

        /// <summary>
        /// Creates all atomic conditions this device can handle and registers them in the list
        /// </summary>
        private void CreateConditions()
        {
            ClearConditions();
            // Each threshold produces one "greater than" and one "less than" condition, 12 in all,
            // listed in this array order.
            double[] lzery = { 2.18, 2.20, 2.22, 2.24, 2.26, 2.27 };

            foreach (var lzer in lzery)
            {
                AddCondition(
                    string.Format("{0} {1} > {2} bar", Strings.Wait_until, Name, lzer),
                    new WaitUntilValueIsOp(this, Pr.IsGT, lzer));

                AddCondition(
                    string.Format("{0} {1} < {2} bar", Strings.Wait_until, Name, lzer),
                    new WaitUntilValueIsOp(this, Pr.IsLT, lzer));
            }
        }
        #endregion
    }

}
