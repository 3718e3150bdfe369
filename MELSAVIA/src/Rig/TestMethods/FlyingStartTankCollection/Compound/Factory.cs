using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.TestMethods.FlyingStartTankCollection.Compound
{
    public class Factory: IComponentFactory
    {
        public string ClassName
        {
            // Takes off the "MELSAVIA.Rig." namespace prefix, so moving the namespace changes the
            // registered class name.
            get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent() { return new Component(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }


        public IComponentCfg DefaultConfig()
        {
            // Takes off the "MELSAVIA.Rig.TestMethods." prefix namespace characters; unlike the single factory it keeps the
            // ".Compound" suffix, so the two default names stay distinct.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Saved entities deserialize through the shared static serializer and are bound to
            // this factory.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }

    }
}
