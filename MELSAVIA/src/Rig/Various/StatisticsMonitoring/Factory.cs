/*
 * Creates ProcessStatistics components and their StatisticsCfg configurations. A fresh
 * configuration takes the name "StatisticsMonitoring" from the namespace, and a stored entity is
 * rebuilt with StatisticsCfg's serializer.
 */
namespace MELSAVIA.Rig.Various.StatisticsMonitoring
{
    using System.Collections.Generic;
    using Rig.Generic;
    using Config.Entities;

    public class Factory : IComponentFactory
    {
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() { return new ProcessStatistics(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The components list is not passed to the new component.
            return new ProcessStatistics(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new StatisticsCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Various.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(
                StatisticsCfg.Serializer,
                component,
                this);
        }
    }
}
