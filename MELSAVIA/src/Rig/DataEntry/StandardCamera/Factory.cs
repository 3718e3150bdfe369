/*
 * Factory registered under the class name "DataEntry-Camera" that builds EntryForm components and
 * their EntryFormCfg settings, either defaults or read from a stored component entity through
 * EntryFormCfg's serializer.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Results.Entities;

namespace MELSAVIA.Rig.DataEntry.StandardCamera
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            get { return "DataEntry-Camera"; }
        }

        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// Builds a component with no config, so entryFormCfg stays null inside it.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new EntryForm();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new EntryForm(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new EntryFormCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }
    }
}
