/*
 * Builds MefImport components and their configs for the generic component framework: an
 * unconfigured dummy, a configured instance, a default config, or a config rebuilt from a stored
 * Component entity.
 */
using MELSAVIA.Rig.Generic;
using System.Collections.Generic;
using Config.Entities;


namespace MELSAVIA.Rig.RegisterReaders.DataStream.MefImport
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Same rule as the Reader factory: namespace minus its "MELSAVIA.Rig." prefix.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new MefImport();
        }

        /// <summary>
        /// The components list is not used here, whereas the Reader factory passes it on so each
        /// Reader can find its parent MefImport.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
			return new MefImport(cfg);
		}

        public IComponentCfg DefaultConfig()
        {
            return new MefImportCfg(this);
        }

        /// <summary>
        /// Deserializes with MefImportCfg.Serializer, so the stored entity must hold data in that
        /// config's format.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(MefImportCfg.Serializer, component, this);
        }
    }
}
