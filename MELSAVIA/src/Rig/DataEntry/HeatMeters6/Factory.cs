using System.Collections.Generic;

using MELSAVIA.Rig.Generic;

using Config.Entities;

namespace MELSAVIA.Rig.DataEntry.HeatMeters6 {
    /// <summary>Factory for the entry form component</summary>
    public class Factory : IComponentFactory {

        #region Methodes

        #region IComponentFactory Members

        /// <summary>Factory class name relative to the rig namespace</summary>
        public string ClassName { get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        /// <summary>Human readable name</summary>
        /// <returns>Factory class name</returns>
        public override string ToString() { return this.ClassName; }
        /// <summary>Dummy component with a default configuration</summary>
        /// <returns>Dummy component</returns>
        public IComponent DummyComponent() { return new EntryForm(); }
        /// <summary>Component as specified by the configuration.</summary>
        /// <param name="cfg">The configuration for the component.</param>
        /// <param name="components">Components list.</param>
        /// <returns>Component.</returns>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new EntryForm(cfg); }
        /// <summary>The default component configuration.</summary>
        /// <returns>Config.</returns>
        public IComponentCfg DefaultConfig() { return new EntryFormCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.DataEntry.".Length), this); }
        /// <summary>Creates component configuration from a configuration database entity.</summary>
        /// <param name="component">The database entity.</param>
        /// <returns>The component configuration.</returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component) {
            // The namespace must begin with "MELSAVIA.Rig.", or Substring either throws or returns
            // a wrong name. For this namespace, ClassName returns "DataEntry.HeatMeters6".
            IComponentCfg cfg = ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
            (cfg as EntryFormCfg).Units=(cfg as EntryFormCfg).DefaultUnits;
            // Loaded settings start with Units equal to the stored DefaultUnits. The cast assumes
            // the serializer returned an EntryFormCfg; any other type gives null and the
            // assignment throws.
            return cfg;
        }
        #endregion

        #endregion

    }

}
