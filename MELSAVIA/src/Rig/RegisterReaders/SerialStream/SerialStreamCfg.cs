/*
 * Holds the serial port settings of a SerialStream component and exposes them as six indexed,
 * editable parameters. Each index means the same setting in paramNames, ParamValues,
 * ToString(int), UpdateParam and ValidateParam: 0 is the port number, 1 the baud rate, 2 parity, 3
 * data bits, 4 stop bits and 5 handshake. The settings go to XML through the shared Serializer.
 * The procedure parameters are kept out of that XML.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;


namespace MELSAVIA.Rig.RegisterReaders.SerialStream {
	public class SerialStreamCfg : ComponentCfgBase, IComponentCfg, IParamsProvider {
		/// <summary>
		/// Created once for the type and handed out by GetSerializer to every instance.
		/// </summary>
		public static XmlSerializer Serializer =
				XmlSerializer.FromTypes(new[] {
					typeof(SerialStreamCfg)
				})[0]
			;
		public override XmlSerializer GetSerializer() {
			return Serializer;
		}

		public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities) {
			return new ComponentCfgCtrl(this, null);
		}


		public int ComPortNr;
		public int BaudRate;
		public Parity Parity;
		public int DataBits;
		public StopBits StopBits;
		public Handshake Handshake;

		/// <summary>
		/// XmlIgnore keeps this out of the config's XML; each instance gets its own from
		/// CreateProcParamsProvider in the private constructor.
		/// </summary>
		[XmlIgnore]
		public ProcParams ProcParams;

		public override IParamsProvider GetRuntimeProcParamsProvider() {
			return this.ProcParams;
		}
		public override IParamsProvider CreateProcParamsProvider() {
			return new ProcParams(true);
		}


		/// <summary>
		/// The order must match the switch indices below. ParamName indexes this array directly, so
		/// an index past 5 throws.
		/// </summary>
		private string[] paramNames = new string[] {
			"Serial port number",
			"Baud rate",
			"Parity",
			"Data bits",
			"Stop bits",
			"Handshake",
		};



		/// <summary>
		/// Used by the public constructor and by Clone. It only creates the procedure parameters
		/// and leaves the serial settings at their field defaults.
		/// </summary>
		private SerialStreamCfg() : base() {
			this.ProcParams = CreateProcParamsProvider() as ProcParams;
		}
		/// <summary>
		/// Leaves ParentName empty, then applies the serial defaults from InitializeAll.
		/// </summary>
		public SerialStreamCfg(string name, IComponentFactory factory) : this() {
			Name = name;
			this.Factory = factory;
			ParentName = string.Empty;
			InitializeAll();
		}



		public string ComponentName {
			get {
				return Name;
			}
		}


		/// <summary>
		/// The defaults are COM3, 9600 baud, 8 data bits, no parity, one stop bit and no handshake.
		/// </summary>
		public void InitializeAll() {
			ComPortNr = 3;
			BaudRate = 9600;
			Parity = Parity.None;
			DataBits = 8;
			StopBits = StopBits.One;
			Handshake = Handshake.None;
		}

		public string ParamName(int i) {
			return paramNames[i];
		}
		public int ParamsCount() {
			return paramNames.Length;
		}
		/// <summary>
		/// Choice lists exist only for indices 1 to 5. Index 0, the port number, is free text
		/// checked by ValidateParam, so it returns null, as does any other index.
		/// </summary>
		public ICollection<string> ParamValues(int i) {
			switch (i) {
				case 1: return new string[] { "150", "300", "600", "1200", "2400", "4800", "9600", "19200", "38400", "57600", "76800", "115200" };
				case 2: return new string[] { Parity.None.ToString(), Parity.Odd.ToString(), Parity.Even.ToString() };
				case 3: return new string[] { "7", "8" };
				case 4: return new string[] { StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString() };
				case 5: return new string[] { Handshake.None.ToString(), Handshake.XOnXOff.ToString(), Handshake.RequestToSend.ToString(), Handshake.RequestToSendXOnXOff.ToString() };
				default: break;
			}
			return null;
		}
		/// <summary>
		/// Any index outside 0 to 5, such as -1, gives a one-line summary of all the settings.
		/// </summary>
		public string ToString(int i) {
			switch (i) {
				case 0: return ComPortNr.ToString();
				case 1: return BaudRate.ToString();
				case 2: return Parity.ToString();
				case 3: return DataBits.ToString();
				case 4: return StopBits.ToString();
				case 5: return Handshake.ToString();
			}

			return $"{Name}: Com{ComPortNr}, {BaudRate}Bd, {DataBits}-bits, parity={Parity}, stopBits={StopBits}, {Handshake}";
		}
		/// <summary>
		/// Int32.Parse throws on non-numeric text, so callers should run ValidateParam first. Every
		/// known index returns SaveCfg, and an unknown index changes nothing and returns None.
		/// </summary>
		public CfgUpdateFlags UpdateParam(int i, string str) {
			switch (i) {
				case 0:
					ComPortNr = Int32.Parse(str);
					return CfgUpdateFlags.SaveCfg;
				case 1:
					BaudRate = Int32.Parse(str);
					return CfgUpdateFlags.SaveCfg;
				case 2:
					Parity = Utils.GetParity(str, Parity.None);
					return CfgUpdateFlags.SaveCfg;
				case 3:
					DataBits = Int32.Parse(str);
					return CfgUpdateFlags.SaveCfg;
				case 4:
					StopBits = Utils.GetStopBits(str, StopBits.One);
					return CfgUpdateFlags.SaveCfg;
				case 5:
					Handshake = Utils.GetHandshake(str, Handshake.None);
					return CfgUpdateFlags.SaveCfg;
			}

			return CfgUpdateFlags.None;
		}
		/// <summary>
		/// Index 0 accepts any positive integer. Indices 1 to 5 accept only an exact entry of
		/// ParamValues, so "9600" passes and "9601" fails. Any other index reports "Invalid index".
		/// </summary>
		public bool ValidateParam(int i, string strValue, out string message) {
			message = string.Empty;

			if (i == 0) {
				if (Int32.TryParse(strValue, out int v) && v > 0)
					return true;
			}
			else if ((i > 0 && i <= 5)) {
				if (ParamValues(i).Contains(strValue))
					return true;
			}
			else {
				message = "Invalid index";
				return false;
			}

			message = ParamName(i) + " is invalid";
			return false;
		}


		/// <summary>
		/// Copies only the six serial settings; Name, Factory and ProcParams are left as they are.
		/// </summary>
		private void CopyContentTo(SerialStreamCfg prms) {
			prms.ComPortNr = this.ComPortNr;
			prms.BaudRate = this.BaudRate;
			prms.Parity = this.Parity;
			prms.DataBits = this.DataBits;
			prms.StopBits = this.StopBits;
			prms.Handshake = this.Handshake;
		}
		/// <summary>
		/// The copy gets a fresh ProcParams from the private constructor and the same serial
		/// settings, but no Name.
		/// </summary>
		public IParamsProvider Clone() {
			SerialStreamCfg r = new SerialStreamCfg();
			CopyContentTo(r);
			return r;
		}


		public bool UpdateEmbeddedDbEntity() { return true; }
	}
}
