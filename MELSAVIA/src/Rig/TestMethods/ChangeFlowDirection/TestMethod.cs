/*
 * Test method component for the flow-direction change. It accepts only water meters, asks for
 * transitions to be run, and on Execute hands the work to a ChangeFlowDirectionSeq together with
 * its DebugLevel.
 */
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Configs;
using Config.Entities;
using log4net;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.ChangeFlowDirection
{
    public class TestMethod : ComponentBase, ITestMethod, Generic.IComponent
    {
        public override string ToString()
        {
            // Shows the class name followed by the configuration text, as written to the log by
            // the configured constructor.
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }
// implementation of ITestMethod
        public bool CanTest(MetersKind meters)
        {
            return meters == MetersKind.Water;
        }

        public bool DoTransitions()
        {
            return true;
        }
         
        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            message = string.Format("{0}: CheckDeviceCaps() is not implemented yet", Name);
            return false;
        }

#region static
        private static readonly ILog log = LogManager.GetLogger(typeof(TestMethod));
#endregion

        public TestMethod()
        { 
        }

        public TestMethod(Generic.IComponentCfg cfg) : base(cfg)
        {
            // Logs the new component through ToString at warning level. The parameterless
            // constructor used for dummy components logs nothing.
            log.Warn(this);
        }

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // Each call works on a new sequence instance, and the repetition number and
            // last-repetition flag are passed through unchanged.
            return new ChangeFlowDirectionSeq().Execute(test, repetNr, isLastRepetition, DebugLevel);
        }
    }
}
