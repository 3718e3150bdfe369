using System.Collections.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.Generic
{
    /// <summary>
    /// All factories of components must implement this interface
    /// </summary>
    public interface IComponentFactory
    {
        /// <summary>
        /// Key that links a stored component to its factory.
        /// </summary>
        string ClassName { get; }

        IComponentCfg DefaultConfig();

        IComponent DummyComponent();
        /// <summary>
        /// Builds the live component. Components it depends on are looked up in the list given.
        /// </summary>
        IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components);
        IComponentCfg CmpntCfgFromCmpntEntity(Component component);
    }
}
