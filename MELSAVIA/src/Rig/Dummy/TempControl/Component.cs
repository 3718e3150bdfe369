/*
 * Simulates a temperature controller. It always reports an available measurement of 25.0 within
 * limits of 5.0 to 95.0 Celsius, which MsrdFormat renders as "25.0 C". It accepts any setpoint by
 * returning true, and its operation methods return null, leaving the ref box as it was passed.
 */
using log4net;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Common;

namespace MELSAVIA.Rig.Dummy.TempControl
{
    public class Component : ComponentBase, ITempControl
    {
        private static readonly ILog log =
            LogManager.GetLogger(typeof(Component));

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public bool MsrmntAvailable { get { return true; } }

        public double MeasuredVal { get { return ReadTemperature(); } }

        public double MsrdValLimLo { get { return 5.0; } }

        public double MsrdValLimHi { get { return 95.0; } }

        public string MsrdFormat { get { return "{0:F1} C"; } }

        public Unit MsrdUnit { get { return Unit.Celsius; } }

        public string AltString { get { return string.Empty; } }

        public Component()
        {
        }

        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            // Logs at Fatal level, so the line appears even when lower levels are filtered out.
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        public override void Initialize()
        {
        }

        public double ReadTemperature()
        {
            return 25.0;
        }

        public bool SetTemperatureSetpoint(double reqTempC)
        {
            return true;
        }

        /// <summary>
        /// Returns null and leaves temp unchanged, so callers get no operation to run.
        /// </summary>
        public IOperation ReadTempOp(ref DoubleBox temp)
        {
            return null;
        }

        public IOperation ReadTempOp(ref DoubleBox temp, Event tempDone)
        {
            return null;
        }

        public IOperation SetTemperatureSetpointOp(double temperature)
        {
            return null;
        }
    }
}
