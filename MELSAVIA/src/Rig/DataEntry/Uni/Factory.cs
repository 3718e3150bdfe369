/*
 * Component factory that creates EntryForm components and their EntryFormCfg configurations,
 * either as defaults or from a database component entity through the configuration's serializer.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Uni {
	public class Factory : IComponentFactory {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace to form the class name.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() { return new EntryForm(); }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new EntryForm(cfg); }
        /// <summary>
        /// The trimmed namespace, "DataEntry.Uni" here, becomes the name of the default config.
        /// </summary>
        public IComponentCfg DefaultConfig() { return new EntryFormCfg(this, GetType().Namespace.Substring("MELSAVIA.Rig.".Length)); }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }
	}
}
