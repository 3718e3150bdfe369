using System.Collections.Generic;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.Camera.Display
{
    /// <summary>
    /// Makes the display that shows the cameras' pictures to the operator; it has no settings but
    /// its name.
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
            return new CameraDisplay();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new CameraDisplay(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new TestMethodCfg("CameraDisplay", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }
    }
}
