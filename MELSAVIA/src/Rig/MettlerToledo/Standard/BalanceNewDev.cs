/*
 * Extends the balance driver for replies of the form command token, status token, then data, and
 * adds reading the serial number. SendGetSerialNumberCmd follows the base command pattern: refuse
 * while Busy, mark Busy, clear the buffer, write. The overridden RunDeviceBefore buffers the reply
 * the same way but parses this status-bearing format, storing the serial number alongside mass.
 * The inherited command methods and RunDeviceAfter drive the same poll cycle, and two operations
 * wrap serial-number reading and unit changes.
 */
using System;
using System.Globalization;

using Common;

using log4net;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.MettlerToledo.Standard
{
  public class BalanceNewDev : BalanceDev, IDevice, IScale
  {
    private static readonly ILog log = LogManager.GetLogger( typeof(BalanceNewDev) );

    public override String ToString()                               {return String.Format( "{0}({1})", ClassName, Cfg.ToString( -1 ) );}

    public String SerialNumber                                      {get {return serialNumber;}}
    /// <summary>
    /// Set only by a parsed I4 or IA reply or by NoHardware mode, and null until then.
    /// </summary>
    private String serialNumber;

    #region constructors

    public BalanceNewDev()
    {
    }

    public BalanceNewDev( MELSAVIA.Rig.Generic.IComponentCfg cfg ) : base( cfg )
    {
    }

    #endregion constructors


    // IComponent 

    public void SendGetSerialNumberCmd()
    {
      if( balanceCfg.DebugLevel == DebugMode.NoHardware )
        return;

      if( msrmntState == MsrmntState.Busy )
      {
        log.WarnFormat( "{0} - SendGetSerialNumberCmd() returns without getting the s/n because measurementState == MeasurementState.Busy", Name );
        return;
      }

      log.WarnFormat( "{0} - SendGetSerialNumberCmd() - \"I4\\r\\n\"", Name );
      msrmntState = MsrmntState.Busy;
      stringBuilder.Clear();
      // The reply is parsed by RunDeviceBefore below, which stores the serial number.
      serialPort.Write( "I4\r\n" );
    }


    #region  IDevice

    /// <summary>
    /// Same read-and-accumulate cycle as the base method; only the reply parsing differs, so any
    /// change to buffering must be made in both.
    /// </summary>
    public override void RunDeviceBefore()
    {
      RunBefore();

      if( balanceCfg.DebugLevel == DebugMode.NoHardware )
      {
        // NoHardware mode also reports a fixed serial number, so serial-number reads have a value
        // without a port.
        mass = 0.456;
        serialNumber = "1234567890";
        msrmntState = MsrmntState.Valid;
        msrmntTimeStamp = StateMachine.Time;
        return;
      }

      if( serialPort == null )
      {
        log.ErrorFormat( "{0} - RunDevice() - serial port closed", Name );
        return;
      }

      log.DebugFormat( "{0} - RunDeviceBefore()", Name );

      if( msrmntState != MsrmntState.Busy )
        return;

      if( Activity == Activity.ImmediateMeasurement )
        Activity = Activity.Idle;

      string responseStr = serialPort.ReadExisting();
      if( responseStr != null && responseStr.Length > 0 )
      {
        log.DebugFormat( "{0} - RunDevice() received {1}", Name, responseStr );
        stringBuilder.Append( responseStr );
        if( stringBuilder.ToString().EndsWith( "\r\n" ) ) // balance have finished the operation or failed its operation
        {
          msrmntTimeStamp = StateMachine.Time;
          string str = stringBuilder.ToString();
          // Same space collapsing as in the base class, so "S S     1.25 kg" splits into four
          // tokens.
          while( true )
          {
            string s = str.Replace( "  ", " " );
            if( s.Length == str.Length )
              break;
            str = s;
          }
          string[] strings = str.Substring( 0, str.Length - 2 ).Split( ' ' );

          // Every format handled below has a status as its second token, so a lone token is
          // treated as an error and ends parsing.
          if( strings.Length < 2 )
          {
            msrmntState = MsrmntState.Failed;
            log.WarnFormat( "{0} - Balance response = {1}, Unexpected error !!!", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ) );
            return;
          }

          // Example: I4 A "XYZ" gives the tokens I4, A and "XYZ", and Substring drops the first
          // and last characters, leaving XYZ. A serial number that contains a space splits into
          // extra tokens and sets Failed.
          if( strings[0] == "I4" || strings[0] == "IA" )
          {
            if( strings.Length == 3 && strings[1] == "A" && strings[2].Length >= 3 )
            {
              serialNumber = strings[2].Substring( 1, strings[2].Length - 2 );
              msrmntState = MsrmntState.Valid;
              log.WarnFormat( "{0} - Balance response = {1}, s/n = {2}", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ), serialNumber );
            }
            else
            {
              msrmntState = MsrmntState.Failed;
              log.WarnFormat( "{0} - Balance response = {1}, error !!!", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ) );
            }
          }
          else if( strings[0] == "Z" )
          {
            if( strings.Length == 2 && strings[1] == "A" )
            {
              mass = 0;
              msrmntState = MsrmntState.Valid;
              log.WarnFormat( "{0} - Balance response = {1}", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ) );
            }
            else
            {
              msrmntState = MsrmntState.Failed;
              log.WarnFormat( "{0} - Balance response = \"{1}\", error !!!", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ) );
            }
          }
          else if( strings[0] == "S" )
          {
            // Status S or D both count as Valid; e.g. "S S 1.25 kg" gives 1.25, converted from kg.
            if( strings.Length == 4 )
            {
              if( strings[1] == "S" || strings[1] == "D" )
              {
                // TryParse writes straight into mass. A token that fails to parse therefore sets
                // mass to 0 and falls through to the Failed branch below.
                if( Double.TryParse( strings[2], NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out mass ) )
                {
                  mass = Units.ConvertFrom( ParseUnit( strings[3] ), mass );
                  msrmntState = MsrmntState.Valid;
                  log.InfoFormat( "{0} - Balance response = {1}, Mass = {2}", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ), mass );
                  return;
                }
              }
            }
            // "S -" gives Failed, and "S +" or "S I" gives Overload; in all three cases the
            // previous mass is kept.
            if( strings.Length == 2 && strings[1] == "-" )
            {
              msrmntState = MsrmntState.Failed;
              log.InfoFormat( "{0} - Balance response = {1}, Mass = {2}", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ), mass );
              return;
            }
            if( strings.Length == 2 && strings[1] == "+" )
            {
              msrmntState = MsrmntState.Overload;
              log.InfoFormat( "{0} - Balance response = {1}, Overload", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ) );
            }
            else if( strings.Length >= 2 && strings[1] == "I" )
            {
              msrmntState = MsrmntState.Overload;
              log.InfoFormat( "{0} - Balance response = {1}, Overload", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ), mass );
              return;
            }
            else
            {
              msrmntState = MsrmntState.Failed;
              log.WarnFormat( "{0} - Balance response = \"{1}\", Overload or and unexpected error !!!", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ) );
            }
          }
          else if( strings[0] == "T" )
          {
            // Taring is accepted only with status S; "T I" sets mass to the configured Capacity
            // with Overload.
            if( strings.Length == 4 && strings[1] == "S" && Double.TryParse( strings[2], NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out mass ) )
            {
              mass = Units.ConvertFrom( ParseUnit( strings[3] ), mass );
              msrmntState = MsrmntState.Valid;
              log.WarnFormat( "{0} - Balance response = {1}, Mass = {2}", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ), mass );
            }
            else if( strings.Length >= 2 && strings[1] == "I" )
            {
              mass = mass = balanceCfg.Capacity;
              msrmntState = MsrmntState.Overload;
              log.WarnFormat( "{0} - Balance response = {1}, Overload", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ), mass );
            }
            else
            {
              msrmntState = MsrmntState.Failed;
              log.WarnFormat( "{0} - Balance response = \"{1}\", Overload or and unexpected error !!!", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ) );
            }
          }
          else if( strings[0] == "U" )
          {
            // "U A" is the only units reply that counts as success.
            if( strings.Length == 2 && strings[1] == "A" )
            {
              msrmntState = MsrmntState.Valid;
              log.InfoFormat( "{0} - Balance response = \"{1}\"", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ) );
            }
            else
            {
              msrmntState = MsrmntState.Failed;
              log.WarnFormat( "{0} - Balance response = \"{1}\", Unexpected error !!!", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ) );
            }
          }
          else if( strings[0] == "SI" && strings.Length >= 2 && strings[1] == "I" )
          {
            mass = balanceCfg.Capacity;
            msrmntState = MsrmntState.Valid;
            log.WarnFormat( "{0} - Balance response = \"{1}\", Overload.", Name, str.Replace( "\r", "<cr>" ).Replace( "\n", "<lf>" ) );
          }
        }
      }
    }

    #endregion IDevice

    #region Opa

    /// <summary>
    /// Overrides the base version, which returns null, so this model can read its serial number;
    /// the operation receives the caller's string by ref.
    /// </summary>
    public override IOperation GetSerNumOp( ref string serialNumber )
    {
      return new GetSerNumOp( this, ref serialNumber );
    }


    /// <summary>
    /// The "U A" reply to a units change is handled by RunDeviceBefore above.
    /// </summary>
    public IOperation SetUnitsOp( Unit units )
    {
      return new SetUnitsOp( this, units );
    }

    #endregion Opa
  }
}
