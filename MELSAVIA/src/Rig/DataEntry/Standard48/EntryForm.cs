/*
 * Two component factories build the Standard48 data-entry form under separate class names. Factory
 * yields EntryForm, which carries the start/end-readings marker, while FactoryNoStartEnd yields
 * the plain EntryFormNoStartEnd. Both use EntryFormCfg for defaults and for rebuilding a config
 * from a stored component entity, so the same saved settings fit either variant.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.Generic;
using Results;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.DataEntry.Standard48
{
    public class Factory : IComponentFactory
    {

        public string ClassName
        {
            get { return "DataEntry-Standard-48"; }
        }

        /// <summary>
        /// ToString returns the class name, so a list of factories shows this text.
        /// </summary>
        public override string ToString()
        {
            return ClassName;
        }

        /// <summary>
        /// Even this factory's placeholder is the variant without the marker, the same one
        /// FactoryNoStartEnd returns.
        /// </summary>
        public IComponent DummyComponent()
        {
            return new EntryFormNoStartEnd();
        }

        /// <summary>
        /// Only cfg shapes the new form; the components list is not consulted.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new EntryForm(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new EntryFormCfg(this);
        }

        /// <summary>
        /// Reads the entity with EntryFormCfg's serializer and passes this factory along with it.
        /// </summary>
        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            return ComponentCfgBase.CreateFromDbEntity(EntryFormCfg.Serializer, component, this);
        }

    }

    public class FactoryNoStartEnd : IComponentFactory
    {

        public string ClassName
        {
            get { return "DataEntry-Standard-48-NoStartEnd"; }
        }

        public override string ToString()
        {
            return ClassName;
        }

        public IComponent DummyComponent()
        {
            return new EntryFormNoStartEnd();
        }

        /// <summary>
        /// This is the only place where this factory differs from Factory: the form it builds lacks
        /// the IHasWMStatesForm marker.
        /// </summary>
        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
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

    /// <summary>
    /// Adds only the IHasWMStatesForm marker, so the sequence also asks it for the test start and
    /// end readings; all form behaviour comes from EntryFormNoStartEnd.
    /// </summary>
    public class EntryForm : EntryFormNoStartEnd, GenericDevices.IHasWMStatesForm
    {
        public EntryForm() : base()
        {
        }

        public EntryForm(IComponentCfg cfg) : base(cfg)
        {
        }
    }
}
