/*
 * Relays ADC readings from valves to any AdcChangedHandler subscribers. A subscriber that throws
 * is logged and its exception swallowed, so the calling code keeps running.
 */
using log4net;
using System;

namespace MELSAVIA.Rig.Uni.RegValve {
  static class Handlers {
    static readonly ILog log = LogManager.GetLogger(typeof(Handlers));

    public static event EventHandler<CmdResponseArgs> AdcChangedHandler;
    public static void OnAdcChanged(Object sender, CmdResponseArgs data) {
      if (AdcChangedHandler == null) return;
      try { AdcChangedHandler(sender, data); } catch (Exception e) { log.Error("AdcChangedHandler(...) failed", e); }
    }
  }
}
