using System;
using MELSAVIA.Rig;

/// <summary>Boxes</summary>
namespace MELSAVIA.Boxes
{
    /// <summary>Box of float</summary>
    public class FloatBox : IBox
    {
        private float val;
        private string name;
        private Boolean valid;
        public string Format;

        /// <summary>Value</summary>
        public float Val { get { if (!valid) return 0; else return val; } set { val = value; valid = true; } }
        /// <summary>Name</summary>
        public string Name { get { return name; } set { name = value; } }
        /// <summary>True if val has been set</summary>
        public Boolean Valid { get { return valid; } }
        /// <summary>Format extender</summary>
        public string FormatEx = "{0}";
        /// <summary>Invalid replacement</summary>
        public string FormatInvalid = "---";
        /// <summary>Factor to multiply value with (for ToString/ValidateParam)</summary>
        public float Factor = 1.0f;
        /// <summary>Limit low</summary>
        public float LimitLo = float.MinValue;
        /// <summary>Limit high</summary>
        public float LimitHi = float.MaxValue;

        /// <summary>Constructor</summary>
        public FloatBox()
        {
        }

        /// <summary>Value constructor</summary>
        public FloatBox(float val)
        {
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
            // Format is applied with ToString and the result is placed into FormatEx, unlike
            // DoubleBox, where Format replaces FormatEx.
            return String.Format(FormatEx, (Val * Factor).ToString(Format));
        }

        /// <summary>
        /// Validate string value
        /// </summary>
        /// <param name="strVal">Raw string value</param>
        /// <returns>Value is valid</returns>
        public Boolean ValidateParam(string strVal)
        {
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
                // Stores the value in internal units, for example "2.5" with Factor 10 gives 0.25.
                Val = strVal.ParseSFloat() / Factor;
            }
            catch { }
        }

        /// <summary>Deep copy</summary>
        public FloatBox Clone()
        {
            // The limits are not copied, so the clone allows the full float range.
            return new FloatBox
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
