using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.RegisterReaders.SerialStream;

namespace MELSAVIA.Rig.RegisterReaders.S640Stream
{
    /// <summary>
    /// The S640 reading head sends its frames over a serial line like the other stream heads, so
    /// its readers keep the SerialStream configuration (port settings, and the frame format set by
    /// the procedure parameters).
    /// </summary>
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace, like the other factories.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new S640Stream();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new S640Stream(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new SerialStreamCfg("S640Stream", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(SerialStreamCfg.Serializer, component, this);
        }
    }
}
