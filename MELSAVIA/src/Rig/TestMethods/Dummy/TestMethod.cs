/*
 * Exposes the dummy sequence as a test method that accepts every meter kind and any device set,
 * with an empty message from the device check. Each Execute call runs a new DummySeq with the
 * component's DebugLevel. The configured constructor logs the component's description at warn
 * level.
 */
using Config.Entities;
using log4net;
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using Common;
using Dirichlet.Numerics;
using System.Xml.Serialization;
using Results;
using Results.Entities;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.Dummy
{
    public class TestMethod : ComponentBase, ITestMethod
    {
        private static readonly ILog log;

        public override string ToString()
        {
            // The config's ToString(-1) text follows ClassName, so the log line names both the
            // class and its configuration.
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public bool CanTest(MetersKind meters)
        {
            return true;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            message = string.Empty;
            return true;
        }

        public TestMethod()
        {

        }
        public TestMethod(MELSAVIA.Rig.Generic.IComponentCfg cfg)
            : base(cfg)
        {
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            DummySeq dummySeq = new DummySeq();
            return dummySeq.Execute(test, repetNr,isLastRepetition, DebugLevel);
        }

        static TestMethod()
        {
            // The static constructor runs before any instance constructor, so the Warn call in the
            // configured constructor always has a logger.
            log = LogManager.GetLogger(typeof(TestMethod));
        }
    }
}
