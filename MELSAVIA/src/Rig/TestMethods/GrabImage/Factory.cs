/*
 * Creates GrabImage components and their configs: an empty component, a component built from a
 * config, a default config, or a config read back from a stored component entity with
 * GrabImageCfg's XML serializer.
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.GrabImage
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Strips the "MELSAVIA.Rig." prefix from the namespace, giving "TestMethods.GrabImage".
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() {
            return new Component();
        }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig() {
            // The default name is the last namespace segment, "GrabImage".
            return new GrabImageCfg(this, GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length));
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) {
            return ComponentCfgBase.CreateFromDbEntity(GrabImageCfg.Serializer, component, this);
        }
    }
}
