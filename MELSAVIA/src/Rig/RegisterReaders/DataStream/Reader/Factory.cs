/*
 * Creates the Reader component and its configuration: a Reader with no config, a Reader resolved
 * against existing components, a default ReaderCfg, or a ReaderCfg read back from a stored entity
 * with ReaderCfg's serializer.
 */
using MELSAVIA.Rig.Generic;
using System.Collections.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.RegisterReaders.DataStream.Reader
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// ClassName is the namespace minus its "MELSAVIA.Rig." prefix, so it changes if the namespace
        /// is renamed or moved.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new Reader();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
			// Reader's constructor throws if the parent MefImport is not in components, so that
			// component has to be created first.
			return new Reader(cfg, components);
		}

        public IComponentCfg DefaultConfig()
        {
            return new ReaderCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(ReaderCfg.Serializer, component, this);
        }
    }
}
