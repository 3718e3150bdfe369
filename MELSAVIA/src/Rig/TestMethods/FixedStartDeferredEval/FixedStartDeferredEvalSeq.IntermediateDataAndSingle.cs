using Common;
using Config.Entities;
using log4net;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.FixedStartDeferredEval
{
    /// <summary>
    /// Data captured by the first pass and handed back to the second pass, so both passes must
    /// agree on these fields.
    /// </summary>
    public class IntermediateData
    {
        // pass to save
        public bool Compound;
        /// <summary>
        /// Public fields and a parameterless constructor are kept so the type can be serialized
        /// between passes.
        /// </summary>
        public string TestName;
        public int TestPart;
        public string[] StartImages;
        public string[] EndImages;
        /// <summary>
        /// needed for deserializing
        /// </summary>
        public IntermediateData()
        {
        }

    }
}

namespace MELSAVIA.Rig.TestMethods.FixedStartDeferredEval.Single
{
    /// <summary>
    /// Test method for single meters: the first pass records readings and keeps the intermediate
    /// data, and the second pass evaluates it.
    /// </summary>
    public class Component : ComponentBase, ITestMethodWith2ndPass
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));

        /// <summary>
        /// Set only by Execute through its out argument; it stays null until a first pass has run.
        /// </summary>
        private IntermediateData intermediateData;
        #region ITestMethodWith2ndPass
        public override string ToString()
        {
            // Cfg must be set, so calling this on an instance made with the parameterless
            // constructor throws.
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// Tells whether the component can simulate consumption of the given meter(s).
        /// </summary>
        /// <param name="meters">Meter(s) as a part of a test.</param>
        /// <returns>Whether the simulation can be performed.</returns>
        public bool CanTest(MetersKind meters)
        {
            return meters == MetersKind.Single;
        }

        /// <summary>
        /// Determines whether transitions between the 'routes' are required.
        /// </summary>
        /// <returns>Whether the transition states are required.</returns>
        public bool DoTransitions()
        {
            return true;
        }

        /// <summary>
        /// Checks wether the devices in the test and in the method are compatible.
        /// </summary>
        /// <param name="test">Test to get capabilities from.</param>
        /// <param name="devices">Devices to use in the test.</param>
        /// <param name="message">Output of test definition details used for service -c.</param>
        /// <returns>True if compatible.</returns>
        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            // All three meter kinds share one device check, so changing it affects single,
            // compound and heat meters together.
            return FixedStartDeferredEvalSeq.CheckDeviceCaps(test, devices, out message);
        }

        /// <summary>
        /// Used only by the factory's dummy component for compatibility checks, so Cfg stays unset.
        /// </summary>
        public Component()
        {

        }

        public Component(IComponentCfg cfg) : base(cfg)
        {
            log.Warn(ToString());
        }

        public override void Initialize()
        {          

        }

        /// <summary>
        /// Gets the test object that was used for 1st pass.
        /// </summary>
        public object IntermediateData => intermediateData;

        /// <summary>
        /// Called to perform 1st pass.
        /// </summary>
        /// <param name="test">The test definition.</param>
        /// <param name="repetNr">The required repetitions.</param>
        /// <returns>List of recorded events.</returns>
        public System.Collections.Generic.IList<Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            var seq = new FixedStartDeferredEvalSeq();
            // The false flag marks a non-compound run and null means no test parameters; the
            // Compound method passes true, and the Heat method passes its TestParams.
            return seq.Execute(test, repetNr, isLastRepetition, false, null, DebugLevel, out intermediateData);
        }

        /// <summary>
        /// Called to perform 2nd pass.
        /// </summary>
        public System.Collections.Generic.IList<Event> Execute2ndPass(Config.Entities.Test test, int repetNr, object data)
        {
            var seq = new FixedStartDeferredEvalSeq();
            // A null is passed on if data is not an IntermediateData, for example from another
            // method.
            return seq.Execute2ndPass(test, repetNr, data as IntermediateData);
        }

        #endregion

    }

    public class Factory : IComponentFactory
    {
        /// <summary>
        /// We're using this as name of the component in all messages.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

        public override string ToString() { return ClassName; }

        /// <summary>
        /// Constructs a dummy component, that is used
        /// to check compatibility with the test description.
        /// </summary>
        /// <returns>A dummy component instance.</returns>
        public IComponent DummyComponent()
        {
            return new Component();
        }

        /// <summary>
        /// Creates an instance of the component using the given configuration.
        /// </summary>
        /// <returns>An instance of the component.</returns>
        /// <param name="cfg">The configuration of the instance.</param>
        public IComponent GetComponent(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components)
        {
            return new Component(cfg);
        }

        /// <summary>
        /// Creates a new configuration instance, that holds the default configuration.
        /// </summary>
        /// <returns>The default configuration.</returns>
        public IComponentCfg DefaultConfig()
        {
            // Drops the "MELSAVIA.Rig.TestMethods." prefix and the ".Single" suffix, so this method shares its config
            // name with its siblings. For example, "...FixedStartDeferredEval.Single" becomes
            // "...FixedStartDeferredEval".
            return new MELSAVIA.Rig.Configs.NameOnly.TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single", ""), this);
        }

        /// <summary>
        /// Creates a new configuration instance, from a database entity.
        /// </summary>
        /// <returns>The default configuration.</returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Reads the stored entity with the name-only config serializer, which matches
            // DefaultConfig.
            return ComponentCfgBase.CreateFromDbEntity(Rig.Configs.NameOnly.TestMethodCfg.Serializer, component, this);
        }


    }

}
