/*
 * Single-meter test method that runs the shared fixed-start sequence without method-specific
 * parameters. CanTest accepts only MetersKind.Single. CheckDeviceCaps and Execute both delegate to
 * FixedStartSeq, and since no typed config is kept, Execute passes null as the parameters.
 */
using System.Collections.Generic;
using log4net;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using GemCard;

namespace MELSAVIA.Rig.TestMethods.FixedStart.Single
{
    public class Component : ComponentBase, ITestMethod
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region ITestMethod Members

        public bool CanTest(MetersKind meters)
        {
            return meters == MetersKind.Single;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            return FixedStartSeq.CheckDeviceCaps(test, devices, out message);
        }

        #endregion

        public Component()
        {
            ;
        }
        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            // Each time a component is built from a config, its ToString text is logged at warning
            // level.
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            return new FixedStartSeq().Execute(test, repetNr, isLastRepetition, false, null, DebugLevel);
        }
    }
}
