/*
 * Builds the iPerl data-entry component and its configuration: EntryForm instances, either bare or
 * from a configuration, and EntryFormCfg configurations, either defaulted or read from a stored
 * component entity with the EntryFormCfg serializer.
 */
using System;
using System.Collections.Generic;
using log4net;
using Common;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.DataEntry.iPerl
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace to form the name.
        /// </summary>
        public String ClassName { get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            return ClassName;
        }

        #region IComponentFactory Members

        public IComponent DummyComponent()
        {
            return new EntryForm();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The components list is not used; the form depends only on cfg.
            return new EntryForm(cfg);
        }

        /// <summary>
        /// The default name "DataEntry-iPerl" uses a hyphen, unlike ClassName's "DataEntry.iPerl".
        /// </summary>
        public IComponentCfg DefaultConfig()
        {
            // Default settings: Direction Forward_RL and Orders Arbitrary, set by InitializeAll.
            return new EntryFormCfg("DataEntry-iPerl", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }

        #endregion
    }
}
