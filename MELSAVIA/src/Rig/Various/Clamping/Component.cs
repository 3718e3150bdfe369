/*
 * Wraps a clamping configuration as a rig component. The factory builds it from an IComponentCfg.
 * It keeps the cast Configuration as its drawing item and logs itself when created. Initialize
 * does nothing.
 */
namespace MELSAVIA.Rig.Various.Clamping
{
    using Rig.Generic;
    using SchematicDrawing;

    public class Component : ComponentBase, IDrawingItCmpnt
    {
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        // Constructors
        public Component() { }

        // IDrawingItCmpnt implementation:
        public IDrawingItem DrawingItem { get { return myCfg; } }

        private readonly Configuration myCfg;
        public Component(IComponentCfg cfg) : base(cfg)
        {
            // The as cast yields null when cfg is not a Configuration, so DrawingItem would then
            // return null.
            myCfg = cfg as Configuration;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
        }

        private static readonly log4net.ILog log =
                        log4net.LogManager.GetLogger(typeof(Component));
    }
}
