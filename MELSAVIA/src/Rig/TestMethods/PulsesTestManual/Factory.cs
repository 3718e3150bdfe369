using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Configs.NameOnly;
using log4net;

namespace MELSAVIA.Rig.TestMethods.PulsesTestManual
{
    public class Factory : IComponentFactory
    {
        #region IComponentFactory Members

        public string ClassName
        {
            get
            {
                // Substring("MELSAVIA.Rig.".Length) drops the "MELSAVIA.Rig." prefix of the namespace, so the name
                // changes if the namespace prefix changes length.
                return GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
            }
        }


        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new TestMethod();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new TestMethod(cfg);
        }
        public IComponentCfg DefaultConfig()
        {
            // Substring("MELSAVIA.Rig.TestMethods.".Length) is a different cut from ClassName's, so the default config name and
            // ClassName do not match.
            return new TestMethodCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }

        #endregion
    }
}
