using System;

/// <summary>Boxes</summary>
namespace MELSAVIA.Boxes
{
    /// <summary>Box of int</summary>
    public class IntBox : IBox
    {
        private int val;
        private string name;
        private Boolean valid;
        public string Format;

        /// <summary>Value</summary>
        public int Val { get { if (!valid) return 0; else return val; } set { val = value; valid = true; } }
        /// <summary>Name</summary>
        public string Name { get { return name; } set { name = value; } }
        /// <summary>True if val has been set</summary>
        public Boolean Valid { get { return valid; } }
        /// <summary>Format extender</summary>
        public string FormatEx = "{0}";
        /// <summary>Invalid replacement</summary>
        public string FormatInvalid = "---";
        /// <summary>Limit low</summary>
        public float LimitLo = Int32.MinValue;
        /// <summary>Limit high</summary>
        public float LimitHi = Int32.MaxValue;

        /// <summary>Constructor</summary>
        public IntBox()
        {
        }

        /// <summary>Value constructor</summary>
        public IntBox(int val)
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
                return String.Format(FormatEx, Val);
            // Format gives the number text and FormatEx wraps it, for example Format "D4" and
            // FormatEx "{0} pcs" give "0042 pcs".
            return String.Format(FormatEx, Val.ToString(Format));
        }

        /// <summary>
        /// Validate string value
        /// </summary>
        /// <param name="strVal">Raw string value</param>
        /// <returns>Value is valid</returns>
        public Boolean ValidateParam(string strVal)
        {
            return int.TryParse(strVal, out int val) && val >= LimitLo && val <= LimitHi;
        }

        /// <summary>
        /// Parse value and update box when valid
        /// </summary>
        /// <param name="strVal">Raw value</param>
        public void UpdateParam(string strVal)
        {
            try
            {
                // int.Parse failures are swallowed, leaving the box unchanged.
                Val = int.Parse(strVal);
            }
            catch { }
        }

        /// <summary>Deep copy</summary>
        public IntBox Clone()
        {
            return new IntBox
            {
                name = name,
                val = val,
                valid = valid,
                Format = Format,
                FormatInvalid = FormatInvalid,
                FormatEx = FormatEx
            };
        }
    }
}
