using Common;
using Config.Entities;
using log4net;
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.OuterLoop.End
{
    /// <summary>Implements ITestMethod for TestMethod.</summary>
    public class Component : ComponentBase, ITestMethod
    {
        /// <summary>Human readable representation of the OuterLoop.</summary>
        public override string ToString()
        {
            // Same format as the loop start step, the config printed with -1.
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>Checks whether TestMethod can be applied to a meter
        /// with the given MetersKind.</summary>
        public bool CanTest(MetersKind meters) { return true; }

        /// <summary>
        /// Always false: this step only marks the loop end and drives no flow transitions.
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
            // Warn level keeps the creation of every configured instance visible in the log.
            log.Warn(ToString());
        }

        /// <summary>Can be used by the derived classes for initializations after Ctor.</summary>
        public override void Initialize()
        {
        }

        /// <summary>Is executed by TestMethod.</summary>
        /// <returns>Returns a List&lt;Event&gt; holding OuterLoopEnd.</returns>
        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // Emits only OuterLoopEnd; it must pair with an OuterLoopStart step for the consumer
            // to close the loop.
            return new List<Event> { Event.OuterLoopEnd };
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
            // Same text as ClassName, the namespace minus its "MELSAVIA.Rig." prefix.
            return ClassName;
        }

        /// <summary>Used to create a dummy/null component.
        /// Dummy component is configured and updated into a old-style config db.
        /// Returns new Component().</summary>
        public Generic.IComponent DummyComponent()
        {
            // No config is set, so Cfg is unset on this dummy instance.
            return new Component();
        }

        /// <summary>Used to create a TestMethod component
        /// instance used in current rig's configuration.</summary>
        public Generic.IComponent GetComponent(Generic.IComponentCfg cfg, IList<Generic.IComponent> components)
        {
            // The components list is ignored; this step depends on no other component.
            return new Component(cfg);
        }

        /// <summary>Used to update the "ClassName+DefaulConfig=QuotedXmlString"
        /// to rigtest.dbo.tblPropertyType.DefaulConfig</summary>
        public Generic.IComponentCfg DefaultConfig()
        {
            // Substring("MELSAVIA.Rig.TestMethods.".Length) gives the config name, a shorter tail than ClassName; both offsets tie
            // to the exact namespace text.
            return new Configs.NameOnly.TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        /// <summary>Creates a component config instance from database.</summary>
        /// <returns>Returns an instance of ComponentCfg.</returns>
        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Name-only serializer, because the loop end step has no settings of its own.
            return ComponentCfgBase.CreateFromDbEntity(Configs.NameOnly.TestMethodCfg.Serializer, component, this);
        }
    } // class Factory
} // namespace
