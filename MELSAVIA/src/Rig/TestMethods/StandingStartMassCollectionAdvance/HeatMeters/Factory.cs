/*
 * Factory for the HeatMeters variant. It creates bare or configured components, and default or
 * stored configs of the HeatMeters TestMethodCfg type, which carries its own TestParams.
 */
using System.Collections.Generic;
using Config.Entities;
using Config;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Configs.NameOnly;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.HeatMeters
{
    public class Factory : IComponentFactory
    {
        #region IComponentFactory

        #region IItemInfo

        public string ClassName
        {
            // Gives "TestMethods.StandingStartMassCollectionAdvance.HeatMeters"; no base name is
            // added.
            get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } // no DefBaseName
        }

        public override string ToString()
        {
            return ClassName;
        }

        #endregion

        public IComponent DummyComponent()
        {
            return new Component();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components
                                     )
        {
            return (new Component(cfg));
        }

        public IComponentCfg DefaultConfig() 
        {
            // The default name becomes "StandingStartMassCollectionAdvance.HeatMeters". The
            // HeatMeters TestMethodCfg constructor also creates initialized TestParams.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Uses the HeatMeters serializer, so the stored XML is read back into this config
            // type.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }

        #endregion
    }
}
