using System;
using MELSAVIA.Rig;

/// <summary>Boxes</summary>
namespace MELSAVIA.Boxes
{
    /// <summary>Box of double</summary>
    public class DoubleBox : IBox
    {
        private double val;
        private string name;
        private Boolean valid;
        public string Format;

        /// <summary>Value</summary>
        public double Val { get { if (!valid) return 0; else return val; } set { val = value; valid = true; } }
        /// <summary>Name</summary>
        public string Name { get { return name; } set { name = value; } }
        /// <summary>True if val has been set</summary>
        public Boolean Valid { get { return valid; } }
        /// <summary>Format extender</summary>
        public string FormatEx = "{0}";
        /// <summary>Invalid replacement</summary>
        public string FormatInvalid = "---";
        /// <summary>Factor to multiply value with (for ToString/ValidateParam)</summary>
        public double Factor = 1.0;
        /// <summary>Limit low</summary>
        public double LimitLo = Double.MinValue;
        /// <summary>Limit high</summary>
        public double LimitHi = Double.MaxValue;

        /// <summary>Constructor</summary>
        public DoubleBox()
        {
        }

        /// <summary>Value constructor</summary>
        public DoubleBox(double val)
        {
            // Goes through the property so the box becomes valid.
            Val = val;
        }

        /// <summary>Invalidate value</summary>
        public void Clear()
        {
            val = 0;
            valid = false;
        }

        /// <summary>Return value as string</summary>
        /// <returns>Result</returns>
        public override string ToString()
        {
            if (!valid)
                return FormatInvalid;
            if (Format == null)
                return String.Format(FormatEx, Val * Factor);
            // A custom Format replaces FormatEx entirely and gets the factored value, for example
            // Val 0.5, Factor 1000 and "{0:F0} ms" give "500 ms".
            return String.Format(Format, Val * Factor);
        }

        /// <summary>
        /// Validate string value
        /// </summary>
        /// <param name="strVal">Raw string value</param>
        /// <returns>Value is valid</returns>
        public Boolean ValidateParam(string strVal)
        {
            // The input is in display units, so it is divided by Factor before the limit check.
            // Parsing is float, so precision is lower than double.
            return strVal.TryParseSFloat(out float val) && val / Factor >= LimitLo && val / Factor <= LimitHi;
        }

        /// <summary>
        /// Parse value and update box when valid
        /// </summary>
        /// <param name="strVal">Raw value</param>
        public void UpdateParam(string strVal)
        {
            try
            {
                // A failed parse is swallowed and the previous value and validity stay as they
                // were.
                Val = strVal.ParseSFloat() / Factor;
            }
            catch { }
        }

        /// <summary>Deep copy</summary>
        public DoubleBox Clone()
        {
            // LimitLo and LimitHi are not copied; a clone falls back to the full double range.
            return new DoubleBox
            {
                name = name,
                val = val,
                valid = valid,
                Format = Format,
                FormatInvalid = FormatInvalid,
                FormatEx = FormatEx,
                Factor = Factor
            };
        }
    }
}
