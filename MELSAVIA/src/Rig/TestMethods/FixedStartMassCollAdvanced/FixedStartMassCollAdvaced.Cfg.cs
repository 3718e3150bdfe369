/*
 * Defines the FixedStartMassCollAdvanced test method in two variants: Single for water meters and
 * Compound for compound meters. Both share one configuration class that holds a single yes/no
 * setting, whether the data entry form is shown in the transition before the test. Each factory
 * either builds a default TestMethodCfg or deserializes one from a stored component entity with
 * the shared XmlSerializer, then wraps it in its Component. At run time a Component passes the
 * negated setting to a new FixedStartMassCollAdvancedSeq, which returns the event list. The
 * Compound component also offers that data entry form as its only sequence condition.
 */
using System;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollAdvanced
{
    #region Configuration

    /// <summary>
    /// Exposes DataEntryInTransBefore as parameter index 0 through IParamsProvider, with the yes/no
    /// resource strings as its text form; ParamName, ParamsCount, ToString(int), ValidateParam and
    /// UpdateParam all key on that index.
    /// </summary>
    public class TestMethodCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
    {

        #region Config Params
        /// <summary>
        /// Written to the XML as a public field; InitializeAll sets it to false. Execute passes its
        /// negation to the sequence.
        /// </summary>
        public bool DataEntryInTransBefore;
        #endregion

        #region Serialization
        /// <summary>
        /// Built once and shared by GetSerializer and both factories' CmpntCfgFromCmpntEntity, so
        /// stored configurations are written and read by the same serializer.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(TestMethodCfg) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }
        #endregion

        #region Configuration User interface
        public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
        {
            // The control works on this object through its IParamsProvider members; cmpntEntities
            // is not passed on.
            return new ComponentCfgCtrl(this, null);
        }
        #endregion

        #region Parameter provider
        /// <summary>
        /// One entry per parameter: its length is ParamsCount, and its indices are the ones every
        /// switch below uses.
        /// </summary>
        string[] paramNames = {
            "Data entry form is displayed in transition before test"
        };

        /// <summary>
        /// Parameterless so that XmlSerializer and Clone can construct it; it skips InitializeAll
        /// and leaves Name, Factory and ParentName unset.
        /// </summary>
        TestMethodCfg()
        {
        }

        public TestMethodCfg(String name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
            // Runs after this(), so a new default config starts with the form not shown in the
            // transition.
            InitializeAll();
        }

        #region IComponentCfg Members

        public String ComponentName { get { return Name; } }

        #endregion

        #region IParamsProvider Members

        public void InitializeAll()
        {
            DataEntryInTransBefore = false;
        }

        public String ParamName(int i)
        {
            // Throws IndexOutOfRangeException for i outside 0..ParamsCount()-1.
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public System.Collections.Generic.ICollection<string> ParamValues(int i)
        {
            return null;
        }

        public String ToString(int i)
        {
            // An index of -1 selects a whole-config summary such as "FixedStartMassCollAdvanced:
            // DataEntryInTransitionBefore = False", which Component.ToString embeds; index 0 gives
            // the localized yes/no, and any other index gives an empty string.
            if (i == -1)
            {
                return string.Format("{0}: DataEntryInTransitionBefore = {1}",
                    Name, DataEntryInTransBefore);
            }

            switch (i)
            {
                case 0:
                    return DataEntryInTransBefore ? Strings.yes : Strings.no;
            }
            return String.Empty;
        }

        public Common.CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    // Does no check of its own: any text other than Strings.yes stores false, so
                    // only ValidateParam tells "no" apart from other text. Unknown indices change
                    // nothing and return None.
                    DataEntryInTransBefore = strValue == Strings.yes;
                    return Common.CfgUpdateFlags.Reconfigure;
            }
            return Common.CfgUpdateFlags.None;
        }

        public bool ValidateParam(int i, string strValue, out String message)
        {
            message = String.Empty;

            switch (i)
            {
                case 0:
                    // Only the exact yes/no resource strings pass; anything else breaks out to the
                    // "<name> is invalid" message. Unknown indices return "Invalid index" before
                    // ParamName could be indexed out of range.
                    if (strValue == Strings.yes || strValue == Strings.no) return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }
        #endregion

        #region Event related support
        void CopyContentTo(TestMethodCfg prms)
        {
            prms.DataEntryInTransBefore = DataEntryInTransBefore;
        }

        public Common.IParamsProvider Clone()
        {
            // Built through the private constructor, so the copy carries only
            // DataEntryInTransBefore; Name, Factory and ParentName stay unset.
            TestMethodCfg clone = new TestMethodCfg();
            CopyContentTo(clone);
            return clone;
        }
        #endregion
        #endregion

        public bool UpdateEmbeddedDbEntity()
        {
            return true;              // no test parameters
        }
    }

    #endregion
}

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollAdvanced.Single
{
    #region Configuration

    public class Factory : IComponentFactory
    {
        public override string ToString() { return ClassName; }
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix, e.g.
        /// "TestMethods.FixedStartMassCollAdvanced.Single".
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        /// <summary>
        /// The component has no config, so its testMethodCfg stays null and Execute needs an
        /// instance made by GetComponent.
        /// </summary>
        public IComponent DummyComponent() { return new Component(); }
        public IComponent GetComponent(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components) { return new Component(cfg); }
        /// <summary>
        /// Drops the "MELSAVIA.Rig.TestMethods." prefix and the ".Single" suffix, so this
        /// method is named "FixedStartMassCollAdvanced".
        /// </summary>
        public IComponentCfg DefaultConfig() { return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single", ""), this); }
        /// <summary>
        /// Rebuilds the config from a stored entity with the shared serializer and attaches this
        /// factory to it.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }

    #endregion

    #region Procedural sequence
    /// <summary>
    /// Test sequence component
    /// </summary>
    public class Component : ComponentBase, ITestMethod
    {
        readonly TestMethodCfg testMethodCfg;
        private static readonly log4net.ILog log =
          log4net.LogManager.GetLogger(typeof(Component));

        #region General
        public override String ToString()
        {
            // Gives, for example,
            // "TestMethods.FixedStartMassCollAdvanced.Single(FixedStartMassCollAdvanced:
            // DataEntryInTransitionBefore = False)" when Cfg is this TestMethodCfg.
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public bool CanTest(Common.MetersKind meters)
        {
            // Accepts water meters only; compound meters go to the Compound variant below.
            return meters == Common.MetersKind.WaterMeters;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            return FixedStartMassCollAdvancedSeq.CheckDeviceCaps(test, devices, out message);
        }

        public Component() { }

        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            // Execute reads DataEntryInTransBefore through this field, so cfg must be a
            // TestMethodCfg; the as cast yields null for any other type.
            testMethodCfg = cfg as TestMethodCfg;

            // Logs the variant and its setting at Warn level each time a configured component is
            // built.
            log.Warn(ToString());
        }
        #endregion
        #region Sequence function
        public override void Initialize()
        {
        }

        public System.Collections.Generic.IList<Rig.Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            // The sequence receives the negated setting, so the default false arrives as true. The
            // next argument is false here and true in Compound, and no test parameters are passed.
            return new FixedStartMassCollAdvancedSeq().Execute(test, repetNr, isLastRepetition,
                !testMethodCfg.DataEntryInTransBefore, false, null, DebugLevel);
        }
        #endregion
    }
    #endregion
}

namespace MELSAVIA.Rig.TestMethods.FixedStartMassCollAdvanced.Compound
{
    #region Configuration

    /// <summary>
    /// ClassName is "TestMethods.FixedStartMassCollAdvanced.Compound"; DefaultConfig does no
    /// ".Single" replacement, so this config is named "FixedStartMassCollAdvanced.Compound".
    /// </summary>
    public class Factory : IComponentFactory
    {
        public override string ToString() { return ClassName; }
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public IComponent DummyComponent() { return new Component(); }
        public IComponent GetComponent(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components) { return new Component(cfg); }
        public IComponentCfg DefaultConfig() { return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this); }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }

    #endregion

    #region Procedural sequence
    /// <summary>
    /// Test sequence component
    /// </summary>
    public class Component : ComponentBase, ITestMethod, ISequenceCondition
    {
        readonly TestMethodCfg testMethodCfg;
        private static readonly log4net.ILog log =
          log4net.LogManager.GetLogger(typeof(Component));

        #region General
        public override String ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public bool CanTest(Common.MetersKind meters)
        {
            // Accepts compound meters only.
            return meters == Common.MetersKind.CompoundMeters;
        }

        public bool DoTransitions()
        {
            return true;
        }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message)
        {
            return FixedStartMassCollAdvancedSeq.CheckDeviceCaps(test, devices, out message);
        }

        public Component() { }

        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            testMethodCfg = cfg as TestMethodCfg;

            log.Warn(ToString());
        }
        #endregion
        #region Sequence function
        public override void Initialize()
        {
        }

        public System.Collections.Generic.IList<Rig.Event> Execute(Config.Entities.Test test, int repetNr, bool isLastRepetition)
        {
            // Same call as in Single except for the fifth argument, which is true here.
            return new FixedStartMassCollAdvancedSeq().Execute(test, repetNr, isLastRepetition,
                !testMethodCfg.DataEntryInTransBefore,
                true, null, DebugLevel);
        }
        #endregion

        #region As SequenceCondition
        /// <summary>
        /// Exactly one condition, at index 0; ConditionName returns an empty string and ConditionOp
        /// returns null for any other index.
        /// </summary>
        public int ConditionsCount
        {
            get { return 1; }
        }

        public string ConditionName(int i)
        {
            if (i != 0)
                return String.Empty;
            return "Data Entry Form";
        }

        public IOperation ConditionOp(int i)
        {
            // The as cast gives null when the data entry component is missing or does not
            // implement IHasWMStatesForm; in that case no operation is returned.
            var dataentry = MelsaviaComponents.FindComponent(StateMachine.Procedure.DataEntry) as IHasWMStatesForm;
            if (i == 0 && dataentry != null)
            {
                // Builds the advanced test start form operation from the shared ProcessData
                // register readers and the batch results' WaterMeters, with the flag set to true.
                return dataentry.ShowAdvancedTestStartFormOp(Rig.Sequences.ProcessData.RegisterReaders,
                    Rig.Sequences.ProcessData.BatchRslts.Batch.WaterMeters, true);
            }
            return null;
        }
        #endregion
    }
    #endregion
}
