/*
 * Receives a results batch through ProcessResultsOp and handles it when Start runs, after which
 * Run reports Event.ResultsProcessed. Config changes arrive through a static event shared by all
 * instances. Each instance copies a matching change into its held config and then calls
 * ApplyConfig, which Initialize also calls.
 */
using System;
using MELSAVIA.Rig.Generic;
using log4net;
using log4net.Config;
using System.IO.Ports;
using NHibernate;
using MELSAVIA;
using MELSAVIA.UiBridge;
using Results.Entities;
using Common;
using MELSAVIA.Rig.GenericDevices;
using SharedDatabase;

namespace MELSAVIA.Rig.Output.EventTriggers.Teldafen
    {
    public class Trigger : ComponentBase, IOperation, MELSAVIA.Rig.GenericDevices.IEventTrigger, 
        MELSAVIA.Rig.GenericDevices.IResultsProcessor
        {
        static readonly ILog log = LogManager.GetLogger(typeof(Trigger));
        readonly TriggerCfg triggerCfg;

        public override string ToString()
            {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
            }

        #region Construction
        public Trigger()
            {
            }

        public Trigger(IComponentCfg cfg) : base(cfg)
            {
            // This TriggerCfg belongs to the Teldafen namespace, not the standard one.
            triggerCfg = cfg as TriggerCfg;

            log.Warn(ToString());
            }

        public override void Initialize()
            {
            ApplyConfig();
            }

        private void ApplyConfig()
            {
            }
        #endregion

        /// <summary>
        /// Static, so every instance of this class adds its handler to the same list, and each
        /// handler filters by its own Name.
        /// </summary>
        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;
        public static void OnCfgChange(object sender, CfgChangeArgs args)
            {
            if (CfgChangeHandler == null)
                return;
            // An exception from one handler is logged, and the remaining handlers are not called
            // for this change.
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
                TriggerCfg cfg = args.Cfg as TriggerCfg;
                if ( cfg != null && cfg.Name.Equals(Name) && args.Command == CfgChangeCmd.CfgChange )
                    {
					// Only these four fields are copied into the readonly config object, and
					// ApplyConfig runs after the copy so it sees the new values.
					triggerCfg.EventSource = cfg.EventSource;
					triggerCfg.Culture = cfg.Culture;
					triggerCfg.EliminateSpaces = cfg.EliminateSpaces;
					triggerCfg.PrintCaption = cfg.PrintCaption;
					ApplyConfig();
                    }
                return;
                };
            }

        #region IResultsProcessor implementation
        public IOperation ProcessResultsOp(Batch batch)
            {
            this.batch = batch;
            return this;
            }
        #endregion

        /// <summary>
        /// Stored by ProcessResultsOp and consumed by Start, so the two must be called in that
        /// order.
        /// </summary>
        Batch batch;
        public void Start()
            {
            Process(batch);
            }

        public Event Run()
            {
            return Event.ResultsProcessed;
            }

        public void Stop()
            {
            }

        private void Process( Batch batch )
            {
            // A null batch or a missing or empty meter list ends processing at once.
            if ( batch == null || batch.WaterMeters == null || batch.WaterMeters.Count == 0 )
                return;

            }

        }
    }
