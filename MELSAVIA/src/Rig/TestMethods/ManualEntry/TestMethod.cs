using Common;
using Config.Entities;
using log4net;
using System;
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.ManualEntry
{
    /// <summary>
    /// Factory that creates ManualEntry components and their configs.
    /// </summary>
    public class Factory : Generic.IComponentFactory
    {
        /// <summary>Class name derived from the namespace.</summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        /// <summary>Human readable representation of the ManualEntry factory.</summary>
        public override string ToString() { return ClassName; }

        /// <summary>
        /// Dummy instance has no config, so myCfg stays null.
        /// </summary>
        public Generic.IComponent DummyComponent() { return new Component(); }

        /// <summary>
        /// The components list is ignored; ManualEntry depends on no other component.
        /// </summary>
        public Generic.IComponent GetComponent(Generic.IComponentCfg cfg, IList<Generic.IComponent> components)
        {
            return new Component(cfg);
        }

        /// <summary>
        /// Name comes from the namespace tail after "MELSAVIA.Rig.TestMethods.", so renaming the namespace
        /// changes the stored config name.
        /// </summary>
        public Generic.IComponentCfg DefaultConfig()
        {
            // Default config with its prompt and item fields as the ManualEntryCfg constructor
            // sets them.
            return new ManualEntryCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        /// <summary>
        /// Reads the stored ManualEntry settings through its own serializer.
        /// </summary>
        public Generic.IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(ManualEntryCfg.Serializer, component, this);
        }
    } // class Factory

    /// <summary>Implements ITestMethod for TestMethod method.</summary>
    public class Component : ComponentBase, ITestMethod
    {
        /// <summary>
        /// Null when the given config is not a ManualEntryCfg, because of the as cast.
        /// </summary>
        private readonly ManualEntryCfg myCfg;

        /// <summary>Human readable representation of the TestMethod Component.</summary>
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        /// <summary>Checks whether ManualEntry can be applied to a meter
        /// with the given MetersKind.</summary>
        public bool CanTest(MetersKind meters) { return true; }

        /// <summary>
        /// Always false; manual entry drives no flow transitions.
        /// </summary>
        public bool DoTransitions() { return false; }

        /// <summary>
        /// Always false, with the message naming this component.
        /// </summary>
        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message)
        { message = string.Format("{0}: CheckDeviceCaps() is not implemented yet", Name); return false; }

        /// <summary>Default ctor for the factory.</summary>
        public Component() { }

        /// <summary>Ctor</summary>
        /// <param name="cfg">Reference to the ManualEntryCfg used by this instance.</param>
        public Component(Generic.IComponentCfg cfg) : base(cfg)
        {
            // The as cast yields null for any other config type instead of throwing.
            myCfg = cfg as ManualEntryCfg;
            log.Warn(ToString());
        }

        /// <summary>Log4Net Logger.</summary>
        static readonly ILog log = LogManager.GetLogger(typeof(Component));

        /// <summary>Can be used by the derived classes for initializations after Ctor.</summary>
        public override void Initialize()
        {
        }

        /// <summary>Is executed by Procedure.</summary>
        /// <returns>Returns a List&lt;Event&gt; the possible list content are Done, Error or UiCmdStop.</returns>
        public IList<Event> Execute(Test test, int repetNr, bool isLastRepetition)
        {
            // A new sequence per run, so no dialog or UI operation state carries over between
            // runs.
            return new ManualEntrySeq().Execute(test, repetNr, isLastRepetition, myCfg, DebugLevel);
        }

        /// <summary>Stores the static function invoked on configuration change event.</summary>
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

        /// <summary>Forwards the cfg change events coming from UI to the registered handlers.</summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            // Returns quietly when no handler is registered.
            if (CfgChangeHandler == null) return;
            try
            {
                // Exceptions from any handler are logged and not passed back to the UI caller.
                CfgChangeHandler(sender, args);
            }
            catch (Exception e)
            {
                log.Error("CfgChangeHandler(...) failed", e);
            }
        }

        /// <summary>
        /// Starts ChangeHanndler for ManualEntry method.
        /// </summary>
        public override void StartChangeHandler()
        {
            // The event is static, so each call adds one more handler that holds this instance;
            // handlers are never removed here.
            CfgChangeHandler += (object sender, CfgChangeArgs args) =>
            {
                ManualEntryCfg newCfg = args.Cfg as ManualEntryCfg;
                // Applies only to a config with the same name, so other ManualEntry instances
                // ignore the change.
                if (newCfg != null && newCfg.Name.Equals(this.Name) && args.Command == CfgChangeCmd.CfgChange)
                {
                    myCfg.Culture = newCfg.Culture;
                    myCfg.Prompt = newCfg.Prompt;
                    // Only culture, prompt and items are copied; they take effect on the next
                    // Execute, which reads cfg.Items afresh.
                    myCfg.Items = newCfg.Items;
                }
            };
        }
    }  // class Component
} // namespace
