/*
 * Drives an older Mettler Toledo style serial balance. RunDeviceBefore, called from the device
 * cycle, collects the balance's reply text and turns it into a mass, a measurement state and a
 * timestamp on the BalanceDev fields that the operations read. Replies are parsed only while a
 * measurement is Busy. Each complete CRLF-terminated reply then ends in Valid, Overload or Failed,
 * which lets the next command go out. Zeroing is carried out with the tare command. The factory
 * creates these components together with their default configuration, their editor and their
 * database-backed configuration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.IO.Ports;
using Common;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Boxes;

namespace MELSAVIA.Rig.MettlerToledo.Standard
{
    public class BalanceOld : BalanceDev, IScale
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(BalanceOld));
        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, Cfg.ToString());
        }

        public BalanceOld()
            : base()
        {
        }

        public BalanceOld(IComponentCfg cfg)
            : base(cfg)
        {
        }

        /// <summary>
        /// This balance is zeroed by taring, so ZeroOp ends up sending the tare command.
        /// </summary>
        public override void SendZeroWhenStableCmd()
        {
            base.SendTaraCmd();
        }

        public override void RunDeviceBefore()
        {
            base.RunBefore();

            // Dry run skips the serial port entirely and reports a fixed valid mass stamped with
            // the current state-machine time.
            if (balanceCfg.DebugLevel == DebugMode.DryRun)
            {
                mass = 123.456;
                msrmntState = MsrmntState.Valid;
                msrmntTimeStamp = StateMachine.Time;
                return;
            }

            if (serialPort == null)
            {
                log.ErrorFormat("{0} - RunDevice() - serial port closed", Name);
                return;
            }

            log.DebugFormat("{0} - RunDeviceBefore()", Name);

            // Nothing is parsed unless a command is waiting for its reply; the state stays as the
            // last reply left it.
            if (msrmntState != MsrmntState.Busy)
            {
                return;
            }

            // Activity returns to Idle here for immediate measurements, letting operations that
            // wait for an idle balance send their next command.
            if (Activity == Activity.ImmediateMeasurement)
            {
                Activity = Activity.Idle;
            }

            // ReadExisting returns only what has arrived so far, so a reply may come in pieces
            // across cycles; the pieces collect in stringBuilder until a CRLF ends them.
            string stringReceived = serialPort.ReadExisting();

            if (stringReceived != null && stringReceived.Length > 0)
            {
                log.DebugFormat("{0} - RunDevice() received {1}", Name, stringReceived);
                stringBuilder.Append(stringReceived);


                // Only a CRLF-terminated buffer is parsed; the timestamp marks the cycle in which
                // the full reply was seen.
                if (stringBuilder.ToString().EndsWith("\r\n"))
                {
                    msrmntTimeStamp = StateMachine.Time;

                    string strTmp = stringBuilder.ToString();

                    string strTmp2;
                    // Repeats the replacement until the length stops changing, so any run of
                    // spaces shrinks to one; e.g. "S S      12.345 g\r\n" becomes "S S 12.345
                    // g\r\n".
                    while (true)
                    {
                        strTmp2 = strTmp.Replace("  ", " ");
                        if (strTmp2.Length == strTmp.Length)
                        {
                            break;
                        }
                        strTmp = strTmp2;
                    }

                    // Drops the trailing CRLF and splits the reply into fields; the example above
                    // gives S, S, 12.345, g. A leading space would make the first field empty, so
                    // it would match no branch below.
                    string[] arrStr = (strTmp2.Substring(0, strTmp2.Length - 2)).Split(' ');

                    // Fewer than two fields gives no usable reply.
                    if (arrStr.Length < 2)
                    {
                        msrmntState = MsrmntState.Failed;
                        log.WarnFormat("{0} - Balance response = {1}, Unexpected error !!!", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"));
                        return;
                    }
                    else if (arrStr[0] == "Z")
                    {
                        // Only the two-field form Z A counts as success and sets mass to 0; any
                        // other Z reply fails.
                        if (arrStr.Length == 2 && arrStr[1] == "A")
                        {
                            mass = 0.0;
                            msrmntState = MsrmntState.Valid;
                            log.InfoFormat("{0} - Balance response = {1}", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"));
                        }
                        else
                        {
                            msrmntState = MsrmntState.Failed;
                            log.WarnFormat("{0} - Balance response = \"{1}\", error !!!", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"));
                        }
                        return;
                    }
                    else if (arrStr[0] == "S")
                    {
                        // The S and D statuses both carry a value and a unit; the value is parsed
                        // into mass with the invariant culture and converted from the reported
                        // unit. If the parse fails, TryParse has already set mass to 0 before the
                        // later branches run.
                        if (arrStr.Length == 4 && arrStr[1] == "S" && Double.TryParse(arrStr[2], NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out mass))
                        {
                            mass = Units.ConvertFrom(ParseUnit(arrStr[3]), mass);
                            msrmntState = MsrmntState.Valid;
                            log.InfoFormat("{0} - Balance response = {1}, Mass = {2}", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"), mass);
                        }
                        else if (arrStr.Length == 4 && arrStr[1] == "D" && Double.TryParse(arrStr[2], NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out mass))
                        {
                            mass = Units.ConvertFrom(ParseUnit(arrStr[3]), mass);
                            msrmntState = MsrmntState.Valid;
                            log.InfoFormat("{0} - Balance response = {1}, Mass = {2}", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"), mass);
                        }
                        else if (arrStr.Length == 2 && arrStr[1] == "-")
                        {
                            mass = 0.0;
                            msrmntState = MsrmntState.Failed;
                            log.InfoFormat("{0} - Balance response = {1}, Mass = {2}", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"), mass);
                        }
                        else if (arrStr.Length == 2 && arrStr[1] == "+")
                        {
                            mass = this.Capacity;
                            msrmntState = MsrmntState.Overload;
                            log.InfoFormat("{0} - Balance response = {1}, Overload", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"));
                        }
                        else if (arrStr.Length >= 2 && arrStr[1] == "I")
                        {
                            mass = balanceCfg.Capacity;
                            msrmntState = MsrmntState.Overload;
                            log.InfoFormat("{0} - Balance response = {1}, Overload", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"), mass);
                        }
                        else
                        {
                            msrmntState = MsrmntState.Failed;
                            log.WarnFormat("{0} - Balance response = \"{1}\", Overload or and unexpected error !!!", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"));
                        }
                        return;
                    }
                    else if (arrStr[0] == "T")
                    {
                        if (arrStr.Length == 4 && arrStr[1] == "S" && Double.TryParse(arrStr[2], NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out mass))
                        {
                            mass = Units.ConvertFrom(ParseUnit(arrStr[3]), mass);
                            msrmntState = MsrmntState.Valid;
                            log.InfoFormat("{0} - Balance response = {1}, Mass = {2}", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"), mass);
                        }
                        else if (arrStr.Length >= 2 && arrStr[1] == "I")
                        {
                            mass = mass = balanceCfg.Capacity;
                            msrmntState = MsrmntState.Overload;
                            log.InfoFormat("{0} - Balance response = {1}, Overload", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"), mass);
                        }
                        else
                        {
                            msrmntState = MsrmntState.Failed;
                            log.WarnFormat("{0} - Balance response = \"{1}\", Overload or and unexpected error !!!", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"));
                        }
                        return;
                    }
                    else if (arrStr[0] == "U")
                    {
                        // U A is the only successful U reply, and it changes no mass.
                        if (arrStr.Length == 2 && arrStr[1] == "A")
                        {
                            msrmntState = MsrmntState.Valid;
                            log.InfoFormat("{0} - Balance response = \"{1}\"", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"));
                        }
                        else
                        {
                            msrmntState = MsrmntState.Failed;
                            log.WarnFormat("{0} - Balance response = \"{1}\", Unexpected error !!!", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"));
                        }
                        return;
                    }
                    else if (arrStr[0] == "SI")
                    {
                        if (arrStr.Length >= 2 && arrStr[1] == "I")
                        {
                            mass = balanceCfg.Capacity;
                            msrmntState = MsrmntState.Overload;
                            log.WarnFormat("{0} - Balance response = \"{1}\", Overload.", Name, strTmp.Replace("\r", "<cr>").Replace("\n", "<lf>"));
                        }
                    }

                    // A reply that matches none of the above fails, so later commands are accepted.
                    if (msrmntState == MsrmntState.Busy)
                    {
                        msrmntState = MsrmntState.Failed;
                    }

                }
            }
        }

        /// <summary>
        /// Hides the base SetUnitsOp with new, so only calls made through a BalanceOld-typed
        /// reference reach this version.
        /// </summary>
        public new IOperation SetUnitsOp(Unit units)
        {
            return new SetUnitsOp(this, units);
        }
    }

    /// <summary>
    /// Registered under the class name below; every component it builds is a BalanceOld using the
    /// BalanceCfg configuration and editor.
    /// </summary>
    public class BalanceOldFactory : IComponentFactory
    {
        public string ClassName
        {
            get
            {
                return "MettlerToledoBalanceOld";
            }
        }

        public override string ToString()
        {
            return this.ClassName;
        }

        public int MaxCount { get { return 5; } }

        public IComponent DummyComponent()
        {
            return new BalanceOld();
        }

        public IComponent GetComponent(IComponentCfg cfg, IList<IComponent> components)
        {
            return new BalanceOld(cfg);
        }

        public IComponentCfg DefaultConfig()
        {
            return new BalanceCfg(this);
        }

        public IComponentCfgCtrl CreateCfgCtrl()
        {
            return new BalanceCfgCtrl();
        }

        /// <summary>
        /// Unlike GetComponent, this casts the configuration to BalanceCfg first, so another
        /// configuration type throws InvalidCastException.
        /// </summary>
        public IComponent ComponentFromCmpntCfg(IComponentCfg config, IList<IComponent> components)
        {
            return new BalanceOld((BalanceCfg)config);
        }

        public IComponentCfg CmpntCfgFromCmpntEntity(Config.Entities.Component component)
        {
            // Rebuilds the configuration from its database entity using BalanceCfg's serializer.
            return ComponentCfgBase.CreateFromDbEntity(
                        BalanceCfg.Serializer, component, this);
        }
    }
}
