/*
 * Operations that hand the analyzer's cached readings to a caller through boxes. Start and Run
 * both write the box, so it holds a value before the first Run. Run finishes in one step and
 * returns its completion event.
 */
using System;
using log4net;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
namespace MELSAVIA.Rig.Modbus.WaterAnalyzer
{
	public class ReadConductivityOp : IOperation
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(ReadConductivityOp));
		readonly private Analyzer analyzer;
		/// <summary>
		/// The box passed in is kept here, and each Start and Run writes to it.
		/// </summary>
		private FloatBox conductivity;

		public override string ToString() { return String.Format("ReadLevelOp(.,.)"); }

		public ReadConductivityOp(Analyzer analyzer, ref FloatBox conduct)
		{
			if (analyzer == null) { throw new ArgumentNullException("analyzer"); }
			this.analyzer = analyzer;
			this.conductivity = conduct;
			log.Debug(ToString());
		}

		public void Start()
		{
			conductivity.Val = analyzer.ReadConductivity();
		}

		public Event Run()
		{
			conductivity.Val = analyzer.ReadConductivity();
			// Always completes at once with ConductivityDone; there is no waiting for a fresh
			// telegram.
			return Event.ConductivityDone;
		}

		public void Stop()
		{
			/* nothing to do */
		}
	}


	public class ReadTempOp : IOperation
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(ReadTempOp));
		readonly private Analyzer analyzer;
		/// <summary>
		/// Event that Run returns; the shorter constructor uses Event.TempDone.
		/// </summary>
		readonly private Event eventDone;
		private DoubleBox temperature;

		public override string ToString()
		{
			return String.Format("ReadTempOp(.,{0},.)", eventDone);
		}

		public ReadTempOp(Analyzer analyzer, ref DoubleBox temperature, Event eventDone)
		{
			if (analyzer == null) { throw new ArgumentNullException("analyzer"); }
			this.analyzer = analyzer;
			this.temperature = temperature;
			this.eventDone = eventDone;
			log.Debug(ToString());
		}

		public ReadTempOp(Analyzer levelMeter, ref DoubleBox temperature) :
			this(levelMeter, ref temperature, Event.TempDone)
		{
		}

		public void Start()
		{
			temperature.Val = analyzer.ReadTemperature();
		}

		public Event Run()
		{
			temperature.Val = analyzer.ReadTemperature();
			return eventDone;
		}

		public void Stop()
		{
			/* nothing to do */
		}
	}
}
