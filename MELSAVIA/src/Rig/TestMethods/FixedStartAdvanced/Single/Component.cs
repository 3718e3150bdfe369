/*
 * Fixed-start-advanced test method for simple meters, together with its factory. Component hands
 * each run to a new FixedStartAdvancedSeq and passes the device check to that sequence's static
 * CheckDeviceCaps. It asks for transitions. Factory builds components and configs in the same way
 * as the other method factories, but the default config name drops ".Single".
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using System;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Resources;
using MELSAVIA.Rig.GenericDevices;
using log4net;

namespace MELSAVIA.Rig.TestMethods.FixedStartAdvanced.Single
{
	public class Component : ComponentBase, ITestMethod, IComponent
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));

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
			return new FixedStartAdvancedSeq().Execute(test, repetNr, isLastRepetition);
		}
        #endregion //Private Methods

        #region ITestMethod Implementation

        public bool CanTest(Common.MetersKind meters)
        {
            // Only simple meters qualify; every other meter kind is refused.
            return meters == Common.MetersKind.simple;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            return FixedStartAdvancedSeq.CheckDeviceCaps(test, devices, out message);
        }

        #endregion ITestMethod Implementation
        #region Constructor and Initializer
		public Component()
        { }

        public Component(IComponentCfg cfg) : base(cfg)
        {
            // Each configured instance logs its own description at Warn level when it is
            // constructed.
            log.Warn(ToString());
        }

		public override void Initialize() {}
        #endregion
	}

    /// <summary>
    /// Its ClassName is "TestMethods.FixedStartAdvanced.Single", while its default config name is
    /// "FixedStartAdvanced".
    /// </summary>
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace, so the name starts after that prefix.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

        public override string ToString()
        {
            return ClassName;
        }
        #region IComponentFactory Implementation

        public IComponent DummyComponent()
        {
            // Returns a component with no cfg, built through the parameterless constructor.
            return new Component();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Takes the namespace after "MELSAVIA.Rig.TestMethods." and removes ".Single", so the default
            // config name matches the method folder rather than the single variant.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single", ""), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Rebuilds the cfg from the database entity with TestMethodCfg's serializer, the same
            // cfg type that DefaultConfig creates.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
        #endregion
    }
}
