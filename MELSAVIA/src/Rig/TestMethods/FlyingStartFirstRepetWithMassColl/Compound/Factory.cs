/*
 * Builds the Compound variant of this test method. Factory creates configured or empty Component
 * instances, default TestMethodCfg objects, and configurations restored from stored component
 * entities. Component keeps its configuration as a TestMethodCfg for running tests. Both ClassName
 * and the default config name come from the namespace, so renaming it changes them.
 */
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using System.Collections.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStartFirstRepetWithMassColl.Compound
{
	public partial class Component : ComponentBase, ITestMethod
    {
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Component));
		/// <summary>
		/// Null when the parameterless constructor was used, or when the cfg passed in is not a
		/// TestMethodCfg.
		/// </summary>
		private readonly TestMethodCfg testMethodCfg;

		public Component()
		{
		}

		public Component(IComponentCfg cfg) : base(cfg)
		{
			testMethodCfg = cfg as TestMethodCfg;
			// Writes the class name and configuration to the log at warning level each time a
			// configured component is built.
			log.Warn(ToString());
		}

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}
	}

	public class Factory : IComponentFactory
    {
		public string ClassName
		{
			// Drops the first 13 characters of the namespace, which is the length of
			// "MELSAVIA.Rig.". Renaming the namespace changes the displayed class name.
			get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
		}

		public override string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent()
		{
			return new Component();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new Component(cfg);
		}

		public IComponentCfg DefaultConfig()
		{
			// Strips the 25-character prefix "MELSAVIA.Rig.TestMethods.", so the default config is
			// named "FlyingStartFirstRepetWithMassColl.Compound".
			return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
		}

		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
		}
	}
}
