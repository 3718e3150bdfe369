using System.Collections.Generic;

using System.Windows.Forms;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.EventTriggers.Standard
{
    /// <summary>
    /// Creates Trigger components and their TriggerCfg settings for this namespace.
    /// </summary>
    public class Factory : IComponentFactory
    {
        #region Properties
        /// <summary>
        /// The class name is the namespace with its "MELSAVIA.Rig." prefix removed. It depends on the
        /// namespace text staying as it is.
        /// </summary>
        public string ClassName { get { return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
        #endregion

        #region Overrides
        public override string ToString() { return ClassName; }
        #endregion

        #region Methods
        public IComponent DummyComponent() { return new Trigger(); }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Trigger(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // The default config name is the namespace with its "MELSAVIA.Rig.Output." prefix removed.
            return new TriggerCfg(GetType().Namespace.Substring("MELSAVIA.Rig.Output.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(TriggerCfg.Serializer, component, this);
        }
        #endregion
    }
}
