using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataContainer.BackupAndSecurityOptions
{
    //----------------------------------------------------------------------------------
    // The only place where implementation specific names should be referenced explicitly
    //----------------------------------------------------------------------------------
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the first 8 characters of the namespace, which is assumed to be at least that
        /// long.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring(8); } }

        #region IComponentFactory Members

        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() { return new Component(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Default component name is the namespace minus its first 22 characters; a namespace
            // change alters this name.
            return new ComponentCfg(GetType().Namespace.Substring(22), this);
        }

        /// <summary>
        /// Rebuilds the config by deserializing the stored entity with the shared ComponentCfg
        /// serializer.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(ComponentCfg.Serializer, component, this);
        }
        #endregion /* IComponentFactory Members */
    }
}
