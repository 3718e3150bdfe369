/*
 * Simulates an on/off valve with fixed answers: State false, category None, a delay of 1, no
 * coupled valve, no inversion and zero opening and closing lags. Initialize does nothing, and the
 * configured constructor only logs the component.
 */
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Dummy.Valve
{
    public class Component : ComponentBase, IValve
    {
        private static readonly ILog log =
            LogManager.GetLogger(typeof(Component));
  
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public bool State { get { return false; } }

        public ValveCategory Category { get { return ValveCategory.None; } }

        public int Delay { get { return 1; } }

        public IValve CoupledTo { get { return null; } }

        public bool InvertCouple { get { return false; } }

        public int LagOpening { get { return 0; } }

        public int LagClosing { get { return 0; } }

        public Component()
        {
        }

        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            log.Warn(ToString());
        }

        public override void Initialize()
        {

        }
    }
}
