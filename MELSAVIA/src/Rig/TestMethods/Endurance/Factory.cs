/*
 * Creates the configuration and components of the endurance test method. Its class name is the
 * namespace after "MELSAVIA.Rig.", which gives "TestMethods.Endurance". A default configuration is
 * named from the namespace after "MELSAVIA.Rig.TestMethods.", which gives "Endurance".
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.Endurance {
    public class Factory : IComponentFactory {
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString() { return ClassName; }

        public IComponentCfg DefaultConfig() {
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponent DummyComponent() {
            return new Component();
        }

        /// <summary>
        /// Builds the component from its configuration alone; the list of other components is not
        /// used.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) {
            return new Component(cfg);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    } // end class
} // end namespace
