/*
 * Factory for the register reader child component. It builds RRCfg defaults or loads an RRCfg from
 * a stored entity. It also passes the list of existing components to the reader so it can locate
 * its radio parent.
 */
using MELSAVIA.Rig.Generic;
using System.Collections.Generic;


namespace MELSAVIA.Rig.RegisterReaders.KPackE.RegisterReader
{
	public class Factory : IComponentFactory
	{
		/// <summary>
		/// Drops the first eight characters of the namespace, as the radio factory does.
		/// </summary>
		public string ClassName { get { return GetType().Namespace.Substring( 8 ); } }

		public override string ToString()
		{
			return ClassName;
		}
	
		public IComponent DummyComponent()
		{
			return new RegisterReader();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			// The components list is needed because the reader's constructor looks up its parent
			// radio in it.
			return new RegisterReader(cfg, components);
		}

        public IComponentCfg DefaultConfig()
        {
            return new RRCfg(this);
        }


        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
           return ComponentCfgBase.CreateFromDbEntity(RRCfg.Serializer, component, this);
        }




    }
}
