/*
 * Creates the control-board component and its configuration, with at most one instance. A
 * configuration is either a new default or is deserialized from a stored component entity with the
 * shared PapouchCBCfg serializer.
 */
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.ControlBoard.Papouch
{
    public class Factory : IComponentFactory
    {
        #region IComponentFactory members

        public string ClassName
        {
            // Drops "MELSAVIA.Rig." from the namespace; for
            // "MELSAVIA.Rig.ControlBoard.Papouch" this gives "ControlBoard.Papouch".
            get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public int MaxCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Built without a configuration, unlike GetComponent, which passes cfg and the other
        /// components.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new PapouchCB();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new PapouchCB(cfg, components);
        }

        public IComponentCfg DefaultConfig()
        {
            return new PapouchCBCfg(this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(PapouchCBCfg.Serializer, component, this);
        }
        #endregion
    }
}
