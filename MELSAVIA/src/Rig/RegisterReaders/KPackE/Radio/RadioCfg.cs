/*
 * Serial-port settings for the radio component. They are exposed to a generic parameter editor as
 * six indexed parameters. The editor reads them by index (0 port, 1 baud, 2 parity, 3 data bits, 4
 * stop bits, 5 handshake), checks text with ValidateParam and then writes it back with
 * UpdateParam. The XML serializer handles persistence.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing.Design;

using System.Xml.Serialization;
using System.IO.Ports;

using MELSAVIA.UI.Bench.Components;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using Common;

using MELSAVIA.Resources;


namespace MELSAVIA.Rig.RegisterReaders.KPackE.Radio
{
	public class RadioCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
	{
		/// <summary>
		/// FromTypes returns one serializer per type passed in, so [0] is the one for RadioCfg. It
		/// is shared by GetSerializer and the factory's load from a database entity.
		/// </summary>
		public static XmlSerializer Serializer = XmlSerializer.FromTypes( new[] { typeof( RadioCfg ) } )[0];

		public int ComPortNr;
        public int BaudRate;
        public Parity Parity;
        public int DataBits;
        public StopBits StopBits;
        public Handshake Handshake;

		/// <summary>
		/// The array order defines the parameter indices used by every switch below, and its length
		/// is ParamsCount.
		/// </summary>
		string[] paramNames = { "Serial port number", "Baud rate", "Parity", "Data bits", "Stop bits", "Handshake" };


		
		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}


        public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
		{
			return new MELSAVIA.Rig.Configs.ParamsProvider.ComponentCfgCtrl( this );
		}


		/// <summary>
		/// Leaves every field at its type default. Clone fills in the serial settings afterwards.
		/// </summary>
		RadioCfg()
		{
		}

		public RadioCfg( string name, IComponentFactory factory )
		{
			Name = name;
			Factory = factory;
			ParentName = String.Empty;
			// Each field is given its default value, so a new config has a usable port setup.
			InitializeAll();
		}

		public string ComponentName
		{
			get { return Name; }
		}

		public void InitializeAll()
		{
			ComPortNr = 3;
			BaudRate = 38400;
			Parity = Parity.None;
			DataBits = 8;
			StopBits = StopBits.One;
			Handshake = Handshake.None;
		}

		public String ParamName( int i )
		{
			return paramNames[i];
		}

		public int ParamsCount()
		{
			return paramNames.Length;
		}

		/// <summary>
		/// Index 0 (port number) and unknown indices have no fixed list and return null.
		/// ValidateParam checks the port separately.
		/// </summary>
		public ICollection<string> ParamValues( int i )
		{
			switch( i )
			{
				case 1: return new string[] { "150", "300", "600", "1200", "2400", "4800", "9600", "19200", "38400", "57600", "76800", "115200" }; 				
				case 2: return new string[] { Parity.None.ToString(), Parity.Odd.ToString(), Parity.Even.ToString()};				
				case 3: return new string[] { "7", "8"};			
				case 4: return new string[] { StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString() };				
				case 5: return new string[] { Handshake.None.ToString(), Handshake.XOnXOff.ToString(), Handshake.RequestToSend.ToString(), Handshake.RequestToSendXOnXOff.ToString() };
				default: return null;
			}
		}

		/// <summary>
		/// For an index outside 0–5 (e.g. -1), this returns a one-line summary. With the defaults
		/// and the name "KPackE.Radio" it gives "KPackE.Radio: Com3, 38400Bd, 8-bits, parity=None,
		/// stopBits=One, None".
		/// </summary>
		public String ToString( int i )
		{
			switch( i )
			{
				case  0: return ComPortNr.ToString();
				case  1: return BaudRate.ToString();
				case  2: return Parity.ToString();
				case  3: return DataBits.ToString();
				case  4: return StopBits.ToString();
				case  5: return Handshake.ToString();
				default:
				return string.Format( "{0}: Com{1}, {2}Bd, {3}-bits, parity={4}, stopBits={5}, {6}",
										Name, ComPortNr, BaudRate, DataBits, Parity, StopBits, Handshake );
			}
		}

		/// <summary>
		/// The int.Parse cases throw on non-numeric text, so call ValidateParam first. Each valid
		/// index returns UiApply, and an unknown index changes nothing.
		/// </summary>
		public CfgUpdateFlags UpdateParam(int i, string str)
		{
			switch( i )
			{
				case 0: ComPortNr = int.Parse(str); return CfgUpdateFlags.UiApply;					
				case 1: BaudRate = int.Parse(str); return CfgUpdateFlags.UiApply;
				// The second argument is the fallback value handed to Utils.
				case 2: Parity = Utils.GetParity( str, Parity.None ); return CfgUpdateFlags.UiApply;
                case 3: DataBits = int.Parse(str); return CfgUpdateFlags.UiApply;
                case 4: StopBits = Utils.GetStopBits( str, StopBits.One ); return CfgUpdateFlags.UiApply;
                case 5: Handshake = Utils.GetHandshake( str, Handshake.None ); return CfgUpdateFlags.UiApply;
				default: return CfgUpdateFlags.None;
			}
		}

		/// <summary>
		/// Index 0 needs a positive integer. Indices 1–5 need an exact, case-sensitive match with a
		/// ParamValues entry, so "38400" passes and "38401" fails.
		/// </summary>
		public bool ValidateParam( int i, string strValue, out string message )
		{
			message = string.Empty;
			switch( i )
			{
				case 0:
					{
						int val;
						if( int.TryParse( strValue, out val ) && val > 0 )
							return true;
						break;
					}
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
					{
						if( ParamValues( i ).Contains( strValue ) )
							return true;
						break;
					}
				default:
					message = "Invalid index";
					return false;
			}
			message = ParamName( i ) + " is invalid";
			return false;
		}

		void CopyContentTo( RadioCfg prms )
		{
            prms.ComPortNr = this.ComPortNr;
            prms.BaudRate = this.BaudRate;
            prms.Parity = this.Parity;
            prms.DataBits = this.DataBits;
            prms.StopBits = this.StopBits;
            prms.Handshake = this.Handshake;
		}

		/// <summary>
		/// Only the six serial fields are copied. Name, factory and parent are not set by the
		/// private constructor.
		/// </summary>
		public Common.IParamsProvider Clone()
		{
			RadioCfg prms = new RadioCfg();
			CopyContentTo( prms );
			return prms;
		}

		public bool UpdateEmbeddedDbEntity()
		{
			return true;
		}
    }
}
