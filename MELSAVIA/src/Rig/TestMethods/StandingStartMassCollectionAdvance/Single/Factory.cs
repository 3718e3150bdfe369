/*
 * Factory for the single-meter variant. It creates bare or configured components and builds
 * default or stored configs through TestMethodCfg.
 */
using System;
using System.Collections.Generic;
using Config.Entities;
using Config;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Configs.NameOnly;

namespace MELSAVIA.Rig.TestMethods.StandingStartMassCollectionAdvance.Single
{
    public class Factory : IComponentFactory
    {
        #region IComponentFactory

        #region IItemInfo

        public string ClassName
        {
            // Gives "TestMethods.StandingStartMassCollectionAdvance.Single"; the ".Single" part
            // stays in the class name.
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
            // Trimming gives "StandingStartMassCollectionAdvance.Single", and Replace then removes
            // every ".Single". The default config name is therefore
            // "StandingStartMassCollectionAdvance", unlike the other variants, which keep their
            // suffix.
            return new TestMethodCfg(GetType().Namespace.Substring("MELSAVIA.Rig.TestMethods.".Length).Replace(".Single", ""), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Restores a stored config with the same serializer type used for the default config.
            return ComponentCfgBase.CreateFromDbEntity(TestMethodCfg.Serializer, component, this);
        }

        #endregion
    }
}
