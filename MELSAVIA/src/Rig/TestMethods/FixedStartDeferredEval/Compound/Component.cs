using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Config.Entities;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA;
using Common;

using SMath = System.Math;

namespace MELSAVIA.Rig.TestMethods.FixedStartDeferredEval.Compound
{
    /// <summary>
    /// Compound meter variant: the same sequence with the compound flag set.
    /// </summary>
    public class Component : ComponentBase, ITestMethodWith2ndPass
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Component));

        /// <summary>
        /// Filled only by Execute through its out argument, and read back by the caller before the
        /// second pass.
        /// </summary>
        private IntermediateData intermediateData;
        #region ITestMethodWith2ndPass
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>
        /// Tells whether the component can simulate consumption of the given meter(s).
        /// </summary>
        /// <param name="meters">Meter(s) as a part of a test.</param>
        /// <returns>Whether the simulation can be performed.</returns>
        public bool CanTest(MetersKind meters)
        {
            // Only compound meters are accepted; single and heat meters have their own methods.
            return meters == MetersKind.Compound;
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
            // Uses the same device check as single and heat meters.
            return FixedStartDeferredEvalSeq.CheckDeviceCaps(test, devices, out message);
        }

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
            // The true flag selects compound handling; null means no method-specific test
            // parameters.
            return seq.Execute(test, repetNr, isLastRepetition, true, null, DebugLevel, out intermediateData);
        }

        /// <summary>
        /// Called to perform 2nd pass.
        /// </summary>
        public System.Collections.Generic.IList<Event> Execute2ndPass(Config.Entities.Test test, int repetNr, object data)
        {
            var seq = new FixedStartDeferredEvalSeq();
            // Data from another method becomes null through the "as" cast.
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
            // Keeps ".Compound" in the config name, unlike the single method, which removes its
            // suffix.
            return new MELSAVIA.Rig.Configs.NameOnly.TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        /// <summary>
        /// Creates a new configuration instance, from a database entity.
        /// </summary>
        /// <returns>The default configuration.</returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Must match the name-only config type that DefaultConfig creates.
            return ComponentCfgBase.CreateFromDbEntity(Rig.Configs.NameOnly.TestMethodCfg.Serializer, component, this);
        }


    }

}
