using System.Collections.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.Output.FileWriters.IperlLogger
{
    using Generic;

    public class Factory : IComponentFactory
    {
        #region IComponentFactory Members

        /// <summary>
        /// Name is the namespace minus "MELSAVIA.Rig.", e.g. "Output.FileWriters.IperlLogger";
        /// moving the namespace changes the class name.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new Writer();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Writer(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Default config name drops "MELSAVIA.Rig.Output.", giving "FileWriters.IperlLogger".
            return new WriterCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Output.".Length), this);
        }

        /// <summary>
        /// Instantiates new IComponentCfg object based on the
        /// provided Component database entity.
        /// </summary>
        /// <param name="component">
        /// Database Component entity
        /// </param>
        /// <returns>
        /// IComponentCfg object of accordingly specialized type
        /// </returns>
        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(WriterCfg.Serializer, component, this);
        }
        #endregion
    }
}
