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
        /// Drops "MELSAVIA.Rig." from the namespace, which is assumed to be at least that long.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        #region IComponentFactory Members

        public override string ToString() { return ClassName; }

        public IComponent DummyComponent() { return new Component(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // Default component name is the namespace minus "MELSAVIA.Rig.DataContainer."; a namespace
            // change alters this name.
            return new ComponentCfg(GetType().Namespace.Substring("MELSAVIA.Rig.DataContainer.".Length), this);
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
