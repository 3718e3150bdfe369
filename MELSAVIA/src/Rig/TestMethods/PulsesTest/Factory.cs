using Config.Entities;
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.PulsesTest
{
  public class Factory : IComponentFactory
  {
    /// <summary>
    /// The class name is the namespace with its "MELSAVIA.Rig." prefix removed, so it depends on the
    /// namespace prefix staying the same length.
    /// </summary>
    public string ClassName => this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

    public override string ToString() => this.ClassName;

    public IComponent DummyComponent() => (IComponent) new TestMethod();

    public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components) => (IComponent) new TestMethod(cfg);

    /// <summary>
    /// The default name drops the "MELSAVIA.Rig.TestMethods." prefix of the namespace; renaming the namespace changes the
    /// stored config name.
    /// </summary>
    public IComponentCfg DefaultConfig() => (IComponentCfg) new TestMethodCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), (IComponentFactory) this);

    public IComponentCfg CmpntCfgFromCmpntEntity(Component component) => ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, (IComponentFactory) this);
  }
}
