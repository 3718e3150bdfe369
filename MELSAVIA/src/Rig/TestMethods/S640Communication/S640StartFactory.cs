using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    /// <summary>
    /// This factory builds the start step and its default config.
    /// </summary>
    public class S640StartFactory : IComponentFactory
    {
        /// <summary>
        /// ClassName drops the "MELSAVIA.Rig." prefix of the namespace and adds ".Start". Renaming the
        /// namespace changes the stored class name.
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".Start";

        public override string ToString() 
        { 
            return ClassName; 
        }
        public IComponent DummyComponent()
        {
            return new S640Start();
        }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new S640Start(cfg);
        }
        public IComponentCfg DefaultConfig()
        {
            return new S640StartCfg("S640Comm.Start", this);
        }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(S640StartCfg.Serializer, component, this);
        }
    }
}
