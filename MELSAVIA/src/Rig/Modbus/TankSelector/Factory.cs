/*
 * Builds TankSelector components and their TankSelectorCfg configurations for the component
 * framework. It can make a dummy instance with no hardware links, a live instance wired to
 * components that already exist, a default config, or a config read back from a stored entity with
 * TankSelectorCfg's XML serializer.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using MELSAVIA.Rig.Generic;
using Config.Entities;
using Common;
namespace MELSAVIA.Rig.Modbus.TankSelector
{
    public class Factory : IComponentFactory
    {
         public string ClassName
        {
            get
            {
                // Drops the first eight characters of the namespace, so the name starts at the dot
                // that follows the leading 'MELSAVIA'.
                return this.GetType().Namespace.Substring(8);
            }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new TankSelector();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new TankSelector(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            return new TankSelectorCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TankSelectorCfg.Serializer, component, this);
        }
    }
}
