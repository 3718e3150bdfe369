using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.Adapter
{
	/// <summary>
	/// Creates adapter components and their configs. Camera configuration finds parents by checking
	/// for this type.
	/// </summary>
	public class Factory : IComponentFactory
	{
		public string ClassName
		{
			get
			{
				// Cuts off the "MELSAVIA.Rig." prefix, leaving "Network.Adapter".
				return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length);
			}
		}

		public override string ToString()
		{
			return ClassName;
		}


		/// <summary>
		/// Use this factory to create a Cmpnt object when there is no appropriate config object available.
		/// One such instance is for detection of hardware absences.
		/// </summary>
		/// <returns>A Cmpnt object</returns>
		public IComponent DummyComponent()
		{
			return new Netadapter();
		}
		
		/// <summary>
		/// Using the passed configuration, create and return appropriate Cmpnt object
		/// </summary>
		/// <param name="cfg">Configuration parameters for the Cmpnt object to be created</param>
		/// <returns>A Cmpnt object</returns>
		public IComponent GetComponent(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components)
		{
			return new Netadapter(cfg);
		}


		/// <summary>
		/// Get default Config, i.e. without createdTime, lastUpdateTime and isDeleted set.
		/// Note that ClassName, Name and ParentName are mandatory, with non-empty-string values.
		/// </summary>
		public IComponentCfg DefaultConfig()
		{
			return new NetadapterCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this);
		}


		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity(NetadapterCfg.Serializer, component, this);
		}
	}
}
