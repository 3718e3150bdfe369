/*
 * Runs the flying-start mass collection sequence as the test method for heat meters, with its
 * delayed-start flag and parameter set taken from the TestMethodCfg given at construction. Each
 * Execute call creates a fresh sequence.
 */
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartMassCollection.HeatMeters
{
    public class Component : ComponentBase, GenericDevices.ITestMethod, IComponent
    {
        private readonly TestMethodCfg testMethodCfg;

        public override string ToString() { return string.Format("{0}({1})", ClassName, Cfg.ToString(-1)); }

        public bool CanTest(Common.MetersKind meters)
        {
            return meters == Common.MetersKind.HeatMeter;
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
            // Stays null for a component made by the parameterless constructor or with a cfg of
            // another type, and Execute reads through it unchecked.
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public System.Collections.Generic.IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            FlyingStartMassCollectionSeq seq = new FlyingStartMassCollectionSeq();
            // The heat-meter TestParams go in the slot after the null, the reverse of the combined
            // method's call. The position of these two arguments decides which parameter set the
            // sequence receives.
            return seq.Execute(test, repetNr, isLastRepetition, testMethodCfg.TestParams.DelayedStart, null, testMethodCfg.TestParams, DebugLevel);
        }
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));
    }
}
