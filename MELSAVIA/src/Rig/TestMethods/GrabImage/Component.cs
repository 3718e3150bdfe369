/*
 * Wraps the image-grab test method as a rig component. The factory builds it from a GrabImageCfg,
 * and Execute hands that config to a fresh GrabImageSeq, while device capability checks are passed
 * straight through to the sequence. A static event carries config edits from the settings control
 * to live components. Each component that has called StartChangeHandler copies the new image
 * settings into its own config when the edited config's Name equals its own.
 */
using log4net;
using System;
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.TestMethods.GrabImage
{
    public class Component : ComponentBase, GenericDevices.ITestMethod
    {
        #region Logging
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));
        #endregion

        private readonly GrabImageCfg cfg;

        public override string ToString() {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        #region ITestMethod Members

        public bool CanTest(Common.MetersKind meters) { return true; }

        public bool DoTransitions() { return false; }

        public bool CheckDeviceCaps(Config.Entities.Test test, OutputPath devices, out string message) {
            return GrabImageSeq.CheckDeviceCaps(test, devices, out message);
        }

        #endregion

        public static event EventHandler<CfgChangeArgs> CfgChangeHandler;

        /// <summary>
        /// Raises the shared event. An exception thrown by a subscriber is logged and not rethrown,
        /// so the editor that raised it carries on.
        /// </summary>
        public static void OnCfgChange(object sender, CfgChangeArgs args) {
            if (CfgChangeHandler == null)
                return;
            try {
                CfgChangeHandler(sender, args);
            } catch (Exception ex) {
                log.Error("CfgChangeHandler(...) failed", ex);
            }
        }

        public override void StartChangeHandler() {
            CfgChangeHandler += (sender, args) => {
                GrabImageCfg cfg = args.Cfg as GrabImageCfg;
                // Only CfgChange commands for a GrabImageCfg with this component's Name apply. The
                // four image fields are copied into the existing object, so the next Execute uses
                // them without the component being rebuilt.
                if (cfg != null && cfg.Name.Equals(Name) &&  args.Command == CfgChangeCmd.CfgChange) {
                    this.cfg.ImageFileName = cfg.ImageFileName;
                    this.cfg.BlackAndWhite = cfg.BlackAndWhite;
                    this.cfg.LowResolution = cfg.LowResolution;
                    this.cfg.ImageRotation = cfg.ImageRotation;
                } 
            };
         }

        public Component() { }

        public Component(IComponentCfg cfg) : base(cfg) {
            // Holds null when the given config is not a GrabImageCfg.
            this.cfg = cfg as GrabImageCfg;
            log.Warn(ToString());
        }

        public override void Initialize() { }

        public IList<Event> Execute(Test test, int idummy, bool bdummy) {
            return new GrabImageSeq().Execute(test, cfg);
        }
    }
}
