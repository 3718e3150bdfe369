/*
 * Evacuation test method. Execute runs a new EvacuationSeq with the component's debug level. The
 * method accepts any meter kind, does not ask for transitions, and passes every device check with
 * an empty message.
 */
using System.Collections.Generic;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Resources;
using log4net;

namespace MELSAVIA.Rig.TestMethods.Evacuation
{
	public class Component : ComponentBase, ITestMethod, IComponent
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));

        #region Public Methods

        public override string ToString()
        {
            // Removes "MELSAVIA.Rig." from the namespace, giving "TestMethods.Evacuation(...)"
            // followed by the config text.
            return $"{GetType().Namespace.Substring("MELSAVIA.Rig.".Length)}({Cfg.ToString(1)})";
        }
        #endregion // Public Methods
        #region Private Methods
		/// <summary>
		/// Makes the test for this method 
		/// </summary>
		public IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
		{
            return new EvacuationSeq().Execute(test, repetNr, isLastRepetition, DebugLevel);
		}
        #endregion //Private Methods
        #region ITestMethod Implementation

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
            // Evacuation needs no device capabilities here, so every test passes this check.
            message = string.Empty;
            return true;
        }
        #endregion ITestMethod Implementation
        #region Constructor and Initializer
        public Component()
        { }

        public Component(IComponentCfg cfg): base(cfg)
        {
        }
		public override void Initialize()
		{
			// Writes the component name and its ToString text to the log at Fatal level.
			log.Fatal($"{Name} initialized: {this}");
		}
        #endregion
	}
}
