/*
 * Creates entry form components and their configurations under the class name DataEntry-Standard.
 * Configs made here, whether fresh or loaded from a database entity, are handed this factory. The
 * config control reads it back for its class name label.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Standard6
{
    /// <summary>
    /// Eine Fabrik für die Serienerfassung
    /// </summary>
    public class Factory : IComponentFactory
    {
        #region Implemetierung von MELSAVIA.Rig.Generic.IComponentFactory

        public string ClassName
        {
            get { return "DataEntry-Standard"; }
        }

        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// The dummy is built with no config.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new EntryForm();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The components list is not used; each call builds a new EntryForm from cfg alone.
            return new EntryForm(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new EntryFormCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Deserialization is delegated to the shared base helper, using the entry form config
            // serializer.
            return ComponentCfgBase.CreateFromDbEntity(
                EntryFormCfg.Serializer, component, this);
        }

        #endregion
    }
}
