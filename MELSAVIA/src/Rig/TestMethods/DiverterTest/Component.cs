/*
 * Adapts the diverter test sequence to the rig's test-method interface. A configured instance
 * keeps its config as a TestMethodCfg, and each Execute call hands the test and that config's
 * TestParams to a new DiverterTestSeq, returning its events. Device checks go to the same sequence
 * type, and only primary meters are accepted.
 */
using Config.Entities;
using System.Collections.Generic;
using Common;
using log4net;
using MELSAVIA.Rig.Configs;
using MELSAVIA.Rig.GenericDevices;
using Results;
using Results.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.DiverterTest
{
    public class Component : ComponentBase, ITestMethod
    {
        private static readonly ILog log;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        private readonly TestMethodCfg testMethodCfg;
        /// <summary>
        /// Only MetersKind.Primary yields true; every other meter kind is refused.
        /// </summary>
        public bool CanTest(MetersKind meters)
        {
            return meters == MetersKind.Primary ? true : false;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            return DiverterTestSeq.CheckDeviceCaps(test, devices, out message);
        }


        public Component()
        {

        }
        public Component(MELSAVIA.Rig.Generic.IComponentCfg cfg)
            : base(cfg)
        {
            // The as cast yields null when cfg is not a TestMethodCfg; Execute reads TestParams
            // from this field.
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // A new sequence object is made for each repetition, so no instance state of the
            // sequence carries between calls.
            DiverterTestSeq diverterTestSeq = new DiverterTestSeq();
            return diverterTestSeq.Execute(test, repetNr,isLastRepetition, testMethodCfg.TestParams);
        }

        static Component()
        {
            // The static constructor runs before any instance constructor, so log is set by the
            // time the configured constructor logs.
            log = LogManager.GetLogger(typeof(Component));
        }
    }
}
