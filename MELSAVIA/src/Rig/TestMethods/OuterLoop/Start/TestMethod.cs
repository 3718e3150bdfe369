using Common;
using Config.Entities;
using log4net;
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.OuterLoop.Start
{
    /// <summary>Implements ITestMethod for TestMethod.</summary>
    public class Component : ComponentBase, ITestMethod
    {
        /// <summary>Human readable representation of the OuterLoop.</summary>
        public override string ToString()
        {
            // The config is printed with -1 as the argument to its own ToString overload; the same
            // format is used by all three test methods here.
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>Checks whether TestMethod can be applied to a meter
        /// with the given MetersKind.</summary>
        public bool CanTest(MetersKind meters) { return true; }

        /// <summary>
        /// Always false, so this step never asks the runner for flow transitions; it only emits a
        /// loop marker.
        /// </summary>
        public bool DoTransitions() { return false; }

        ///<inheritdoc/>
        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        { message = string.Format("{0}: CheckDeviceCaps() is not implemented yet", Name); return false; }

        /// <summary>Default ctor for the factory.</summary>
        public Component() { }

        /// <summary>Ctor</summary>
        /// <param name="cfg">Reference to TestMethodCfg used by this (TestMethod) instance.</param>
        public Component(Generic.IComponentCfg cfg) : base (cfg)
        {
            // Logged at Warn level, so the creation of each configured instance shows up even when
            // Info is filtered out.
            log.Warn(ToString());
        }

        /// <summary>Can be used by the derived classes for initializations after Ctor.</summary>
        public override void Initialize()
        {
        }

        /// <summary>Is executed by TestMethod.</summary>
        /// <returns>Returns a List&lt;Event&gt; holding OuterLoopStart.</returns>
        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // Emits only the OuterLoopStart marker; no device or result is touched, the outer loop
            // itself is driven by whoever consumes this event.
            return new List<Event> { Event.OuterLoopStart };
        }

        /// <summary>Log4Net Logger.</summary>
        static readonly ILog log = LogManager.GetLogger(typeof(Component));
    } // class Component

    /// <summary>Factory class used to construct objects
    /// of TestMethod.Component type.</summary>
    public class Factory : Generic.IComponentFactory
    {
        /// <summary>Returns class name (=name of the folder).</summary>
        /// <returns></returns>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        /// <summary>Writes the class name into the string.</summary>
        public override string ToString()
        {
            // Same text as ClassName, which is the namespace minus its "MELSAVIA.Rig." prefix.
            return ClassName;
        }

        /// <summary>Used to create a dummy/null component.
        /// Dummy component is configured and updated into a old-style config db.
        /// Returns new Component().</summary>
        public Generic.IComponent DummyComponent()
        {
            // Built without a config, so Cfg stays unset; ToString on this instance relies on Cfg
            // and is not meant to be called on it.
            return new Component();
        }

        /// <summary>Used to create a TestMethod component
        /// instance used in current rig's configuration.</summary>
        public Generic.IComponent GetComponent(Generic.IComponentCfg cfg, IList<Generic.IComponent> components)
        {
            // The components list is not used; this step needs no other component.
            return new Component(cfg);
        }

        /// <summary>Used to update the "ClassName+DefaulConfig=QuotedXmlString"
        /// to rigtest.dbo.tblPropertyType.DefaulConfig</summary>
        public Generic.IComponentCfg DefaultConfig()
        {
            // Substring("MELSAVIA.Rig.TestMethods.".Length) cuts a longer prefix than ClassName does, so the config name and
            // ClassName differ; both offsets depend on the namespace text and break if it is
            // renamed.
            return new Configs.NameOnly.TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        /// <summary>Creates a component config instance from database.</summary>
        /// <returns>Returns an instance of ComponentCfg.</returns>
        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Reuses the name-only config serializer, since this step stores nothing beyond its
            // name.
            return ComponentCfgBase.CreateFromDbEntity(Configs.NameOnly.TestMethodCfg.Serializer, component, this);
        }
    } // class Factory
} // namespace
