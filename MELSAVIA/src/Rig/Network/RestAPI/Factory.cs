/*
 * Builds the REST API component: RestAPIAdapter instances, their default RestAPIadapterCfg, and
 * configurations restored from a stored component entity. Everything is named by the namespace
 * with the "MELSAVIA.Rig." prefix cut off.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;


namespace MELSAVIA.Rig.Network.RestAPI
{
    public class Factory : IComponentFactory
    {
        public string ClassName
        {
            get
            {
                // Substring("MELSAVIA.Rig.".Length) removes the first 13 chars of the namespace; for
                // "MELSAVIA.Rig.Network.RestAPI" that gives "Network.RestAPI".
                return GetType().Namespace.Substring("MELSAVIA.Rig.".Length); // Chars "MELSAVIA.Rig.".Length == 13
            }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new RestAPIAdapter();
        }

        /// <summary>
        /// The components list is not used; the adapter is built from cfg alone.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new RestAPIAdapter(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            // The default config's name is the same string that ClassName returns,
            // "Network.RestAPI".
            return new RestAPIadapterCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(RestAPIadapterCfg.Serializer, component, this);
        }

    }
}
