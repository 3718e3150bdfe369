/*
 * Keeps the settings of a control board, encodes commands to it and decodes the frames it sends
 * back. UniCBCfg exposes its ten settings by index: ParamValues offers choices, ValidateParam
 * checks a string, and UpdateParam then parses it, so validation has to come first. OutputMessage
 * turns an Action into a 43-byte frame, after first collecting the action's arguments into one
 * static Action that persists between calls. Each received frame type has a FrameFitsData that
 * checks length, header and checksum against a running-sum array, and it should pass before
 * GetData or UpdateData reads fields at fixed offsets. DivTransitionData also reads static
 * diverter, direction and plotter fields that are set elsewhere.
 */
using Common;
using Config.Entities;
using Dirichlet.Numerics;
using log4net;
using SchematicDrawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.ControlBoard.Uni
{
	/// <summary>
	/// Stores the board settings as public fields, which XmlSerializer persists, next to the
	/// drawing properties; the IParamsProvider members address the settings by ParamIndex position,
	/// which must match the order of paramNames.
	/// </summary>
	public class UniCBCfg : ComponentCfgBase, IComponentCfg, IParamsProvider, IDrawingItemWithMeasuredVal, IDrawingItem, IRouteBasedDrawingItem
	{
		private enum ParamIndex
		{
			CPTNr = 0,
			DivCnt = 1,
			VBCnt = 2,
			RVCnt = 3,
			RelayFInstalled = 4,
			RelayGInstalled = 5,
			RelayHInstalled = 6,
			RelayIInstalled = 7,
			Quido = 8,
			ShowState = 9
		}

		/// <summary>
		/// Display names indexed by ParamIndex; ParamsCount returns this length, so adding a
		/// setting means extending this array and the enum in the same order.
		/// </summary>
		private string[] paramNames = { "Serial port number", "Diverters count (1..5)", "Drain valves count (0..8)", "Regulation valves count (4..8)", "Relays F are installed (bits 40..47)", "Relays G are installed (bits 48..55)", "Relays H are installed (bits 56..63)", "Relays I are installed (bits 0..7)", "Quido RS component (bits 64..79)", "Show state" };
		public int ComPortNr; 
		public int DivertersCount;
		public int DrainValvesCount;
		public int RegValvesCount;

		public bool RelaysFInstalled;
		public bool RelaysGInstalled;
		public bool RelaysHInstalled;
		public bool RelaysIInstalled;
		public string QuidoRS; //name of Quido component - RS-485
		
		// drawing context parameters
		public bool ShowState;

		/// <summary>
		/// Built once and shared; FromTypes returns one serializer per requested type, so index 0
		/// is the one for UniCBCfg, and Factory uses it to restore configs from database entities.
		/// </summary>
		public static XmlSerializer Serializer = XmlSerializer.FromTypes(new [] { typeof(UniCBCfg) })[0];
		public override XmlSerializer GetSerializer()
		{
			return Serializer;
		}
		
		/// <summary>
		/// The entity list is not consulted; each call returns a fresh ComponentCfgCtrl over this
		/// config.
		/// </summary>
		public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
		{
			return new ComponentCfgCtrl(this, null);
		} //of GetControl

		/////////////////////////////////////////////////////////////
		////////  IDrawingItemWithMeasuredVal   members ///////////
		#region 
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
		public Unit MsrdUnit { get; set; }
		public string MsrdFormat { get; set; }
		public double MsrdValLimLo { get; set; }
		public double MsrdValLimHi { get; set; }
		#endregion

		/////////////////////////////////////////////////////////////
		////////  IRouteBasedDrawingItem   members ///////////
		#region IRouteBasedDrawingItem members
		[XmlIgnore]
		public int BitNr { get { return 0x78; } }
		/// <summary>
		/// None of these route members reach the stored XML, and the two graph lists start empty
		/// from the private constructor and are filled in memory.
		/// </summary>
		[XmlIgnore]
		public bool Inverted { get { return false; } }
		[XmlIgnore]
		public IList<GNode> GNodes { get; set; }
		[XmlIgnore]
		public IList<GEdge> EdgesToSet { get; set; }
		#endregion
		/////////////////////////////////////////////////////////////

		private UniCBCfg()
		{
			// Both constructors and Clone pass through here, so GNodes and EdgesToSet are never
			// null on a freshly constructed object.
			this.GNodes = new List<GNode>();
			this.EdgesToSet = new List<GEdge>();
		} //of default c_tor

		public UniCBCfg( string name, IComponentFactory factory )
			:this()
		{
			this.Shape = Shape.UniCB;
			this.Sz = Sz.XL;
			this.Name = name;
			this.Factory = factory;
			this.ParentName = string.Empty;
			// The defaults (port 1, 3 diverters, 4 drain valves, 5 regulation valves) all lie
			// inside the ranges ValidateParam accepts.
			this.InitializeAll(); //with default values
		}

		public string ComponentName { get {return this.Name; } }
		public void InitializeAll()
		{
			this.ComPortNr = 1;
			this.DivertersCount = 3;
			this.DrainValvesCount = 4;
			this.RegValvesCount = 5;
			this.RelaysFInstalled = true;
			this.RelaysGInstalled = true;
			this.RelaysHInstalled = true;
			this.RelaysIInstalled = true;
			this.QuidoRS = string.Empty;
			this.ShowState = false;
		}

		public string ParamName(int i)
		{
			return this.paramNames[i];
		}

		public int ParamsCount()
		{
			return this.paramNames.Length;
		}

		/// <summary>
		/// Gives the fixed choices for list-type settings; the serial port, the Quido entry and any
		/// index outside the enum return null, so callers get no list for them.
		/// </summary>
		public ICollection<string> ParamValues(int i)
		{
			switch ((ParamIndex)i)
			{
				case ParamIndex.DivCnt:
					return new string[] { "1", "2", "3", "4", "5" };

				case ParamIndex.VBCnt:
					return new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8" };

				case ParamIndex.RVCnt:
					return new string[] { "4", "5", "6", "7", "8" };

                case ParamIndex.RelayFInstalled:
				case ParamIndex.RelayGInstalled:
				case ParamIndex.RelayHInstalled:
				case ParamIndex.RelayIInstalled:
				case ParamIndex.ShowState:
					return new string[] { Strings.yes, Strings.no };

				case ParamIndex.Quido:
					return null; //will be used existing quidos from cfg

				default:
					return null;
			}
		}

		/// <summary>
		/// Formats one setting as the text UpdateParam parses back, with booleans as the localized
		/// yes/no strings; an index outside the enum yields a one-line summary instead.
		/// </summary>
		public string ToString(int i)
		{
			switch ((ParamIndex)i)
			{
				case ParamIndex.CPTNr:
					return this.ComPortNr.ToString();

				case ParamIndex.DivCnt:
					return this.DivertersCount.ToString();

				case ParamIndex.VBCnt:
					return this.DrainValvesCount.ToString();

				case ParamIndex.RVCnt:
					return this.RegValvesCount.ToString();

				case ParamIndex.RelayFInstalled:
					return this.RelaysFInstalled ? Strings.yes : Strings.no;

				case ParamIndex.RelayGInstalled:
					return this.RelaysGInstalled ? Strings.yes : Strings.no;

				case ParamIndex.RelayHInstalled:
					return this.RelaysHInstalled ? Strings.yes : Strings.no;

				case ParamIndex.RelayIInstalled:
					return this.RelaysIInstalled ? Strings.yes : Strings.no;

				case ParamIndex.Quido:
					return this.QuidoRS ?? string.Empty;

				case ParamIndex.ShowState:
					return this.ShowState ? Strings.yes : Strings.no;

				default:
					return $"{this.Name}: COM{this.ComPortNr} DIVs={this.DivertersCount} VBs={this.DrainValvesCount} RVs={this.RegValvesCount} RelaysF={this.RelaysFInstalled} RelaysG={this.RelaysGInstalled} RelaysH={this.RelaysHInstalled}";
			}
		}

		/// <summary>
		/// Assumes the string already passed ValidateParam: int.Parse throws a FormatException on
		/// non-numeric text, and a boolean setting becomes true only on an exact match with
		/// Strings.yes, so any other text sets it to false.
		/// </summary>
		public CfgUpdateFlags UpdateParam(int i, string str)
		{
			switch ((ParamIndex)i)
			{
				case ParamIndex.CPTNr:
					this.ComPortNr = int.Parse(str);
					break;

				case ParamIndex.DivCnt:
					this.DivertersCount = int.Parse(str);
					break;

				case ParamIndex.VBCnt:
					this.DrainValvesCount = int.Parse(str);
					break;

				case ParamIndex.RVCnt:
					this.RegValvesCount = int.Parse(str);
					break;

				case ParamIndex.RelayFInstalled:
					this.RelaysFInstalled = str == Strings.yes;
					break;

				case ParamIndex.RelayGInstalled:
					this.RelaysGInstalled = str == Strings.yes;
					break;

				case ParamIndex.RelayHInstalled:
					this.RelaysHInstalled = str == Strings.yes;
					break;

				case ParamIndex.RelayIInstalled:
					this.RelaysIInstalled = str == Strings.yes;
					break;

				case ParamIndex.Quido:
					this.QuidoRS = str;
					break;

				case ParamIndex.ShowState:
					this.ShowState = str == Strings.yes;
					break;

				// Unknown indexes change nothing and report None; every known index reports
				// NonFunctional, even if the value did not change.
				default:
					return CfgUpdateFlags.None;
			}

			return CfgUpdateFlags.NonFunctional;
		}

		/// <summary>
		/// The ranges match the choice lists: diverters 1..5, drain valves 0..8, regulation valves
		/// 4..8, and a port of at least 1 with no upper bound. Example: "9" for regulation valves
		/// fails, and message becomes that parameter's name plus " is invalid".
		/// </summary>
		public bool ValidateParam(int i, string str, out string message)
		{
			message = string.Empty;
			int n;
			switch ((ParamIndex)i)
			{
				case ParamIndex.CPTNr:
					if (Int32.TryParse(str, out  n) && n >= 1)
					{
						return true;
					}
					break;

				case ParamIndex.DivCnt:
					if (Int32.TryParse(str, out  n) && n >= 1 && n <= 5)
					{
						return true;
					}
					break;

				case ParamIndex.VBCnt:
					if (Int32.TryParse(str, out  n) && n >= 0 && n <= 8)
					{
						return true;
					}
					break;

				case ParamIndex.RVCnt:
					if (Int32.TryParse(str, out  n) && n >= 4 && n <= 8)
					{
						return true;
					}
					break;

				case ParamIndex.RelayFInstalled:
				case ParamIndex.RelayGInstalled:
				case ParamIndex.RelayHInstalled:
				case ParamIndex.RelayIInstalled:
				case ParamIndex.ShowState:
					// A boolean is valid only if the text equals one of the two localized choices
					// returned by ParamValues.
					if (this.ParamValues(i).Contains(str))
					{
						return true;
					}
					break;

				case ParamIndex.Quido:
					// Any Quido name is accepted, an empty one included.
					return true;

				default:
					message = "Invalid index";
					return false;
			}

			message = this.ParamName(i) + " is invalid";
			return false;
		}

		/// <summary>
		/// Copies only the ten settings; the target's name, factory, drawing position and route
		/// lists are left as they are.
		/// </summary>
		void CopyContentTo(UniCBCfg prms)
		{
			prms.ComPortNr = this.ComPortNr;
			prms.DivertersCount = this.DivertersCount;
			prms.DrainValvesCount = this.DrainValvesCount;
			prms.RegValvesCount = this.RegValvesCount;
			prms.RelaysFInstalled = this.RelaysFInstalled;
			prms.RelaysGInstalled = this.RelaysGInstalled;
			prms.RelaysHInstalled = this.RelaysHInstalled;
			prms.RelaysIInstalled = this.RelaysIInstalled;
			prms.QuidoRS = this.QuidoRS;
			prms.ShowState = this.ShowState;
		}

		/// <summary>Deep copy (Clone)</summary>
		public IParamsProvider Clone()
		{
			// The private constructor gives the clone fresh empty route lists and default name and
			// drawing values; only the settings are carried across.
			var retVal = new UniCBCfg();
			CopyContentTo( retVal );
			return retVal;
		}

		public bool UpdateEmbeddedDbEntity()
		{
			return true;
		}
	}
}

namespace MELSAVIA.Rig.ControlBoard.Uni
{
	using System.Linq;

	public static class OutputMessage
	{
		/// <summary>
		/// Counts the bytes between the length byte and the checksum, that is the code byte plus 37
		/// field bytes, which is the 43-byte frame minus STX, address, length and two checksum
		/// bytes.
		/// </summary>
		public const int PayloadLen = 38;

		static readonly ILog log = LogManager.GetLogger( typeof(OutputMessage) );

		/// <summary>
		/// For every ActionID member that overlaps the combined id, SetArgs copies the matching
		/// arguments into the shared static Action; this method clears nothing before copying.
		/// </summary>
		private static void FetchArguments( Action combinedAction)
		{
			foreach (ActionID id in Enum.GetValues(typeof(ActionID)))
			{
				// A member matches when it shares any bit with ActionId, so a member that combines
				// several bits is passed on if any one of them is set.
				if ((combinedAction.ActionId & id) != 0)
				{
					arguments.SetArgs( combinedAction, id);
				}
			}
		}

		/// <summary>
		/// One instance for the whole process, filled by FetchArguments and read by GetMessage.
		/// </summary>
		private static Action arguments = new Action();

		public static string Caption()
		{
			return
				" [. .. .. ..Cmd P1 P2 (pulses) (mass.p) xx (cfg) Xg (------- route -------) (DA2) RV Rpar1 Rpar2 St (DA1) PID x ST Div      Sum ]";
		}

		/// <summary>
		/// Multi-byte fields are written least significant byte first. The diverter, flow meter,
		/// pulse counts, route, DAC, PID, stabilisation and diverter threshold come from the shared
		/// arguments; the command, valve settings and tolerance come from action itself.
		/// </summary>
		public static byte[] GetMessage( Action action, short config, UInt128 bitsToInvert)
		{
			FetchArguments(action);
			var arr = new byte[0x2b];
			arr[0] = Const.STX;
			arr[1] = 1;
			// Equals 43 minus 5, the same rule the receiving classes check in byte 2.
			arr[2] = PayloadLen;
			arr[3] = 0x20;
			arr[4] = GetCommand(action);
			// Start actions get flag bits, stop actions a fixed byte, and anything else sends
			// zero.
			arr[5] = (byte)(action.IsStart() ? GetStartParams( action) : action.IsStop() ? GetStopParams(action) : 0);
			// The parts are added, not ORed: DivId 3, FlowMId 2 and a delayed start give 2 + 0 +
			// 128 = 130. A flow meter id above 7 is added here, and ids of 0..7 go into the
			// start-parameter byte instead.
			arr[6] = (byte)((arguments.DivId <= 0 ? 0 : arguments.DivId - 1)
				+ (arguments.FlowMId > 7 ? arguments.FlowMId : 0)
				+ (action.IsDelayedStart ? 128 : 0) );
			// Negative counts are sent as zero and only the low 24 bits fit: 70000 (0x011170) goes
			// out as 0x70, 0x11, 0x01.
			var total = arguments.TotalPulsesCount < 0 ? 0 : arguments.TotalPulsesCount;
			arr[7] = (byte)(total & 0xff);
			arr[8] = (byte)((total >> 8) & 0xff);
			arr[9] = (byte)((total >> 16) & 0xff);
			var mass = arguments.MassPulsesCount < 0 ? 0 : arguments.MassPulsesCount;
			arr[10] = (byte)(mass & 0xff);
			arr[11] = (byte)((mass >> 8) & 0xff);
			arr[12] = (byte)((mass >> 16) & 0xff);
			arr[13] = 0;
			arr[14] = (byte)(config & 0xff);
			arr[15] = (byte)((config >> 8) & 0xff);
			// bitsToInvert flips route bits before sending, and only the low 64 bits of the
			// 128-bit result go into the eight bytes that follow the change-route flag.
			var route = arguments.Route ^ bitsToInvert;
			arr[16] = (byte)((action.ActionId & ActionID.ChangeRoute) != 0 ? 1 : 0);
			arr[17] = (byte)(route & 0xffu);
			arr[18] = (byte)((route >> 8) & 0xffu);
			arr[19] = (byte)((route >> 16) & 0xffu);
			arr[20] = (byte)((route >> 24) & 0xffu);
			arr[21] = (byte)((route >> 32) & 0xffu);
			arr[22] = (byte)((route >> 40) & 0xffu);
			arr[23] = (byte)((route >> 48) & 0xffu);
			arr[24] = (byte)((route >> 56) & 0xffu);
			arr[25] = 0;
			arr[26] = 0;
			// The valve id and mode are ORed into one byte; a negative id, or id 9 in
			// target-frequency mode, sends zero.
			arr[27] = action.RegVId < 0 || (action.RegVId == 9 && action.RegVMode == RegValveMode.TargetFrequency)?
				(byte)0
				: (byte)(action.RegVId | (byte)action.RegVMode);
			arr[28] = (byte)(action.RVMovePar1 & 0xff);
			arr[29] = (byte)((action.RVMovePar1 >> 8) & 0xff);
			arr[30] = (byte)(action.RVMovePar2 & 0xff);
			arr[31] = (byte)((action.RVMovePar2 >> 8) & 0xff);
			arr[32] = GetRVStopParam(action);
			arr[33] = (byte)(arguments.InitDacVal & 0xff);
			arr[34] = (byte)((arguments.InitDacVal >> 8) & 0xff);
			// Clamping keeps each value within one byte and enforces minimums of 1 for PID and 4
			// for tolerance, so a tolerance of 2 is sent as 4 and one of 300 as 255.
			arr[35] = (byte)Math.Max(1, Math.Min(255, arguments.PID));
			arr[36] = (byte)Math.Max(4, Math.Min(255, action.TolerRV));
			arr[37] = (byte)Math.Max(0, Math.Min(255, arguments.StabTime));
			// Sent divided by 4 and cut to a byte, so 600 becomes 150.
			arr[38] = (byte)((arguments.DivThreshold >> 2) & 0xff);
			arr[39] = 0;
			arr[40] = 0;
			// The checksum adds bytes 1 to 40, skipping STX, and is stored low byte first; the
			// most it can reach is 40 × 255 = 10200, so it always fits in 16 bits.
			int sum = 0;

			for (int i = 1; i <= 40; ++i)
			{
				sum += arr[i];
			}
			arr[41] = (byte)(sum & 0xff);
			arr[42] = (byte)((sum >> 8) & 0xff);

			return arr;
		}

		/// <summary>
		/// DelayStartOrStop maps to 0 and a prolonged start to 17; any other command is sent as its
		/// enum value.
		/// </summary>
		private static byte GetCommand( Action action)
		{
			if (action.StartStop == Command.DelayStartOrStop)
			{
				return 0;
			}
			if (action.StartStop == Command.Start && action.IsProlonged)
			{
				return 17;
			}
			else
			{
				return (byte)action.StartStop;
			}
		}
		/// <summary>
		/// Packs a flow meter id of 0..7 into bits 0..2, with bit 3 for diverter use, bit 4 for the
		/// sync method and bit 6 for start-stop. For example, id 2 with diverter and sync gives 2 |
		/// 8 | 16 = 26, while ids above 7 leave bits 0..2 clear.
		/// </summary>
		private static byte GetStartParams( Action action)
		{
			int param1 = action.FlowMId <= 7 ? action.FlowMId : 0;
			if (action.IsDivUsed)
			{
				param1 |= 8;
			}
			if (action.IsSyncMethod)
			{
				param1 |= 16;
			}
			if (action.IsStartStop)
			{
				param1 |= 64;
			}
			return (byte)param1;
		} //of GetStartParams

		private static byte GetStopParams( Action action)
		{
			return 0x9B;
		} //of GetStopParams

		/// <summary>
		/// A stop, or an action flagged RegVlvStop, takes precedence over the SetFlow case for
		/// valve 9.
		/// </summary>
		private static byte GetRVStopParam( Action a)
		{
			if (a.IsStop() || (a.ActionId & ActionID.RegVlvStop) != 0 )
			{
				return 0x20;
			}
			if ((a.ActionId & ActionID.SetFlow) != 0 && a.RegVId == 9)
			{
				return 0x42;
			}
			return 0;
		} //of GetRVStopParam
	} //of class OutputMessage
} //of namespace

namespace MELSAVIA.Rig.ControlBoard.Uni
{
	using log4net;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using MELSAVIA.Rig.Sequences;
	using MELSAVIA.Rig.Uni.Diverter;


	/// <summary>POZOR - iba pre jednoducho ovladane diver.</summary>
	public class DivTransitionData
	{
		static readonly ILog log = LogManager.GetLogger( typeof(DivTransitionData) );

		/// <summary>
		/// The frame holds STX, address, length 250, code 0x4B, two further bytes, 247 samples and
		/// a 16-bit checksum.
		/// </summary>
		public const int MessageLen = 255;
		public const byte MessageCode = 0x4B;
		private const int SamplesCount = MessageLen - 8;
		public int Resolution_ms;
		public int TransitionTime_ms;
		public byte[] Samples;

		/// <summary>
		/// Shared by all instances and set elsewhere; GetData uses them only while Diverter is set
		/// and StateMachine.Time has not passed DiverterAssociationValidUntil.
		/// </summary>
		public static MELSAVIA.Rig.Uni.Diverter.Diverter Diverter;
		public static bool ToTank;
		public static Statistics Plotter;

		public static int DiverterAssociationValidUntil;

		private DivTransitionData(int divResolutionMs)
		{
			Samples = new byte[SamplesCount];
			this.Resolution_ms = divResolutionMs;
		}

		/// <summary>
		/// Returns false for a frame that would run past the received bytes, before any indexing
		/// into it.
		/// </summary>
		public static bool FrameFitsData(byte[] rcvdData, int[] cumulativeSums, int rcvdBytesCount, int offset)
		{
			if (offset + MessageLen > rcvdBytesCount)
			{
				return false;
			}
			// If cumulativeSums[k] holds the sum of bytes 0..k, this difference covers bytes
			// offset+1 to offset+MessageLen-3, the same span that OutputMessage adds up.
			int sum = cumulativeSums[offset + MessageLen - 3] - cumulativeSums[offset];
			return rcvdData[offset] == Const.STX
				&& rcvdData[offset + 1] == 0x01
				&& rcvdData[offset + 2] == MessageLen-5
				&& rcvdData[offset + 3] == MessageCode
				&& rcvdData[offset + MessageLen - 2] == (sum & 0xFF)
				&& rcvdData[offset + MessageLen - 1] == ((sum >> 8) & 0xFF);
		}

		public static DivTransitionData GetData(
			byte[] rcvdData,
			int offset,
			int divResolutionMs
			)
		{
			log.DebugFormat( "DivTransitionDataGetData() ... Diverter = {0}, DiverterAssociationValidUntil-StateMachine.Time = {1}s left",
				Diverter != null ? Diverter.Name : "none", DiverterAssociationValidUntil - StateMachine.Time );

			var divTransitionData = new DivTransitionData(divResolutionMs);
			// Samples start six bytes into the frame and end just before the checksum.
			for (int i = 0; i < SamplesCount; ++i)
			{
				divTransitionData.Samples[i] = rcvdData[offset + 6 + i];
			}
			// Outside a live association the samples are still returned, but TransitionTime_ms
			// stays 0 and no diverter value changes.
			if (Diverter != null && StateMachine.Time <= DiverterAssociationValidUntil)
			{
				// The count of samples is turned into milliseconds. For example, 25 samples at 2
				// ms give 50 ms, stored as 0.05 s in SwitchTimeStart when ToTank is set and in
				// SwitchTimeEnd otherwise.
				divTransitionData.TransitionTime_ms = divResolutionMs * CalculateDivTransitionTime(
					divTransitionData.Samples, Diverter.ThresholdLo, Diverter.ThresholdHi);
				log.InfoFormat( "{0} transition time = {1} ms", Diverter.Name, divTransitionData.TransitionTime_ms );
				if (ToTank)
				{
					if (Diverter != null && Diverter.SwitchTimeStart != null)
					{ Diverter.SwitchTimeStart.Val = divTransitionData.TransitionTime_ms/1000f; }
				}
				else // to sink
				{
					if (Diverter != null && Diverter.SwitchTimeEnd != null)
					{ Diverter.SwitchTimeEnd.Val = divTransitionData.TransitionTime_ms/1000f; }
				}

				if (Plotter != null)
				{
					// The lower of the two ADC values maps to 0 and the higher to 1, and samples
					// beyond them give ratios outside 0..1; equal values would divide by zero, so
					// then nothing is plotted.
					int minValue = Math.Min( Diverter.AdcValueToSink, Diverter.AdcValueToTank );
					int maxValue = Math.Max( Diverter.AdcValueToSink, Diverter.AdcValueToTank );
					if (minValue != maxValue)
					{
						float divisor = Convert.ToSingle(maxValue - minValue);
						for(int i = 0; i < SamplesCount; ++i)
						{
							float ratio = (Convert.ToSingle(divTransitionData.Samples[i]) - minValue) / divisor;
							Plotter.Update(ratio);
						}
					}
					// Stop is called after each relevant frame, even when no samples were plotted.
					Plotter.Stop();
				}
			} //of if it is relevant data
			return divTransitionData;
		} //of GetData

		/// <summary>
		/// Returns the number of samples between the first threshold crossing and the opposite
		/// crossing. Samples are multiplied by 4 before every comparison with the thresholds. If
		/// either crossing is missing, the result is 0. Example: a
		/// rise through Lo at index 10 and through Hi at index 35 gives 25.
		/// </summary>
		private static int CalculateDivTransitionTime(
			byte[] samples,
			int thresholdLo,
			int thresholdHi
			)
		{
			// The first phase sets foundThreshold on an upward move through Lo, or foundOpposite
			// on a downward move through Hi, and records startIx. The second phase then looks for
			// the other threshold passed in the same direction and stops at the first one found.
			bool foundThreshold = false;
			bool foundOpposite = false;
			bool ok = false;
			int startIx = 0;
			int endIx = 0;
			// oldSample is set once, from the first sample, and every test compares it together
			// with four times the current sample.
			int oldSample = 4 * samples[0];
			const int DA1_samplesCount = SamplesCount;
			for (int i = 1;
				i < DA1_samplesCount;
				++i)
			{
				if (!foundThreshold && !foundOpposite)
				{
					if (!foundThreshold && oldSample <= thresholdLo && 4 * samples[i] > thresholdLo) // naslo sa low
					{
						startIx = i;
						foundThreshold = true;
					}
					else if (!foundOpposite && oldSample >= thresholdHi && 4 * samples[i] < thresholdHi) // najskor endtime
					{
						startIx = i;
						foundOpposite = true;
					}
				}
				else // uz je found prvy, tu hladam ieden proti-cas
				{
					if (foundThreshold && !ok && oldSample < thresholdHi && 4 * samples[i] >= thresholdHi)
					{
						endIx = i;
						ok = true;
						break;
					}
					else if (foundOpposite && !ok && oldSample > thresholdLo && 4 * samples[i] <= thresholdLo)
					{
						endIx = i;
						ok = true;
						break;
					}
				}
			} //of for all samples

			log.DebugFormat( "CalculateDivTransitionTime() ... thresholdLo={0} thresholdHi={1} startIx={2} endIx={3} time = {4} ms", 
				thresholdLo, thresholdHi, startIx, endIx, ok ? 2*(endIx-startIx) : 0 );
			// The result is a count of samples; GetData multiplies it by the resolution.
			return ok ? endIx - startIx : 0;
		} //of CalculateDivTransitionTime

		public static string Caption()
		{
			return
				" [---- Diverter transition data -------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------- Sum]";
		} //of Caption
	}
}

namespace MELSAVIA.Rig.ControlBoard.Uni
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class Const
	{
		/// <summary>
		/// Starts every frame, whether sent or received.
		/// </summary>
		public const byte STX = 0x10;
		/// <summary>
		/// Arrays sized WMsCount + 1 keep index 0 for a shared value and indexes 1..20 for the
		/// meters.
		/// </summary>
		public const int WMsCount = 20;
		public const int ADCsCount = 16;
		public const int RVsCount = 8;
		public const int StStopVlvsCount = 8;
		public const int DivertersCount = 5;
		/// <summary>
		/// Seconds per board timer tick, so a count of 5000 is 1.0 s.
		/// </summary>
		public const double TimeResolution = 0.0002;
	}
}

namespace MELSAVIA.Rig.ControlBoard.Uni
{
	using log4net;
	using System;
	using System.Collections.Generic;
	using System.Linq;


	public class ExtremaData
	{
		/// <summary>
		/// The length byte for this frame is 253 − 5 = 248.
		/// </summary>
		public const int MessageLen = 253;
		public const byte MessageCode = 0x45;

		private ExtremaData()
		{
		}

		/// <summary>
		/// Same checks as DivTransitionData.FrameFitsData, with this frame's length and code.
		/// </summary>
		public static bool FrameFitsData(byte[] rcvdData, int[] cumulativeSums, int rcvdBytesCount, int offset)
		{
			if (offset + MessageLen > rcvdBytesCount)
			{
				return false;
			}

			int sum = cumulativeSums[offset + MessageLen - 3] - cumulativeSums[offset];
			bool result = rcvdData[offset] == Const.STX
				&& rcvdData[offset + 1] == 0x01
				&& rcvdData[offset + 2] == MessageLen-5
				&& rcvdData[offset + 3] == MessageCode  // Code == 0x45
				&& rcvdData[offset + MessageLen - 2] == (sum & 0xff)
				&& rcvdData[offset + MessageLen - 1] == ((sum >> 8) & 0xff);

			return result;
		}

		public static ExtremaData GetData(
			byte[] rcvdData,
			int offset
			)
		{
			return new ExtremaData();
		}
	}
}

namespace MELSAVIA.Rig.ControlBoard.Uni
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using MELSAVIA.Rig.Generic;

	public class Factory : IComponentFactory
	{
		/// <summary>
		/// Drops "MELSAVIA.Rig." from the namespace to form the class name, "ControlBoard.Uni".
		/// </summary>
		public string ClassName {get {return this.GetType().Namespace.Substring("MELSAVIA.Rig.".Length); } }
		public override string ToString()
		{
			return ClassName;
		}

		public IComponent DummyComponent() { return new UniCB(); }

		/// <summary>
		/// The components list is not used; the component is built from cfg alone.
		/// </summary>
		public IComponent GetComponent( IComponentCfg cfg, IList<IComponent> components)
		{
			return new UniCB( cfg);
		} //of GetComponent


		public IComponentCfg DefaultConfig()
		{
			return new UniCBCfg("UniCB", this);
		}

		/// <summary>
		/// Restores through the same static serializer that UniCBCfg.GetSerializer returns.
		/// </summary>
		public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
		{
			return ComponentCfgBase.CreateFromDbEntity(UniCBCfg.Serializer, component, this);
		}
	}
} //of namespace

namespace MELSAVIA.Rig.ControlBoard.Uni
{
	using log4net;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Holds the latest decoded status frame; one instance is meant to be updated again and again,
	/// because the pulse correction relies on counts kept from the previous update.
	/// </summary>
	public class GeneralData
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(GeneralData));

		/// <summary>
		/// The length byte carries only the low 8 bits of 298, that is 0x2A, which is why
		/// FrameFitsData masks it.
		/// </summary>
		public const int MessageLen = 303;
		public const byte MessageCode = 0x20;

		/// <summary>
		/// Holds 56 bits: bytes 5..9 give bits 0..39, byte 80 gives bits 40..47 and byte 81 gives
		/// bits 48..55.
		/// </summary>
		public ulong State;
		public uint Chyby485;
		public ulong Vystupy;
		public int[] StavDA = new int[2];
		public int EtPulsesK;
		public int EtPulses2;
		public int EtPulses3;
		public double[] ReferenceFreq = new double[4];
		public int DivTime;
		public int[] EtPulses = new int[21];
		public int[] WMeterPuls = new int[21];
		public double[] ImpulseTime = new double[Const.WMsCount + 1];
		public double Ttime;
		public double TimeRef;
		public UInt32[] RegVStatus = new UInt32[10];
		/// <summary>
		/// Error codes of regulation valves 1 and 2: the low 3 bits of their status bytes (the
		/// status itself is bits 3..5 of the same bytes, see RegVStatus).
		/// </summary>
		public int ErrorRegVlv1;
		public int ErrorRegVlv2;
		public ulong Vstupy;
		public float[] ValveSwitchTime = new float[8];
		public Int16[] AnalogInput = new Int16[Const.ADCsCount];
		public int[] TemperatureRaw = new int[8];

		/// <summary>
		/// Last extended count for each water meter, indexed 1..20, used to rebuild full counts
		/// from 16-bit words.
		/// </summary>
		private int[] lastPulses = new int[Const.WMsCount + 1];
		/// <summary>
		/// While true, the next UpdateData seeds lastPulses instead of correcting; UpdateData
		/// clears it, so setting it again forces a fresh seed.
		/// </summary>
		public bool RestartReadingOfWMPulses = true;

		public GeneralData()
		{
		}

		public static bool FrameFitsData(
			byte[] data,
			int[] cumulativeSums,
			int rcvdBytesCount,
			int offset
			)
		{
			if (offset + MessageLen > rcvdBytesCount)
			{
				return false;
			}

			int sum = cumulativeSums[offset + MessageLen - 3] - cumulativeSums[offset];
			bool result = data[offset] == Const.STX
				&& data[offset + 1] == 0x01
				&& data[offset + 2] == ((MessageLen - 5) & 0xff)
				&& data[offset + 3] == MessageCode
				&& data[offset + MessageLen - 2] == (sum & 0xff)
				&& data[offset + MessageLen - 1] == ((sum >> 8) & 0xff);
			return result;
		}

		/// <summary>
		/// These helpers use BitConverter, which reads in the machine's byte order (little-endian
		/// on common .NET platforms).
		/// </summary>
		private Int16 GetInt16(byte[] data, int offs)
		{
			return BitConverter.ToInt16( data, offs);
		}
		private UInt16 GetUInt16(byte[] data, int offs)
		{
			return BitConverter.ToUInt16( data, offs);
		}
		/// <summary>
		/// Reads four bytes and keeps the low three, so one byte past the field must exist in the
		/// buffer; GetUInt40 likewise reads eight bytes.
		/// </summary>
		private UInt32 GetUInt24(byte[] data, int offs)
		{
			return BitConverter.ToUInt32( data, offs) & 0x00ffffff; // maskovanie ako by mali byt tu 24 bitov
		}
		private UInt32 GetUInt32(byte[] data, int offs)
		{
			return BitConverter.ToUInt32( data, offs);
		}

		private UInt64 GetUInt40(byte[] data, int offs)
		{
			return BitConverter.ToUInt64( data, offs) & 0xffffffffff; //maskovanie ako by mali byt tu 40 bitov
		}
		private UInt64 GetUInt64(byte[] data, int offs)
		{
			return BitConverter.ToUInt64( data, offs);
		}

		/// <summary>
		/// Reads fields at fixed positions from offs and checks neither bounds nor checksum, so
		/// FrameFitsData should accept the frame first.
		/// </summary>
		public void UpdateData( 
			byte[] data,
			int offs,
			int divResolutionMs
			)
		{
			State = GetUInt40(data, offs + 5) | ((UInt64) data[offs + 80] << 40) | ((UInt64) data[offs + 81] << 48);
			Vystupy = GetUInt64(data, offs + 10);
			StavDA[1] = Convert.ToInt32(GetUInt16(data, offs + 18));
			Vstupy = GetUInt40(data, offs + 20);
			Int16 tmp;
			for (int i = 0; i < Const.ADCsCount; i++)
			{
				tmp = GetInt16(data, offs + 25 + 2 * i);
				// The first analog value received lands at index 15, so the array is in reverse
				// frame order.
				AnalogInput[15 - i] = tmp;
			}
			for (int i = 0; i < 8; i++)
			{
				tmp = GetInt16(data, offs + 57 + 2 * i);
				TemperatureRaw[i] = tmp;
			}
			EtPulses[0] = Convert.ToInt32(GetUInt24(data, offs + 73));
			EtPulsesK = Convert.ToInt32(GetUInt24(data, offs + 76));
			{
				byte val = data[offs + 79];
			}
			byte val2 = data[offs + 82];
			for (int i = 0; i < 8; ++i)
			{
				// Bits 3..5 of bytes 83..90 give the status of valves 1..8; index 0 is not set
				// here.
				RegVStatus[i + 1] = (uint)((data[offs + 83 + i] >> 3) & 7);
			}
			ErrorRegVlv1 = data[offs + 83] & 7;
			ErrorRegVlv2 = data[offs + 84] & 7;
			uint val1 = (uint)((State >> (8 * 2)) & 0xff);
			// Bit 5 of State byte 2 (bit 21) lands in bit 1, so the value is either 0 or 2.
			RegVStatus[9] = (((val1 >> 4) & 2));
			// Ticks times 0.0002 s, so 5000 ticks give 1.0 s.
			UInt32 Ttmp = GetUInt32(data, offs + 251); Ttime = Convert.ToDouble(Ttmp) * Const.TimeResolution;
			ImpulseTime[0] = Ttime;
			// Each meter has six bytes from 91 on (24-bit pulses, then a 24-bit time) and two
			// bytes from 211 on. Twenty meters fill 91..210 and 211..250, up to Ttime at 251.
			int k = offs + 91;
			int k1 = offs + 211;
			for (int i = 1; i <= Const.WMsCount; ++i) // Water meter Pulses
			{
				// State bit 11 selects per-meter timing: the 16-bit word is extended by
				// GetCorrectedPulses, and the six-byte block holds that meter's reference pulses
				// and time, both zero when the word is zero. Otherwise the block's first three
				// bytes are the meter count, and the shared values at index 0 are reused.
				if ((State & 0x800) != 0) // using low-clocks definition
				{
					int wattime = GetUInt16(data, k1);
					WMeterPuls[i] = GetCorrectedPulses(i, (ushort)wattime, RestartReadingOfWMPulses);
					EtPulses[i] = (wattime == 0) ? 0 : Convert.ToInt32(GetUInt24(data, k));
					ImpulseTime[i] = (wattime == 0) ? 0.0 : Const.TimeResolution * Convert.ToDouble(GetUInt24(data, k + 3));
				}
				else
				{
					WMeterPuls[i] = Convert.ToInt32(GetUInt24(data, k));
					EtPulses[i] = EtPulses[0];
					ImpulseTime[i] = Ttime;
				}
				++k; ++k; ++k; ++k; ++k; ++k;
				++k1; ++k1;
			}
			// Cleared on every update, whatever mode bit 11 selected.
			RestartReadingOfWMPulses = false;
			StavDA[0] = Convert.ToInt32(GetUInt16(data, offs + 255));
			byte mJEN = data[offs + 257]; // not used
			UInt32[] tmpRef = new UInt32[3];
			UInt32[] tmpSumM = new UInt32[3];
			tmpSumM[0] = GetUInt16(data, offs + 258);
			tmpRef[0] = GetUInt16(data, offs + 258 + 2);
			tmpSumM[1] = GetUInt16(data, offs + 262);
			tmpRef[1] = GetUInt16(data, offs + 262 + 2);
			tmpSumM[2] = GetUInt16(data, offs + 266);
			tmpRef[2] = GetUInt16(data, offs + 266 + 2);
			// 5000 × ref / sum, or zero when the sum is zero; a ref of 300 over a sum of 1500
			// gives 1000.0.
			ReferenceFreq[0] = (tmpSumM[0] != 0) ? 5000.0 * Convert.ToDouble(tmpRef[0]) / Convert.ToDouble(tmpSumM[0]) : 0.0;
			ReferenceFreq[1] = ReferenceFreq[2] = ReferenceFreq[3] = 0;
			// With State bit 8 set and bits 0..2 clear, bits 48..50 (frame byte 81) select which
			// of the three channels count, and index 0 becomes their sum. For example, with bits
			// 48 and 50 set, ReferenceFreq[0] = f1 + f3.
			if ((State & 0x100) != 0 && (State & 0x7) == 0)
			{
				if ((State & (0x1UL << (8 * 6))) != 0) // ref1
				{
					ReferenceFreq[1] = ReferenceFreq[0];
				}
				if ((State & (0x2UL << (8 * 6))) != 0) // ref2
				{
					ReferenceFreq[2] = (tmpSumM[1] != 0) ? 5000.0 * Convert.ToDouble(tmpRef[1]) / Convert.ToDouble(tmpSumM[1]) : 0.0;
				}
				if ((State & (0x4UL << (8 * 6))) != 0) // ref3
				{
					ReferenceFreq[3] = (tmpSumM[2] != 0) ? 5000.0 * Convert.ToDouble(tmpRef[2]) / Convert.ToDouble(tmpSumM[2]) : 0.0;
				}
				ReferenceFreq[0] = ReferenceFreq[1] + ReferenceFreq[2] + ReferenceFreq[3];
			}
			byte mTML = data[offs + 271];
			byte mZPT = data[offs + 272];
			// Count times the diverter resolution, so 35 at 2 ms gives 70 ms.
			DivTime = divResolutionMs * mTML; // ms
			Chyby485 = GetUInt16(data, offs + 273);
			UInt32 Rtmp = GetUInt24(data, offs + 274);
			TimeRef = Convert.ToDouble(Rtmp) / 1000.0;
			for (int i = 0; i < 8; i++)
			{
				// In hundredths, so 250 becomes 2.5.
				ValveSwitchTime[i] = 0.01f * GetUInt16(data, offs + 278 + 2 * i);
			}
			EtPulses2 = Convert.ToInt32(GetUInt24(data, offs + 294));
			EtPulses3 = Convert.ToInt32(GetUInt24(data, offs + 297));
			
			log.InfoFormat( "Et={0} State={1:X14} Route={2} Freq={3} EtPulses={4} TTime={5} WMPulses[3]={6} WMRefPulses[3]={7}, Time[3]={8}",
				State & 0x0007, State, Utils.ToBin40(Vystupy >> 8), ReferenceFreq[0], EtPulses[0], Ttime, WMeterPuls[3], EtPulses[3], ImpulseTime[3] );
		} //of UpdateData

		/// <summary>
		/// Rebuilds a full count from the low 16 bits by trying the previous high word, one above
		/// it and one below it, and keeping the value within 32767 of the last count. Example: from
		/// a last count of 0x0001FFF0, the word 0x0010 with the same high word gives 0x00010010,
		/// which is 65504 away, while adding 0x10000 gives 0x00020010, only 32 away, so that value
		/// is kept.
		/// </summary>
		private int GetCorrectedPulses(int wmNr1, ushort lowerWordOfMeterPulses, bool firstReading)
		{
			if (firstReading)
			{
				// The seed is the word read as a signed 16-bit value, so 0xFFF0 seeds -16.
				lastPulses[wmNr1] = (short)lowerWordOfMeterPulses;
			}
			else
			{
				int corrVal = (int)(lastPulses[wmNr1] & 0xffff0000) | (int)lowerWordOfMeterPulses;
				// calculate both values and select the minimum step
				if (Math.Abs(corrVal - lastPulses[wmNr1]) <= short.MaxValue)
				{
					lastPulses[wmNr1] = corrVal;
				}
				else if (Math.Abs(corrVal + 0x10000 - lastPulses[wmNr1]) <= short.MaxValue)
				{
					lastPulses[wmNr1] = corrVal + 0x10000;
				}
				else if (Math.Abs(corrVal - 0x10000 - lastPulses[wmNr1]) <= short.MaxValue)
				{
					lastPulses[wmNr1] = corrVal - 0x10000;
				}
				else
				{
					// When no candidate is close enough, the value with the same high word is
					// kept.
					lastPulses[wmNr1] = corrVal;
				}
			}
			return lastPulses[wmNr1];
		} //of GetCorrectedPulses

		public static string Caption()
		{
			return
				" [. .. .. .. .. (-- state ---) (------ vystupy ------) (DA2) (-- vstupy --) (---------------------------------------------- analogy --------------------------------------) (------------- meracia ustredna --------------) (--Et1-) (--EtK-) xx (s56) xx (---- reg.ventily ----) (--- citace ------------------------------------------------------------------------------------------------------ citace ---------------------------------------------------------------------------------------------------------------------------------------------- citace --------------------------------------------------------------------------- citace ---) (------------------------------------------------------------- citace 2 ----------------------------------------------) (test-time) (SDA) xx (-period1-) (-period2-) (-period3-) xx KL xx CH (---Tim2--) (---------------- cas koh. -------------------) (-ETX2-) (-ETX3-) xx Sum ]";
		} //of Caption
	} //of class GeneralData
} //of namespace
