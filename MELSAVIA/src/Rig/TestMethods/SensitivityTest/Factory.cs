using System.Collections.Generic;

using Config.Entities;


using MELSAVIA.Rig;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.SensitivityTest
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// This drops the "MELSAVIA.Rig." prefix of the namespace; the component's name in
        /// DefaultConfig drops "MELSAVIA.Rig.TestMethods.", so renaming the namespace changes both.
        /// </summary>
        public string ClassName { get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }

        public override string ToString() { return ClassName; } 

        public IComponent DummyComponent() { return new TestMethod(); }

        public IComponent GetComponent (IComponentCfg cfg, IList<IComponent> components) { return new TestMethod(cfg); }

        public IComponentCfg DefaultConfig()
        {
            return new TestMethodCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
			return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }


    }
}
