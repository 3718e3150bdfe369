/*
 * Registers the flying-start sequence as a test method for single-flow meters, with no parameters
 * of its own. Factory configures it through the shared Configs.NameOnly.TestMethodCfg. Unlike the
 * Compound and HeatMeters variants, the component keeps no typed configuration, and Execute passes
 * null for both parameter slots of FlyingStartSeq.
 */
using System.Collections.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.FlyingStart.Single
{
    public class Component : ComponentBase, GenericDevices.ITestMethod
    {
        #region ITestMethod methods
        
        public override string ToString()
        {
            return $"{ClassName}({Cfg.ToString(-1)})";
        }

        public bool CanTest(Common.MetersKind meters)
        {
            // Only MetersKind.singleFlow is accepted.
            return meters == Common.MetersKind.singleFlow;
        }
        
        public bool DoTransitions()
        {
            return true;
        }
        
        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        {
            // The same FlyingStartSeq capability check as the Compound and HeatMeters variants.
            return FlyingStartSeq.CheckDeviceCaps(test, devices, out message);
        }

        public Component()
        {
        }

        public Component(Generic.IComponentCfg cfg) : base(cfg)
        {
            // Only logs the component; the cfg goes to the base class and is not cast or kept
            // here.
            log.Warn(ToString());
        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Component));

        public override void Initialize()
        {
        }

        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // Both parameter slots are null, so FlyingStartSeq runs with no variant-specific
            // parameters; a new sequence is created for each repetition.
            return new FlyingStartSeq().Execute(test, repetNr, isLastRepetition, null, null, DebugLevel);
        }

        #endregion
    }


    public class Factory : Generic.IComponentFactory
    {
        /// <summary>
        /// For this namespace this gives TestMethods.FlyingStart.Single.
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
            // The substring gives FlyingStart.Single and Replace trims it to FlyingStart, so this
            // configuration carries the plain family name while the sibling variants keep their
            // suffix.
            return new Configs.NameOnly.TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single", ""), this);
        }

        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Passes the NameOnly serializer, the same config type that DefaultConfig creates,
            // rather than a TestMethodCfg of this namespace.
            return ComponentCfgBase.CreateFromDbEntity(Configs.NameOnly.TestMethodCfg.Serializer, component, this);
        }
    }
}
