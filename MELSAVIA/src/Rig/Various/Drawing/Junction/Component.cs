/*
 * Runtime component for a junction drawing symbol. It keeps the Junction Configuration it was
 * built with and hands it out as its drawing item. Initialize does nothing, and creation logs the
 * description at Warn level. The as cast leaves the configuration null for any other configuration
 * type.
 */
using System;
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Various.Drawing.Junction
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
