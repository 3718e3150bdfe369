/*
 * Radio factory: it creates the radio component and its RadioCfg, either with defaults, as a
 * dummy, or from a stored component entity. Its ClassName is derived from the namespace.
 */
using MELSAVIA.Rig.Generic;
using System.Collections.Generic;


namespace MELSAVIA.Rig.RegisterReaders.KPackE.Radio
{
	public class Factory : IComponentFactory
	{
		/// <summary>
		/// Drops the first eight characters of the namespace, so here the name is the text from
		/// ".Rig" onward.
		/// </summary>
		public string ClassName { get { return GetType().Namespace.Substring( 8 ); } }

		public override string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent()
		{
			return new Radio();
		}

		public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
		{
			return new Radio(cfg);
		}

		public IComponentCfg DefaultConfig()
		{
			return new RadioCfg("KPackE.Radio", this);
        }

		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
            return ComponentCfgBase.CreateFromDbEntity(RadioCfg.Serializer, component, this);
        }
    }
}
