/*
 * Runs a test by passing this component's FromHistoryCfg to a new FromHistorySeq on each Execute
 * call, and keeps that config editable while running through a static event. The config editor
 * raises the event through OnCfgChange after an edit. Each component subscribed by
 * StartChangeHandler then copies the new values into its own config object when the names match,
 * so later Execute calls use them without rebuilding the component. The method never runs
 * alongside neighbouring test methods and accepts every meter kind.
 */
using log4net;
using System;
using System.Collections.Generic;

using Common;
using Config.Entities;

using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.TestMethods.Q2CorrectionFromHistory
{
    public class Component : ComponentBase, ITestMethod, ISimultTestMethod
    {
        static readonly ILog log = LogManager.GetLogger(typeof(Component));

        public override string ToString() { return $"{ClassName}({Cfg.ToString(-1)})"; }

        public bool CanTest(MetersKind meters) { return true; }

        public bool DoTransitions() { return false; }

        private readonly FromHistoryCfg cfg;

        public bool SimultWithPrevious { get { return false; } }
        public bool SimultWithNext { get { return false; } }

        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

        /// <summary>
        /// Invoking the static multicast event stops at the first subscriber that throws. The
        /// exception is logged here and not rethrown, so the caller never sees it, but later
        /// subscribers are skipped.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args)
        {
            if (CfgChangeHandler == null) return;
            try
            {
                CfgChangeHandler(sender, args);
            }
            catch (Exception ex)
            {
                log.Error("CfgChangeHandler(...) failed", ex);
            }
        }

        public override void StartChangeHandler()
        {
            CfgChangeHandler += (sender, args) =>
            {
                FromHistoryCfg newCfg = args.Cfg as FromHistoryCfg;
                // Only CfgChange commands for a FromHistoryCfg with this component's Name are
                // applied. Values are copied into the existing object rather than replacing it,
                // because cfg is readonly.
                if (newCfg != null && newCfg.Name.Equals(Name) && args.Command == CfgChangeCmd.CfgChange)
                {
                    cfg.UseWebService = newCfg.UseWebService;
                    cfg.BaseUrl = newCfg.BaseUrl;
                    cfg.RelativeUrl = newCfg.RelativeUrl;
                    cfg.UseLocalDB = newCfg.UseLocalDB;
                    cfg.ProcedureName = newCfg.ProcedureName;
                    cfg.ProcedureNameAlt1 = newCfg.ProcedureNameAlt1;
                    cfg.ProcedureNameAlt2 = newCfg.ProcedureNameAlt2;
                    cfg.UseDefaultValues = newCfg.UseDefaultValues;
                }
            };
        }

        public Component() { }

        public Component(IComponentCfg cfg) : base( cfg) {
            // The as-cast leaves cfg null for a config of any other type, and the parameterless
            // constructor also leaves it null.
            this.cfg = cfg as FromHistoryCfg;

            log.Warn(ToString());
        }

        public override void Initialize() { }

        public IList<Event> Execute(Test test, int repetitionNr, bool isLastRepetition) {
			return new FromHistorySeq().Execute(test, repetitionNr, cfg);
		}

        public bool CheckDeviceCaps(Test test, OutputPath devices, out string message) {
            message = $"{Name}: CheckDeviceCaps() is not implemented yet";
            return false;
        }
    }
}
