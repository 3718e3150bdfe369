/*
 * Shares one serial line among several device components. Callers queue outgoing telegrams.
 * Incoming bytes are gathered, cut into telegrams and sorted into queues by address, and device
 * components drain those queues. Each instance adds itself to a static array in the order
 * Initialize is called, and only the instance at index 0 writes to the port, taking telegrams from
 * all instances in turn in RunDeviceAfter and StopDevice. Devices get a ticket from
 * RegisterForPolling and ask IsMyTurn, whose window RunDeviceBefore moves on each tick. When
 * DebugLevel is not None, no port is opened and outgoing telegrams are only logged.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Xml.Serialization;
using Common;
using log4net;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Modbus.Common
{
	/// <summary>
	/// Pairs the raw telegram bytes with the label that WriteMessageToSerialPort puts in its log
	/// line as the receiver.
	/// </summary>
	public class TelegramMeno
	{
		public byte[] Telegram;
		public string Meno;

		public TelegramMeno(byte[] telegram, string meno)
		{
			Telegram = telegram;
			Meno = meno;
		}
	}

	public class Modbus : ComponentBase, IModbus
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(Modbus));

		/// <summary>
		/// Upper bound on telegrams one instance releases per RunDeviceAfter call. Anything above
		/// it stays queued for later calls.
		/// </summary>
		private const int MaxTelegramsPerSecond = 6;
		/// <summary>
		/// Width of the ticket window that IsMyTurn accepts, and the step by which RunDeviceBefore
		/// moves that window.
		/// </summary>
		private const int RegTelegramsPerSecond = 2;
		private const int MinTelegramLen = 4;

		/// <summary>
		/// Registry shared by all instances. The slot index equals modbusComponentIx, and slot 0
		/// does the sending for everyone.
		/// </summary>
		private static Modbus[] modbusComponents;
		private static int nextIdx = 0;
		private int modbusComponentIx; // index of this Modbus.Common component
		private readonly ModbusCfg modbusCfg;

		// for communication
		private SerialPort serialPort;

		private const int BUFFER_SIZE = 1000;
		byte[] buffer;
		byte[] rcvdData;
		int rcvdBytesCount;

		/// <summary>
		/// Outgoing telegrams in FIFO order. They are filled by the SendMessage methods and emptied
		/// only by WriteOneMessageToSerialPort.
		/// </summary>
		private Queue<TelegramMeno> telegramsToSend;

		/// <summary>
		/// One queue per possible address byte (0–255). Slot 0 also receives the fixed-length
		/// 28-byte frames found by RunDeviceBefore.
		/// </summary>
		private Queue<byte[]> [] receivedTelegrams;
		private string[] componentNames; // component name for registered modbus address

		// polling
		private int registeredDevicesCount;
		/// <summary>
		/// Start of the current polling window. It always lies in 0..registeredDevicesCount-1 once
		/// devices are registered.
		/// </summary>
		private int firstScheduledTicketNo;
		private int telegramsToSendInThisTick;
		
		public override string ToString()
		{
			return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
		}

		public Modbus()  // empty constructor needed for xml serialization
		{
		}

		public Modbus(IComponentCfg cfg)
			: base(cfg)
		{
			modbusCfg = cfg as ModbusCfg;
		}

        private static int modbusComponentsCount { get { return nextIdx; } }

        public Queue<byte[]>[] ReceivedTelegrams { get { return receivedTelegrams; } }
        public string[] ComponentNames { get { return componentNames; } }

		public override void Initialize()
		{
			// Indices follow the order of Initialize calls, so the first Modbus initialized
			// becomes the one that writes for all the others.
			modbusComponentIx = nextIdx++;
			// The array grows by exactly one slot per new instance: the old entries are copied
			// over and this instance goes into the last slot.
			if (modbusComponents == null || modbusComponents.Length < nextIdx)
			{
				Modbus[] tmp = modbusComponents;
				modbusComponents = new Modbus[modbusComponentsCount];
				if (tmp != null)
				{
					for (int i = 0; i < tmp.Length; i++)
					{
						modbusComponents[i] = tmp[i];
					}
				}
				modbusComponents[modbusComponentsCount - 1] = this;
			}

			telegramsToSend = new Queue<TelegramMeno>();

			// There are 256 slots so that any address byte taken from message[0] indexes the array
			// directly without a range check.
			receivedTelegrams = new Queue<byte[]>[256];
			for (int i = 0; i < receivedTelegrams.Length; i++)
			{
				receivedTelegrams[i] = new Queue<byte[]>();
			}

			// Names default to "?" so that log lines for addresses no device has claimed still
			// format.
			componentNames = new string[256];
			for (int i = 0; i < componentNames.Length; i++)
			{
				componentNames[i] = "?";
			}

			buffer = new byte[BUFFER_SIZE];
			rcvdData = new byte[BUFFER_SIZE];
			rcvdBytesCount = 0;

			registeredDevicesCount = 0;
			firstScheduledTicketNo = 0;

			// turn OFF Mini Display Controller PIC33 of mini printer
			SendMessage(new byte[] { 0xF8, 0x11, 0x00, 0x00 }, "all");

            // SendMessage above only queues, so calling it before the port exists works; the
            // telegram goes out on a later RunDeviceAfter.
            if (modbusCfg.DebugLevel == DebugMode.None) 
            {
                string prefix = @"COM";
                string comPort = prefix + modbusCfg.ComPortNr.ToString();

                serialPort = new SerialPort(
                    comPort,
                    modbusCfg.BaudRate,
                    modbusCfg.Parity,
                    modbusCfg.DataBits,
                    modbusCfg.StopBits);

                serialPort.Handshake = modbusCfg.Handshake;
                serialPort.Open();
                log.FatalFormat("{0} initialized: {1}", Name, this);
            }
            else
            {
                serialPort = null; 
                log.FatalFormat("{0} simulated: {1}", Name, this);
            }
		}

		/// <summary>
		/// Tickets are handed out as 0, 1, 2 … in call order. The count never decreases.
		/// </summary>
		public int RegisterForPolling()
		{
			registeredDevicesCount++;
			return registeredDevicesCount - 1;
		}

		/// <summary>
		/// Accepts tickets from firstScheduledTicketNo up to RegTelegramsPerSecond-1 beyond it,
		/// wrapping past the end. With 5 devices and first=4, the first clause accepts ticket 4 and
		/// the second accepts tickets below 4+2-5=1, that is ticket 0.
		/// </summary>
		public bool IsMyTurn(int ticketNr)
		{
			return (ticketNr >= firstScheduledTicketNo && ticketNr < firstScheduledTicketNo + RegTelegramsPerSecond)
				|| (ticketNr < (firstScheduledTicketNo + RegTelegramsPerSecond - registeredDevicesCount));
		}

		public void SendMessage(byte modbusAddress, byte function, UInt16 dataAddress, UInt16 dataCount, string meno)
		{
			// Layout is address, function, data address high then low byte, count high then low
			// byte, and two bytes that start as zero before the CRC update. For example,
			// dataAddress 0x0102 becomes 0x01, 0x02.
			byte[] message = new byte[] {
				modbusAddress,
				function,
				(byte)(dataAddress / 256),
				(byte)(dataAddress % 256),
				(byte)(dataCount / 256),
				(byte)(dataCount % 256), 
				0,
				0
			};
			Telegram.UpdateTelegramCRC(message);

			telegramsToSend.Enqueue(new TelegramMeno(message, meno));
		}
		public void SendMessage(byte [] message, string meno)
		{
			Telegram.UpdateTelegramCRC(message);
			telegramsToSend.Enqueue(new TelegramMeno(message, meno));
		}

		/// <summary>
		/// Queues the bytes exactly as given, without the CRC update the other overloads apply.
		/// </summary>
		public void SendMessageGroch(byte [] message, string meno)
		{
			telegramsToSend.Enqueue(new TelegramMeno(message, meno));
		}

		public void RunDeviceBefore()
		{
			if (registeredDevicesCount > 0)
			{
				// Moves the window by 2 modulo the device count. With 5 devices it goes
				// 0→2→4→1→3→0.
				firstScheduledTicketNo = (firstScheduledTicketNo + RegTelegramsPerSecond) % registeredDevicesCount;
			}

                if (modbusCfg.DebugLevel == DebugMode.None && serialPort != null && serialPort.IsOpen)
                {
					// read message
					int bytesToRead = serialPort.BytesToRead;
					if (bytesToRead > 0)
					{
						// Reads at most BUFFER_SIZE bytes. The copy loop below stops when rcvdData
						// is full, so bytes that do not fit are not kept.
						bytesToRead = serialPort.Read(buffer, 0, Math.Min(bytesToRead, BUFFER_SIZE));
						int j;
						j = 0;
						while (j < bytesToRead && rcvdBytesCount < BUFFER_SIZE)
						{
							rcvdData[rcvdBytesCount] = buffer[j];
							j++;
							rcvdBytesCount++;
						}
						string comment = string.Format("[{0}] received {1}", Name, Telegram.LogTelegram("", buffer, 0, bytesToRead));
						log.Debug(comment);
					}
                }

                int startIx = 0;
                int endIx = 0;

                do
                {
                    bool foundTelegram = false;

                    // check for telegrams for LCD
                    if (startIx + 28 <= rcvdBytesCount && rcvdData[startIx] == 13 && rcvdData[startIx + 1] == 10 && rcvdData[startIx + 3] == 28 && rcvdData[startIx + 5] == 2)
                    {

                        // Candidate frame of 28 bytes with fixed marker bytes at offsets 0, 1, 3
                        // and 5. Its last byte must equal the low 8 bits of the sum of the first
                        // 27 bytes.
                        int crc = 0;
                        for (int i = startIx; i < startIx + 27; i++)
                        {
                            crc += rcvdData[i];
                        }
                        if (rcvdData[startIx + 27] == (crc & 0xff))
                        {
                            byte[] message = new byte[28];
                            for (int j = 0; j < 28; j++)
                            {
                                message[j] = rcvdData[startIx + j];
                            }
                            receivedTelegrams[0].Enqueue(message);
                            string comment = string.Format("[{0}] received message from [{1}] {2} queue size={3}", Name, componentNames[0], Telegram.LogTelegram("", message), receivedTelegrams[0].Count);
                            log.Debug(comment);
                            startIx += 28;
                            endIx = startIx;
                            foundTelegram = true;
                        }
                    }

                    // Tries lengths from MinTelegramLen upward, so the shortest span with a valid
                    // CRC at startIx is taken as a telegram. Its first byte picks the receive
                    // queue.
                    for (int telegramlen = MinTelegramLen; telegramlen <= rcvdBytesCount - startIx; telegramlen++)
                    {
                        if (Telegram.VerifyTelegramCRC(startIx, rcvdData, telegramlen))
                        {
                            byte[] message = new byte[telegramlen];
                            for (int i = 0; i < telegramlen; i++)
                            {
                                message[i] = rcvdData[startIx + i];
                            }
                            int address = message[0];
                            receivedTelegrams[address].Enqueue(message);
                            string comment = string.Format("[{0}] received message from [{1}] {2} queue size={3}", Name, componentNames[address], Telegram.LogTelegram("", message), receivedTelegrams[address].Count);
                            log.Debug(comment);
                            startIx += telegramlen;
                            endIx = startIx;
                            foundTelegram = true;
                        }
                    }

                    // With no match at this position, one byte is skipped so that parsing can pick
                    // up again after noise or a partial frame.
                    if (!foundTelegram)
                    {
                        startIx++;
                    }
                    
                } while (startIx <= rcvdBytesCount - MinTelegramLen);

			// shift telegramBytes
			for (int i = endIx; i < rcvdBytesCount; i++)
			{
				// Drops everything up to the end of the last telegram found, skipped bytes before
				// it included. If nothing matched, endIx is 0 and all bytes are kept for the next
				// call.
				rcvdData[i - endIx] = rcvdData[i];
			}
			rcvdBytesCount -= endIx;
		}

		public void RunDeviceAfter()
		{
			// Each instance records its own budget. Instance 0 reads the other instances' last
			// stored value, so it depends on them having run RunDeviceAfter first.
			telegramsToSendInThisTick = Math.Min(MaxTelegramsPerSecond, telegramsToSend.Count);

			if (modbusComponentIx == 0)		// first modbus sends also messages for other modbus components
			{
				int maxTelegramsToSend = telegramsToSendInThisTick;
				for (int i = 1; i < modbusComponentsCount; i++)
				{
					if (modbusComponents[i].telegramsToSendInThisTick > maxTelegramsToSend)
					{
						maxTelegramsToSend = modbusComponents[i].telegramsToSendInThisTick;
					}
				}

				// Round robin: each round sends at most one telegram per instance, then pauses 100
				// ms. Budgets of 3 and 1 give rounds of two writes, then one, then one.
				for (int iTelegram = 0; iTelegram < maxTelegramsToSend; iTelegram++)
				{
					for (int i = 0; i < modbusComponentsCount; i++)
					{
						if (iTelegram < modbusComponents[i].telegramsToSendInThisTick)
						{
							modbusComponents[i].WriteOneMessageToSerialPort();
						}
					}
					System.Threading.Thread.Sleep(100);
				}
			}
		}

		private void WriteOneMessageToSerialPort()
		{
			// Removes the telegram before writing, so a failed open in WriteMessageToSerialPort
			// does not put it back in the queue.
			TelegramMeno message = telegramsToSend.Dequeue();
			WriteMessageToSerialPort(message.Telegram, message.Meno, telegramsToSend.Count);
		}

		public void StopDevice()
		{
			// On stop, the budget is the whole queue rather than MaxTelegramsPerSecond, so
			// instance 0 sends everything still queued before the port closes.
			telegramsToSendInThisTick = telegramsToSend.Count;

			if (modbusComponentIx == 0)		// first modbus sends also messages for other modbus components
			{
				int maxTelegramsToSend = telegramsToSendInThisTick;
				for (int i = 1; i < modbusComponentsCount; i++)
				{
					if (modbusComponents[i].telegramsToSendInThisTick > maxTelegramsToSend)
					{
						maxTelegramsToSend = modbusComponents[i].telegramsToSendInThisTick;
					}
				}

				System.Threading.Thread.Sleep(100);

				for (int iTelegram = 0; iTelegram < maxTelegramsToSend; iTelegram++)
				{
					for (int i = 0; i < modbusComponentsCount; i++)
					{
						if (iTelegram < modbusComponents[i].telegramsToSendInThisTick)
						{
							modbusComponents[i].WriteOneMessageToSerialPort();
						}
					}
					System.Threading.Thread.Sleep(100);
				}
			}

			if (serialPort != null && serialPort.IsOpen)
			{
				serialPort.Close();
			}
			// Setting the port to null makes WriteMessageToSerialPort build a new SerialPort if
			// anything is written later.
			serialPort = null;
		}

		public void StopDevice2()
		{
		}

		public void WriteMessageToSerialPort(byte [] message, string meno, int queueCount)
		{
            if (modbusCfg.DebugLevel == DebugMode.None)
            {

                // Opens the port on demand when it was closed or cleared. If creating or opening
                // it throws, the method returns without writing or logging.
                if (serialPort == null || !serialPort.IsOpen)
                {
                    try
                    {
                        if (serialPort == null)
                        {
		                    string prefix = @"COM";
		                    string comPort = prefix + modbusCfg.ComPortNr.ToString();
		                    serialPort = new SerialPort(
		                        comPort,
		                        modbusCfg.BaudRate,
		                        modbusCfg.Parity,
		                        modbusCfg.DataBits,
		                        modbusCfg.StopBits);
                        }

                        serialPort.Handshake = modbusCfg.Handshake;
                        serialPort.Open();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }

                serialPort.Write(message, 0, message.Length);
            }
            // The log line is written in simulated mode too, which is the only trace of outgoing
            // telegrams when no port exists.
            string comment = Telegram.LogTelegram(string.Format("[{0}] sending message to [{1}] ", Name, meno), message);
			log.Debug(comment);
		}
    }

}
