/*
 * Supplies the rig's component system with cameras of this namespace. DummyComponent gives a
 * Camera built with no arguments, and GetComponent builds one from a config plus the list of
 * already built components. A config comes either fresh from DefaultConfig or from a stored
 * database entity read through CameraCfg.Serializer.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.Camera.KeyenceIV3G120
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// This drops the "MELSAVIA.Rig." prefix of the namespace, so it starts at the name after
        /// Rig: "Network.Camera.KeyenceIV3G120".
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        public override string ToString()
        {
            return ClassName;
        }
        public IComponent DummyComponent()
        {
            return new Camera();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Camera(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            // Uses the same trimmed namespace as ClassName, so a new default config carries the
            // same class name that this factory reports.
            return new CameraCfg(GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(CameraCfg.Serializer, component, this);

        }
    }    
}
