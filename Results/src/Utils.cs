/*
 * Small helpers for the results code: bench id lookups, text forms of error flags and pass state,
 * and copying counter readings into test and batch results.
 */
using System;
using System.Text;
using Common;
using Results.Entities;

namespace Results
{
    public static class Utils
    {
        public static string GetTestName(string name, int repeats, int repetitionNr)
        {
            return Common.Utils.GetTestName(name, repeats, repetitionNr);
        }
        public static int BenchIdOracle2Asc(int benchIdOracle)
        {
            // Ids 4 to 14 map to fixed numbers, labelled by bench name; any other id returns 0.
            switch (benchIdOracle)
            {
                case 4: return 35; // WR9
                case 5: return 33; // WR10
                case 6: return 34; // WR11
                case 7: return 29; // PT7
                case 8: return 36; // WR13
                case 9: return 37; // WR15
                case 10: return 38; // WR14
                case 11: return 39; // WR18
                case 12: return 40; // WR19
                case 13: return 41; // WR20
                case 14: return 42; // WR21
            }
            return 0; 
        }

        public static string BenchNameFromOracleBenchID(int id)
        {
            // Uses the same ids as BenchIdOracle2Asc; an unmapped id gives an empty string.
            switch (id)
            {
                case 4: return "WR9"; 
                case 5: return "WR10"; 
                case 6: return "WR11"; 
                case 7: return "PT7"; 
                case 8: return "WR13"; 
                case 9: return "WR15"; 
                case 10: return "WR14"; 
                case 11: return "WR18"; 
                case 12: return "WR19"; 
                case 13: return "WR20"; 
                case 14: return "WR21"; 
                default: return String.Empty;
            }
        }

        /* gets state string from the error flag bits */
        public static string ErrorFlagsStr(long errorFlags)
        {
            StringBuilder res = new StringBuilder();
            // Checks bits 0 to 62, and each set bit i becomes "E" followed by i + 1. Example:
            // errorFlags 5 (bits 0 and 2) gives "E1 E3"; TrimEnd drops the trailing space, and 0
            // gives an empty string.
            for (int i = 0; i < 63; i++)
            {
                if ((errorFlags & (1L << i)) != 0)
                {
                    res.Append("E");
                    res.Append(i + 1);
                    res.Append(" ");
                }
            }
            return res.ToString().TrimEnd();
        }

        public static string PassedColorStr(bool passed, bool useRedGreenColor)
        {
            // Returns "text|colour"; without red/green colouring both states use White.
            return useRedGreenColor ? passed ? "OK|Green" : "NOK|Red" : passed ? "OK|White" : "NOK|White";
        }

        public static void GetCounterStates(TestRslt tstRslt, int[] counters)
        {
            if (tstRslt != null)
            {
                // Counters 1 to 5 come from array slots 0 to 4; a null or short array sets the
                // missing counters to 0.
                tstRslt.Counter1 = (counters != null && counters.Length >= 1) ? counters[0] : 0;
                tstRslt.Counter2 = (counters != null && counters.Length >= 2) ? counters[1] : 0;
                tstRslt.Counter3 = (counters != null && counters.Length >= 3) ? counters[2] : 0;
                tstRslt.Counter4 = (counters != null && counters.Length >= 4) ? counters[3] : 0;
                tstRslt.Counter5 = (counters != null && counters.Length >= 5) ? counters[4] : 0;
            }
        }

        public static void GetCounterStates(Batch batch, int[] counters)
        {
            if (batch != null)
            {
                // The batch takes slots 5 to 9 as counters 6 to 10, so one array can feed both
                // overloads.
                batch.Counter6 = (counters != null && counters.Length >= 6) ? counters[5] : 0;
                batch.Counter7 = (counters != null && counters.Length >= 7) ? counters[6] : 0;
                batch.Counter8 = (counters != null && counters.Length >= 8) ? counters[7] : 0;
                batch.Counter9 = (counters != null && counters.Length >= 9) ? counters[8] : 0;
                batch.Counter10 = (counters != null && counters.Length >= 10) ? counters[9] : 0;
            }
        }

    }
}
