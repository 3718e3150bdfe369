/*
 * Registers the combined data-entry component under the class name "DataEntry-Combined" and
 * creates its components and configs, either with defaults or from a database entity through
 * EntryFormCfg's shared serializer.
 */
using Config.Entities;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Combined
{
    public class EntryFormFactory : IComponentFactory
    {
        public string ClassName
        {
            get { return "DataEntry-Combined"; }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            // Built with the parameterless constructor, so it carries no config.
            return new EntryForm();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The list of other components is not used.
            return new EntryForm(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new EntryFormCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }
    }
}
