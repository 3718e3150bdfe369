/*
 * Asks WMI for every Win32_Printer instance and, for the one whose name matches, turns a bad
 * extended status or a detected error into an ApplicationException. A healthy printer, or one that
 * is absent, returns silently. The two nested enums hold the numeric codes of those two
 * Win32_Printer properties. Their member names, with underscores shown as spaces, become the text
 * of the exception message.
 */
using System;
using System.Management;

namespace MELSAVIA.Rig.Output.Printers
{
    public static class PrinterStatus
    {
        /// <summary>
        /// Names are compared lower-cased, so "Label" and "LABEL" match the same printer. If no
        /// name matches, the loop ends and nothing is thrown.
        /// </summary>
        public static void GetStatus(string printerName)
        {
            var mos = new ManagementObjectSearcher("SELECT * FROM Win32_Printer");
            foreach (ManagementObject mo in mos.Get())
            {
                if (mo["Name"].ToString().ToLower() != printerName.ToLower()) continue;
                // WMI values are read as text, parsed as int and narrowed to ushort before the
                // enum cast. A code outside the enum still casts and prints as its number.
                var xstatus = (ExtendedPrinterStatus)(ushort)int.Parse(mo["ExtendedPrinterStatus"].ToString());
                // Only these five states fail here. States such as Busy, Paused or Printing go on
                // to the error-state check.
                if (xstatus == ExtendedPrinterStatus.Other || xstatus == ExtendedPrinterStatus.Unknown ||
                    xstatus == ExtendedPrinterStatus.Offline || xstatus == ExtendedPrinterStatus.Error || xstatus == ExtendedPrinterStatus.Not_Aavailable)
                {
                    throw new ApplicationException(string.Format("Printer '{0}' state is '{1}'",
                        printerName, xstatus.ToString().Replace('_', ' ')));
                }
                var estate = (DetectedErrorState)(ushort)int.Parse(mo["DetectedErrorState"].ToString());
                // Only No_Error lets the search continue, so Unknown and Other count as errors.
                // Door_Open, for example, gives "error state is 'Door Open'".
                if (estate == DetectedErrorState.No_Error) continue;
                throw new ApplicationException(string.Format("Printer '{0}' error state is '{1}'",
                    printerName, estate.ToString().Replace('_', ' ')));
            }
        }

        public enum DetectedErrorState : ushort
        {
            Unknown = 0,
            Other = 1,
            No_Error = 2,
            Low_Paper = 3,
            No_Paper = 4,
            Low_Toner = 5,
            No_Toner = 6,
            Door_Open = 7,
            Jammed = 8,
            Offline = 9,
            Service_Requested = 10,
            Output_Bin_Full = 11
        }

        public enum ExtendedPrinterStatus : ushort
        {
            Other = 1,
            Unknown = 2,
            Idle = 3,
            Printing = 4,
            Warming_Up = 5,
            Stopped_Printing = 6,
            Offline = 7,
            Paused = 8,
            Error = 9,
            Busy = 10,
            Not_Aavailable = 11,
            Waiting = 12,
            Processing = 13,
            Initialization = 14,
            Power_Save = 15,
            Pending_Deletion = 16,
            IO_Active = 17,
            Manual_Feed = 18
        }

        public static bool IsOnline(string printerName, out string message)
        {
            message = string.Empty;
            return true;
        }

    }
}
