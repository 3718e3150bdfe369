/*
 * Connects valves to configuration commands through one static CfgChangeHandler event shared by
 * all valves. OnCfgChange raises it, and it logs and swallows any subscriber exception.
 * StartChangeHandler subscribes a handler for each valve, keyed by name. That handler copies
 * stability settings on CfgChange, pulses the valve on open or close steps, and answers ADC
 * requests through RegValveCfgCtrl.
 */
using System;

namespace MELSAVIA.Rig.Uni.RegValve {
  public partial class RegValve {
    static public event EventHandler<CfgChangeArgs> CfgChangeHandler;
    static readonly System.Collections.Generic.Dictionary<string, EventHandler<CfgChangeArgs>> changeHandlers = new System.Collections.Generic.Dictionary<string, EventHandler<CfgChangeArgs>>();
    static public void OnCfgChange(Object sender, CfgChangeArgs args) {
      if (CfgChangeHandler == null) { return; }
      try { CfgChangeHandler(sender, args); } catch (Exception e) { log.Error("CfgChangeHandler(...) failed", e); }
    }

    // Replaces any handler registered earlier under this valve's name, so each command runs once.
    public override void StartChangeHandler() {
      EventHandler<CfgChangeArgs> handler = delegate (object sender, CfgChangeArgs args) {
        // Every valve's handler sees every event, so the name check filters out commands meant for
        // other valves. A cfg of another type casts to null and is ignored.
        RegValveCfg regValveCfg = args.Cfg as RegValveCfg;
        if (regValveCfg != null && regValveCfg.Name.Equals(Name)) {
          if (args.Command == CfgChangeCmd.CfgChange) {
            // Only the two stability values are copied here; calibration and index changes are not
            // applied.
            this.regValveCfg.StableTimeMs = regValveCfg.StableTimeMs;
            this.regValveCfg.FlowStableSec = regValveCfg.FlowStableSec;
          } else if (args.Command == CfgChangeCmd.RVOpenStep) {
            IncrementalMovement(true, 0.5);
          } else if (args.Command == CfgChangeCmd.RVCloseStep) {
            IncrementalMovement(true, -0.5);
          } else if (args.Command == CfgChangeCmd.GetAdc1 || args.Command == CfgChangeCmd.GetAdc2) {
            short val = UniCB.AnalogInput(adcChannel);
            RegValveCfgCtrl.OnCmdResponse(this, new CmdResponseArgs(args.Command, Idx1, val));
          }
        }
      };
      lock (changeHandlers) {
        EventHandler<CfgChangeArgs> old;
        if (changeHandlers.TryGetValue(Name, out old)) { CfgChangeHandler -= old; }
        changeHandlers[Name] = handler;
        CfgChangeHandler += handler;
      }
    }
  }
}
