/*
 * Works like Factory, but builds EntryFormNoStartEnd components under its own class name. Its
 * configurations are still EntryFormCfg with the same serializer, so both types store their
 * settings the same way.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.DataEntry.Standard12
{
    /// <summary>
    /// Factory of ComponentEntity objects
    /// </summary>
    public class FactoryNoStartEnd: IComponentFactory
    {
       #region IComponentFactory Members

        public string ClassName
        { get { return "DataEntry-Standard-12-NoStartEnd"; } }

        public override string ToString()
        {
          return ClassName;
        }
        public IComponent  DummyComponent()
        {
             // Builds a component without any configuration.
             return new EntryFormNoStartEnd();
        }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The components list is ignored, and only cfg reaches the new component.
            return new EntryFormNoStartEnd(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new EntryFormCfg(this);
        }

        public  IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
          return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }

        #endregion
    }
}
