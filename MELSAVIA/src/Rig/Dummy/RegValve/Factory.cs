/*
 * Creates the dummy regulating valve in four ways: as a bare RegValve with no configuration, as a
 * RegValve built from a given configuration, as a default RegValveCfg named "VR", or as a
 * RegValveCfg read from a stored component entity through RegValveCfg's XML serializer.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Dummy.RegValve
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// The class name is the namespace without "MELSAVIA.Rig." ("Dummy.RegValve"), so it
        /// follows a namespace rename.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new RegValve();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new RegValve(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            // The factory is stored in the configuration, and RegulValveCfgCtrl reads its
            // ClassName from there to fill the class name label.
            return new RegValveCfg("VR", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(RegValveCfg.Serializer, component, this);
        }
    }
}
