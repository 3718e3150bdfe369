/*
 * Pairs two Uni regulation valves found by name in the component list: one does the regulating and
 * the other is held in a fixed position band taken from the configuration. Index, position and
 * control board all come from the regulating valve. Both flow operations are built with both
 * valves, the fixed band and the flow meter, and the position dictionary is created in Initialize.
 */
using System;
using System.Collections.Generic;
using log4net;
using MELSAVIA.Boxes;
using Common;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.ControlBoard.Uni;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Uni.RegValve;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Uni.RegValveTandem
{
    /// 
    /// Regulation valve object
    /// 
    public class RegValveTandem : ComponentBase, IRegValve
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (RegValveTandem));
        public readonly RegValveTandemCfg RegulValveTandemCfg;
        /// <summary>
        /// Created empty in Initialize, so it is null before that and emptied again by each later
        /// Initialize.
        /// </summary>
        private IDictionary<double, double> dict;

        private readonly Uni.RegValve.RegValve   regValve;
        private readonly Uni.RegValve.RegValve   fixedRV;
        private float   fixedPctLo;
        private float   fixedPctHi;


        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }


        public IDictionary<double,double> Dict
        {
            get { return dict; }
        }

        private UniCB uniCB
        {
            get { return regValve.UniCB; }
        }

        public ValveCategory Category
        { get { return RegulValveTandemCfg.Category; } }


        public int Idx1
        { get { return regValve.Idx1; } }


        public int FlowStableSec
        { get { return RegulValveTandemCfg.FlowStableSec; } }

        public bool IsCoax => false;

        public double Position
        {
            get { return regValve.Position; }
        }

        public RegValveTandem()
        { }


        public RegValveTandem(IComponentCfg cfg, IList<IComponent> components)
            : base(cfg)
        {
            RegulValveTandemCfg = cfg as RegValveTandemCfg;

            // Both valves must already be in the list and be Uni RegValves; otherwise construction
            // throws.
            regValve = MelsaviaComponents.FindComponent(RegulValveTandemCfg.RegulValveName, components) as Uni.RegValve.RegValve;
            if (regValve == null)
                throw new Exception("Cannot find regulation valve");

            fixedRV = MelsaviaComponents.FindComponent(RegulValveTandemCfg.FixedRVName, components) as Uni.RegValve.RegValve;
            if (fixedRV == null)
                throw new Exception("Cannot find fixed RV");
        }


        public override void Initialize()
        {
            // The fixed valve's band is the configured position ±3, clamped to 0..100, e.g. 50
            // gives 47 to 53 and 99 gives 96 to 100.
            this.fixedPctLo = Math.Max(0, RegulValveTandemCfg.FixedRVPosition - 3f);
            this.fixedPctHi = Math.Min(100, RegulValveTandemCfg.FixedRVPosition + 3f);
            dict = new Dictionary<double, double>();
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }


        public IOperation SetFlowOp(IFlowMeter flowMeter, 
            double requiredFlowLo, double requiredFlowHi,
            DoubleBox measuredFlow,
            int timeout, int delay)
        {
            // Delay and timeout are passed through here; the measure variant below uses delay 0
            // and an extra true flag.
            return new SetFlowOp(uniCB, regValve, fixedRV, fixedPctLo, fixedPctHi, flowMeter, requiredFlowLo, requiredFlowHi, measuredFlow, timeout, delay);
        }

        public IOperation SetFlowAndMeasureOp(IFlowMeter flowMeter,
            double requiredFlowLo, double requiredFlowHi,
            DoubleBox measuredFlow,
            int timeout,
            float filterConstant)
        {
            return new SetFlowOp(uniCB, regValve, fixedRV, fixedPctLo, fixedPctHi, flowMeter, requiredFlowLo, requiredFlowHi, measuredFlow, timeout, 0, true);
        }

        public IOperation SetRegValvePositionOp(double pctLo, double pctHi, int timeoutMs)
        {
            return null;
        }

        public IOperation ChangeRegValvePositionOp(double timePulseSec)
        {
            return null;
        }
    }


}
