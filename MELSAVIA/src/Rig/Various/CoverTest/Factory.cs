using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Various.CoverTest {
  public class Factory : IComponentFactory {

    // Provide Class name for component factory form dropdown list
    public string ClassName {
      // Strips the "MELSAVIA.Rig." prefix of the namespace, so "MELSAVIA.Rig.Various.CoverTest"
      // becomes "Various.CoverTest"; the namespace must keep that prefix length.
      get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
    }

    public override string ToString() { return ClassName; }

    // Dummy Component for Component factory
    public IComponent DummyComponent() {
      return new CoverTest();
    }

    // Construct component from generic component configuration
    // (typically from the configuration UI)
    public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) {
      return new CoverTest(cfg, components);
    }

    // Return ICompontntCfg with default configuration for that component
    public IComponentCfg DefaultConfig() {
      return new CoverTestCfg(Resources.Strings.Cover, this);
    }

    // Return ICompontntCfg converted from a component entity (coming from DB)
    public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component) {
      // Deserializes the stored entity with CoverTestCfg's XML serializer and binds it to this
      // factory.
      return ComponentCfgBase.CreateFromDbEntity(CoverTestCfg.Serializer, component, this);
    }
  }
}
