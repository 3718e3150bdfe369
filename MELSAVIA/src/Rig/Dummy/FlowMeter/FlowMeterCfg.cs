/*
 * Holds the dummy flow meter's settings, persisted as XML, together with the position and style of
 * its symbol on the schematic drawing. Three settings can also be edited generically by index.
 * ParamName, ParamValues, ToString(int), ValidateParam and UpdateParam all rely on the Idx order,
 * which must match paramNames. GetControl offers the editor only component entities whose class
 * name is "ControlBoard.Uni".
 */
using Common;
using Config.Entities;
using SchematicDrawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Dummy.FlowMeter
{
	public class FlowMeterCfg : ComponentCfgBase, IComponentCfg, IParamsProvider, IDrawingItemWithMeasuredVal
	{
		/// <summary>
		/// Built once and shared; the factory also uses it when loading a configuration from a
		/// database entity.
		/// </summary>
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(FlowMeterCfg) })[0];

		public double NominalFlow;

		public override XmlSerializer GetSerializer() { return Serializer; }

		public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
		{
			return new ComponentCfgCtrl(this, cmpntEntities.Where(x => x.ClassName == "ControlBoard.Uni"));
		}

		public string MsrdFormat { get; set; }

		public Unit MsrdUnit { get; set; }

		public Shape Shape { get; set; }

		public int X { get; set; }

		public int Y { get; set; }

		public Sz Sz { get; set; }

		public Orient Orient { get; set; }

		public bool Flip { get; set; }

		public int LblX { get; set; }

		public int LblY { get; set; }

		public Orient LblOrient { get; set; }

		public int MsrdX { get; set; }

		public int MsrdY { get; set; }

		public Orient MsrdOrient { get; set; }

		/// <summary>
		/// GNodes and the measured-value limits below are not persisted; FlowMeter.Initialize sets
		/// the limits at startup.
		/// </summary>
		[XmlIgnore]
		public IList<GNode> GNodes { get; set; }


		[XmlIgnore]
		public double MsrdValLimLo { get { return msrdValLimLo; } set { msrdValLimLo = value; } }

		[XmlIgnore]
		public double MsrdValLimHi { get { return msrdValLimHi; } set { msrdValLimHi = value; } }

		#region Constructors

		private string[] paramNames = { "Nominal flow [m3/h]", "Display format", "Unit of flow on a display" };

		/// <summary>
		/// Does not call InitializeAll, so an object made here, such as a clone, keeps default
		/// field values apart from an empty GNodes list.
		/// </summary>
		FlowMeterCfg() {
			GNodes = new List<GNode>();
		}

		public FlowMeterCfg(string name, IComponentFactory factory) :
			this()
		{
			Factory = factory;
			Name = name;
			InitializeAll();
		}

		#endregion // Constructors

		public string ComponentName { get { return Name; } }

		public void InitializeAll() {
			Shape = Shape.FlowM;
			Sz = Sz.M;

			NominalFlow = 1;
			MsrdFormat = "{0:F3} m3/h";
			MsrdUnit = Unit.m2ph;

			LblX = 38;

			MsrdX = 38; MsrdY = 22;
		}

		/// <summary>
		/// Valid indices are 0 to 2; any other value throws IndexOutOfRangeException.
		/// </summary>
		public string ParamName(int i) => paramNames[i];

		public int ParamsCount() => paramNames.Length;

		/// <summary>
		/// Only the unit has a fixed list of choices; null for the other indices means free text.
		/// </summary>
		public ICollection<string> ParamValues(int i) {
			switch (i) {
				case ((int)Idx.MsrdUnit) : {
					return new string[] { "m3/h", "l/h" };
				}
			}
			return null;
		}

		/// <summary>
		/// Any index outside Idx, such as the -1 used by the component's ToString, gives a one-line
		/// summary of the name, shape, position and nominal flow.
		/// </summary>
		public string ToString(int i) {
			switch (i) {
				case ((int)Idx.NominalFlow) :               { return NominalFlow.ToString(); }
				case ((int)Idx.MsrdFormat) :                { return MsrdFormat; }
				case ((int)Idx.MsrdUnit) :                  { return Common.GetDescription.ToDescription(MsrdUnit); }
			}
			return string.Format("{0} {1}[{2},{3}] NominalFlow={4}", Name, Shape, X, Y, NominalFlow);
		}

		/// <summary>
		/// Any unit text other than exactly "l/h" selects m2ph; an unknown index changes nothing
		/// and returns NoChange.
		/// </summary>
		public CfgUpdateFlags UpdateParam(int i, string str) {
			switch (i) {
				case ((int)Idx.NominalFlow) : {
					NominalFlow = Utils.ParseUDouble(str);
					return CfgUpdateFlags.Changed;
				}
				case ((int)Idx.MsrdFormat) : {
					MsrdFormat = str;
					return CfgUpdateFlags.Changed;
				}
				case ((int)Idx.MsrdUnit) : {
					MsrdUnit = str == "l/h" ? Unit.lph : Unit.m2ph;
					return CfgUpdateFlags.Changed;
				}
			}
			return CfgUpdateFlags.NoChange;
		}

		/// <summary>
		/// The format accepts any text, and the unit must be one of the listed choices. An unknown
		/// index reports "Invalid index" instead of a parameter name.
		/// </summary>
		public bool ValidateParam(int i, string str, out string message)
		{
			message = string.Empty;

			switch (i)
			{
				case ((int)Idx.NominalFlow) :
				{
					if (Utils.TryParseUDouble(str, out double v)) {
						return true;
					}
					break;
				}
				case ((int)Idx.MsrdFormat) : {
					return true;
				}
				case ((int)Idx.MsrdUnit) : {
					if (ParamValues(i).Contains(str)) {
						return true;
					}
					break;
				}
				default:
					message = "Invalid index";
					return false;
			}
			message = ParamName(i) + " is invalid";
			return false;
		}

		void CopyContentTo(FlowMeterCfg prms)
		{
			prms.NominalFlow = NominalFlow;
			prms.MsrdFormat = MsrdFormat;
			prms.MsrdUnit = MsrdUnit;
		}

		/// <summary>
		/// Only the three indexed settings are copied; name, factory and drawing layout are left as
		/// the private constructor sets them.
		/// </summary>
		public IParamsProvider Clone()
		{
			var newObj = new FlowMeterCfg();
			CopyContentTo(newObj);
			return newObj;
		}

		public bool UpdateEmbeddedDbEntity() => true;

		#region Private variables
		double msrdValLimLo, msrdValLimHi;
		#endregion // Private variables

		enum Idx { NominalFlow, MsrdFormat, MsrdUnit };
	};
}
