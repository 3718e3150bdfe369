using System;

namespace MELSAVIA.Boxes
{
    /// <summary>Box of DateTime</summary>
    public class DateTimeBox : IBox
    {
        private DateTime val;
        private string name;
        private Boolean valid;

        public DateTime Val { get { return val; } set { val = value; valid = true; } }
        public string Name { get { return name; } set { name = value; } }
        public Boolean Valid { get { return valid; } }

        /// <summary>Empty constructor</summary>
        public DateTimeBox()
        {
            // MinValue marks the empty state; valid stays false until Val is assigned.
            val = DateTime.MinValue;
        }

        /// <summary>Value constructor</summary>
        public DateTimeBox(DateTime val)
        {
            // A box built with a value reports Valid as true.
            this.val = val;
            valid = true;
        }

        /// <summary>Invalidate value</summary>
        public void Clear()
        {
            val = DateTime.MinValue;
            valid = false;
        }

        /// <summary>Calculate duration between two timestamps</summary>
        public static double DurationSec(DateTimeBox start, DateTimeBox end)
        {
            if (start == null || end == null) return 0;
            // TimeSpan subtraction gives negative seconds when end is before start; validity of
            // either box is not checked.
            return (end.Val - start.Val).TotalSeconds;
        }

        /// <summary>
        /// Validate value
        /// No edit control without minimum 2 values
        /// </summary>
        /// <param name="strVal">Raw string value</param>
        /// <returns>Value is valid</returns>
        public bool ValidateParam(string strVal) => false;

        /// <summary>
        /// Parse value and update box when valid
        /// No edit control without minimum 2 values
        /// </summary>
        /// <param name="strVal">Raw value</param>
        public void UpdateParam(string strVal) { }

        /// <summary>Deep copy</summary>
        public DateTimeBox Clone()
        {
            return new DateTimeBox
            {
                name = name,
                val = val,
                valid = valid
            };
        }
    }
}
