/*
 * Builds EntryForm components and their EntryFormCfg settings for heat-meter data entry, takes
 * names from the namespace, and sets units back to their defaults when a config is loaded from the
 * database.
 */
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.HeatMeters12
{
    public class Factory: IComponentFactory
    {
        /// <summary>
        /// For namespace MELSAVIA.Rig.DataEntry.HeatMeters12 this gives "DataEntry.HeatMeters12".
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() { return new EntryForm(); }

        public IComponent GetComponent(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components)
        {
            return new EntryForm(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Removing the "MELSAVIA.Rig.DataEntry." prefix from this namespace leaves
            // "HeatMeters12" as the config's name.
            return new EntryFormCfg(GetType().Namespace.Substring("MELSAVIA.Rig.DataEntry.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // After deserializing with EntryFormCfg's serializer, Units is overwritten with
            // DefaultUnits, so the stored value is replaced.
            IComponentCfg cfg = ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);

            (cfg as EntryFormCfg).Units = (cfg as EntryFormCfg).DefaultUnits;

            return cfg;
        }
    }
}
