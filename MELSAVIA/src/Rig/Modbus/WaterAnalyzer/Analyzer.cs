/*
 * Polls a Modbus conductivity sensor through a parent Modbus component and caches the latest
 * reading. Initialize must run first: it finds the parent by ParentName, maps the configured
 * address to this component's name and takes a polling ticket, and both RunDevice methods use that
 * parent. In each cycle RunDeviceAfter sends a read request when the ticket's turn comes. A later
 * RunDeviceBefore takes the reply from the parent's queue for this address, decodes the float,
 * stores it and pushes it to ProcessData. The operation objects only copy the cached values into
 * boxes, so they never wait on the bus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using log4net;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Modbus.Common;
using MELSAVIA.Rig.Sequences;
namespace MELSAVIA.Rig.Modbus.WaterAnalyzer
{
	public class Analyzer : ComponentBase, IDevice
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(Analyzer));
		private readonly AnalyzerCfg myCfg;
		private MELSAVIA.Rig.Modbus.Common.Modbus modbus;
		private float conductivity;
		private double temperature;
		/// <summary>
		/// Set to StateMachine.Time in the dummy debug modes; the rest of the shown code only
		/// resets it to zero.
		/// </summary>
		private int msrmntTimeStamp;
		/// <summary>
		/// Ticket from the parent's polling queue; RunDeviceAfter sends a request only when
		/// IsMyTurn accepts it.
		/// </summary>
		private int ticketNumber;

		public override string ToString()
		{
			return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		public float Conductivity { get { return conductivity; } }

		public Analyzer()
		{
		}

		public Analyzer(IComponentCfg cfg, IList<IComponent> components) : base(cfg)
		{
			this.myCfg = cfg as AnalyzerCfg;
		}

		public override void Initialize()
		{
			modbus = MelsaviaComponents.FindComponent(myCfg.ParentName) as MELSAVIA.Rig.Modbus.Common.Modbus;
			if (modbus == null) throw new Exception("Cannot find " + Name + " parent");

			conductivity = 0f;
			temperature = 0.0;
			msrmntTimeStamp = 0;
			/* connect the device */
			modbus.ComponentNames[myCfg.ModbusAddress] = Name;
			ticketNumber = modbus.RegisterForPolling();

			log.FatalFormat("{0} initialized: {1}", Name, this);
		}

		public float ReadConductivity()
		{
			return conductivity;
		}

		public double ReadTemperature() { return this.temperature; }

		public ReadConductivityOp ReadConductivityOp(ref FloatBox conduct)
		{
			return new ReadConductivityOp(this, ref conduct);
		}

		public IOperation ReadTempOp(ref DoubleBox temperature)
		{
			return new ReadTempOp(this, ref temperature);
		}

		public IOperation ReadTempOp(ref DoubleBox temperature, Event eventDone)
		{
			return new ReadTempOp(this, ref temperature, eventDone);
		}

		public void RunDeviceBefore()
		{
			if (myCfg.DebugLevel == DebugMode.DummyModbus || myCfg.DebugLevel == DebugMode.DummyDevice)
			{
				/* In debug mode only update the timestamp of measuerment */
				msrmntTimeStamp = StateMachine.Time;
				return;
			}

			// Only one reply is dequeued per call, so replies that pile up are handled one per
			// cycle.
			if (this.modbus.ReceivedTelegrams[myCfg.ModbusAddress].Count > 0)
			{
				/* check basic info of telegram */
				byte[] telegram = modbus.ReceivedTelegrams[myCfg.ModbusAddress].Dequeue();
				// A read-registers reply of 9 bytes is the address, function 3, byte count 4, four
				// data bytes and two trailing bytes; any other telegram is dropped without being
				// logged.
				if (telegram.Length == 9 && telegram[1] == 3 && telegram[2] == 4)
				{
					/* get conductivity from receieved tememgram NOTE: the Endians are inverted.  */
					byte[] floatBytes = new byte[]{
						telegram[4],
						telegram[3],
						telegram[6],
						telegram[5],
					};
					// With the data bytes d0 d1 d2 d3 at telegram[3..6], the array holds d1 d0 d3
					// d2. On a little-endian host ToSingle reads this as the bits d2 d3 d0 d1, so
					// the second register is the high word.
					conductivity = BitConverter.ToSingle(floatBytes, 0);
					UpdateProcessData(conductivity);
					string debugString = String.Format("conductivity = {0} uS/cm", conductivity);
					log.Debug(debugString);
				}
			}
		}

		public void RunDeviceAfter()
		{
			if (myCfg.DebugLevel == DebugMode.DummyModbus || myCfg.DebugLevel == DebugMode.DummyDevice)
			{
				return;
			}

			/* request reading conductivity - only if my queueing ticket is the next on the queue */
			if (this.modbus.IsMyTurn(this.ticketNumber))
			{
				// The request asks for two 16-bit registers starting at 80. That is four bytes,
				// one float, which is the byte count RunDeviceBefore checks for. The start
				// register encodes as 0x00 0x50 and the count as 0x00 0x02.
				ushort startReg = 80;
				ushort numReg = 2;
				byte[] telegram = new byte[8];
				telegram[0] = myCfg.ModbusAddress;
				telegram[1] = 0x03;
				telegram[2] = (byte)(startReg >> 8);
				telegram[3] = (byte)startReg;
				telegram[4] = (byte)(numReg >> 8);
				telegram[5] = (byte)numReg;
				this.modbus.SendMessage(telegram, Name);
			}
		}

		public void StopDevice()
		{
		}

		public void StopDevice2()
		{
		}

		private void UpdateProcessData(float conduct)
		{
			ProcessData.Conductivity.Val = conduct;
		}
	}
}
