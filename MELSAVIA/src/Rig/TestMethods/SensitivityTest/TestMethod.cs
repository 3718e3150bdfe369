/*
 * Runs a sensitivity test for master meters only, with transitions enabled. On every Execute call
 * it passes the runtime TestParams from its TestMethodCfg, together with its DebugLevel, to a new
 * SensitivityTestSeq.
 */
using log4net;
using System.Collections.Generic;

using Common;
using Config.Entities;

using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.SensitivityTest
{
    public class TestMethod : ComponentBase, ITestMethod
    {
        private readonly TestMethodCfg testMethodCfg;
        static readonly ILog log = LogManager.GetLogger(typeof(TestMethod));

        public override string ToString() { return $"{ClassName}({Cfg.ToString(-1)})"; }

        public bool CanTest(MetersKind meters) { return MetersKind.Master == meters; }

        public bool DoTransitions () { return true; }

        public TestMethod() { }

        public TestMethod(IComponentCfg cfg) : base(cfg) {
            // The as-cast yields null for another config type, and the parameterless constructor
            // leaves the field null. In either case Execute throws when it reads TestParams.
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        public override void Initialize() { }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition) {
            return new SensitivityTestSeq().Execute( test, repetNr, isLastRepetition, testMethodCfg.TestParams, this.DebugLevel); }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message) {
            message = $"{Name}: CheckDeviceCaps() is not implemented yet";
            return false;
        }
    }



}
