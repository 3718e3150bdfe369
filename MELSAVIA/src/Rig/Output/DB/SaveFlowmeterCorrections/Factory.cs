using System.Collections.Generic;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.DB.SaveFlowmeterCorrections
{
    public class Factory : IComponentFactory
    {
        /// <summary>
        /// Drops the "MELSAVIA.Rig." prefix of the namespace, so "MELSAVIA.Rig.Output..." yields
        /// "Output.DB.SaveFlowmeterCorrections".
        /// </summary>
        public string ClassName => GetType().Namespace.Substring("MELSAVIA.Rig.".Length);

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new SaveFlowmeterCorr();
        }

        /// <summary>
        /// The component list is ignored; the flowmeters are looked up by name when results are
        /// processed.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new SaveFlowmeterCorr(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new SaveFlowmeterCorrCfg("SaveFlowmeterCorrections", this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(SaveFlowmeterCorrCfg.Serializer, component, this);
        }
    }
}
