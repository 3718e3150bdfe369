using System.Collections.Generic;
using Common;
using Config;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Modbus.TempControl.Novus
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace to form the class name, the same way
        /// as the meter factory.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString() { return ClassName; }

        #region IComponentFactory Members
        public IComponent DummyComponent() { return new TControl(); }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new TControl(cfg, components);
        }
        public IComponentCfg DefaultConfig() { return new TControlCfg(this); }
        /// <summary>
        /// Rebuilds the config from its stored entity using the shared XML serializer.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TControlCfg.Serializer, component, this);
        }
        #endregion
    }
}
