/*
 * Provides the endurance test method and the cycle steps it runs. Component hands each test run to
 * a new EnduranceSeq, together with the Cycle of its TestMethodCfg and the debug level, and passes
 * the device check to that sequence's static CheckDeviceCaps. It accepts any meter kind and does
 * transitions. CycleStep holds one step's duration and two valve values, and turns a whole cycle
 * into one string and back: a step's fields are joined by '~' and the steps by '§'. Parsing is
 * lenient, so a bad step becomes the default step rather than an error.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Configs.NameOnly;
using System;
using MELSAVIA.Resources;
using System.Windows.Forms;
using log4net;

namespace MELSAVIA.Rig.TestMethods.Endurance
{
	public class Component : ComponentBase, ITestMethod, IComponent
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));
        /// <summary>
        /// Set only by the cfg constructor through an 'as' cast, so it is null after the
        /// parameterless constructor or for a cfg that is not a TestMethodCfg; Execute reads its
        /// Cycle, so Execute needs a component built from a TestMethodCfg.
        /// </summary>
        private readonly TestMethodCfg testMethodCfg;

        #region Public Methods

        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }
		#endregion // Public Methods
        #region Private Methods
		/// <summary>
		/// Makes the test for this method 
		/// </summary>
		public IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
		{
            // Each call builds a fresh sequence, so no sequence state carries over between
            // repetitions.
            return new EnduranceSeq().Execute(test, repetNr, isLastRepetition, testMethodCfg.Cycle, DebugLevel);
		}
        #endregion //Private Methods
        #region ITestMethod Implementation

        public bool CanTest(Common.MetersKind meters)
        {
            return true;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            return EnduranceSeq.CheckDeviceCaps(test, devices, out message);
        }
        #endregion ITestMethod Implementation


        #region Constructor and Initializer
        public Component()
        { }

        public Component(IComponentCfg cfg) : base(cfg)
        {
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }
		public override void Initialize() {}
        #endregion
	}

    public class CycleStep
    {
        public uint Duration { get; set; }
        public uint ValvesOpen { get; set; }
        public uint ValvesClose { get; set; }

        /// <summary>
        /// Default step: duration 500 with both valve values 0, the same values the parsing
        /// constructor falls back to.
        /// </summary>
        public CycleStep()
        {
            Duration = 500;
            ValvesOpen = 0;
            ValvesClose = 0;
        }

        public override string ToString()
        {
            // Produces the saved form read by the string constructor, for example "500~0~0".
            return $"{Duration}~{ValvesOpen}~{ValvesClose}";
        }

        public CycleStep(string savedStr)
        {
            string[] splt = savedStr.Split('~');
            // Falls back to the default step unless there are exactly three fields and each parses
            // as a uint; "500~3" and "-1~0~0" both give 500~0~0.
            if ((splt.Length != 3)
                || !uint.TryParse(splt[0], out uint duration)
                || !uint.TryParse(splt[1], out uint valvesOpen)
                || !uint.TryParse(splt[2], out uint valvesClose))
            {
                Duration = 500;
                ValvesOpen = 0;
                ValvesClose = 0;
                return;
            }

            Duration = duration;
            ValvesOpen = valvesOpen;
            ValvesClose = valvesClose;
        }

        /// <summary>
        /// A null cycle and an empty cycle both give an empty string; two steps give, for example,
        /// "500~0~0§200~1~2".
        /// </summary>
        public static string CycleToString(IList<CycleStep> cycle)
        {
            if (cycle == null)
                return string.Empty;

            System.Text.StringBuilder s = new System.Text.StringBuilder();
            foreach (CycleStep step in cycle)
            {
                // The separator is added only before the second and later steps, so there is no
                // leading or trailing '§'.
                if (s.Length > 0)
                    s.Append('§');
                s.Append(step.ToString());
            }

            return s.ToString();
        }

        /// <summary>
        /// A null or empty string gives an empty list. Otherwise each '§' piece becomes one step
        /// through the lenient constructor, so the step count always equals the piece count even
        /// when pieces are malformed.
        /// </summary>
        public static IList<CycleStep> StringToCycle(string savedCycle)
        {
            IList<CycleStep> cycle = new List<CycleStep>();
            if (!string.IsNullOrEmpty(savedCycle))
            {
                string[] cycleSteps = savedCycle.Split('§');
                foreach (string s in cycleSteps)
                {
                    cycle.Add(new CycleStep(s));
                }
            }
            return cycle;
        }

    }

}
