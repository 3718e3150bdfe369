/*
 * Plugs the flying-start sequence into the rig as a test method for heat meters. Factory builds
 * the Component bare or from a configuration, and builds configurations as defaults or from a
 * database component entity through the shared TestMethodCfg serializer. A configured Component
 * keeps that TestMethodCfg. Execute passes its heat-meter TestParams to a new FlyingStartSeq in
 * the second parameter slot, the one the Compound variant leaves null.
 */
using Common;
using Config.Entities;
using System.Collections.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStart.HeatMeters
{
    public class Component : ComponentBase, GenericDevices.ITestMethod
    {
        #region ITestMethod methods
        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }

        public bool CanTest(MetersKind meters)
        {
            // Only MetersKind.heat is accepted; compound and single-flow meters are left to the
            // sibling namespaces.
            return meters == MetersKind.heat;
        }

        public bool DoTransitions()
        {
            return true;
        }
        
        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // The same FlyingStartSeq check is used by the Compound and Single variants.
            return FlyingStartSeq.CheckDeviceCaps(test, devices, out message);
        }

        public Component()
        {
        }

        public Component(Generic.IComponentCfg cfg) : base(cfg)
        {
            // The cast gives null for a config of another type, as does the parameterless
            // constructor, so Execute can read TestParams only on a component built from this
            // namespace's TestMethodCfg.
            testMethodCfg = cfg as TestMethodCfg;
            log.Warn(ToString());
        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Component));

        private readonly TestMethodCfg testMethodCfg;

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // The first parameter slot is null and the heat-meter parameters go second; a new
            // FlyingStartSeq is created on each call.
            return new FlyingStartSeq().Execute(test, repetNr, isLastRepetition, null, testMethodCfg.TestParams, DebugLevel);
        }

        #endregion
    }


    public class Factory : Generic.IComponentFactory
    {
        /// <summary>
        /// For this namespace this gives TestMethods.FlyingStart.HeatMeters.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

        public override string ToString()
        {
            return ClassName;
        }

        public Generic.IComponent DummyComponent()
        {
            return new Component();
        }

        public Generic.IComponent GetComponent(Generic.IComponentCfg cfg, IList<Generic.IComponent> components)
        {
            return new Component(cfg);
        }

        public Generic.IComponentCfg DefaultConfig()
        {
            // The default name is FlyingStart.HeatMeters, the value test.Method must equal for
            // GetUITestParamsProvider to return parameters.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
