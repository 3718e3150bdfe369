/*
 * Builds the S640 communication end component and its configuration. It names itself from its
 * namespace, e.g. "TestMethods.S640Communication.End". It creates S640End either unconfigured or
 * from a given configuration, ignoring the component list. It yields S640EndCfg either as defaults
 * named "S640Comm.End" or deserialized from a stored component entity through
 * S640EndCfg.Serializer.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs.NameOnly;
using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public class S640EndFactory :IComponentFactory
    {
        public string ClassName
        {
            // Drops the "MELSAVIA.Rig." prefix of the namespace and appends ".End". Renaming the
            // namespace changes this name.
            get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length) + ".End"; }
        }
        public override string ToString()
        {
            return ClassName;
        }
        public IComponent DummyComponent()
        {
            return new S640End();
        }
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new S640End(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new S640EndCfg("S640Comm.End", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(S640EndCfg.Serializer, component, this);
        }
    }
}
