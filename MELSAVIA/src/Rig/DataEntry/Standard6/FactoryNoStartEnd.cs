/*
 * Factory that produces EntryFormNoStartEnd components and EntryFormCfg configurations, each tied
 * to this factory instance and identified by the ClassName string.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.DataEntry.Standard6
{
    public class FactoryNoStartEnd : IComponentFactory
    {
        #region IComponentFactory Members

        /// <summary>
        /// The identifier string for this factory; ToString returns the same value.
        /// </summary>
        public string ClassName
        {
            get { return "DataEntry-Standard-6-NoStartEnd"; }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new EntryFormNoStartEnd();
        }

        /// <summary>
        /// The components list is not used, so the form is built from the config alone.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new EntryFormNoStartEnd(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new EntryFormCfg(this);
        }

        /// <summary>
        /// Uses EntryFormCfg's serializer to rebuild a config from a stored Component entity.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity( Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }
        #endregion
    }
}
