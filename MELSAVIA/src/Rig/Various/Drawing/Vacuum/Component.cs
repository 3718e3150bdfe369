/*
 * Wraps a drawing configuration as a rig component. The constructor keeps the configuration for
 * DrawingItem and logs the component at Warn level; Initialize does nothing.
 */
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Various.Drawing.Vacuum
{
    public class Component : ComponentBase, SchematicDrawing.IDrawingItCmpnt
    {
        private readonly Configuration myCfg;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public SchematicDrawing.IDrawingItem DrawingItem
        {
            get { return myCfg; }
        }

        #region SetUp

        private static readonly ILog log = LogManager.GetLogger(typeof (Component));

        public Component()
        {
        }

        public Component(IComponentCfg cfg)
            : base(cfg)
        {
            // The as cast gives null when cfg is not a Configuration, so DrawingItem then returns
            // null, just as it does after the parameterless constructor.
            myCfg = cfg as Configuration;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        #endregion
    }
}
