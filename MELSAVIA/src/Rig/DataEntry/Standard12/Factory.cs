/*
 * Registers the "DataEntry-Standard-12" component type. It builds EntryForm components and
 * EntryFormCfg configurations, and passes itself into each config it creates.
 */
using MELSAVIA.Rig.Generic;
using Config.Entities;
using System.Collections.Generic;

namespace MELSAVIA.Rig.DataEntry.Standard12
{
    /// <summary>
    /// Factory of ComponentEntity objects
    /// </summary>
    public class Factory : IComponentFactory
    {
        #region IComponentFactory Members

        public string ClassName
        { get { return "DataEntry-Standard-12"; } }

        public override string ToString()
        {
         return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new EntryForm();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The cfg goes straight to EntryForm, and the components list is not used.
            return new EntryForm(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new EntryFormCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
          // Passing this factory links the loaded config back to this class name.
          return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer,component, this);
        }
        #endregion
    }
}
