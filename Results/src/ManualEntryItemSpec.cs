/*
 * Describes manual-entry items. A fixed catalog of specs pairs an item id, display text, quantity
 * and category with a delegate that parses typed text into a MeterTestRslt. GetItem hands out
 * clones from the static AllItems catalog, so callers can set Caption and Units without altering
 * it. ToStrArray and FromStrArray turn a list of items into "uid~caption~units" strings and back.
 * The Parse helpers report success through an out flag and return 0 or false on failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Common;
using System.Windows;
using Results.Entities;

namespace Results
{
    public class ManualEntryItemSpec // presents extra values for consideration
    {
        public readonly int Uid; // unique ID
        public readonly string Name; // Internal name
        public readonly string ToolTipText; // Hint for measurement meaning
        public readonly Quantity Quantity;
        public readonly ItemCategory Category;

        public string Caption; // Name to be displayed in the measurement record
        public Unit Units;

        public delegate bool UpdateDlgt(string str, MeterTestRslt meterTestRslt);
        /// <summary>
        /// May be null; Update then reports success without changing anything.
        /// </summary>
        private readonly UpdateDlgt updateDlgt;

        public static readonly IList<ManualEntryItemSpec> AllItems;

        /// <summary>
        /// The clone shares the update delegate and copies Caption and Units, so later changes to
        /// the copy's caption or units leave the original alone.
        /// </summary>
        public ManualEntryItemSpec Clone()
        {
            return new ManualEntryItemSpec((ItemID)Uid, Name, ToolTipText, Quantity, Category, updateDlgt)
            {
                Caption = Caption,
                Units = Units
            };
        }

        public bool Update(string str, MeterTestRslt meterTestRslt)
        {
            return updateDlgt == null || updateDlgt(str, meterTestRslt);
        }

        public static bool ParseBool(string str, out bool success)
        {
           bool res;
           success = bool.TryParse(str, out res);
           return res;
        }

        public static int ParseInt(string str, out bool success)
        {
            int res;
            success = int.TryParse(str, out res);
            return res;
        }

        /// <summary>
        /// Tries the current culture first, then the invariant culture, so both "1,5" and "1.5"
        /// parse on a comma-decimal system. Only a decimal point and a leading sign are allowed, so
        /// thousands separators fail. On failure the result is 0.
        /// </summary>
        public static float ParseFloat(string str, out bool success)
        {
            float res;
            success = float.TryParse(str, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, CultureInfo.CurrentCulture, out res) ||
                     float.TryParse(str, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out res);
            return res;
        }

        /// <summary>
        /// Unlike ParseFloat, no leading sign is allowed, so "-1.5" fails in both cultures and
        /// gives 0 with success false; the same current-then-invariant fallback applies.
        /// </summary>
        public static double ParseDouble(string str, out bool success)
        {
            double res;
            success = double.TryParse(str, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out res) ||
                     double.TryParse(str, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out res);
            return res;
        }


        #region Constructor

        public ManualEntryItemSpec(ItemID itemId, string name, string toolTipText, Common.Quantity quantity, Common.ItemCategory category, UpdateDlgt updateDlgt)
        {
            Uid = (int)itemId;
            Name = name;
            ToolTipText = toolTipText;
            Quantity = quantity;
            Category = category;
            this.updateDlgt = updateDlgt;
        }
        #endregion

        #region Static methods

        static ManualEntryItemSpec()
        {
            AllItems = new List<ManualEntryItemSpec>();
            // Each delegate writes the parsed value even when parsing fails, so a bad entry stores
            // 0 (or false) and returns false. The pressure and temperature items set the up and
            // down means to the same value, and both time items write TestTime.
            AllItems.Add(new ManualEntryItemSpec(ItemID.P_PMax_test_mean, string.Format("{0} PMax mean", Resources.Strings.VName_Press), "PMax test pressure", Common.Quantity.Pressure, Common.ItemCategory.Test, (text, mtr) => { bool success; mtr.TestRslt.PressUpMean = mtr.TestRslt.PressDownMean = ParseFloat(text, out success); return success; }));
            AllItems.Add(new ManualEntryItemSpec(ItemID.T_line_mean, string.Format("{0} LN ME", Resources.Strings.VName_Temp), Resources.Strings.Tooltip_T_ln_me, Common.Quantity.Temperature, Common.ItemCategory.Test, (text, mtr) => { bool success; mtr.TestRslt.TempUpMean = mtr.TestRslt.TempDownMean = ParseFloat(text, out success); return success; }));
            AllItems.Add(new ManualEntryItemSpec(ItemID.Test_time, Resources.Strings.T_s, "Test time", Common.Quantity.Time, Common.ItemCategory.Result, (text, mtr) => { bool success; mtr.TestTime = ParseDouble(text, out success); return success; }));
            AllItems.Add(new ManualEntryItemSpec(ItemID.PMax_test_time, "Pressure test time", "Pressure test time", Common.Quantity.Time, Common.ItemCategory.Result, (text, mtr) => { bool success; mtr.TestTime = ParseDouble(text, out success); return success; }));
            AllItems.Add(new ManualEntryItemSpec(ItemID.TestPassed, Resources.Strings.Test_passed, "Passed", Common.Quantity.PassedFailBool, Common.ItemCategory.Result, (text, mtr) => { bool success; mtr.Passed = ParseBool(text, out success); return success; }));
        }

        public static string[] ToStrArray(IList<ManualEntryItemSpec> items)
        {
            // A null list yields an empty array.
            int len = items != null ? items.Count : 0;
            string[] res = new string[len];
            for (int i = 0; i < len; i++)
            {
                if (items[i].Caption == null) items[i].Caption = string.Empty; // Just in case Replace() doesn't do it.
                // Tildes in the caption become newlines so that splitting on '~' always gives
                // three parts, and Units is written by enum name. Example: Uid 7, caption "a~b"
                // and Unit.None give "7~a\nb~None".
                res[i] = string.Format("{0}~{1}~{2}", items[i].Uid, items[i].Caption.Replace("~", "\n"), items[i].Units); // ItemSpec stored as string
            }
            return res;
        }

        public static IList<ManualEntryItemSpec> FromStrArray(string[] strArray)
        {
            IList<ManualEntryItemSpec> res = new List<ManualEntryItemSpec>();
            if (strArray != null)
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    // Strings without a '~' come from an older format that carried only a caption.
                    // They, unknown ids and any parse exception all give item 0 captioned
                    // "Prs.Err.", so the list keeps one entry per input string.
                    try
                    {
                        ManualEntryItemSpec item;
                        string[] s = strArray[i].Split('~');

                        // itemSpec Updated at Version  1.11.684.0
                        if (!strArray[i].Contains("~"))  // Old itemSpec format: "Prs.Err."
                        {
                            item = ManualEntryItemSpec.GetItem(0); // None
                            item.Caption = "Prs.Err.";
                            res.Add(item);
                        }
                        else if ((item = ManualEntryItemSpec.GetItem(int.Parse(s[0]))) != null)
                        {
                            // Restores the tildes that ToStrArray turned into newlines.
                            item.Caption = s[1].Replace("\n", "~");
                            item.Units = Unit.None;
                            // Matches the stored name against every Unit from None up to
                            // WPerMPerK; a name outside that range leaves Unit.None.
                            for (Unit unit = Unit.None; unit <= Unit.WPerMPerK; unit++)
                            {
                                if (unit.ToString().Equals(s[2]))
                                {
                                    item.Units = unit;
                                    break;
                                }
                            }
                            res.Add(item);
                        }
                        else
                        {
                            ManualEntryItemSpec itemErr = ManualEntryItemSpec.GetItem(0); // None
                            itemErr.Caption = "Prs.Err.";
                            res.Add(itemErr);
                        }
                    }
                    catch
                    {
                        ManualEntryItemSpec itemErr = ManualEntryItemSpec.GetItem(0); // None
                        itemErr.Caption = "Prs.Err.";
                        res.Add(itemErr);
                    }
                }
            }
            return res;
        }

        public static ManualEntryItemSpec GetItem(int uid)
        {
            foreach (ManualEntryItemSpec reading in AllItems)
            {
                // Returns a clone, so the catalog entry itself is never handed out; the first
                // match by Uid wins.
                if (reading.Uid == uid) return reading.Clone();
            }
            return null;
        }

        public static ManualEntryItemSpec GetItem(ItemID itemId)
        {
            return GetItem((int)itemId);
        }

        #endregion
        public override string ToString()
        {
            // Falls back to the ItemID name when no caption is set.
            return (!String.IsNullOrEmpty(Caption)) ? Caption : ((ItemID)Uid).ToString();
        }
    }
}
