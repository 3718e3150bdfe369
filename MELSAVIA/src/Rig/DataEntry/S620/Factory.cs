using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.DataEntry.S620
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            get
            {
                // Drops the "MELSAVIA.Rig." prefix of the namespace, so for example
                // MELSAVIA.Rig.DataEntry.S620 becomes DataEntry.S620; renaming the namespace
                // root changes the stored class name.
                return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); // MELSAVIA.Rig. namespace prefix
            }
        }

        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// Unconfigured instance, used only for UI purposes such as listing component types.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new EntryForm();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new EntryForm(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            return new EntryFormCfg(GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }
    }
}
