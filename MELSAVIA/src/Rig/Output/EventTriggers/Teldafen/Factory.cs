using System.ComponentModel.Composition;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using NHibernate;
using Config;
using Config.Entities;

namespace MELSAVIA.Rig.Output.EventTriggers.Teldafen
    {
    /// <summary>
    /// Creates the Teldafen trigger and its config.
    /// </summary>
    public class Factory : IComponentFactory
        {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace to form the class name.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
        public override string ToString() { return ClassName; }
        public IComponent DummyComponent() { return new Trigger(); }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
            { return new Trigger(cfg); }
        public IComponentCfg DefaultConfig()
            { return new TriggerCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Output.".Length), this); }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
            {
            return ComponentCfgBase.CreateFromDbEntity(TriggerCfg.Serializer, component, this);
            }
        }
    }
