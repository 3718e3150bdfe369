/*
 * Runtime component for a knee drawing symbol. It keeps the Knee Configuration it was created with
 * and returns it as its drawing item. Initialize is empty, and the constructor logs the
 * description at Warn level. A configuration of another type leaves myCfg null.
 */
using System;
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Various.Drawing.Knee
{
    public class Component: ComponentBase, SchematicDrawing.IDrawingItCmpnt
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));
        private readonly Configuration myCfg;

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public SchematicDrawing.IDrawingItem DrawingItem
        {
            get { return this.myCfg; }
        }
        public Component() : base() { }
        public Component(IComponentCfg cfg) : base(cfg)
        {
            this.myCfg = cfg as Configuration;
            log.Warn(this.ToString());
        }
        public override void Initialize() { }
    }
}
