using System;

/// <summary>Boxes</summary>
namespace MELSAVIA.Boxes
{
    /// <summary>Virtual box for measured values</summary>
    interface IBox
    {
        /// <summary>Unique name</summary>
        string Name { get; }

        /// <summary>Specifies whether the value has been set</summary>
        Boolean Valid { get; }

        ///<summary>Set value to default with Valid = false</summary>
        void Clear();

        /// <summary>
        /// Validate string value
        /// </summary>
        /// <param name="strVal">Raw string value</param>
        /// <returns>Value is valid</returns>
        Boolean ValidateParam(string strVal);

        /// <summary>
        /// Parse value and update box when valid
        /// </summary>
        /// <param name="strVal">Raw value</param>
        void UpdateParam(string strVal);
    }
}
