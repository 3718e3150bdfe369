/*
 * Creates pipe-group configurations and components for the rig. ClassName yields
 * "Various.Drawing.Pipes" and serves as the factory's text form. New groups come from
 * DefaultConfig, and stored groups are restored through the serializer shared by pipe
 * configurations. Either kind can then be handed to GetComponent.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Config.Entities;

namespace MELSAVIA.Rig.Various.Drawing.Pipes
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            // Drops the "MELSAVIA.Rig." prefix of the namespace, so the name begins with "Various.".
            get { return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); }
        }
        public override string ToString()
        {
            return ClassName;
        }
        /// <summary>
        /// Uses the parameterless Component constructor, so no configuration is supplied.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new Component();
        }
        /// <summary>
        /// The components list is ignored, and only cfg reaches the new component.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new Component(cfg);
        }
        public IComponentCfg DefaultConfig()
        {
            // The named constructor gives the group size S and an empty pipe-name array.
            return new Configuration("Pipes", this);
        }
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(Configuration.Serializer, component, this);
        }
    }
}
