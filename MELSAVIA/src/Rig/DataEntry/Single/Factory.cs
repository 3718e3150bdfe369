using System;
using System.Collections.Generic;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.Single
{
	/// <summary>
	/// Creates the EntryForm component instance
	/// </summary>
	public class Factory : IComponentFactory
	{
		/// <summary>
		/// This key links stored configurations to this factory.
		/// </summary>
		public string ClassName {
			get { return "DataEntry.Single"; }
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
			return new EntryForm();
		}

		/// <summary>
		/// Creates the instance of a component
		/// </summary>
		/// <param name="cfg">Configuration of the component</param>
		/// <param name="components">Instances of all components created before this component</param>
		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new EntryForm(cfg);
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
			// Shares the EntryFormCfg serializer with FactoryNoStartEnd, so both read the same
			// stored config format.
			return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
		}
	}
}
