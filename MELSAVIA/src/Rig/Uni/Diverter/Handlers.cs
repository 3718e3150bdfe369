/*
 * Static relay that forwards ADC-change notifications to any subscribers of AdcChangedHandler,
 * logging a subscriber's exception instead of letting it reach the sender.
 */
using System;
using log4net;
using MELSAVIA.Rig.ControlBoard.Uni;

namespace MELSAVIA.Rig.Uni.Diverter
{
	internal static class Handlers
	{
        static readonly ILog log;

        static Handlers()
        {
            log = LogManager.GetLogger(typeof(MELSAVIA.Rig.Uni.Diverter.Handlers));
        }

        public static event EventHandler<CmdResponseArgs> AdcChangedHandler;

		public static void OnAdcChanged(object sender, CmdResponseArgs data)
		{
			if (AdcChangedHandler == null)
				return;
			try {
				AdcChangedHandler(sender, data);
			} catch (Exception e) {
                log.Error("AdcChangedHandler(...) failed", e);
            }
		}
	}
}
