/*
 * Buffers bytes from a serial radio receiver, finds heartbeat and KPackE telegrams in them,
 * acknowledges each one and passes meter readings on to registered register readers and to the
 * entry form. Initialize must run first: it creates the reader list and the byte buffer, and it
 * opens the port only in CommsOnly debug mode. In any other mode the port stays null and both run
 * methods do nothing. Each run call reads what the port holds and consumes at most one telegram,
 * leaving any later bytes for the next call. IsRadioOn turns on the time of the last telegram
 * handled.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

using log4net;
using Common;
using MELSAVIA.Rig.Generic;
using GenericDevices = MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.RegisterReaders.KPackE.RegisterReader;

namespace MELSAVIA.Rig.RegisterReaders.KPackE.Radio
{
  public class Radio: ComponentBase, IDevice
  {
            private static readonly log4net.ILog log = log4net.LogManager.GetLogger( typeof (Radio) );

    private enum KPackE_Original
    {
      Repeated,                                                              // Sent twice, both with this value, ignored
      Original                                                               // Only sent once with this value, processed
    }

    /// <summary>
    /// Values come from the 3-bit field in bits 5 to 7 of frame byte 4, so only 0 to 7 can occur.
    /// </summary>
    private enum KPackE_Type
    {
      Reading,             // Meter reading message
      RSSI,                // Radio signal strength message
      Delta,               // Dynamic transmission message ( movement )
      SmartMeterEvent = 5, // Smart meter event message
      Event = 7
    }

    private static readonly byte[] Ack = new byte[]
    {
      0x06
    };

    private static readonly byte[] HartBeatTelegram = new byte[]
    {
      0x0a, 0x30, 0x30, 0x20, 0x4F, 0x4B, 0x41, 0x59, 0x20, 0x40, 0x0d
    };

    /// <summary>
    /// In DataFitFrame a zero byte is a wildcard and every nonzero byte must match. Byte 14 holds
    /// the checksum of bytes 2 to 13.
    /// </summary>
    private static readonly byte[] KPackETelegramFrame = new byte[]
    {
      0x02, 0x0F, 0x4D, 0x45, /* Header   */
      0x00, 0x00, 0x00, 0x00,
      0x00, 0x00, 0x00, 0x00,
      0x00, 0x03, 0x00, 0x0a,
      0x0d
    };

    /// <summary>
    /// Below this count (the heartbeat length) neither telegram can fit, so the scan is skipped.
    /// </summary>
    private static readonly int MinRcvdTlgrmLen = Math.Min( HartBeatTelegram.Length,
                                                            KPackETelegramFrame.Length );

    private static readonly int MaxRcvdTlgrmLen = Math.Max( HartBeatTelegram.Length,
                                                            KPackETelegramFrame.Length );


    private readonly RadioCfg radioCfg;
    private SerialPort serialPort;
    private DateTime   lastSerialPortWrite;
    private DateTime   lastTelegramReceived;
    /// <summary>
    /// Accumulates received bytes across calls until a telegram is found and removed from the
    /// front.
    /// </summary>
    private IList<byte> data;

    public IList<RegisterReader.RegisterReader> RegReaders;
    public GenericDevices.IReceivesDataFromRadio EntryForm;

    public override string ToString()
    {
      return string.Format( "{0}({1})", ClassName, Cfg.ToString( -1 ) );
    }

    public bool IsRadioOn()
    {
      // lastTelegramReceived is DateTime.MinValue after Initialize, so this is false until the
      // first telegram is handled.
      return DateTime.Now - lastTelegramReceived < new TimeSpan( 0 , 0 , 60 );    // Less than 60 seconds ago
    }

    public Radio( )
    {}

    public Radio( IComponentCfg cfg ) 
      : base( cfg )
    { 
      // Initialize reads radioCfg, so cfg must be a RadioCfg.
      radioCfg = cfg as RadioCfg;
    }

    public override void Initialize()
    {
      RegReaders = new List< RegisterReader.RegisterReader >();
      data = new List< byte >();

      lastTelegramReceived = DateTime.MinValue;

      if ( radioCfg.DebugLevel == DebugMode.CommsOnly )
      {
        string portName = "COM" + radioCfg.ComPortNr.ToString();
        serialPort = new SerialPort( portName, radioCfg.BaudRate, 
                                     radioCfg.Parity, radioCfg.DataBits, 
                                     radioCfg.StopBits );
        serialPort.Handshake = radioCfg.Handshake;
        serialPort.Open();
        log.FatalFormat( "{0} initialized: {1}", Name, this );
      }
      else
      {
        serialPort = null;
        log.FatalFormat( "{0} simulated: {1}", Name, this );
      }
    }

    public void Register( RegisterReader.RegisterReader regReader )
    {
      RegReaders.Add( regReader );
    }

    public void Unregister( RegisterReader.RegisterReader regReader )
    {
      RegReaders.Remove( regReader );
    }

    /// <summary>
    /// Writes to serialPort directly, so it needs the port opened by Initialize.
    /// </summary>
    public void SendAcknowledgeNow()
    {
      serialPort.Write( Ack, 0, Ack.Length );
      lastSerialPortWrite = DateTime.Now;

      string sLogMessage = Telegram.LogTelegram( string.Format( "{0} - Sending message ", Name ), Ack, 0, -1 );
      log.Debug( sLogMessage );
    }

    public void RunDeviceBefore()
    {
      if ( serialPort != null )
      {
        ReadDataFromSerialPort();
      }
    }

    
    public void RunDeviceAfter()
    {
      if ( serialPort != null )
      {
        ReadDataFromSerialPort();
      }
    }

    private void ReadDataFromSerialPort()
    {
      int nBytesToRead = serialPort.BytesToRead;

      if ( nBytesToRead > 0 )
      {
        byte[] buffer = new byte[ nBytesToRead ];

        serialPort.Read( buffer, 0, nBytesToRead );

        string sLogMessage = Telegram.LogTelegram( string.Format( "{0} received ", Name ), 
                                                   buffer, 0, -1 );
        log.Debug( sLogMessage );

        foreach ( byte b in buffer )
        {
          data.Add( b );
        }
      }

      if ( data.Count >= MinRcvdTlgrmLen )
      {
        // The last offsets leave too few bytes for a KPackE frame, so DataFitFrame rejects them
        // there, but a heartbeat can still match.
        for ( int offset = 0; offset <= data.Count - MinRcvdTlgrmLen; offset++ )
        {
          // The && short-circuits, so SubArray runs only once the full 17-byte frame fits and
          // bytes offset+2 to offset+13 exist.
          if ( DataFitFrame( data, offset, KPackETelegramFrame ) &&
               data[ offset + 14 ] == Telegram.CalculateTelegramChecksum( SubArray( data, offset + 2, 12 ) ) )
          {
            KPackE_Type type = ( KPackE_Type ) ( ( data[ offset + 4 ]  >> 5 ) & 7 );
            // repeated and original are read from bits 4 and 0 of byte 4.
            int repeated     = ( data[ offset + 4 ]  & 16 );
            int original     = ( data[ offset + 4 ]  & 1 );
            // Builds a 36-bit count from bytes 5 to 8 and the high nibble of byte 9, which is why
            // it is a long.
            long reading     = ( ( ( ( ( ( ( ( ( data[ offset + 5 ] * 256 ) + data[ offset + 6 ] ) * 256 ) + data[ offset + 7 ] ) * 256 ) 
                                  + data[ offset + 8 ] ) * 16 ) + ( ( data[ offset + 9 ] >> 4 ) & 15 ) ) );
            // The low nibble of byte 9 and bytes 10 and 11 give a 20-bit number. For example,
            // 0x2A, 0x00, 0x05 give 0xA0005 = 655365, and the 2 goes to the reading.
            int serialNr     = ( ( ( ( ( data[ offset + 9 ] & 15 ) * 256 ) + data[  offset + 10 ] ) * 256 ) + data[ offset + 11 ] );
            int checksum     = data[ offset + 12 ];

            string messageEntryFormat;

            if ( type == KPackE_Type.Reading )
            {
              string sSerialNr = serialNr.ToString();
              foreach ( RegisterReader.RegisterReader regReader in RegReaders )
              {
                // Matches by the decimal string form, and only the first matching reader is
                // updated.
                if ( regReader.SerialNr == sSerialNr )
                {
                  regReader.WMStateReceived( (int) reading );
                  // The entry form gets the count multiplied by the reader's LtrsPerPulse, not the
                  // raw count.
                  EntryForm.WMStateReceived( sSerialNr, reading * regReader.LtrsPerPulse );
                  break;
                }
              }
            }
            lastTelegramReceived = DateTime.Now;

            SendAcknowledgeNow();

            // Removes any unmatched bytes before the frame as well as the frame. At offset 3, 20
            // bytes are dropped.
            for ( int i = 0; i < offset + KPackETelegramFrame.Length; i++ )
            {
              data.RemoveAt( 0 );
            }
            if ( type == KPackE_Type.Reading )
            {
              messageEntryFormat = string.Format( "{0} processed KPackE telegram: s/n = {1} reading = {2}", 
                                                  Name, serialNr, reading );
            }
            else
            {
              messageEntryFormat = string.Format( "{0} processed KPackE telegram: s/n = {1} {2}", 
                                                  Name, serialNr, type );
            }

            log.Info( messageEntryFormat );
            // Stops after one telegram. Any further telegrams already buffered wait for the next
            // call.
            break;
          }
          else
          {
            // Reached only when no KPackE frame with a valid checksum starts at this offset.
            if ( DataFitFrame( data, offset, HartBeatTelegram ) )
            {
              lastTelegramReceived = DateTime.Now;

              SendAcknowledgeNow();

              // As with KPackE frames, leading unmatched bytes are discarded along with the
              // heartbeat.
              for ( int i = 0; i < offset + HartBeatTelegram.Length; i++ )
              {
                data.RemoveAt( 0 );
              }
              string sLogString = string.Format( "{0} processed HartBeat telegram", 
                                                 Name );
              log.Debug( sLogString );
              break;
            }
          }
        }
      }

      string sItemCountLogMessage = string.Format( "{0}: {1} unprocessed bytes in the data buffer", 
                                                   Name, data.Count );
      log.Debug( sItemCountLogMessage );
    }

    private bool DataFitFrame( IList<byte> data, int offset, byte[] telegramFrame )
    {
      // Returns false when fewer bytes remain after offset than the frame's length, which keeps
      // the indexing below in range.
      if ( data.Count - offset < telegramFrame.Length )
        return false;

      for ( int i = 0; i < telegramFrame.Length; i++ )
      {
        // Because zero means "any byte", a frame can never demand a literal zero.
        if ( telegramFrame[ i ] != 0 &&
             telegramFrame[ i ] != data[ i + offset ] )
          return false;
      }

      return true;
    }

    public static byte[] SubArray( IList< byte > data, int index, int length )
    {
      // If the range runs past the data, it returns a one-byte zero array instead of throwing.
      if ( data.Count < index + length )
      {
        return new byte[ 1 ];
      }

      byte[] result = new byte[ length ];

      for ( int i = 0; i < length; i++ )
      {
        result[ i ] = data[ index + i ];
      }

      return result;
    }

    public void StopDevice()
    {
      // Does nothing in simulated mode, where serialPort is null.
      if  ( serialPort != null &&
            serialPort.IsOpen )
      {
        serialPort.Close();
      }
    }

    public void StopDevice2()
    {}
  }
}
