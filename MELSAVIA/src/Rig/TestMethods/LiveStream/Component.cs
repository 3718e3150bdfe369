/*
 * Plugs the live-stream test into the rig as a test method. It accepts every meter kind and
 * performs no transitions. Device capability checks go through LiveStreamSeq, and each test runs
 * by handing the test and this component's LiveStreamCfg to a new LiveStreamSeq.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.LiveStream
{
    public class Component : ComponentBase, ITestMethod, IComponent
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Component));

        private readonly LiveStreamCfg myCfg;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }
        public bool CanTest(Common.MetersKind meters)
        {
            return true;
        }
        public bool DoTransitions()
        {
            return false;
        }
        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            return LiveStreamSeq.CheckDeviceCaps(test, devices, out message);
        }

        public Component() { }
        public Component(IComponentCfg cfg) : base(cfg)
        {
            // The cast yields null when cfg is not a LiveStreamCfg, and the parameterless
            // constructor leaves the field null as well. Execute hands this value straight to
            // LiveStreamSeq, which reads its TestParams and HiResolution.
            myCfg = cfg as LiveStreamCfg;
        }

        public override void Initialize()
        {
            log.FatalFormat("{0} initialized: {1}", Name, this);
        }

        public IList<Event> Execute(Config.Entities.Test test, int idummy, bool bdummy)
        {
            return new LiveStreamSeq().Execute(test, myCfg);
        }
    }
}
