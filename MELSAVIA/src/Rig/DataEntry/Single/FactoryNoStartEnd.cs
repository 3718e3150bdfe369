using System;
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Single
{
	/// <summary>
	/// Creates the EntryFormNoStartEnd component instance
	/// </summary>
	public class FactoryNoStartEnd : IComponentFactory
	{
		/// <summary>
		/// This key links stored configurations to this factory, separate from "DataEntry.Single".
		/// </summary>
		public string ClassName {
			get { return "DataEntry.NoStartEnd.Single"; }
		}

		public override string ToString()
		{
			return ClassName;
		}

		/// <summary>
		/// Creates the dummy instance of a component
		/// </summary>
		public IComponent DummyComponent()
		{
			return new EntryFormNoStartEnd();
		}

		/// <summary>
		/// Creates the instance of a component
		/// </summary>
		/// <param name="cfg">Configuration of the component</param>
		/// <param name="components">Instances of all components created before this component</param>
		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			// The configuration passed here becomes the component's EntryFormCfg; any other config
			// type leaves it null.
			return new EntryFormNoStartEnd(cfg);
		}

		/// <summary>
		/// Creates the default configuration of the component
		/// </summary>
		public IComponentCfg DefaultConfig()
		{
			return new EntryFormCfg(this);
		}

		public IComponentCfg CmpntCfgFromCmpntEntity(Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
		}
	}
}
