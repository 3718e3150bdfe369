/*
 * Counter test method component. Each instance takes the next counter index from shared static
 * state in Initialize and registers itself in the static Counters array. Execute passes that index
 * to CounterSeq, which increments the matching persistent count. It accepts every meter kind and
 * needs no transitions.
 */
using System.Collections.Generic;
using Common;
using MELSAVIA.Rig.Configs;
using Config.Entities;
using log4net;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.Counter
{
    public class TestMethod : ComponentBase, ITestMethod, Generic.IComponent
    {
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }
        // implementation of ITestMethod
        public bool CanTest(MetersKind meters)
        {
            return true;
        }

        public bool DoTransitions()
        {
            return false;
        }
         
        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            message = string.Format("{0}: CheckDeviceCaps() is not implemented yet", Name);
            return false;
        }
#region static
        private static readonly ILog log = LogManager.GetLogger(typeof(TestMethod));
        /// <summary>
        /// Shared by all instances: the index the next Initialize call will assign, which equals
        /// the number of calls so far.
        /// </summary>
        private static int nextCounterIdx = 0;
        public static int CountersCount { get { return nextCounterIdx; } }
        public static TestMethod[] Counters = new TestMethod[0];
#endregion
        int counterIdx0;
        public TestMethod()
        {
        }

        public TestMethod(Generic.IComponentCfg cfg) : base(cfg)
        {
            log.Warn(this);
        }

        public override void Initialize()
        {
            // Indexes follow call order: the third Initialize call gets index 2. A second call on
            // the same instance takes a new index.
            counterIdx0 = nextCounterIdx;
            nextCounterIdx++;
            // Counters grows by one slot per call, copying earlier entries and storing this
            // instance at the new last index.
            if (Counters.Length < nextCounterIdx)
            {
                TestMethod[] oldCounters = Counters;
                Counters = new TestMethod[nextCounterIdx];
                for (int i = 0; i < oldCounters.Length; i++ )
                    Counters[i] = oldCounters[i];
                Counters[nextCounterIdx - 1] = this;
            }
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // counterIdx0 stays 0 until Initialize has run.
            return new CounterSeq().Execute(test, counterIdx0, repetNr, isLastRepetition, DebugLevel);
        }
    }
}
