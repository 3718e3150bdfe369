/*
 * Config for the water analyzer, with one editable parameter: its Modbus address. Editors reach it
 * through the index-based IParamsProvider members, where only index 0 exists and -1 asks for a
 * summary. The parent defaults to "ModbusUSB", and the control offers only components whose class
 * is "Modbus.Common" as parents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Modbus.WaterAnalyzer
{
	public class AnalyzerCfg : ComponentCfgBase, IChildComponentCfg, IParamsProvider
	{
		/// <summary>
		/// Built once and shared by all instances, and also used by the factory to rebuild configs
		/// from database entities.
		/// </summary>
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(AnalyzerCfg) })[0];

		#region Config Properties 
		public byte ModbusAddress;
		#endregion

		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}

		public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
		{
			IEnumerable<Component> allModbus = cmpntEntities.Where(x => x.ClassName == "Modbus.Common");
			return new ComponentCfgCtrl(this, allModbus);
		}

		private string[] paramNames = { "Modbus address" };

		private AnalyzerCfg()
		{
		}

		public AnalyzerCfg(string name, IComponentFactory factory) : this()
		{
			Factory = factory;
			Name = name;
			ParentName = "ModbusUSB";
			InitializeAll();
		}

		public string ComponentName { get { return Name; } }

		#region IParamsProvider
		public void InitializeAll()
		{
			// 0x33 is address 51, which lies inside the 1..247 range that ValidateParam accepts.
			ModbusAddress = 0x33;
		}

		public string ParamName(int i)
		{
			return paramNames[i];
		}

		public int ParamsCount()
		{
			return paramNames.Length;
		}

		public ICollection<string> ParamValues(int i)
		{
			return null;
		}

		public string ToString(int i)
		{
			switch (i)
			{
				case -1:
					return String.Format("ModbusAddr={0}", ModbusAddress);
				case 0:
					return ModbusAddress.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// byte.Parse throws on text outside 0..255 or text that is not a number. Only a real
		/// change returns ConfigChanged: "51" against the default 0x33 returns None.
		/// </summary>
		public CfgUpdateFlags UpdateParam(int i, string strValue)
		{
			if (i == 0)
			{
				byte tmpAddress = byte.Parse(strValue);
				if (ModbusAddress != tmpAddress)				{
					ModbusAddress = tmpAddress;
					return CfgUpdateFlags.ConfigChanged;
				}
				return CfgUpdateFlags.None;
			}
			return CfgUpdateFlags.None;
		}

		public bool ValidateParam(int i, string strValue, out string message)
		{
			message = string.Empty;
			if (i == 0)
			{
				int tmpAddr;
				// "51" passes, while "0", "248" and "abc" fail with the range message. Any index
				// other than 0 is rejected.
				if (int.TryParse(strValue, out tmpAddr) && tmpAddr >= 1 && tmpAddr <= 247) return true;
				message = ParamName(i) + " is invalid. Address range is 1 .. 247";
				return false;
			}
			message = "Invalid index";
			return false;
		}

		private void CopyContentTo(AnalyzerCfg prms)
		{
			prms.ParentName = this.ParentName;
			prms.ModbusAddress = this.ModbusAddress;
		}

		/// <summary>
		/// The copy gets only ParentName and ModbusAddress, so its Name and Factory stay unset.
		/// </summary>
		public IParamsProvider Clone()
		{
			AnalyzerCfg retPrms = new AnalyzerCfg();
			CopyContentTo(retPrms);
			return retPrms;
		}

		public bool UpdateEmbeddedDbEntity()
		{
			return true;
		}
		#endregion
	}
}
