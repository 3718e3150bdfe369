/*
 * Creates the diverter-correction saving component and its configuration for the rig's component
 * framework. It can return a default configuration named "SaveDiverterCorrections", a component
 * built from a given configuration, an unconfigured placeholder, or a configuration rebuilt from a
 * stored component entity through the shared XML serializer.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.DB.SaveDiverterCorrections
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace, so "MELSAVIA.Rig.Output..." yields
        /// "Output.DB.SaveDiverterCorrections".
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new SaveDiverterCorr();
        }

        /// <summary>
        /// The list of other components is not used; the component needs only its configuration.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new SaveDiverterCorr(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new SaveDiverterCorrCfg("SaveDiverterCorrections", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(SaveDiverterCorrCfg.Serializer, component, this);
        }
    }
}
