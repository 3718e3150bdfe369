using System;

namespace Common
{
    /// <summary>
    /// Small helpers the parts share.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The name of one run of a test: the plain name for a test run once, else the name with
        /// the run and the count, e.g. "Q3 (2/3)".
        /// </summary>
        public static string GetTestName(string name, int repeats, int repetitionNr)
        {
            return repeats == 1 ? name : string.Format("{0} ({1}/{2})", name, repetitionNr, repeats);
        }

        /// <summary>
        /// A fixed-point format ("F&lt;decimals&gt;") that shows the value with the given count of
        /// significant digits, e.g. 3 digits: 123.4 gives "F0", 1.234 gives "F2", 0.01234 gives
        /// "F4". Zero is given digits - 1 decimals; no format has fewer than 0 decimals.
        /// </summary>
        public static string SignificantDigitsToFmt(double value, int digits)
        {
            double magnitude = Math.Abs(value);
            int decimals = digits - 1;
            if (magnitude > 0 && !double.IsInfinity(magnitude) && !double.IsNaN(magnitude))
                decimals = digits - 1 - (int)Math.Floor(Math.Log10(magnitude));
            return "F" + Math.Max(0, decimals);
        }

        /// <summary>
        /// The value with the given count of significant digits (SignificantDigitsToFmt), e.g.
        /// 5 digits: 0.0123456 gives "0.012346", 12345.67 gives "12346".
        /// </summary>
        public static string ToNiceString(this double value, int significantDigits)
        {
            return value.ToString(SignificantDigitsToFmt(value, significantDigits));
        }

        /// <summary>
        /// The names of the flows of a water meter tested by a test profile: Q1..Q4 (Italic) for
        /// the Q3 profiles, Qmin/Qt/Qn/Qmax (English) for the Qn profiles, Qp/Qi
        /// (AccofROMApproach) for the composite one. A hybrid profile names the main meter's type
        /// first and the auxiliary meter's second (aux). Every other profile uses Q1..Q4.
        /// </summary>
        public static FlowNames ProfileType2FlowNames(ProfileType type, bool aux)
        {
            switch (type)
            {
                case ProfileType.Type_Qn:
                case ProfileType.Type_HybridSimqnmeter_Qn:
                    return FlowNames.English;
                case ProfileType.Type_HybridSimq3meter_Qn:
                    return aux ? FlowNames.English : FlowNames.Italic;
                case ProfileType.Type_HybridSimqnmeter_Q3:
                    return aux ? FlowNames.Italic : FlowNames.English;
                case ProfileType.Type_HybridSimcomposite_Qp:
                    return FlowNames.AccofROMApproach;
                default:
                    return FlowNames.Italic;
            }
        }
    }
}
