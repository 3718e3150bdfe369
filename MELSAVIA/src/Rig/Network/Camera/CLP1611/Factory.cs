using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Network.Camera.CLP1611
{
	/// <summary>
	/// Creates camera components and their configs for the class name derived from the namespace.
	/// </summary>
	public class Factory : IComponentFactory
	{
		public string ClassName
		{
			get
			{
				// Drops the first thirteen characters of the namespace, which is the length of
				// "MELSAVIA.Rig.", leaving "Network.Camera.CLP1611". This key must match what
				// MelsaviaComponents uses to find the factory.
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
			return new Camera();
		}
		
		/// <summary>
		/// Using the passed configuration, create and return appropriate Cmpnt object
		/// </summary>
		/// <param name="cfg">Configuration parameters for the Cmpnt object to be created</param>
		/// <returns>A Cmpnt object</returns>
		public IComponent GetComponent(IComponentCfg cfg, System.Collections.Generic.IList<IComponent> components)
		{
			return new Camera(cfg, components);
		}


		/// <summary>
		/// Get default Config, i.e. without createdTime, lastUpdateTime and isDeleted set.
		/// Note that ClassName, Name and ParentName are mandatory, with non-empty-string values.
		/// </summary>
		public IComponentCfg DefaultConfig()
		{
			// The class name is used as the default component name.
			return new CameraCfg(this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length), this);
		}


		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity(CameraCfg.Serializer, component, this);
		}
	}
}
