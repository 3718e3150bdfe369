/*
 * Plugs the flying-start sequence into the rig as a test method for compound meters. Factory
 * builds the Component either bare through DummyComponent or from a configuration. It builds
 * configurations either as defaults or from a database component entity, using the shared
 * TestMethodCfg serializer. A configured Component keeps the TestMethodCfg it was given. On
 * Execute it starts a new FlyingStartSeq run and hands over that configuration's TestParams in the
 * parameter slot that the HeatMeters variant leaves null.
 */
using Common;
using Config.Entities;
using System.Collections.Generic;

namespace MELSAVIA.Rig.TestMethods.FlyingStart.Compound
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
            // Only MetersKind.compound is accepted; the HeatMeters and Single namespaces take heat
            // and singleFlow meters.
            return meters == MetersKind.compound;
        }

        public bool DoTransitions()
        {
            return true;
        }
        
        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // The check is delegated unchanged to FlyingStartSeq, so all three flying-start
            // variants apply the same device rules.
            return FlyingStartSeq.CheckDeviceCaps(test, devices, out message);
        }

        public Component()
        {
        }

        public Component(Generic.IComponentCfg cfg) : base(cfg)
        {
            // The cast yields null for any other config type, as does the parameterless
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
            // A new FlyingStartSeq is created for each repetition; the compound parameters go in
            // the first parameter slot and the second is null.
            return new FlyingStartSeq().Execute(test, repetNr, isLastRepetition, testMethodCfg.TestParams, null, DebugLevel);
        }

        #endregion
    }


    public class Factory : Generic.IComponentFactory
    {
        /// <summary>
        /// Strips a fixed prefix from the namespace, e.g.
        /// MELSAVIA.Rig.TestMethods.FlyingStart.Compound gives TestMethods.FlyingStart.Compound.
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
            // Drops a longer prefix, so the default name is FlyingStart.Compound;
            // GetUITestParamsProvider later compares test.Method against this name.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
