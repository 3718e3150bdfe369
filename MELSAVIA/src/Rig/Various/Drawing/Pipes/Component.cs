/*
 * Runtime component for the pipes drawing settings. It keeps the Pipes Configuration it was
 * created with, does nothing on Initialize and logs its description at Warn level. DrawingItem
 * returns null unless that configuration's runtime type implements IDrawingItem.
 */
using System;
using SchematicDrawing;
using log4net;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Various.Drawing.Pipes
{
    public class Component: ComponentBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Component));
        private readonly Configuration myCfg;

        public override string ToString()
        {
            return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public IDrawingItem DrawingItem
        {
            get { return this.myCfg as IDrawingItem; }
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
