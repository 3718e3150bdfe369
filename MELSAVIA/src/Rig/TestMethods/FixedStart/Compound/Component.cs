/*
 * Defines the test method for compound meters. It accepts only compound meters and leaves device
 * checks to FixedStartSeq. Each Execute call builds a new FixedStartSeq and passes no method
 * parameters. The config constructor logs the component's description at warn level.
 */
using System.Collections.Generic;
using log4net;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using GemCard;

namespace MELSAVIA.Rig.TestMethods.FixedStart.Compound
{
    /// <summary>
    /// Test method for compound meters; runs the fixed-start sequence without method parameters.
    /// </summary>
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
            // Any other kind, such as Primary or Heat, returns false.
            return meters == MetersKind.Compound;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // Uses the same device rules as the heat fixed-start method.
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
            // The logged text is ClassName followed by Cfg.ToString(-1).
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // Passes true as the compound flag, where the single and heat methods pass false.
            return new FixedStartSeq().Execute(test, repetNr, isLastRepetition, true, null, DebugLevel);
        }
    }
}
