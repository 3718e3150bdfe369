/*
 * Registers the no-start-end entry form as a component kind: it creates EntryFormNoStartEnd
 * instances and their default configuration, and rebuilds configurations from stored component
 * entities through the EntryFormCfg serializer.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Uni {
    public class FactoryNoStartEnd : IComponentFactory {
        /// <summary>
        /// The suffix keeps this factory's name apart from that of Factory in the same namespace.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + "-NoStartEnd"; } }
        public IComponent DummyComponent() { return new EntryFormNoStartEnd(); }
        /// <summary>
        /// The component list is not used; a cfg that is not an EntryFormCfg leaves the form
        /// without its own configuration.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) { return new EntryFormNoStartEnd(cfg); }
        /// <summary>
        /// The name matches ClassName, e.g. namespace MELSAVIA.Rig.DataEntry.Uni gives
        /// "DataEntry.Uni-NoStartEnd".
        /// </summary>
        public IComponentCfg DefaultConfig() { return new EntryFormCfg(this, GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + "-NoStartEnd"); }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }
    }
}
