/*
 * Holds one entry of a procedure list, together with the source it is resolved to for running. The
 * constructor resolves OPLeft and OPRight entries to themselves. Entries from any other source
 * start unresolved, and IsValid stays false until ResolvedSource and ResolvedName are both set.
 * GetSignature works out the one-letter side prefix that ToString puts before the item number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;

namespace MELSAVIA.UI
{
    public class ProcedureInfo
    {
        public readonly ProcedureSelection Source;
        public int ItemNr;
        public readonly string Name;
        public readonly string Signature;   // "L" for Left operator and sensors, "R" for Right operator and sensors, "" if not aplicable

        // work only for native procedures
        public string Variant;
        public IOrderInfo OrderInfo;
        public string Workflow;
        public string LaserMarking;

        public bool IsNative;
        public ProcedureSelection ResolvedSource;
        public string ResolvedName;

        public ProcedureInfo(ProcedureSelection source, int itemNr, string name, string signature = null, 
                                string variant = null, IOrderInfo orderInfo = null, string workflow = null, string laserMarking = null)
        {
            Source = source;
            ItemNr = itemNr;
            Name = name;
            // A null signature becomes empty, so ToString prints no side letter for it.
            Signature = (signature == null) ? string.Empty : signature;

            Variant = (variant == null) ? string.Empty : variant;
            OrderInfo = orderInfo;
            Workflow = workflow;
            LaserMarking = laserMarking;

            // Only these two sources count as native; for every other source ResolvedSource is
            // None and ResolvedName is empty until a caller fills them in.
            if (source == ProcedureSelection.OPLeft || source == ProcedureSelection.OPRight)
            {
                IsNative = true;
                ResolvedSource = source;
                ResolvedName = name;
            }
            else
            {
                IsNative = false;
                ResolvedSource = ProcedureSelection.None;
                ResolvedName = string.Empty;
            }
        }

        /// <summary>
        /// OLGA and ChineseTest get no letter, and OPRight always gets "R". Any other source gets
        /// "L" only when OPRight is also in allSources. For example, OPLeft with {OPLeft} gives "",
        /// and OPLeft with {OPLeft, OPRight} gives "L".
        /// </summary>
        public static string GetSignature(ProcedureSelection source, ICollection<ProcedureSelection> allSources)
        {
            switch (source)
            {
                case ProcedureSelection.OLGA: return "";
                case ProcedureSelection.ChineseTest: return "";
                default:
                    if (source == ProcedureSelection.OPRight)
                    {
                        return "R";
                    }
                    if (allSources == null || !allSources.Contains(ProcedureSelection.OPRight))
                    {
                        return "";
                    }
                    else
                    {
                        return "L";
                    }
            }
        }

        public bool IsValid
        {
            get
            {
                // Both parts are required: a resolved source with an empty name is still invalid.
                return (ResolvedSource != ProcedureSelection.None && !string.IsNullOrEmpty(ResolvedName));
            }
        }

        public override string ToString()
        {
            if (Source == ProcedureSelection.ChineseTest || Source == ProcedureSelection.OLGA)
            {
                return Name;
            }
            else // OPLeft or OPRight
            {
                // Used for every source except ChineseTest and OLGA; signature "R", item 3 and
                // name "X" give "R3  X", with two spaces before the name.
                return string.Format("{0}{1}  {2}", Signature, ItemNr, Name);
            }
        }
    }

}
