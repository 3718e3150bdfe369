/*
 * Runs the flying-start mass collection sequence as the test method for water meters, taking its
 * options from the TestMethodCfg it is built with. Each Execute call creates a new sequence and
 * passes the combined parameters in the argument slot before the null one.
 */
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.Compound
{
    public class Component : ComponentBase, GenericDevices.ITestMethod, IComponent
    {
        private readonly TestMethodCfg testMethodCfg;

        public override string ToString() { return string.Format("{0}({1})", ClassName, Cfg.ToString(-1)); }

        public bool CanTest(Common.MetersKind meters)
        {
            return meters == Common.MetersKind.WaterMeter;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            return FlyingStartMassCollectionSeq.CheckDeviceCaps(test, devices, out message);
        }

        public Component()
        {
        }

        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            // Stays null when cfg is of another type or when the parameterless constructor is
            // used; Execute reads through it without a check, so it needs a TestMethodCfg.
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public System.Collections.Generic.IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            FlyingStartMassCollectionSeq seq = new FlyingStartMassCollectionSeq();
            return seq.Execute(test, repetNr, isLastRepetition, testMethodCfg.TestParams.DelayedStart, testMethodCfg.TestParams, null, DebugLevel);
        }
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));
    }
}
