using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.LiveStream
{
    /// <summary>
    /// This factory builds the live-stream component and its default config.
    /// </summary>
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// The class name is the namespace without its "MELSAVIA.Rig." prefix. The default name drops
        /// the "MELSAVIA.Rig.TestMethods." prefix, so both depend on the namespace prefix lengths.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

        public override string ToString() 
        { 
            return ClassName; 
        }
        public IComponent DummyComponent()
        {
            return new Component();
        }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }
        public IComponentCfg DefaultConfig()
        {
            return new LiveStreamCfg(this, GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length));
        }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(LiveStreamCfg.Serializer, component, this);
        }
    }
}
