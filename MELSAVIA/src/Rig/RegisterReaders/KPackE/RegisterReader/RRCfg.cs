/*
 * Configuration of the radio register reader. By default it is named "RF-Register" and is a child
 * of the component named "Radio". Its per-procedure settings live in a ProcedureParams held in
 * memory, not in this config's XML. RRCfgCtrl is returned as its editing control.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Bench.Components;


namespace MELSAVIA.Rig.RegisterReaders.KPackE.RegisterReader
{
	public class RRCfg : ComponentCfgBase, IChildComponentCfg
	{
		public static XmlSerializer Serializer = XmlSerializer.FromTypes( new[] { typeof( RRCfg ) } )[0];

		/// <summary>
		/// XmlIgnore keeps this out of the config XML. The constructor gives it default values.
		/// </summary>
		[XmlIgnore] public ProcedureParams ProcParams;
	
		
		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}


        public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
		{
			return new RRCfgCtrl();
		}

        public override Common.IParamsProvider GetRuntimeProcParamsProvider()
        {
            return ProcParams;
        }

        public override Common.IParamsProvider CreateProcParamsProvider()
        {
            // The argument true gives the new provider the default PulsesPerLtr of 1.0.
            return new ProcedureParams(true);
        }


        /// <summary>
        /// The constructor sets the default name, parent and procedure parameters. The public
        /// constructor chains here and then adds the factory.
        /// </summary>
        private RRCfg()
		{
			Name = "RF-Register";
			ParentName = "Radio";
            ProcParams = new ProcedureParams(true);
		}

		public RRCfg(IComponentFactory factory) : this()
		{
			Factory = factory;
		}


		/// <summary>
		/// The index is ignored; a missing parent shows as "-".
		/// </summary>
		public String ToString( int i )
		{
			return String.Format("Name={0}, Parent={1}", Name, String.IsNullOrEmpty( ParentName ) ? "-" : ParentName );
		}
	}
}
