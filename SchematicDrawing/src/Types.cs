using System.Collections.Generic;
using Common;

namespace SchematicDrawing
{
	public static class Const
	{
		/// <summary>
		/// Positions and sizes are given in grid units of this many pixels.
		/// </summary>
		public const int GridSize = 10;

		public const int SecondaryStart = 10000;
		/// <summary>
		/// Vacuum has to stay above SecondaryStart, so the vacuum sign is never mistaken for a
		/// secondary value.
		/// </summary>
		public const int Vacuum = 1000000;     //Vacuum sign must greater than SecondaryStart
	}

	public enum Shape
	{
		Ambient, Clamping, Cover, Cross, Div, EmergencyStop, FlowM, Junction, Knee, ParallelFlowM, PressM,
		/// <summary>
		/// Count is the number of built-in shapes; Custom sits after it and so is not counted.
		/// </summary>
		Pump, PumpFM, RegV, Scale, Sink, Tank, Tee, TempM, UniCB, Vacuum, Valve, WaterM, ElectricM, Count, Custom
	}

	public enum Orient
	{
		/// <summary>
		/// Count is a sentinel after the four directions, not a direction; loops and arrays sized
		/// by it cover R, Dn, L and Up.
		/// </summary>
		R, Dn, L, Up, Count
	}

	public enum Sz
	{
		/// <summary>
		/// None and Count are not drawable sizes; only S to XL have bitmaps.
		/// </summary>
		None, S, M, L, XL, Count
	}

	public enum RouteCouple
	{
		None, OpenWhen1, ClosedWhen1
	}

	public enum Element
	{
		/// <summary>
		/// Values are powers of two so that elements can be combined as bit flags; a new member
		/// needs the next free bit (64).
		/// </summary>
		None = 0,
		Body = 1,
		Label = 2,
		MeasuredVal = 4,
		Setpoint = 8,
		Node = 16,
		Pipe = 32,
		/// <summary>
		/// Combinations, not single elements (for the elements argument of FindElement and for
		/// testing its result): the elements that belong to an item, and every element.
		/// </summary>
		AnyItemElement = Body | Label | MeasuredVal | Setpoint | Node,
		All = Body | Label | MeasuredVal | Setpoint | Node | Pipe
	}

	public interface IDrawingItem
	{
		int Id { get; }
		string Name { get; }
		string ClassName { get; }
		Shape Shape { get; set; }
		int X { get; set; }
		int Y { get; set; }
		Sz Sz { get; set; } // no. of grids to fill
		Orient Orient { get; set; }
		bool Flip { get; set; }
		int LblX { get; set; }
		int LblY { get; set; }
		Orient LblOrient { get; set; }
		IList<GNode> GNodes { get; set; } // list of graph nodes
	}

	public interface IDrawingItemWithCustomBmp : IDrawingItem
	{
		DrawingShape GetSampleBitmap();
	}

	public interface IDrawingItemWithMeasuredVal : IDrawingItem // measured val
	{
		int MsrdX { get; set; }
		int MsrdY { get; set; }
		Orient MsrdOrient { get; set; }

		string MsrdFormat { get; } // format for the displayed text
		Unit MsrdUnit { get; } // unit, eg. C for temperature
		
		double MsrdValLimLo { get; } // lo bound to color the label
		double MsrdValLimHi { get; } // hi bound to color the label
	}

	public interface IDrawingItemWithSetpoint : IDrawingItem // setpoint
	{
		int SetpX { get; set; }
		int SetpY { get; set; }
		Orient SetpOrient { get; set; }
		string SetpFormat { get; } // format displayed text
		Unit SetpUnit { get; } // unit
	}

	public interface IRouteBasedDrawingItem : IDrawingItem
	{
		int BitNr { get; }
		bool Inverted { get; }
		IList<GEdge> EdgesToSet { get; set; }
	}


	public interface IDrawingItCmpnt // Drawing IT component that can be put in GNode
	{
		IDrawingItem DrawingItem { get; }
	}

	public interface IDrawingItCmpntWithCustomBmp
	{
		DrawingShape GetCustomBitmap();
	}

	public interface IDrawingItCmpntWithSetpoint : IDrawingItCmpnt
	{
		double SetpointVal { get; set; }
		void IncreaseSetpoint();
		void DecreaseSetpoint();
	}

	public interface IDrawingItCmpntWithMeasuredVal : IDrawingItCmpnt
	{
		bool MsrmntAvailable { get; }
		double MeasuredVal { get; }
		string AltString { get; } // exchange measured val and this string
	}
}
