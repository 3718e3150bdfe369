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

namespace MELSAVIA.Rig.TestMethods.FixedStartDeferredEval.HeatMeters
{
    /// <summary>
    /// Heat meter variant: unlike the others, it has its own config, which carries editable test
    /// parameters.
    /// </summary>
    public class Component : ComponentBase, ITestMethodWith2ndPass
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Component));

        /// <summary>
        /// Null when the config is not a TestMethodCfg or the instance is the dummy; Execute then
        /// throws.
        /// </summary>
        private readonly TestMethodCfg testMethodCfg;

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
            // Only heat meters are accepted, so the single and compound methods handle the other
            // kinds.
            return meters == MetersKind.Heat;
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
            return FixedStartDeferredEvalSeq.CheckDeviceCaps(test, devices, out message);
        }

        public Component() { }

        public Component(IComponentCfg cfg) : base(cfg)
        {
            // The "as" cast leaves the field null rather than failing for a wrong config type.
            testMethodCfg = cfg as TestMethodCfg;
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
            // The runtime TestParams of the config go into the sequence; the false flag means it
            // is not a compound run.
            return seq.Execute(test, repetNr, isLastRepetition, false, testMethodCfg.TestParams, DebugLevel, out intermediateData);
        }

        /// <summary>
        /// Called to perform 2nd pass.
        /// </summary>
        public System.Collections.Generic.IList<Event> Execute2ndPass(Config.Entities.Test test, int repetNr, object data)
        {
            var seq = new FixedStartDeferredEvalSeq();
            // The second pass gets only the stored data, so any limits it needs must already be in
            // that data.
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
            // Unlike the single method, there is no suffix to remove, so the name keeps
            // ".HeatMeters" and stays apart from the shared name.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }


        /// <summary>
        /// Creates a new configuration instance, from a database entity.
        /// </summary>
        /// <returns>The default configuration.</returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // It must use this class's serializer, because heat meters store their own config
            // type.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
