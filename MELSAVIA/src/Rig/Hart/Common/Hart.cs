/*
 * Drives a HART serial line. Outgoing telegrams get a 0xFF preamble and are written at least 500
 * ms apart. Incoming bytes are gathered until a whole reply is present, then checked and sorted
 * into queues by short address. Initialize must run first, because it creates the queues and opens
 * the port. RunDeviceBefore parses input and RunDeviceAfter sends at most one waiting telegram per
 * call. With a debug level other than None no port is opened: writes and reads are skipped, but
 * send timing and logging still run.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Common;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Hart.Common
{
    public class Hart : ComponentBase, IDevice, IComponent, IHart
    {
        private static readonly ILog log =
            LogManager.GetLogger(typeof(Hart));

        private readonly HartCfg hartCfg;
        /// <summary>
        /// Null when simulated or before Initialize; every use checks it first.
        /// </summary>
        private SerialPort serialPort;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first telegram is written at once.
        /// </summary>
        private DateTime lastSerialPortWrite;
        /// <summary>
        /// One queue per value of the low four bits of a short-frame address byte; consumers read
        /// replies from here by address.
        /// </summary>
        private Queue<byte[]>[] receivedTelegrams;
        private Queue<byte[]> telegramsToSend;
        /// <summary>
        /// The start of a reply whose rest has not arrived yet; the next read appends to it.
        /// </summary>
        private byte[] pendingData;

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString(-1));
        }

        public Queue<byte[]>[] ReceivedTelegrams
        {
            get { return receivedTelegrams; }
        }

        public Hart()
        {
        }

        public Hart(IComponentCfg cfg)
            : base(cfg)
        {
            // Null if cfg is not a HartCfg, and Initialize reads hartCfg, so this component needs
            // a HartCfg.
            hartCfg = cfg as HartCfg;
            log.Warn(ToString());
        }

        public override void Initialize()
        {
            telegramsToSend = new Queue<byte[]>();
            pendingData = new byte[0];
            // Sixteen queues cover every result of the four-bit mask used in ParseReceivedData.
            receivedTelegrams = new Queue<byte[]>[16];
            for (int i = 0; i < receivedTelegrams.Length; i++)
            {
                receivedTelegrams[i] = new Queue<byte[]>();
            }

            if (hartCfg.DebugLevel == DebugMode.None)
            {
                //initialize serial port
                string serialPortName = "COM" + hartCfg.ComPortNr;
                // ComPortNr 3 gives "COM3". If Open throws, Initialize stops before the success
                // log.
                serialPort = new SerialPort(serialPortName, hartCfg.BaudRate, hartCfg.Parity,
                    hartCfg.DataBits, hartCfg.StopBits);
                serialPort.Handshake = hartCfg.Handshake;
                serialPort.Open();

                log.FatalFormat("{0} - Device successfully initialized", Name);
            }
            else
            {
                serialPort = null;
                log.FatalFormat("{0} - Device simulated", Name);
            }
        }

        public void RunDeviceBefore()
        {
            ParseReceivedData();
        }

        public void RunDeviceAfter()
        {
            // Sends one queued telegram per call, and only once more than 500 ms have passed since
            // the last write, so a backlog drains one telegram about every 500 ms while the loop
            // keeps calling.
            if (telegramsToSend.Count > 0 &&
                DateTime.Now - lastSerialPortWrite > new TimeSpan(0, 0, 0, 0, 500))
            {
                this.WriteMessageToSerialPort(telegramsToSend.Dequeue());
            }
        }

        public void StopDevice()
        {
            if (serialPort != null && serialPort.IsOpen)
                serialPort.Close();
        }

        public void StopDevice2()
        {
        }

        public void SendMessage(int preambLen, byte[] message)
        {
            Telegram.UpdateTelegramChecksum(message);

            //add preamble
            byte[] message2 = new byte[message.Length + preambLen];
            // Example: preambLen 5 and an 8-byte message give 13 bytes, with 0xFF in positions 0
            // to 4 and the message in 5 to 12.
            int i;
            for (i = 0; i < preambLen; i++)
            {
                message2[i] = 0x0FF;
            }
            for (i = preambLen; i < preambLen + message.Length; i++)
            {
                message2[i] = message[i - preambLen];
            }

            // Within 500 ms of the last write, or behind older queued telegrams, the telegram is
            // queued instead, and RunDeviceAfter sends it later.
            if (telegramsToSend.Count == 0 &&
                DateTime.Now - lastSerialPortWrite > new TimeSpan(0, 0, 0, 0, 500))
            {
                this.WriteMessageToSerialPort(message2);
            }
            else
            {
                telegramsToSend.Enqueue(message2);
                // The log shows the message without its preamble.
                log.Debug(Telegram.LogTelegram(
                    string.Format("{0} - Enqueueing message ", Name), message, 0, -1));
            }
        }

        public void WriteMessageToSerialPort(byte[] message)
        {
            if (serialPort != null && serialPort.IsOpen)
                serialPort.Write(message, 0, message.Length);

            // Updated even with no open port, so simulated sending keeps the same 500 ms spacing.
            lastSerialPortWrite = DateTime.Now;

            log.Debug(Telegram.LogTelegram(
                string.Format("{0} - Sending message ", Name), message, 0, -1));
        }

        private void ParseReceivedData()
        {
            // check preamble - min 3 pcs of 0xFF
            // check address and command - must be 06 or 86
            // check status (bit 7 alway 1, other bits = no error)

            if (serialPort != null && serialPort.IsOpen)
            {
                // Reads what has arrived so far behind the start of a reply kept from the last call.
                int bytesRead = serialPort.BytesToRead;
                // When nothing has arrived, pendingData stays as it is for the next call.
                if (bytesRead > 0)
                {
                    byte[] receivedData = new byte[pendingData.Length + bytesRead];
                    Array.Copy(pendingData, receivedData, pendingData.Length);
                    serialPort.Read(receivedData, pendingData.Length, bytesRead);
                    // From here bytesRead is the length of the whole buffer, including the part
                    // kept from before.
                    bytesRead = receivedData.Length;

                    // find preamble
                    int preambLen = 0;
                    // Counts the leading 0xFF bytes; the first other byte ends the preamble.
                    for (int i = 0; i < bytesRead; i++)
                    {
                        if (receivedData[i] != 0x0FF)
                            break;

                        preambLen++;
                    }

                    int realTelLen = bytesRead - preambLen;
                    // A reply still arriving (its preamble alone, or fewer bytes than the delimiter,
                    // address, command, byte count, data and checksum take) is kept for the next call.
                    int addrLen = (realTelLen > 0 && receivedData[preambLen] == (byte)Mark.LongFrameSlave2Master) ? 5 : 1;
                    // addrLen is 5 for a long frame and 1 otherwise. The first length test must
                    // come first, because the byte count is read only once delimiter, address,
                    // command and byte count are present. Example: a preamble of 5, a short frame
                    // and a byte count of 4 need 1 + 4 + 4 = 9 bytes after the preamble, so with 7
                    // the buffer waits. With fewer than three 0xFF bytes nothing waits, and the
                    // data goes on to be rejected.
                    if (realTelLen == 0 || (preambLen >= 3 && (realTelLen < addrLen + 3 ||
                        realTelLen < addrLen + 4 + receivedData[preambLen + addrLen + 2])))
                    {
                        pendingData = receivedData;
                        return;
                    }
                    // Cleared before validation, so rejected bytes are dropped rather than joined
                    // to the next read.
                    pendingData = new byte[0];

                    // A reply is accepted only with at least three preamble bytes, a valid
                    // checksum, a slave-to-master short or long delimiter, and the top bit set in
                    // the byte after the delimiter.
                    if (preambLen >= 3 && realTelLen >= 4 &&
                        Telegram.VerifyTelegramChecksum(preambLen, receivedData) &&
                        (receivedData[preambLen] == (byte)Mark.ShortFrameSlave2Master || receivedData[preambLen] == (byte)Mark.LongFrameSlave2Master) &&
                        (receivedData[preambLen + 1] & 0x80) == 0x80)
                    {
                        // parse data into messages  and store to message queues
                        byte[] message = new byte[realTelLen];
                        // Copies everything after the preamble, so message starts with the
                        // delimiter.
                        for (int i = preambLen; i < bytesRead; i++)
                            message[i - preambLen] = receivedData[i];

                        if (message[0] == (byte)Mark.ShortFrameSlave2Master)
                        {
                            // Example: address byte 0x82 gives 0x82 & 0x0F = 2, so the reply goes
                            // to queue 2; addresses with the same low four bits share a queue.
                            int address = message[1] & 0x0F;
                            receivedTelegrams[address].Enqueue(message);

                            log.Debug(string.Format("{0} - {1} address={2} preambLen={3} count={4}",
                                Name, Telegram.LogTelegram("Valid telegram received: ", message, 0, -1),
                                address, preambLen, receivedTelegrams[address].Count));
                        }
                        else
                        {
                            // Long-frame replies are only logged and never queued.
                            log.Debug(Telegram.LogTelegram(
                                string.Format("{0} - Telegram with long address received ", Name), receivedData, 0, -1));
                        }
                    }
                    else
                    {
                        // log data
                        log.Debug(Telegram.LogTelegram(
                            string.Format("{0} - Invalid data received ", Name), receivedData, 0, -1));
                    }
                }
            }
        }
    }
}
