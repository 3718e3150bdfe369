namespace MELSAVIA.Rig.Modbus.PressureMeter.Cydaren
{
    using MELSAVIA.Boxes;
    using global::Common;
    using Config.Entities;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using MELSAVIA.Resources;
    using MELSAVIA.Rig.Generic;
    using MELSAVIA.Rig.GenericDevices;
    using SchematicDrawing;

    /// <summary>Represents the Cydaren pressure transmitters.
    /// </summary>
    public class PressureMeter : ComponentBase, IPressureMeter, ISequenceCondition, IDrawingItCmpntWithMeasuredVal
    {
        /// <summary>
        /// Logger named after the declaring class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>This object holds the configuration of the meter.
        /// </summary>
        private readonly PressureMeterCfg pressureMtrCfg;

        private Modbus.Common.Modbus modbus;
        private double receivedPressure;
        private int ticketNumber;
        private IList<string> sequenceConditionNames = null;  // for sequence tab
        private IList<IOperation> sequenceConditions = null;  // for sequence tab

        /// <summary>Returns a human-readable description of the component.
        /// </summary>
        /// <returns>Human-readable description of the component.
        /// </returns>
        /// <remarks>This procedure is mostly used in logging events.
        /// </remarks>
        public override string ToString()
        {
            // ToString(-1) falls past every parameter index and returns the summary of name,
            // parent and address.
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>Drawing item part of configuration of the component.</summary>
        public SchematicDrawing.IDrawingItem DrawingItem { get { return pressureMtrCfg; } }
        /// <summary>Tells whether this sensor can measure the required value</summary>
        public bool MsrmntAvailable { get { return true; } }
        /// <summary>Currently measured and corrected valve represented in base units
        /// which may be presented to user after conversion to other units</summary>
        public double MeasuredVal { get { return receivedPressure; } }
        /// <summary>Lower limit of measured value represented in base units
        /// which may be presented to user after conversion to other units</summary>
        public double MsrdValLimLo { get { return Units.ConvertFrom(MsrdUnit, pressureMtrCfg.MsrdValLimLo); } }
        /// <summary>Higher limit of measured value represented in base units
        /// which may be presented to user after conversion to other units</summary>
        public double MsrdValLimHi { get { return Units.ConvertFrom(MsrdUnit, pressureMtrCfg.MsrdValLimHi); } }
        /// <summary>Unit of measured value</summary>
        public Unit MsrdUnit { get { return pressureMtrCfg.MsrdUnit; } }
        /// <summary>Format of presented measured value</summary>
        public string MsrdFormat { get { return pressureMtrCfg.MsrdFormat; } }
        /// <summary>Alternative string, which should go to the white box</summary>
        public string AltString { get { return string.Empty; } }

        /// <summary>Initializes a dummy instance of the <see cref="MELSAVIA.Rig.Modbus.PressureMeter.Cydaren.PressureMeter"/> class.
        /// </summary>
        public PressureMeter()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="MELSAVIA.Rig.Modbus.PressureMeter.Cydaren.PressureMeter"/> class.
        /// </summary>
        /// <param name="cfg">Configuration object. This object can a <c>[local]</c> object created for
        /// each component by the <c>Factory.GetComponent</c> method.
        /// </param>
        /// <remarks>
        /// <para>This method should not perform error checks unless otherwise specially instructed.
        /// It has to be rather generic as regards the configuration type of its responsibility. Any
        /// configuration would do as long as proper type is provided. Since the latter is guaranteed
        /// it is not checked and simply forcibly cast to the <c>PressureMeterCfg</c>.
        /// </para>
        /// <para>Since Tested Box Framework uses XML configurations, the latter may or may not have some
        /// fields (e.g. added empty object arrays) which can be initialized just in this constructor.
        /// It implies that a component configuration should be default-constructible (should not need
        /// any arguments for its constructor).
        /// </para>
        /// </remarks>
        public PressureMeter(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
        {
            // A configuration of any other type leaves this null, and later member access then
            // throws.
            pressureMtrCfg = cfg as PressureMeterCfg;
            // Conditions are built here, so the names use the component name as it is at
            // construction.
            CreateConditions();
        }

        /// <summary>Initializes the <see cref="MELSAVIA.Rig.Modbus.PressureMeter.Cydaren.PressureMeter"/> class.
        /// </summary>
        /// <remarks>Unless simulated, finds the parent Modbus component and registers for polling.
        /// </remarks>
        public override void Initialize()
        {
            // In any simulated debug mode no parent lookup or polling registration takes place, so
            // modbus stays null.
            if (DebugLevel == DebugMode.None)
            {
                modbus = MelsaviaComponents.FindComponent(pressureMtrCfg.ParentName) as Modbus.Common.Modbus;
                if (modbus == null)
                    throw new Exception("Cannot find " + Name + " parent");
                // The address indexes the parent's name table, so it must lie within that table's
                // bounds.
                modbus.ComponentNames[pressureMtrCfg.ModbusAddress] = Name;
                // The ticket is used in RunDeviceAfter to send only when the parent gives this
                // meter its turn.
                ticketNumber = modbus.RegisterForPolling();
                log.FatalFormat("{0} initialized: {1}", Name, this);
            }
            else
                log.FatalFormat("{0} simulated: {1}", Name, this);
        }

        /// <summary>See <see cref="IDevice"/></summary>
        public void RunDeviceBefore()
        {
            if (DebugLevel == DebugMode.None)
            {
                // Only one telegram is taken per call; others for the same address wait for later
                // calls.
                if (modbus.ReceivedTelegrams[pressureMtrCfg.ModbusAddress].Count > 0)
                {
                    byte[] b = modbus.ReceivedTelegrams[pressureMtrCfg.ModbusAddress].Dequeue();
                    // Accepts only a nine-byte reply with byte 1 equal to 4 and byte 2 equal to 4;
                    // anything else is dropped and the last pressure stays.
                    if (b.Length == 9 && b[1] == 4 && b[2] == 4)
                    {
                        // Bytes 3 to 6 are reversed in place, so BitConverter reads them with the
                        // order swapped on this little-endian platform.
                        byte tmp = b[3];
                        byte tmp1 = b[4];
                        byte tmp2 = b[5];
                        byte tmp3 = b[6];
                        b[3] = tmp3;
                        b[4] = tmp2;
                        b[5] = tmp1;
                        b[6] = tmp;
                        // The float is taken as kPa and converted to base units; for example 250
                        // kPa converts to 2.5 bar.
                        receivedPressure = Units.ConvertFrom(Unit.kPa, BitConverter.ToSingle(b, 3));
                        log.WarnFormat("Pressure: {0}={1}bar", Name, receivedPressure.ToString("F3"));
                    }
                }
            }
        }

        /// <summary>See <see cref="IDevice"/></summary>
        public void RunDeviceAfter()
        {
            if (DebugLevel == DebugMode.None)
            {
                // A read request is sent only on this meter's polling turn, asking for two
                // registers starting at 0.
                if (modbus.IsMyTurn(ticketNumber))
                    modbus.SendMessage((byte)pressureMtrCfg.ModbusAddress, 0x04, 0x0000, 0x0002, Name);
            }
        }

        /// <summary>Stops the pressure meter.
        /// </summary>
        public void StopDevice()
        {
        }
        /// <summary>Stops the pressure meter.
        /// </summary>
        public void StopDevice2()
        {
        }

        /// <summary>Reads pressure of the meter.
        /// </summary>
        /// <returns>Pressure of the meter in bar.
        /// </returns>
        public double ReadPressure()
        {
            switch (DebugLevel)
            {
                case DebugMode.None:
                    // Corrections are applied when the value is read, not when the telegram
                    // arrives, so MeasuredVal carries the uncorrected reading.
                    return MeasurementCorrection.CorrectedValue(receivedPressure, Corrections);
                case DebugMode.ReturnRealisticValue: 
                    // Simulated modes return fixed values: 1 for the realistic mode, 0 for any
                    // other.
                    return 1;
                default: 
                    return 0;
            }
        }
        /// <summary>Creates operation reading the pressure.
        /// </summary>
        public IOperation ReadPressureOp(ref DoubleBox pressureBox) { return new ReadPressureOp(this, ref pressureBox); }
        public IOperation ReadPressureOp(ref DoubleBox pressureBox, Event pressureDone) { return new ReadPressureOp(this, ref pressureBox, pressureDone); }

        #region ISequenceCondition Members

        public int ConditionsCount { get { return (sequenceConditions == null) ? (0) : (sequenceConditions.Count); } }
        /// <summary>
        /// Out-of-range or negative indices give an empty name rather than throwing.
        /// </summary>
        public string ConditionName(int i) { if ((sequenceConditionNames != null) && (i < sequenceConditionNames.Count) && (i >= 0)) return sequenceConditionNames[i]; return string.Empty; }
        /// <summary>
        /// Out-of-range or negative indices give null rather than throwing.
        /// </summary>
        public IOperation ConditionOp(int i) { if ((sequenceConditions != null) && (i < sequenceConditions.Count) && (i >= 0)) return sequenceConditions[i]; return null; }

        #endregion

        /// <summary>
        /// Replaces both lists, so names and operations stay paired by index.
        /// </summary>
        void ClearConditions()
        {
            sequenceConditionNames = new List<string>();
            sequenceConditions = new List<IOperation>();
        }

        /// <summary>
        /// Name and operation are appended together; adding to only one list would misalign the
        /// pairs.
        /// </summary>
        void AddCondition(string conditionName, IOperation conditionOperation)
        {
            sequenceConditionNames.Add(conditionName);
            sequenceConditions.Add(conditionOperation);
        }

        void CreateConditions()
        {
            ClearConditions();
            // Each threshold yields a greater-than and a less-than wait, so six values give twelve
            // conditions.
            double[] pressures = new double[] { 2.18, 2.20, 2.22, 2.24, 2.26, 2.27 };
            foreach (double p in pressures)
            {
                AddCondition(
                    string.Format("{0} {1} > {2} bar", Strings.Wait_until, Name, p),
                    new WaitUntilPressureIsOp(this, Pr.IsGT, p));
                AddCondition(
                    string.Format("{0} {1} < {2} bar", Strings.Wait_until, Name, p),
                    new WaitUntilPressureIsOp(this, Pr.IsLT, p));

            }
        }
    }
}
