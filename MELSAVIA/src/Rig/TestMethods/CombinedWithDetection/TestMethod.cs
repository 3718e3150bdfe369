/*
 * Exposes the combined-with-detection test as a rig component. The factory builds it from a
 * config, and each test repetition runs through Execute, which hands all the work to a new
 * CombinedWithDetectionSeq together with the typed config and the component's debug level. It
 * accepts only single-meter setups and reports that it performs transitions.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

using log4net;


using Config.Entities;

using Common;
using MELSAVIA.Rig.ControlBoard;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Resources;


namespace MELSAVIA.Rig.TestMethods.CombinedWithDetection
{
    ///
    public class TestMethod : ComponentBase, ITestMethod, IComponent
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TestMethod));

        private readonly TestMethodCfg testMethodCfg;

        ///
        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }

        ///
        public bool CanTest(MetersKind meters)
        { return meters == MetersKind.One; }

        ///
        public bool DoTransitions()
        { return true; }

        ///
        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // Device capability checks are delegated entirely to the sequence's static check.
            return CombinedWithDetectionSeq.CheckDeviceCaps(test, devices, out message);
        }

        ///
        public bool IsRise
        {
            get
            {
                // The config is null when built with the parameterless constructor or from a
                // config of another type, and then the direction reads as not rising.
                if (testMethodCfg == null) return false;
                return testMethodCfg.IsRise;
            }
        }

        /// XML serializer requirement
        public TestMethod() { }

        ///
        public TestMethod(IComponentCfg cfg) : base(cfg)
        {
            // The as cast yields null for a config of another type instead of throwing.
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        ///
        public override void Initialize()
        {
        }

        ///
        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // A new sequence is made on each call, so no sequence state carries over between
            // repetitions; the fourth argument is always passed as false.
            var seq = new CombinedWithDetectionSeq();
            return seq.Execute(test, repetNr, isLastRepetition, false, testMethodCfg, DebugLevel);
        }
    }
}
