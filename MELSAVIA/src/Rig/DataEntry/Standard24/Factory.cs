/*
 * Two factories register the Standard-24 data entry components under their class names: Factory
 * builds EntryForm and FactoryNoStartEnd builds EntryFormNoStartEnd. Both use EntryFormCfg as
 * their configuration, create defaults with themselves as the config's factory, and load stored
 * configs with EntryFormCfg's shared serializer, so the stored settings have the same format for
 * both.
 */
using System.Collections.Generic;

using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;




namespace MELSAVIA.Rig.DataEntry.Standard24
{
    public class Factory : IComponentFactory
	{
        public string ClassName => @"DataEntry-Standard-24";

        public override string ToString()            { return ClassName; }


		public IComponent DummyComponent()
        {
            return new EntryForm();
        }


		/// <summary>
		/// The components list is not used.
		/// </summary>
		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new EntryForm(cfg);
		}


		public IComponentCfg DefaultConfig()
		{
			return new EntryFormCfg(this);
		}


		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
		}
    }


    public class FactoryNoStartEnd : IComponentFactory
    {
        public string ClassName => @"DataEntry-Standard-24-NoStartEnd";

        public override string ToString() { return ClassName; }


        public IComponent DummyComponent()
        {
            // Built without a config; Start reads entryFormCfg, so a running instance needs one
            // from GetComponent.
            return new EntryFormNoStartEnd();
        }


        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            // The components list is not used; a cfg that is not an EntryFormCfg leaves the
            // component without one.
            return new EntryFormNoStartEnd(cfg);
        }


        public IComponentCfg DefaultConfig()
        {
            return new EntryFormCfg(this);
        }


        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }
    }
}
