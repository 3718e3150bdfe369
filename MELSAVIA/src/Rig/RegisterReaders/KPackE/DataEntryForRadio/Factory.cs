/*
 * Creates the radio data-entry component and its config under the class name
 * DataEntry-KPackE-Radio, and reads stored configs back with the shared EntryFormCfg serializer.
 */
using System.Collections.Generic;

using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.RegisterReaders.KPackE.DataEntryForRadio
{
    public class Factory : IComponentFactory
    {
        public string ClassName { get { return "DataEntry-KPackE-Radio"; } }

        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// Returns an unconfigured instance whose fields are all unset.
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
            return new EntryFormCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }
    }
}
