/*
 * Polls an ambient sensor over TCP for temperature, humidity and pressure, then publishes the
 * latest readings to process data and to operation boxes. RunDeviceAfter sends one request at
 * fixed points in every 20 time steps and records in state which quantity it expects. Later
 * RunDeviceBefore calls decode the reply according to that state and reset it to Idle. Initialize
 * must run first because it opens the connection. In simulate mode no socket is used, and the
 * fixed readings stay in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Net;
using System.Net.Sockets;

using log4net;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;
using Common;

namespace MELSAVIA.Rig.Network.Comet.Ambient
{
  using Boxes;

  public class Ambient : ComponentBase, IDevice, IOperation, MELSAVIA.Rig.GenericDevices.IAmbient
  {
    // Private fields

    private static readonly ILog log = LogManager.GetLogger(typeof(Ambient));

    private readonly AmbientCfg myCfg;
    private readonly IPAddress ipAddress;
    private TcpClient tcpClient;
    private NetworkStream networkStream;

    /// <summary>
    /// These are the last decoded readings, kept until a matching reply replaces them. Pressure is
    /// held so that 1000 times it gives the logged mbar figure.
    /// </summary>
    private double temperature;
    private double pressure;
    private double humidity;

    private int msrmntTimeStamp;

    private enum State
    {
      Idle = 0,
      WaitingForTemperature,
      WaitingForHumidity,
      WaitingForPressure
    };
    private State state;

    public override String ToString()
    {
      return String.Format("{0}({1})", ClassName, Cfg.ToString(-1));
    }

    // Constructor
    public Ambient() : base() { }
    /// <summary>
    /// cfg must be an AmbientCfg whose IPAddress parses, because an invalid address throws here
    /// rather than in Initialize.
    /// </summary>
    public Ambient(IComponentCfg cfg, IList<IComponent> components)
      : base(cfg)
    {
      myCfg = cfg as AmbientCfg;
      ipAddress = IPAddress.Parse(myCfg.IPAddress);


      log.Warn(this.ToString());
    }

    /// <summary>
    /// In simulate mode this seeds fixed readings: 20.0 C, 40.0 % and 1000 mbar. Otherwise Connect
    /// blocks until the device accepts the connection or throws.
    /// </summary>
    public override void Initialize()
    {
      if (myCfg.DebugLevel == DebugMode.SimulateDevice)
      {
        temperature = 20.0;
        humidity = 40.0;
        pressure = 1.0;
        msrmntTimeStamp = StateMachine.Time;
        log.FatalFormat("{0} - Device simulated", Name);
      }
      else
      {
        tcpClient = new TcpClient();
        tcpClient.Connect(ipAddress, myCfg.TcpPort);
        networkStream = tcpClient.GetStream();
        state = State.Idle;
        log.FatalFormat("{0} - Device successfully initialized", Name);
      }
    }
    public void RunDeviceBefore()
    {
      if (myCfg.DebugLevel == DebugMode.SimulateDevice || myCfg.DebugLevel == DebugMode.DetailedLogging)
      {
        msrmntTimeStamp = StateMachine.Time;
      }
      else
      {
        try
        {
          // This waits for a whole 11-byte reply. With fewer bytes buffered nothing is read, and
          // the bytes stay for the next call.
          int nrRecvBytes = tcpClient.Available;
          if (nrRecvBytes >= 11)
          {
            byte[] recvBytes = new byte[nrRecvBytes];
            networkStream.Read(recvBytes, 0, nrRecvBytes);
            log.Debug(Telegram.LogTelegram("Received ", recvBytes));
            // Only an 11-byte reply with the fixed header is accepted, and byte 1 is not compared.
            // Anything else, including two replies read together, is dropped and resets state to
            // Idle.
            if (nrRecvBytes == 11 && recvBytes[0] == 0 && recvBytes[2] == 0 && recvBytes[3] == 0 && recvBytes[4] == 0 && recvBytes[5] == 5 && recvBytes[6] == 1 && recvBytes[7] == 3 && recvBytes[8] == 2)
            {
              int value;
              switch (state)
              {
                case State.WaitingForTemperature:
                  // Bytes 9 and 10 form a big-endian value in tenths: 0x00 and 0xE7 give 231,
                  // which is 23.1 C.
                  value = 256 * recvBytes[9] + recvBytes[10];
                  temperature = ((double)value) / 10.0;
                  msrmntTimeStamp = StateMachine.Time;
                  log.InfoFormat("Ambient temperature = {0:F1} C", temperature);
                  state = State.Idle;
                  break;

                case State.WaitingForHumidity:
                  value = 256 * recvBytes[9] + recvBytes[10];
                  humidity = ((double)value) / 10.0;
                  msrmntTimeStamp = StateMachine.Time;
                  log.InfoFormat("Ambient humidity = {0:F1} %", humidity);
                  state = State.Idle;
                  break;

                case State.WaitingForPressure:
                  value = 256 * recvBytes[9] + recvBytes[10];
                  // Pressure uses ten-thousandths, so bytes 39 and 148 give 10132, stored as
                  // 1.0132 and logged as 1013 mbar.
                  pressure = ((double)value) / 10000.0;
                  msrmntTimeStamp = StateMachine.Time;
                  log.InfoFormat("Ambient pressure = {0:F0} mbar", 1000.0 * pressure);
                  state = State.Idle;
                  break;
              }
            }
            else
            {
              state = State.Idle;
            }
          }
          // This runs on every cycle even without a new reply, so process data is rewritten with
          // the cached values.
          UpdateProcessData(temperature, pressure, humidity);
          log.InfoFormat("Ambient: temperature = {0:F1} C, humidity = {1:F1} %, pressure = {2:F0} mbar", temperature, humidity, 1000.0 * pressure);
        }
        catch (Exception ex)
        {
          // The failure is logged and swallowed, so the cycle continues with the cached readings.
          DebugLevel = DebugMode.DetailedLogging;
          log.FatalFormat("Ambient: Serail port read failure : {0}", ex.Message);
          if (ex.InnerException != null)
          {
            log.FatalFormat("InnerMessage : {0}", ex.InnerException.Message);
          }
        }
      }
    }
    public void RunDeviceAfter()
    {
      if (myCfg.DebugLevel == DebugMode.SimulateDevice || myCfg.DebugLevel == DebugMode.DetailedLogging)
      {
        return;
      }
      try
      {
        byte[] sendBytes = null;
        // Time modulo 20 selects a request: 0 for temperature, 6 for humidity and 12 for pressure.
        // On the other 17 values nothing is sent. For example, Time 46 gives 6, which is humidity.
        switch (StateMachine.Time % 20)
        {
          case 00:
            state = State.WaitingForTemperature;
            // Each request has twelve bytes and ends in two 16-bit values, high byte first. Only
            // bytes 1 and 9 differ among the three requests.
            sendBytes = new byte[12] { 0, 0, 0, 0, 0, 6, 1, 3, ((48 >> 8) & 0xFF), (48 & 0xFF), ((1 >> 8) & 0xFF), (1 & 0xFF) };
            break;

          case 06:
            state = State.WaitingForHumidity;
            sendBytes = new byte[12] { 0, 2, 0, 0, 0, 6, 1, 3, ((49 >> 8) & 0xFF), (49 & 0xFF), ((1 >> 8) & 0xFF), (1 & 0xFF) };
            break;

          case 12:
            state = State.WaitingForPressure;
            sendBytes = new byte[12] { 0, 3, 0, 0, 0, 6, 1, 3, ((51 >> 8) & 0xFF), (51 & 0xFF), ((1 >> 8) & 0xFF), (1 & 0xFF) };
            break;
        }
        if (sendBytes != null)
        {
          log.Debug(Telegram.LogTelegram("Sending ", sendBytes));
          networkStream.Write(sendBytes, 0, sendBytes.Length);
        }
      }
      catch (Exception ex)
      {
        DebugLevel = DebugMode.DetailedLogging;
        log.FatalFormat("TCP/IP write error : {0}", ex.Message);
        if (ex.InnerException != null)
        {
          log.FatalFormat("InnerMessage : {0}", ex.InnerException.Message);
        }
      }
    }
    /// <summary>
    /// Stream and client are closed only outside simulate and detailed-logging modes.
    /// </summary>
    public void StopDevice()
    {
      if (myCfg.DebugLevel != DebugMode.SimulateDevice && myCfg.DebugLevel != DebugMode.DetailedLogging)
      {
        networkStream.Close();
        tcpClient.Close();
      }
    }

    public void StopDevice2()
    {
    }

    private void UpdateProcessData(double temperature, double pressure, double humidity)
    {
      ProcessData.AmbTemp.Val = temperature;
      ProcessData.AmbPress.Val = pressure;
      ProcessData.AmbHumi.Val = humidity;
    }

    #region IOperation implementation

    private DoubleBox tempBox;
    private DoubleBox pressureBox;
    private DoubleBox humiBox;

    /// <summary>
    /// This stores the target boxes and returns this instance, so a later call replaces the boxes
    /// used by Start and Run. A null box is skipped.
    /// </summary>
    public IOperation ReadAmbientOp(DoubleBox tempBox, DoubleBox pressureBox, DoubleBox humiBox)
    {
      this.tempBox = tempBox;
      this.pressureBox = pressureBox;
      this.humiBox = humiBox;

      return this;
    }
    #endregion

    #region Ambient Implementation

    public void Start()
    {
      if (tempBox != null)
      {
        tempBox.Val = temperature;
      }
      if (pressureBox != null)
      {
        pressureBox.Val = pressure;
      }
      if (humiBox != null)
      {
        humiBox.Val = humidity;
      }
    }
    /// <summary>
    /// This copies the cached readings and returns AmbientDone at once, without waiting for a fresh
    /// measurement.
    /// </summary>
    public Event Run()
    {
      if (tempBox != null)
      {
        tempBox.Val = temperature;
      }
      if (pressureBox != null)
      {
        pressureBox.Val = pressure;
      }
      if (humiBox != null)
      {
        humiBox.Val = humidity;
      }
      return Event.AmbientDone;
    }

    public void Stop()
    {

    }
    #endregion

  }
}
