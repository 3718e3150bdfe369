using System;
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Operations;
using log4net;
using Config.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;
using Results;
using Results.Entities;

namespace MELSAVIA.Rig.TestMethods.PulsesTestManual
{
    /// <summary>
    /// The test method of the manual puls generator based test
    /// </summary>
	public class TestMethod : ComponentBase, ITestMethod
	{
        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }
        /// <summary>
        /// Test method, can test given meters?
        /// </summary>
        /// <param name="meters"></param>
        /// <returns>true if the given meters can be tested</returns>
        public bool CanTest(MetersKind meters)
        {
            // Only MetersKind.Meter can be tested.
            return (meters == MetersKind.Meter) ? true : false;
        }
        /// <summary>
        /// for the phased test methodsit returns false: then AddBatchToQueue determines how many times the Execute method will be called
        /// </summary>
        public bool DoTransitions()
        {
            // Returns true, so this method runs with transitions rather than as a phased method.
            return true;
        }
        /// <summary>
        /// diagnose the selected facilities with the actual test parameters
        /// </summary>
        /// <param name="test">the actual test, it's values determine what performance requirements have to be fulfilled</param>
        /// <param name="devices">the collection of the facilities to be coherent with</param>
        /// <param name="message">out user inf: if any perfomancne rerquirenment can't be fulfilled</param>
        /// <returns></returns>
        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            // Always fails with this message, so any caller that requires the check rejects this
            // method.
            message = String.Format("{0}: CheckDeviceCaps() is not implemented yet", Name);
            return false;
        }

        #region ITestMethod Members

        public TestMethod()
		{
        }

        public TestMethod(IComponentCfg cfg)
            : base(cfg)
		{
            // Logged at warn level so the created configuration shows in the log.
            log.Warn(ToString());
        }
        static readonly ILog log = LogManager.GetLogger(typeof(TestMethod));

        public override void Initialize()
        {
            // no action
        }

        /// <summary>
        /// Runs the test method
        /// </summary>
        /// <param name="test">[i] the test to be carried out</param>
        /// <param name="repetNr">[i] the order number of the test within the repetitions</param>
        /// <param name="isLastRepetition">[i] if the test is the last repetition of the test</param>
        public IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            // Each call builds a fresh sequence, so no form or state carries over between runs.
            return new PulseTestManualSeq().Execute(test, repetNr, isLastRepetition, DebugLevel);
        }

        #endregion
    }

}
