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
    }
}
