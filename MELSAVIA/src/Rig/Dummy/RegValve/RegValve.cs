/*
 * Simulates a regulating valve without hardware. RegValve reports a fixed position of 50.0 and
 * fixed index and coax values, and it takes its category and drawing data from its RegValveCfg. It
 * also hands out operation objects, one of which is ChangeRegValvePositionOp, which reports the
 * position as reached on its first Run whatever the pulse time. Dict stays null until Initialize
 * creates an empty dictionary.
 */
using System;
using System.Collections.Generic;
using MELSAVIA.Boxes;
using Common;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using SchematicDrawing;

namespace MELSAVIA.Rig.Dummy.RegValve
{
    public class ChangeRegValvePositionOp : IOperation
    {
        private static readonly ILog log =
            LogManager.GetLogger(typeof(ChangeRegValvePositionOp));

        private readonly RegValve regulValve;
        private readonly double timePulseSec;

        public override string ToString()
        {
            return string.Format("ChangeRegValvePositionOp({0},{1}s)",
                regulValve.Name, timePulseSec.ToString("F2"));
        }

        public ChangeRegValvePositionOp(RegValve regulValve, double timePulseSec)
        {
            this.regulValve = regulValve;
            // The check comes before ToString is called, so a null valve throws here and ToString
            // never reads a null valve's Name.
            if (this.regulValve == null)
            {
                throw new ArgumentNullException("regValve is null or not Alvovia");
            }
            this.timePulseSec = timePulseSec;
            log.Debug(ToString());
        }

        public void Start()
        {
        }

        public Event Run()
        {
            // Returns PositionReached at once, so the operation finishes on its first Run; Start
            // and Stop do nothing.
            return Event.PositionReached;
        }

        public void Stop()
        {
        }
    }

    public class RegValve : ComponentBase, IRegValve, IDrawingItCmpnt
    {
        private static readonly ILog log =
            LogManager.GetLogger(typeof(RegValve));

        /// <summary>
        /// Null when the component comes from the parameterless constructor or from a configuration
        /// that is not a RegValveCfg; Category and DrawingItem both read through it.
        /// </summary>
        public readonly RegValveCfg RegulValveCfg;
        private IDictionary<double, double> dict;

        public override string ToString()
        {
            // With a default RegValveCfg as Cfg, Cfg.ToString(-1) gives "VR RegV[0,0]", so the
            // result is ClassName followed by "(VR RegV[0,0])".
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public SchematicDrawing.IDrawingItem DrawingItem { get { return RegulValveCfg; } }

        public ValveCategory Category { get { return RegulValveCfg.Category; } }

        public int Idx1 { get { return 10; } }

        public bool IsCoax { get { return false; } }

        public double Position { get { return 50.0; } }

        public IDictionary<double, double> Dict { get { return dict; } }


        public RegValve()
        {
        }

        public RegValve(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            RegulValveCfg = cfg as RegValveCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
            // Each call replaces the dictionary with a new empty one, and before the first call
            // Dict returns null.
            dict = new Dictionary<double, double>();
        }

        public IOperation SetFlowOp(IFlowMeter flowMeter, double requiredFlowLo, double requiredFlowHi,
            DoubleBox measuredFlow, int timeout, int delay)
        {
            return new SetFlowOp(this, flowMeter, requiredFlowLo, requiredFlowHi, measuredFlow,
                timeout, delay);
        }

        public IOperation SetFlowAndMeasureOp(IFlowMeter flowMeter, double requiredFlowLo, double requiredFlowHi,
            DoubleBox measuredFlow, int timeout, float filterConstant)
        {
            // Builds the same SetFlowOp as SetFlowOp does, but with a delay of 0 and a final true
            // argument; filterConstant is not passed on.
            return new SetFlowOp(this, flowMeter, requiredFlowLo, requiredFlowHi, measuredFlow, timeout, 0, true);
        }

        public IOperation SetRegValvePositionOp(double pctLo, double pctHi, int timeoutMs)
        {
            return new SetRegValvePositionOp(this, pctLo, pctHi, timeoutMs);
        }

        public IOperation ChangeRegValvePositionOp(double timePulseSec)
        {
            return new ChangeRegValvePositionOp(this, timePulseSec);
        }
    }
}
