/*
 * Holds the catalogue of printable result items for a tested water meter, together with the text
 * formatting helpers those items share. A static constructor registers one template per item in
 * AllItems. Each template pairs an ItemID with a delegate that reads a value from a WaterMeter,
 * its batch or one of its test results and turns it into text. Callers get working copies through
 * GetItem or FromStrArray, set per-column options such as caption, test id, units, format,
 * precision, width and alignment, and call Print, which runs the delegate and pads the text.
 * ToStrArray and FromStrArray save and restore those options as '~'-separated strings, and two
 * items read the static TableRowNr and TableColumnNr when printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Results.Entities;
using Results.Resources;

namespace Results
{
    /// <summary>
    /// One printable column or field: fixed identity and metadata set by the constructor, plus
    /// mutable display options that each copy may change independently. The templates in AllItems
    /// are shared by all callers, so settings are meant to be applied to clones, not to the
    /// registered instances.
    /// </summary>
    public class WMeterRsltItemSpec
    {
        /// <summary>
        /// Signature of the value extractors registered in the static constructor: meter, test id,
        /// target units, format string and precision string in, finished text out. Print supplies
        /// the last four arguments from the item's own fields, so one delegate serves every column
        /// configuration of the same item.
        /// </summary>
        public delegate String PrintDlgt(WaterMeter waterMeterResult, string testID, Unit units, string format, string precision);

        /// <summary>
        /// Numeric value of the ItemID this item was built from; it is the key written first by
        /// ToStrArray and looked up by GetItem and FromStrArray.
        /// </summary>
        public readonly int                 Uid;
        /// <summary>
        /// Legacy textual key derived from the ItemID name in the constructor; FromStrArray matches
        /// saved strings that contain no '~' against it.
        /// </summary>
        public readonly String              OldUid;
        public readonly String              Name;
        public readonly String              ToolTipText;
        public readonly Quantity            Quantity;
        public readonly ItemCategory        Category;
        /// <summary>
        /// Caption stays null after construction, so ToString falls back to the ItemID name until a
        /// caption is assigned.
        /// </summary>
        public String                       Caption = null;
        /// <summary>
        /// Default test id passed to the delegate by the one-argument Print; items that read
        /// per-test data yield empty text when no test result matches it.
        /// </summary>
        public String                       TestID = null;
        /// <summary>
        /// Target unit handed to FormatDbl, which converts the stored value into it; (Unit)0 is
        /// what FromStrArray also falls back to when the saved unit name matches no enum value.
        /// </summary>
        public Unit                         Units = (Unit)0;
        /// <summary>
        /// Interpretation depends on the item: a composite format string for FormatStr, FormatInt
        /// and FormatDbl, a '~'-separated list for FormatBool, FormatThreeState and FormatEnum, or
        /// the literal output text for the String item.
        /// </summary>
        public String                       Format = null;
        /// <summary>
        /// Empty means each item's own default precision, such as "V4" or "F0", is used by
        /// FormatDbl.
        /// </summary>
        public String                       Precision = null;
        /// <summary>
        /// Minimum output length in characters; 0 disables padding in Print, and longer text is
        /// never truncated.
        /// </summary>
        public int                          Width = 0;
        public Alignment                    Alignment = Common.Alignment.Left;
        /// <summary>
        /// Carried through Clone, ToStrArray and FromStrArray only; Print does not read it.
        /// </summary>
        public bool                         Merge = false;
        /// <summary>
        /// Extractor fixed at construction; Clone passes the same delegate to the copy, so all
        /// copies of an item share it.
        /// </summary>
        private readonly PrintDlgt          printDlgt = null;

        /// <summary>
        /// Rebuilds the item through the constructor with the same identity, metadata and delegate,
        /// then copies every display option. The constructor recomputes OldUid from the ItemID, so
        /// the copy has the same legacy key.
        /// </summary>
        public WMeterRsltItemSpec Clone()
        {
            // The object initializer runs after the constructor, so these values overwrite the
            // empty defaults the constructor assigns to Format, Precision and TestID.
            return new WMeterRsltItemSpec((ItemID)Uid, Name, ToolTipText, Quantity, Category, printDlgt)
            {
                Caption = this.Caption,
                TestID = this.TestID,
                Units = this.Units,
                Format = this.Format,
                Precision = this.Precision,
                Width = this.Width,
                Alignment = this.Alignment,
                Merge = this.Merge
            };
        }

        /// <summary>
        /// Prints using the item's own TestID; use the two-argument overload to render the same
        /// column for a different test.
        /// </summary>
        public String Print(WaterMeter waterMeterResult)
        {
            return Print(waterMeterResult, TestID);
        }

        /// <summary>
        /// Runs the delegate with the given test id and the item's Units, Format and Precision,
        /// then pads the text to Width according to Alignment. Any exception raised while
        /// extracting or formatting, such as a null sub-object in the meter data or a format string
        /// with a bad placeholder, is swallowed and yields an empty string, so one failing column
        /// never stops a whole row from printing.
        /// </summary>
        public String Print(WaterMeter waterMeterResult, string testId)
        {
            try
            {
                // Format and Precision may be null here on items restored from legacy keys; the
                // shared helpers treat null like empty.
                String s = printDlgt(waterMeterResult, testId, Units, Format, Precision);
                if (s == null)
                    s = String.Empty;
                int l = s.Length;
                // Padding only happens for a positive Width larger than the text; a negative Width
                // can never exceed the length, so it behaves like 0.
                if (Width != 0 && l < Width)
                {
                    if (Alignment == Common.Alignment.Left)
                        return s + (new String(' ', Width - l));
                    else if (Alignment == Common.Alignment.Right)
                        return (new String(' ', Width - l)) + s;
                    else
                    {
                        // Remaining space is split with the extra space on the right: Width 10 and
                        // text "abc" give h = 7, so 3 spaces before and 4 after.
                        int h = (Width - l);
                        return new String(' ', h / 2) + s + new String(' ', h - (h / 2)); // Center in case of odd number
                    }
                }
                else
                    return s;
            }
            catch (Exception)
            {
                // Padding is skipped on this path, so a failed column returns an empty string even
                // when Width is set.
                return String.Empty;
            }
        }

        /// <summary>
        /// Fixes the identity fields and the extractor, and starts the display options at empty
        /// strings rather than null so that Print and ToStrArray work on a freshly built item.
        /// Caption is left null on purpose for the ToString fallback.
        /// </summary>
        public WMeterRsltItemSpec(ItemID itemId, string name, string toolTipText, Quantity quantity, ItemCategory category, PrintDlgt printDlgt)
        {
            Uid = (int)itemId;
            // Turns the enum name into the legacy key: a double underscore becomes a slash and
            // each remaining underscore a space, so Pulse__liter gives "Pulse/liter" and Test_name
            // gives "Test name". The double underscore must be replaced first, otherwise it would
            // become two spaces.
            OldUid = itemId.ToString().Replace("__", "/").Replace('_', ' ');
            Name = name;
            ToolTipText = toolTipText;
            Quantity = quantity;
            Category = category;
            this.printDlgt = printDlgt;
            Format = String.Empty;
            Precision = String.Empty;
            TestID = String.Empty;
            Merge = false;
        }

        /// <summary>
        /// Convenience overload for items without a tool tip; ToolTipText is then null.
        /// </summary>
        public WMeterRsltItemSpec(ItemID itemId, string name, Quantity quantity, ItemCategory category, PrintDlgt printDlgt)
            : this(itemId, name, null, quantity, category, printDlgt)
        {
        }

        /// <summary>
        /// Registry of item templates, filled once by the static constructor. Field initializers
        /// run before the static constructor body, so the list already exists when entries are
        /// added. Lookups return clones, and when two entries share a Uid, GetItem returns the
        /// first one.
        /// </summary>
        public static readonly IList<WMeterRsltItemSpec> AllItems = new List<WMeterRsltItemSpec>();

        /// <summary>
        /// Shared across all items and threads; the Table_row_nr and Table_column_nr items read
        /// these at print time, so the caller sets them for each cell before calling Print.
        /// </summary>
        public static int TableRowNr = 0;
        public static int TableColumnNr = 0;

        /// <summary>
        /// Null value prints as empty. With a format the value becomes argument {0}, e.g. format
        /// "[{0}]" and value "A1" give "[A1]"; without a format the value is returned as is.
        /// </summary>
        public static string FormatStr(string format, string value)
        {
            String v = String.IsNullOrEmpty(value) ? String.Empty : value;
            return String.IsNullOrEmpty(format) ? v : String.Format(format, v);
        }

        /// <summary>
        /// Without a format the localized Yes or No text is used. Otherwise the format is split on
        /// '~': "OK~FAIL" prints "OK" for true and "FAIL" for false, while a single-token format
        /// such as "OK" prints "OK" for true and the localized No for false.
        /// </summary>
        public static string FormatBool(string format, bool value)
        {
            if (String.IsNullOrEmpty(format))
                return value ? Strings.Yes : Strings.No;
            else
            {
                // Split always returns at least one element, so s[0] exists even for a format with
                // no '~'.
                string[] s = format.Split(new char[] { '~' });
                return value ? s[0] : (s.Length >= 2 ? s[1] : Strings.No);
            }
        }

        /// <summary>
        /// Maps a three-state value to text. Without a format the enum's description text is used;
        /// with one, the tokens are taken in the order Passed, Fail, other.
        /// </summary>
        public static string FormatThreeState(string format, ThreeState value)
        {
            if (string.IsNullOrEmpty(format))
                return Common.GetDescription.ToDescription(value);
            else
            {
                String[] s = format.Split(new char[] { '~' });
                // Passed takes token 0, Fail token 1, and any other value token 2; missing tokens
                // fall back to the descriptions of Fail and Empty. With format "P~F", Passed gives
                // "P", Fail gives "F" and any other value the Empty description.
                return value == ThreeState.Passed ? s[0] : (value == ThreeState.Fail ? (s.Length >= 2 ? s[1] : Common.GetDescription.ToDescription(ThreeState.Fail)) : (s.Length >= 3 ? s[2] : Common.GetDescription.ToDescription(ThreeState.Empty)));
            }
        }

        /// <summary>
        /// Uses the integer as an index into the '~'-separated format: with "Idle~Run~Stop", 1
        /// gives "Run". Negative or too-large values, and every value when no format is given,
        /// print as the plain number.
        /// </summary>
        public static string FormatEnum(string format, int value)
        {
            if (String.IsNullOrEmpty(format))
                return value.ToString();
            else
            {
                string[] s = format.Split(new char[] { '~' });
                if (value >= 0 && value < s.Length)
                    return s[value];
                return value.ToString();
            }
        }

        /// <summary>
        /// Format receives the integer as {0}, so "{0:D4}" turns 7 into "0007"; an empty or null
        /// format prints the default ToString.
        /// </summary>
        public static string FormatInt(string format, int value)
        {
            return String.IsNullOrEmpty(format) ? value.ToString() : String.Format(format, value);
        }

        /// <summary>
        /// Single-value overload that uses the current culture for number formatting.
        /// </summary>
        public static string FormatDbl(Unit units, string format, string precisionOrEmpty, string dfltPrecision, double v)
        {
            return FormatDbl(units, format, precisionOrEmpty, dfltPrecision, v, System.Globalization.CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Converts a stored value into the requested unit and formats it. The precision is the
        /// explicit one or the item's default; a precision containing "V" is treated as "V" plus a
        /// digit count and replaced by a significant-digit format built by
        /// Common.Utils.SignificantDigitsToFmt for the converted value. Values within plus or minus
        /// float.Epsilon print as "0", inside the format if one is given.
        /// </summary>
        public static string FormatDbl(Unit units, string format, string precisionOrEmpty, string dfltPrecision, double v, System.Globalization.CultureInfo ci)
        {
            // Conversion happens before precision is chosen, so significant digits are counted on
            // the value in the target unit, not the stored one.
            double ve = Common.Units.ConvertTo(units, v);

            string precision = String.IsNullOrEmpty(precisionOrEmpty) ? dfltPrecision : precisionOrEmpty;
            // Substring(1) assumes the V is the first character: "V4" gives 4 digits. If the rest
            // does not parse, as with "V" alone, the precision string is passed to ToString
            // unchanged.
            if (precision.Contains("V"))
            {
                int digits;
                if (Int32.TryParse(precision.Substring(1), out digits))
                {
                    precision = Common.Utils.SignificantDigitsToFmt(ve, digits);
                }
            }

            if (String.IsNullOrEmpty(format))
            {
                // float.Epsilon is the smallest positive single, so this catches zero and negative
                // zero and skips the precision format for them, giving a plain "0".
                if (-float.Epsilon <= ve && ve <= float.Epsilon) return "0";
                else return ve.ToString(precision, ci);
            }
            else
            {
                // The format receives the number already as text, so numeric format specifiers
                // inside the braces have no effect; use Precision for digits.
                if (-float.Epsilon <= ve && ve <= float.Epsilon) return String.Format(format, "0");
                else return String.Format(format, ve.ToString(precision, ci));
            }
        }

        /// <summary>
        /// Two-value overload using the current culture; used for start/end pairs.
        /// </summary>
        public static string FormatDbl(Unit units, string format, string precisionOrEmpty, string dfltPrecision, double v1, double v2)
        {
            return FormatDbl(units, format, precisionOrEmpty, dfltPrecision, v1, v2, System.Globalization.CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Formats two values in the same unit and precision. Without a format they are joined with
        /// a single space, e.g. 20.1 and 21.3 become "20.1 21.3"; a custom format receives them as
        /// {0} and {1}. Each value gets its own zero check.
        /// </summary>
        public static string FormatDbl(Unit units, string format, string precisionOrEmpty, string dfltPrecision, double v1, double v2, System.Globalization.CultureInfo ci)
        {
            double ve = Common.Units.ConvertTo(units, v1);
            double ve2 = Common.Units.ConvertTo(units, v2);

            string precision = String.IsNullOrEmpty(precisionOrEmpty) ? dfltPrecision : precisionOrEmpty;
            if (precision.Contains("V"))
            {
                int digits;
                if (Int32.TryParse(precision.Substring(1), out digits))
                {
                    // The significant-digit format is derived from the first value only and then
                    // applied to both.
                    precision = Common.Utils.SignificantDigitsToFmt(ve, digits);
                }
            }

            if (String.IsNullOrEmpty(format))
            {
                return String.Format("{0} {1}", (-float.Epsilon <= ve && ve <= float.Epsilon) ? "0" : ve.ToString(precision, ci), (-float.Epsilon <= ve2 && ve2 <= float.Epsilon) ? "0" : ve2.ToString(precision, ci));
            }
            else
            {
                return String.Format(format, (-float.Epsilon <= ve && ve <= float.Epsilon) ? "0" : ve.ToString(precision, ci), (-float.Epsilon <= ve2 && ve2 <= float.Epsilon) ? "0" : ve2.ToString(precision, ci));
            }
        }

        /// <summary>
        /// Serialises item settings for storage, one string per item in the order uid, caption,
        /// test id, units, format, precision, width, alignment, merge, separated by '~'. A null
        /// list yields an empty array.
        /// </summary>
        public static string[] ToStrArray(IList<WMeterRsltItemSpec> items)
        {
            int count = items != null ? items.Count : 0;
            string[] strArray = new string[count];
            for (int i = 0; i < count; i++)
            {
                // Null options are replaced on the items themselves, so calling this also
                // normalises the list passed in.
                if (items[i].Caption == null) items[i].Caption = String.Empty;
                if (items[i].TestID == null) items[i].TestID = String.Empty;
                if (items[i].Format == null) items[i].Format = String.Empty;
                if (items[i].Precision == null) items[i].Precision = String.Empty;
                // '~' inside Caption and Format is stored as a newline so the separator stays
                // unambiguous; FromStrArray reverses this. Units, Alignment and Merge are written
                // by name, e.g. "Left" and "True".
                strArray[i] = String.Format("{0}~{1}~{2}~{3}~{4}~{5}~{6}~{7}~{8}", items[i].Uid, items[i].Caption.Replace("~", "\n"), items[i].TestID, items[i].Units, items[i].Format.Replace("~", "\n"), items[i].Precision, items[i].Width, items[i].Alignment, items[i].Merge);
            }
            return strArray;
        }

        /// <summary>
        /// Rebuilds items from stored strings, always returning one item per input string in the
        /// same order. Strings without '~' are treated as legacy keys, others as the nine-field
        /// form written by ToStrArray. Any string that cannot be matched or parsed becomes a copy
        /// of the item with Uid 0 whose caption is "Prs.Err." and whose format holds the offending
        /// text, so the problem shows up in the output instead of dropping a column.
        /// </summary>
        public static IList<WMeterRsltItemSpec> FromStrArray(string[] strArray)
        {
            List<WMeterRsltItemSpec> items = new List<WMeterRsltItemSpec>();
            if (strArray != null)
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    WMeterRsltItemSpec item = null;
                    try
                    {
                        // Every string written by ToStrArray contains at least eight separators,
                        // so a string without '~' can only be a legacy key.
                        if (!strArray[i].Contains("~")) // Old unique id
                        {
                            bool found = false;
                            foreach (var x in AllItems)
                            {
                                // Comparison is exact and case-sensitive against the keys built in
                                // the constructor; the first match wins.
                                if (strArray[i].Equals(x.OldUid))
                                {
                                    item = x.Clone();
                                    // The caption comes from the item name with "()" and " *"
                                    // removed, so "Pressure test time ()" becomes "Pressure test
                                    // time " with its trailing space kept.
                                    item.Caption = item.Name.Replace("()", "").Replace(" *", "");
                                    item.Units = 0;
                                    // Null format and precision make the helpers fall back to
                                    // plain output and the item's default precision.
                                    item.Format = null;
                                    item.Precision = null;
                                    item.Width = 0;
                                    item.Alignment = Common.Alignment.Left;
                                    found = true;
                                    break;
                                }
                            }
                            // The error item's Format holds the message; for the String item with
                            // Uid 0 that text is printed as the cell content.
                            if (!found)
                            {
                                item = GetItem(0);
                                item.Caption = "Prs.Err.";
                                item.Format = String.Format("Parse error: {0}", strArray[i]);
                            }
                        }
                        else
                        {
                            // Eight tokens are the minimum; the ninth, Merge, is optional so
                            // strings without it still load. Extra tokens beyond nine are ignored.
                            String[] tks = strArray[i].Split(new char[] { '~' });
                            // The assignment inside the condition fetches a clone only when the
                            // token count is sufficient; a uid that matches no registered item
                            // leads to the parse-error branch.
                            if (tks.Length >= 8 && (item = GetItem(Int32.Parse(tks[0]))) != null)
                            {
                                // Turns the stored newlines back into '~', restoring what
                                // ToStrArray escaped.
                                item.Caption = tks[1].Replace("\n", "~");
                                item.TestID = tks[2];
                                item.Units = 0;
                                // Units are matched by enum name; an unknown name leaves (Unit)0
                                // rather than failing the whole item.
                                foreach (var x in Enum.GetValues(typeof(Unit)))
                                {
                                    if (x.ToString().Equals(tks[3]))
                                    {
                                        item.Units = (Unit)x;
                                        break;
                                    }
                                }
                                item.Format = tks[4].Replace("\n", "~");
                                item.Precision = tks[5];
                                // A non-numeric width throws here and is caught below, turning the
                                // whole entry into a parse-error item.
                                item.Width = Int32.Parse(tks[6]);
                                item.Alignment = Common.Alignment.Left;
                                // Alignment is matched by name the same way as units, falling back
                                // to Left.
                                foreach (var x in Enum.GetValues(typeof(Common.Alignment)))
                                {
                                    if (x.ToString().Equals(tks[7]))
                                    {
                                        item.Alignment = (Common.Alignment)x;
                                        break;
                                    }
                                }
                                // A Merge token that is not "True" or "False" in any letter case
                                // leaves the value from the clone unchanged.
                                if (tks.Length >= 9)
                                {
                                    Boolean mg;
                                    if (Boolean.TryParse(tks[8], out mg))
                                        item.Merge = mg;
                                }
                            }
                            else
                            {
                                // Reached when there are too few tokens or the uid is unknown.
                                item = GetItem(0);
                                item.Caption = "Prs.Err.";
                                item.Format = String.Format("Parse error: {0}", strArray[i]);
                            }
                        }
                    }
                    catch
                    {
                        // Catches parse exceptions from the uid or width fields and any other
                        // failure while restoring this entry.
                        item = GetItem(0);
                        item.Caption = "Prs.Err.";
                        item.Format = String.Format("Parse error: {0}", strArray[i]);
                    }
                    // The item is added in every branch, keeping output positions aligned with
                    // input positions.
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// Returns a fresh copy of the registered item with this uid, or null when none exists, so
        /// callers can change display options without touching the shared template.
        /// </summary>
        public static WMeterRsltItemSpec GetItem(int uid)
        {
            // Linear search over AllItems; the first entry with a matching Uid is used.
            var v = AllItems.Where(x => x.Uid == uid).FirstOrDefault();
            return v != null ? v.Clone() : null;
        }

        public static WMeterRsltItemSpec GetItem(ItemID itemId)
        {
            return GetItem((Int32)itemId);
        }

        /// <summary>
        /// Uses the caption when set, otherwise the ItemID name, e.g. "Test_name" until a caption
        /// is assigned.
        /// </summary>
        public override string ToString()
        {
            return String.IsNullOrEmpty(Caption) ? ((ItemID)Uid).ToString() : Caption;
        }

        /// <summary>
        /// Registers every item template once, before the type is first used. Each entry supplies
        /// the ItemID, a display name, an optional tool tip, a quantity and category, and an
        /// extractor. Most per-test extractors look up the result by test id and return an empty
        /// string when none exists. Most numeric ones pass the item's units, format and precision
        /// to FormatDbl with a default precision of their own.
        /// </summary>
        static WMeterRsltItemSpec()
        {
            // Prints the format string itself, so a String column shows fixed text entered by the
            // user; FromStrArray also uses this item to show parse errors.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.String, "String", String.Empty, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return f; }));
            // Always empty; Print still pads it to Width, so it can reserve blank space in
            // fixed-width output.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Separator, "Separator", String.Empty, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, String t, Unit u, String f, String p) { return String.Empty; }));
            // Test-level string items call GetTestRslt twice, once for the null check and once for
            // the value; an unknown test id gives an empty cell.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Test_name, Strings.Test + "()", Quantity.None, ItemCategory.Test, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.GetTestRslt(t) == null ? "" : w.GetTestRslt(t).Name()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Procedure_name, Strings.Procedure, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.ProcedureName()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Proc_description, Strings.Procedure_description, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.Batch.ProcedureDescription); }));
            // Batch number is printed through FormatInt, so a format such as "{0:D5}" can pad it.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Batch_number, Strings.Batch_nr, Quantity.PlainInteger, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatInt(f, w.BatchNr()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Test_method, Strings.Test_method + "()", Quantity.None, ItemCategory.Test, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.GetTestRslt(t) == null ? "" : w.GetTestRslt(t).Method()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Test_Method_Alvovia, Strings.Test_method + " Alvovia ()", Quantity.None, ItemCategory.Test, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.GetTestRslt(t) == null ? "" : w.GetTestRslt(t).MethodAlvovia()); }));
            // Equipment names of the test result, shown only when a result exists for the test id.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.RefFlowmeter, "Ref. flowmeter", Quantity.None, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) != null ? FormatStr(f, w.GetTestRslt(t).RefFlowmeter()) : String.Empty; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Scale, "Scale", Quantity.None, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) != null ? FormatStr(f, w.GetTestRslt(t).Scale()) : String.Empty; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Diverter, "Diverter", Quantity.None, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) != null ? FormatStr(f, w.GetTestRslt(t).Diverter()) : String.Empty; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.RegValve, "Reg. valve", Quantity.None, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) != null ? FormatStr(f, w.GetTestRslt(t).RegValve()) : String.Empty; }));
            // A missing meter result counts as false, so the cell shows the No text or the second
            // format token rather than being empty.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.TestDone, Strings.Test_done + "()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatBool(f, w.GetMeterTestRslt(t) != null && w.GetMeterTestRslt(t).TestDone); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.TestPassed, Strings.Test_passed + "()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatBool(f, w.GetMeterTestRslt(t) != null && w.GetMeterTestRslt(t).Passed); }));
            // An empty test id shows the meter's overall result; otherwise the result of that
            // test, or empty when the meter has none. The format is handed to PassedColorStr
            // unchanged.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Passed, Strings.Result, Quantity.State, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return String.IsNullOrEmpty(t) ? w.PassedColorStr(f) : (w.GetMeterTestRslt(t) == null ? "" : w.GetMeterTestRslt(t).PassedColorStr(f)); }));
            // Ignores the test id and always summarises the meter's tests into a three-state
            // value.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.ThreeState, "Three state result", Quantity.Threestate, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatThreeState(f, w.ThreeStateFromTests()); }));
            // Uses the per-test text when a meter result exists for the test id, and falls back to
            // the meter-level text otherwise, so the cell is filled even without a test id.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.ResultOrErrorFlags, "Winiki lub E", Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t) != null ? FormatStr(f, w.GetMeterTestRslt(t).PassedOrErrorFlagsStr()) : FormatStr(f, w.PassedOrErrorFlagsStr()); }));
            // Default "V2" means the target volume is shown with two significant digits unless
            // Precision overrides it.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Test_volume, Strings.Test_vol + "()", Quantity.Volume, ItemCategory.Test, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V2", w.GetTestRslt(t).TargetVolume()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.VolumeCTV, String.Format("{0} CTV ()", Strings.VName_Vol), Quantity.Volume, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V4", w.GetTestRslt(t).VolumeCTV); }));
            // Prefers the heat meter part of a compound result, then the meter's plain test
            // result, and gives empty only when neither exists. Start and end volumes and
            // reference volume use the same fallback order.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Volume, String.Format("{0} Mt. ()", Strings.VName_Vol), Strings.Tooltip_Vol_Mt, Quantity.Volume, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.HeatMeter) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t, CompoundMeterId.HeatMeter).VolumeMeter) : (w.GetMeterTestRslt(t) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t).VolumeMeter) : String.Empty); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Reference_volume, String.Format("{0} rm ()", Strings.VName_Vol), Strings.Tooltip_Vol_rm, Quantity.Volume, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.HeatMeter) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t, CompoundMeterId.HeatMeter).VolumeRef) : (w.GetMeterTestRslt(t) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t).VolumeRef) : String.Empty); }));
            // Main and auxiliary volumes read only the First or Second part of a compound meter
            // and have no fallback, so they stay empty for single meters.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Volume_main, String.Format("{0} {1} ()", Strings.VName_Vol, Strings.main), Quantity.Volume, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.First) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t, CompoundMeterId.First).VolumeMeter) : String.Empty; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Volume_aux, String.Format("{0} {1} ()", Strings.VName_Vol, Strings.aux), Quantity.Volume, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.Second) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t, CompoundMeterId.Second).VolumeMeter) : String.Empty; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Start_volume, Strings.Start_volume + "()", Quantity.Volume, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.HeatMeter) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t, CompoundMeterId.HeatMeter).VolumeStart) : (w.GetMeterTestRslt(t) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t).VolumeStart) : String.Empty); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Start_volume_main, Strings.Start_volume_main + "()", Quantity.Volume, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.First) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t, CompoundMeterId.First).VolumeStart) : String.Empty; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Start_volume_aux, Strings.Start_volume_aux + "()", Quantity.Volume, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.Second) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t, CompoundMeterId.Second).VolumeStart) : String.Empty; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.End_volume, Strings.End_volume + "()", Quantity.Volume, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.HeatMeter) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t, CompoundMeterId.HeatMeter).VolumeEnd) : (w.GetMeterTestRslt(t) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t).VolumeEnd) : String.Empty); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.End_volume_main, Strings.End_volume_main + "()", Quantity.Volume, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.First) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t, CompoundMeterId.First).VolumeEnd) : String.Empty; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.End_volume_aux, Strings.End_volume_aux + "()", Quantity.Volume, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.Second) != null ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t, CompoundMeterId.Second).VolumeEnd) : String.Empty; }));
            // Raw and processed start and end masses come straight from the test result with four
            // significant digits by default.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Mass_start_raw, String.Format("{0} ST raw ()", Strings.VName_Mass), Quantity.Mass, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V4", w.GetTestRslt(t).MassStartRaw); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Mass_start, String.Format("{0} ST ()", Strings.VName_Mass), Quantity.Mass, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V4", w.GetTestRslt(t).MassStart); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Mass_end_raw, String.Format("{0} EN raw ()", Strings.VName_Mass), Quantity.Mass, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V4", w.GetTestRslt(t).MassEndRaw); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Mass_end, String.Format("{0} EN ()", Strings.VName_Mass), Quantity.Mass, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V4", w.GetTestRslt(t).MassEnd); }));
            // Net mass is end minus start of the processed readings: 12.5 and 2.5 give 10.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Mass, String.Format("{0} ()", Strings.VName_Mass), Quantity.Mass, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V4", w.GetTestRslt(t).MassEnd - w.GetTestRslt(t).MassStart); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Density, Strings.Density + " ()", Quantity.Density, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V4", w.GetTestRslt(t).DensityLine); }));
            // Depends only on batch sample data, so it prints the same value for every test and
            // meter of the batch.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Density_correction, Strings.Density_correction + " ()", Quantity.Density, ItemCategory.Constant, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V3", Formulas.DensityCorrection(w.Batch.SampleDensity, w.Batch.SampleTemp)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Rho_Wa_calc, String.Format("{0} of sample", Strings.Density), Quantity.Density, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V4", w.Batch.SampleDensity); }));
            // Uses the mean of the upstream and downstream mean temperatures as the line
            // temperature; without a test result the value is 0.0, which prints as "0".
            AllItems.Add(new WMeterRsltItemSpec(ItemID.RhoDistilledWtrAtMeLineTemp, String.Format("{0} of distilled water at T line", Strings.Density), Quantity.Density, ItemCategory.Constant, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V4", w.GetTestRslt(t) == null ? 0.0 : Formulas.DistilledWaterDensityFromTemp((w.GetTestRslt(t).TempUpMean + w.GetTestRslt(t).TempDownMean) / 2)); }));
            // Date items bypass the shared helpers: no format uses DateTime.ToString, otherwise
            // the DateTime is argument {0}, so "{0:HH:mm:ss}" prints only the time.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Test_start_time, Strings.T_start + "()", Quantity.DateTime, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : (String.IsNullOrEmpty(f) ? w.GetTestRslt(t).StartTime.ToString() : String.Format(f, w.GetTestRslt(t).StartTime)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Test_end_time, Strings.T_end + "()", Quantity.DateTime, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : (String.IsNullOrEmpty(f) ? w.GetTestRslt(t).EndTime.ToString() : String.Format(f, w.GetTestRslt(t).EndTime)); }));
            // Timestamps and the meter test time are shown only for tests that IsRelErrTest
            // reports as relative error tests; other tests give empty text.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Timestamp_start, "Timestamp start ()", Quantity.Time, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetMeterTestRslt(t) != null && w.GetTestRslt(t).IsRelErrTest()) ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t).TimestampStart) : ""; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Timestamp_end, "Timestamp end ()", Quantity.Time, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetMeterTestRslt(t) != null && w.GetTestRslt(t).IsRelErrTest()) ? FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t).TimestampEnd) : ""; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Test_time_ni, Strings.T_s + "_ni()", Quantity.Time, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetMeterTestRslt(t) != null && w.GetTestRslt(t).IsRelErrTest()) ? FormatDbl(u, f, p, "V3", w.GetMeterTestRslt(t).TestTime) : ""; }));
            // "F1" is a fixed-point default: one decimal regardless of magnitude, e.g. 63.25
            // prints as "63.3" in an invariant-like culture.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Test_time, Strings.T_s + "()", Quantity.Time, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && w.GetTestRslt(t).IsRelErrTest()) ? FormatDbl(u, f, p, "F1", w.GetTestRslt(t).TestTime) : ""; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.TestTimeCorrection, "Test time correction ()", Quantity.Time, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && w.GetTestRslt(t).IsRelErrTest()) ? FormatDbl(u, f, p, "F3", w.GetTestRslt(t).TestTimeCorrection) : ""; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.TimeBtwnMassMsrmnts, "Time between mass measurements ()", Quantity.Time, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && w.GetTestRslt(t).IsRelErrTest()) ? FormatDbl(u, f, p, "F0", w.GetTestRslt(t).TimeBtwnMassMsrmnts) : ""; }));
            // Reuses the test time field, but only for tests that IsPMaxTest accepts, so it never
            // overlaps the relative error test time column.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.PMax_test_time, "Pressure test time ()", "Pressure test time", Quantity.Time, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && w.GetTestRslt(t).IsPMaxTest()) ? FormatDbl(u, f, p, "F0", w.GetTestRslt(t).TestTime) : ""; }));
            // Diverter times are shown only when the test IsDiverter; the start and stop valve
            // items below read the same two fields under IsStartStop.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Diverter_start_time, "Diverter start time ()", "Diverter start time", Quantity.Time, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && w.GetTestRslt(t).IsDiverter()) ? FormatDbl(u, f, p, "F3", w.GetTestRslt(t).DiverterStart) : ""; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Diverter_end_time, "Diverter end time ()", "Diverter end time", Quantity.Time, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && w.GetTestRslt(t).IsDiverter()) ? FormatDbl(u, f, p, "F3", w.GetTestRslt(t).DiverterEnd) : ""; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Start_valve_open_time, "Start valve open time ()", "Start valve open time", Quantity.Time, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && w.GetTestRslt(t).IsStartStop()) ? FormatDbl(u, f, p, "F3", w.GetTestRslt(t).DiverterStart) : ""; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Start_valve_close_time, "Start valve close time ()", "Start valve close time", Quantity.Time, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && w.GetTestRslt(t).IsStartStop()) ? FormatDbl(u, f, p, "F3", w.GetTestRslt(t).DiverterEnd) : ""; }));
            // Flow limits of the test definition, printed in the chosen flow unit with three
            // significant digits by default.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q_from, String.Format("{0} {1}", Strings.VName_Flow, Strings.from), Quantity.VolumeFlow, ItemCategory.Test, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).Qfrom()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q_to, String.Format("{0} {1}", Strings.VName_Flow, Strings.to), Quantity.VolumeFlow, ItemCategory.Test, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).Qto()); }));
            // Measured flow statistics from the test result; mean, min, max, start and end each
            // read their own field.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Flow, String.Format("{0} v r", Strings.VName_Flow), Strings.Tooltip_Q_v_r, Quantity.VolumeFlow, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).Flow); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q_ref_mean, String.Format("{0} mean ()", Strings.VName_Flow), Strings.Tooltip_Q_rim, Quantity.VolumeFlow, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).FlowMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q_ref_min, String.Format("{0} min ()", Strings.VName_Flow), Strings.Tooltip_Q_min, Quantity.VolumeFlow, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).FlowMin); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q_ref_max, String.Format("{0} max ()", Strings.VName_Flow), Strings.Tooltip_Q_max, Quantity.VolumeFlow, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).FlowMax); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q_ref_start, String.Format("{0} start ()", Strings.VName_Flow), Strings.Tooltip_Q_start, Quantity.VolumeFlow, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).FlowStart); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q_ref_end, String.Format("{0} end ()", Strings.VName_Flow), Strings.Tooltip_Q_end, Quantity.VolumeFlow, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).FlowEnd); }));
            // An unknown test id gives empty text, but the value shown is the meter-level rise
            // flow, not a per-test one; exactly 0.0 prints as "-" instead of a number.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q_rise, String.Format("{0} {1}", Strings.VName_Flow, Strings.rise), Quantity.VolumeFlow, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (!String.IsNullOrEmpty(t) && w.GetTestRslt(t) == null) ? "" : (w.QRise == 0.0 ? "-" : FormatDbl(u, f, p, "V3", w.QRise)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q_fall, String.Format("{0} {1}", Strings.VName_Flow, Strings.fall), Quantity.VolumeFlow, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (!String.IsNullOrEmpty(t) && w.GetTestRslt(t) == null) ? "" : (w.QFall == 0.0 ? "-" : FormatDbl(u, f, p, "V3", w.QFall)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q_sensitivity, String.Format("{0} {1}", Strings.VName_Flow, Strings.sensitivity), Quantity.VolumeFlow, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (!String.IsNullOrEmpty(t) && w.GetTestRslt(t) == null) ? "" : (w.QRise == 0.0 ? "-" : FormatDbl(u, f, p, "V3", w.QRise)); }));
            // Prints the reciprocal of the constant; values below float.Epsilon, including zero
            // and negatives, print 0 instead of dividing. A constant of 0.25 prints as 4.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.ConstMaster, String.Format("k MID ()"), "Const.of the reference flow meter", Quantity.Pulse_Liter, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V4", w.GetTestRslt(t).ConstMaster < float.Epsilon ? 0.0 : 1.0 / w.GetTestRslt(t).ConstMaster); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.ConstMasterRaw, String.Format("k MID raw ()"), "Const.of the ref.flow meter uncorrected", Quantity.Pulse_Liter, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V4", w.GetTestRslt(t).ConstMasterRaw < float.Epsilon ? 0.0 : 1.0 / w.GetTestRslt(t).ConstMasterRaw); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.ConstMasterCorr, String.Format("k MID corr ()"), "Const.of the ref.flow meter corrected", Quantity.Pulse_Liter, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V4", w.GetTestRslt(t).ConstMasterCorr < float.Epsilon ? 0.0 : 1.0 / w.GetTestRslt(t).ConstMasterCorr); }));
            // Upstream temperatures; mean, start, end, min and max are read directly from the
            // result.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_up_mean, String.Format("{0} UP ME ()", Strings.VName_Temp), Strings.Tooltip_T_up_me, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempUpMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_up_start, String.Format("{0} UP ST ()", Strings.VName_Temp), Strings.Tooltip_T_up_st, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempUpStart); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_up_end, String.Format("{0} UP EN ()", Strings.VName_Temp), Strings.Tooltip_T_up_en, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempUpEnd); }));
            // Average of start and end readings, which can differ from the mean over the test:
            // 20.0 and 21.0 give 20.5.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_up_avg, String.Format("{0} UP avg ()", Strings.VName_Temp), Strings.Tooltip_T_up_avg, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).TempUpStart + w.GetTestRslt(t).TempUpEnd) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_up_min, String.Format("{0} UP min ()", Strings.VName_Temp), Strings.Tooltip_T_up_min, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempUpMin); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_up_max, String.Format("{0} UP max ()", Strings.VName_Temp), Strings.Tooltip_T_up_max, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempUpMax); }));
            // Line temperature is the average of the upstream and downstream values of the same
            // kind: means of 20.0 and 20.4 give 20.2.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_line_mean, String.Format("{0} LN ME ()", Strings.VName_Temp), Strings.Tooltip_T_ln_me, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).TempUpMean + w.GetTestRslt(t).TempDownMean) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_line_start, String.Format("{0} LN ST ()", Strings.VName_Temp), Strings.Tooltip_T_ln_st, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).TempUpStart + w.GetTestRslt(t).TempDownStart) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_line_end, String.Format("{0} LN EN ()", Strings.VName_Temp), Strings.Tooltip_T_ln_en, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).TempUpEnd + w.GetTestRslt(t).TempDownEnd) / 2); }));
            // Averages all four start and end readings: 20, 20.4, 21 and 21.4 give 20.7.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_line_avg, String.Format("{0} LN avg ()", Strings.VName_Temp), Strings.Tooltip_T_ln_avg, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).TempUpStart + w.GetTestRslt(t).TempDownStart + w.GetTestRslt(t).TempUpEnd + w.GetTestRslt(t).TempDownEnd) / 4); }));
            // Line min and max are averages of the upstream and downstream extremes.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_line_min, String.Format("{0} LN min ()", Strings.VName_Temp), Strings.Tooltip_T_ln_min, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).TempUpMin + w.GetTestRslt(t).TempDownMin) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_line_max, String.Format("{0} LN max ()", Strings.VName_Temp), Strings.Tooltip_T_ln_max, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).TempUpMax + w.GetTestRslt(t).TempDownMax) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_down_mean, String.Format("{0} DW ME ()", Strings.VName_Temp), Strings.Tooltip_T_dw_me, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempDownMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_down_start, String.Format("{0} DW ST ()", Strings.VName_Temp), Strings.Tooltip_T_dw_st, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempDownStart); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_down_end, String.Format("{0} DW EN ()", Strings.VName_Temp), Strings.Tooltip_T_dw_en, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempDownEnd); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_down_avg, String.Format("{0} DW avg ()", Strings.VName_Temp), Strings.Tooltip_T_dw_avg, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).TempDownStart + w.GetTestRslt(t).TempDownEnd) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_down_min, String.Format("{0} DW min ()", Strings.VName_Temp), Strings.Tooltip_T_dw_min, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempDownMin); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_down_max, String.Format("{0} DW max ()", Strings.VName_Temp), Strings.Tooltip_T_dw_max, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempDownMax); }));
            // Diverter temperatures follow the same pattern as upstream and downstream ones.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_div, String.Format("{0} DI ME ()", Strings.VName_Temp), Strings.Tooltip_T_di_me, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempDivMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_div_start, String.Format("{0} DI ST ()", Strings.VName_Temp), Strings.Tooltip_T_di_st, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempDivStart); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_div_end, String.Format("{0} DI EN ()", Strings.VName_Temp), Strings.Tooltip_T_di_en, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempDivEnd); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_div_avg, String.Format("{0} DI avg ()", Strings.VName_Temp), Strings.Tooltip_T_di_avg, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).TempDivStart + w.GetTestRslt(t).TempDivEnd) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_div_min, String.Format("{0} DI min ()", Strings.VName_Temp), Strings.Tooltip_T_di_min, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempDivMin); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_div_max, String.Format("{0} DI max ()", Strings.VName_Temp), Strings.Tooltip_T_di_max, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).TempDivMax); }));
            // Sample temperature of the batch, independent of the test id.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.T_rho_0, String.Format("{0} RO0", Strings.VName_Temp), Strings.Tooltip_T_rho_0, Quantity.Temp, ItemCategory.Constant, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V3", w.Batch.SampleTemp); }));
            // Pressure items mirror the temperature items: direct mean, start, end, min and max
            // readings, and start/end averages.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_up, String.Format("{0} UP ME ()", Strings.VName_Press), Strings.Tooltip_P_up_me, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressUpMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_up_start, String.Format("{0} UP ST ()", Strings.VName_Press), Strings.Tooltip_P_up_st, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressUpStart); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_up_end, String.Format("{0} UP EN ()", Strings.VName_Press), Strings.Tooltip_P_up_en, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressUpEnd); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_up_avg, String.Format("{0} UP avg ()", Strings.VName_Press), Strings.Tooltip_P_up_avg, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).PressUpStart + w.GetTestRslt(t).PressUpEnd) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_up_min, String.Format("{0} UP min ()", Strings.VName_Press), Strings.Tooltip_P_up_min, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressUpMin); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_up_max, String.Format("{0} UP max ()", Strings.VName_Press), Strings.Tooltip_P_up_max, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressUpMax); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_down, String.Format("{0} DW ME ()", Strings.VName_Press), Strings.Tooltip_P_dw_me, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDownMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_down_start, String.Format("{0} DW ST ()", Strings.VName_Press), Strings.Tooltip_P_dw_st, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDownStart); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_down_end, String.Format("{0} DW EN ()", Strings.VName_Press), Strings.Tooltip_P_dw_en, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDownEnd); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_down_avg, String.Format("{0} DW avg ()", Strings.VName_Press), Strings.Tooltip_P_dw_avg, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).PressDownStart + w.GetTestRslt(t).PressDownEnd) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_down_min, String.Format("{0} DW min ()", Strings.VName_Press), Strings.Tooltip_P_dw_min, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDownMin); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_down_max, String.Format("{0} DW max ()", Strings.VName_Press), Strings.Tooltip_P_dw_max, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDownMax); }));
            // Differential pressure fields as measured, separate from the up-minus-down values
            // computed below.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_delta_mean, String.Format("{0} DE ME ()", Strings.VName_Press), Strings.Tooltip_P_de_me, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDeltaMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_delta_start, String.Format("{0} DE ST ()", Strings.VName_Press), Strings.Tooltip_P_de_st, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDeltaStart); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_delta_end, String.Format("{0} DE EN ()", Strings.VName_Press), Strings.Tooltip_P_de_en, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDeltaEnd); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_delta_avg, String.Format("{0} DE avg ()", Strings.VName_Press), Strings.Tooltip_P_de_avg, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).PressDeltaStart + w.GetTestRslt(t).PressDeltaEnd) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_delta_min, String.Format("{0} DE min ()", Strings.VName_Press), Strings.Tooltip_P_de_min, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDeltaMin); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_delta_max, String.Format("{0} DE max ()", Strings.VName_Press), Strings.Tooltip_P_de_max, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDeltaMax); }));
            // Divides by the number of meters in the batch, with Math.Max keeping the divisor at
            // least 1 for an empty list: 0.9 over 3 meters gives 0.3.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_delta_mean_per_mtr, String.Format("{0} DE ME per mtr.()", Strings.VName_Press), "P delta mean per one meter", Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressDeltaMean / Math.Max(1, w.GetTestRslt(t).Batch.WaterMeters.Count)); }));
            // Differential pressure computed from the mean upstream and downstream pressures
            // rather than read from the delta fields.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_delta_mean_from_up_down, String.Format("{0} UP-DW ME ()", Strings.VName_Press), "P delta mean from UP/DW", Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).PressUpMean - w.GetTestRslt(t).PressDownMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_delta_mean_from_up_down_per_mtr, String.Format("{0} UP-DW ME per mtr ()", Strings.VName_Press), "P delta mean from UP/DW per one meter", Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).PressUpMean - w.GetTestRslt(t).PressDownMean) / Math.Max(1, w.GetTestRslt(t).Batch.WaterMeters.Count)); }));
            // Only for tests that IsPMaxTest accepts; the mean of upstream and downstream mean
            // pressures.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.P_PMax_test_mean, String.Format("{0} PMax mean ()", Strings.VName_Press), "Mean PMax test pressure", Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && w.GetTestRslt(t).IsPMaxTest()) ? FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).PressUpMean + w.GetTestRslt(t).PressDownMean) / 2) : ""; }));
            // Conductivity follows the same direct-reading and start/end average pattern as
            // temperature.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Conduct, String.Format("{0} ME ()", Strings.VName_Conduct), Quantity.Conduct, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).ConductMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Conduct_start, String.Format("{0} ST ()", Strings.VName_Conduct), Quantity.Conduct, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).ConductStart); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Conduct_end, String.Format("{0} EN ()", Strings.VName_Conduct), Quantity.Conduct, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).ConductEnd); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Conduct_avg, String.Format("{0} avg ()", Strings.VName_Conduct), Quantity.Conduct, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", (w.GetTestRslt(t).ConductStart + w.GetTestRslt(t).ConductEnd) / 2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Conduct_min, String.Format("{0} min ()", Strings.VName_Conduct), Quantity.Conduct, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).ConductMin); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Conduct_max, String.Format("{0} max ()", Strings.VName_Conduct), Quantity.Conduct, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V3", w.GetTestRslt(t).ConductMax); }));
            // Ambient values come from the test result when there is one, otherwise from the
            // batch-wide means, so they are filled even without a test id.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Ambient_temperature, String.Format("{0} Amb M", Strings.VName_Temp), Strings.Tooltip_T_Amb_M, Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V3", w.GetTestRslt(t) == null ? w.Batch.AmbTempMean() : w.GetTestRslt(t).AmbTempMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Ambient_pressure, String.Format("{0} Amb M", Strings.VName_Press), Strings.Tooltip_P_Amb_M, Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V4", w.GetTestRslt(t) == null ? w.Batch.AmbPressMean() : w.GetTestRslt(t).AmbPressMean); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Ambient_humidity, String.Format("{0} Amb M", Strings.VName_Humi), Strings.Tooltip_Hu_Amb_M, Quantity.Humidity, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V2", w.GetTestRslt(t) == null ? w.Batch.AmbHumiMean() : w.GetTestRslt(t).AmbHumiMean); }));
            // Two-value FormatDbl prints start and end separated by a space, or through a format
            // using {0} and {1}, with the same test-or-batch fallback for each.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Amb_temp_start_end, String.Format("{0} Amb ST/EN", Strings.VName_Temp), Quantity.Temp, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V3", w.GetTestRslt(t) == null ? w.Batch.AmbTempStart() : w.GetTestRslt(t).AmbTempStart, w.GetTestRslt(t) == null ? w.Batch.AmbTempEnd() : w.GetTestRslt(t).AmbTempEnd); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Amb_press_start_end, String.Format("{0} Amb ST/EN", Strings.VName_Press), Quantity.Press, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V4", w.GetTestRslt(t) == null ? w.Batch.AmbPressStart() : w.GetTestRslt(t).AmbPressStart, w.GetTestRslt(t) == null ? w.Batch.AmbPressEnd() : w.GetTestRslt(t).AmbPressEnd); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Amb_humi_start_end, String.Format("{0} Amb ST/EN", Strings.VName_Humi), Quantity.Humidity, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V2", w.GetTestRslt(t) == null ? w.Batch.AmbHumiStart() : w.GetTestRslt(t).AmbHumiStart, w.GetTestRslt(t) == null ? w.Batch.AmbHumiEnd() : w.GetTestRslt(t).AmbHumiEnd); }));
            // Batch buoyancy with six significant digits by default, independent of the test id.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Buoyancy, "Buoyancy", Quantity.PlainInteger, ItemCategory.Constant, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V6", w.Batch.Buoyancy); }));
            // Error limits and their margin come from the test result as plain numbers with two
            // significant digits by default.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Error_limit_Lo, Strings.ErrLimLo + "()", Quantity.PlainDouble, ItemCategory.Test, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V2", w.GetTestRslt(t).ErrLimLo()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Error_limit_Hi, Strings.ErrLimHi + "()", Quantity.PlainDouble, ItemCategory.Test, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V2", w.GetTestRslt(t).ErrLimHi()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Uncertainty, Strings.Uncertainty + "()", Quantity.PlainDouble, ItemCategory.Test, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V2", w.GetTestRslt(t).ErrLimMargin()); }));
            // Relative error of the reference device stored in the test result.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Reference_error, String.Format("{0} rel.ref. ()", Strings.VName_Error), Strings.Tooltip_E_rel_ref, Quantity.PlainDouble, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V2", w.GetTestRslt(t).ErrorMaster); }));
            // Computed from the corrected and uncorrected reference constants rather than read
            // from a stored field.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Reference_error_corr, String.Format("{0} ref.corr. ()", Strings.VName_Error), "Relative error of the reference flow meter after correction using correction curve", Quantity.PlainDouble, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? "" : FormatDbl(u, f, p, "V2", Formulas.ErrorFromVolumes(w.GetTestRslt(t).ConstMasterCorr, w.GetTestRslt(t).ConstMaster)); }));
            // Meter error of the plain test result; the heat meter variant below reads only the
            // heat meter part.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Error, String.Format("{0} rel. ()", Strings.VName_Error), Strings.Tooltip_E_rel, Quantity.PlainDouble, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t) != null ? FormatDbl(u, f, p, "V2", w.GetMeterTestRslt(t).Error) : String.Empty; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Error_heat_mtr_vol, String.Format("{0} rel.hm.vol. ()", Strings.VName_Error), Quantity.PlainDouble, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.HeatMeter) != null ? FormatDbl(u, f, p, "V2", w.GetMeterTestRslt(t, CompoundMeterId.HeatMeter).Error) : String.Empty; }));
            // Static meter data items read WaterMeterData directly and do not depend on the test
            // id.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Watermeter_type, Strings.WM_Type, Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.ProductName); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Producer, Strings.Producer, Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.Producer); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.DN, "DN", Quantity.LengthMM, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V2", w.WaterMeterData.DN); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.L, "L", Quantity.LengthMM, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V3", w.WaterMeterData.L); }));
            // Enum-valued meter data is printed through its description text, then passed through
            // the format.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Mounting, Strings.Mounting, Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, Common.GetDescription.ToDescription(w.WaterMeterData.Mounting)); }));
            // Nominal flow values from the meter data; Q3 defaults to two significant digits, the
            // others to three.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q4, "Q4_Qmax", Quantity.VolumeFlow, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V3", w.WaterMeterData.Q4_Qmax); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q3, "Q3_Qn", Quantity.VolumeFlow, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V2", w.WaterMeterData.Q3_Qn); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q2, "Q2_Qt", Quantity.VolumeFlow, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V3", w.WaterMeterData.Q2_Qt); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Q1, "Q1_Qmin", Quantity.VolumeFlow, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V3", w.WaterMeterData.Q1_Qmin); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Metrological_class, Strings.MClass, Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.MetrologicalClass); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Temperature_class, "Temperature class", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, Common.GetDescription.ToDescription(w.WaterMeterData.TemperatureClass)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Pressure_loss_class, "Pressure loss class", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, Common.GetDescription.ToDescription(w.WaterMeterData.PressureLossClass)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Max_admissible_pressure, "Max. admissible pressure", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, Common.GetDescription.ToDescription(w.WaterMeterData.MaxAdmissiblePressure)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Flow_profile_sensitivity_class, "Flow profile sensitivity class", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, Common.GetDescription.ToDescription(w.WaterMeterData.FlowProfileSensitivityClass)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Approval_info, Strings.Approval, Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.ApprovalInfo); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Certificate, "Certificate", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.Certificate); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Medium, "Water cold/hot", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, Common.GetDescription.ToDescription(w.WaterMeterData.Medium)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Text1, "Text1", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.Text1); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Text2, "Text2", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.Text2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Text3, "Text3", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.Text3); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Text4, "Text4", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.Text4); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Text5, "Text5", Quantity.None, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.Text5); }));
            // Per-meter identification and production data printed as text or integers.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Serial_Nr, Strings.sn, Strings.Tooltip_sn, Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.SerialNr); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.RadioAddress, Strings.Radio_address, Strings.Tooltip_RA, Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.RadioAddress); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Purchase_order, Strings.PO, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.PurchaseOrder); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Year_of_production, Strings.Year, Quantity.PlainInteger, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatInt(f, w.YearOfProduction); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.WM_Position, Strings.Pos, Quantity.PlainInteger, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatInt(f, w.WMPosition); }));
            // Without a format the ID is batch number and position joined by a dash, e.g. "12-3".
            // With a format the arguments are start time {0}, end time {1}, batch number {2},
            // position {3} and serial number {4}, so "{2}/{3:00}" gives "12/03".
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Formatted_WM_ID, "Formatted WM ID", Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return String.IsNullOrEmpty(f) ? String.Format("{0}-{1}", w.BatchNr(), w.WMPosition) : String.Format(f, w.StartTime(), w.EndTime(), w.BatchNr(), w.WMPosition, w.SerialNr); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.End_state, Strings.End_state, Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.EndState); }));
            // Pulse counts print 0 when the result IsPulses reports false, so the column never
            // mixes in camera readings.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Pulses, Strings.Pulses + "()", Quantity.PlainDoubleZero, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t) == null ? String.Empty : FormatDbl(u, f, p, "F0", w.GetMeterTestRslt(t).IsPulses() ? w.GetMeterTestRslt(t).PulsesMeter : 0); }));
            // The _ni variant reads reference pulses from the meter result; the next item reads
            // them from the test result.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Reference_pulses_ni, Strings.RefPulses + "_ni()", Quantity.PlainDoubleZero, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t) == null ? String.Empty : FormatDbl(u, f, p, "F0", w.GetMeterTestRslt(t).PulsesMaster); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Reference_pulses, Strings.RefPulses + "()", Quantity.PlainDoubleZero, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetTestRslt(t) == null ? String.Empty : FormatDbl(u, f, p, "F0", w.GetTestRslt(t).PulsesMaster); }));
            // For camera results the meter pulse field is shown as an angle; other results print
            // 0.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Camera_angle, "Angle ()", "Angle measured by a camera", Quantity.PlainDoubleZero, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t) == null ? String.Empty : FormatDbl(u, f, p, "F0", (w.GetMeterTestRslt(t)).IsCamera() ? w.GetMeterTestRslt(t).PulsesMeter : 0); }));
            // Start and end angles are reconstructed by multiplying volume by the per-liter
            // factor: 2.0 L at 36 gives 72.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Camera_angle_start, "Start angle ()", "Start angle measured by a camera", Quantity.PlainDoubleZero, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t) == null ? String.Empty : FormatDbl(u, f, p, "F0", w.GetMeterTestRslt(t).IsCamera() ? w.GetMeterTestRslt(t).VolumeStart * w.GetMeterTestRslt(t).PulsesPerLiter : 0); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Camera_angle_end, "End angle ()", "End angle measured by a camera", Quantity.PlainDoubleZero, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t) == null ? String.Empty : FormatDbl(u, f, p, "F0", w.GetMeterTestRslt(t).IsCamera() ? w.GetMeterTestRslt(t).VolumeEnd * w.GetMeterTestRslt(t).PulsesPerLiter : 0); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Pulses_per_liter, Strings.PulsesLiter, Quantity.Pulse_Liter, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V4", w.WaterMeterData.PulsesPerLtr); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Pls_per_ltr_aux, Strings.PulsesLiter + " aux", Quantity.Pulse_Liter, ItemCategory.Info, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V4", w.WaterMeterData.PulsesPerLtrAux); }));
            // The per-liter factor is split by result type: this item prints 0 for camera results
            // and the next prints 0 for all others.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Pulse__liter, Strings.PulsesLiter + "()", Quantity.Pulse_Liter, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t) == null ? String.Empty : FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t).IsCamera() ? 0 : w.GetMeterTestRslt(t).PulsesPerLiter); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Degree__liter, "Degree per liter ()", Quantity.Pulse_Liter, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t) == null ? String.Empty : FormatDbl(u, f, p, "V4", w.GetMeterTestRslt(t).IsCamera() ? w.GetMeterTestRslt(t).PulsesPerLiter : 0); }));
            // Compound main and auxiliary parts read only the First or Second result and give
            // empty text when that part is missing.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Pulses_main, Strings.Pulses + " " + Strings.main + "()", Quantity.PlainDoubleZero, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.First) == null ? String.Empty : FormatDbl(u, f, p, "F0", w.GetMeterTestRslt(t, CompoundMeterId.First).IsPulses() ? w.GetMeterTestRslt(t, CompoundMeterId.First).PulsesMeter : 0); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Pulses_aux, Strings.Pulses + " " + Strings.aux + "()", Quantity.PlainDoubleZero, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.Second) == null ? String.Empty : FormatDbl(u, f, p, "F0", w.GetMeterTestRslt(t, CompoundMeterId.Second).IsPulses() ? w.GetMeterTestRslt(t, CompoundMeterId.Second).PulsesMeter : 0); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Error_main, Strings.Err_main + "()", Quantity.PlainDouble, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.First) != null ? FormatDbl(u, f, p, "V2", w.GetMeterTestRslt(t, CompoundMeterId.First).Error) : String.Empty; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Error_aux, Strings.Err_aux + "()", Quantity.PlainDouble, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return w.GetMeterTestRslt(t, CompoundMeterId.Second) != null ? FormatDbl(u, f, p, "V2", w.GetMeterTestRslt(t, CompoundMeterId.Second).Error) : String.Empty; }));

            // The main serial number and main end state read the same fields as the plain serial
            // number and end state items.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Serial_Nr_main, String.Format("{0} {1}", Strings.sn, Strings.main), Strings.Tooltip_sn_main, Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.SerialNr); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Serial_Nr_aux, String.Format("{0} {1}", Strings.sn, Strings.aux), Strings.Tooltip_sn_aux, Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.SerialNrAux); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.End_state_main, Strings.EndState_main, Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.EndState); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.End_state_aux, Strings.EndState_aux, Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.EndStateAux); }));
            // Bench id is converted with ToString and printed as text, so the format sees a
            // string, not an integer.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Bench_ID, Strings.Bench_ID, Quantity.PlainInteger, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.Batch.TestBenchId.ToString()); }));
            // Null bench name and address lines become empty before formatting.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Bench_name, Strings.Bench_name, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, String.IsNullOrEmpty(w.Batch.TestBenchName) ? "" : w.Batch.TestBenchName); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Bench_address1, Strings.Address + " 1", Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, String.IsNullOrEmpty(w.Batch.Address1) ? "" : w.Batch.Address1); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Bench_address2, Strings.Address + " 2", Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, String.IsNullOrEmpty(w.Batch.Address2) ? "" : w.Batch.Address2); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Bench_address3, Strings.Address + " 3", Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, String.IsNullOrEmpty(w.Batch.Address3) ? "" : w.Batch.Address3); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Bench_address4, Strings.Address + " 4", Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, String.IsNullOrEmpty(w.Batch.Address4) ? "" : w.Batch.Address4); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Bench_address5, Strings.Address + " 5", Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, String.IsNullOrEmpty(w.Batch.Address5) ? "" : w.Batch.Address5); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Program_version, Strings.Ver, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.Batch.ProgramVersion); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.User_nr, Strings.User_nr, Quantity.PlainInteger, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatInt(f, w.Batch.UserNumber); }));
            // The three user items decode different parts of the same encoded batch user name.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.User_name, Strings.User, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, Users.Entities.User.EncodedStrToUserName(w.Batch.UserName)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.User_description, Strings.User_description, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, Users.Entities.User.EncodedStrToFullName(w.Batch.UserName)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Legalizator, Strings.Legalizator, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, Users.Entities.User.EncodedStrToLegalizator(w.Batch.UserName)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Watermeters, Strings.WMs, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.Batch.WatermetersStr); }));
            // Batch times print like the test times: default DateTime text, or the format with the
            // DateTime as {0}.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Batch_start_time, Strings.Start, Quantity.DateTime, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return String.IsNullOrEmpty(f) ? w.Batch.StartTime.ToString() : String.Format(f, w.Batch.StartTime); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Batch_end_time, Strings.End, Quantity.DateTime, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return String.IsNullOrEmpty(f) ? w.Batch.EndTime.ToString() : String.Format(f, w.Batch.EndTime); }));
            // Reciprocal of pulses per liter, 0 when that value is exactly zero: 400 gives 0.0025.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Lite_per_pulse_Read, "1 / PlsPerLtr_Read", Quantity.Pulse_Liter, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatDbl(u, f, p, "V4", w.WaterMeterData.PulsesPerLtr != 0.0 ? 1.0 / w.WaterMeterData.PulsesPerLtr : 0.0); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Passed_meters_count, Strings.Passed_meters_count, Quantity.PlainInteger, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatInt(f, w.Batch.PassedMetersCount()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Failed_meters_count, Strings.Failed_meters_count, Quantity.PlainInteger, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatInt(f, w.Batch.FailedMetersCount()); }));
            // Multiplies the passed meter count by Text5 parsed as an integer: 8 meters and "2"
            // give 16. A non-numeric Text5 throws, and Print then returns an empty string.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Passed_seals_count, "Seals count of passed meters", Quantity.PlainInteger, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatInt(f, w.Batch.PassedMetersCount() * int.Parse(w.WaterMeterData.Text5)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Result_code, Strings.Result_code, Quantity.PlainInteger, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatInt(f, w.ResultCode); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.WM_remark, String.Format("{0} {1}", Strings.Water_Meter, Strings.Remark), Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.Remark); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Remark, String.Format("{0} {1}", Strings.Batch, Strings.Remark), Quantity.None, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.Batch.Remark); }));
            // A compound meter is reported as compound even if it is also a heat meter; only
            // non-compound meters are checked for heat meter.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Meter_type, Strings.Meter_type, Quantity.None, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.WaterMeterData.Compound ? Strings.Compound : (w.WaterMeterData.HeatMeter ? Strings.Heat_meter : Strings.Single)); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Prod_AssignedSerialNr, "Assigned s/n", Quantity.PlainInteger, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatInt(f, w.AssignedSerialNr); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Prod_CompleteSerialNr, "Complete s/n", Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.CompleteSerialNr); }));
            // Uses the test's flags when a result exists for the test id, otherwise the
            // meter-level flags.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.ErrorFlags, Strings.Error_flags + "()", Quantity.None, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.GetTestRslt(t) != null ? w.GetTestRslt(t).ErrorFlagsStr() : w.ErrorFlagsStr()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.ErrorFlagsEx, Strings.Error_flags + "Ex", Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.ErrorFlagsStrEx()); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.InfoFlags, Strings.Info_flags + "()", Quantity.None, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.GetTestRslt(t) != null ? w.GetTestRslt(t).InfoFlagsStr() : w.InfoFlagsStr()); }));
            // Each E item tests one bit of the test result's ErrorFlags and prints the localized
            // Yes or No; the format is ignored and a missing result prints No.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E1, "E1 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000001L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E2, "E2 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000002L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E3, "E3 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000004L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E4, "E4 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000008L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E5, "E5 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000010L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E6, "E6 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000020L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E7, "E7 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000040L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E8, "E8 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000080L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E9, "E9 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000100L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E10, "E10 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000200L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E11, "E11 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000400L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E12, "E12 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00000800L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E13, "E13 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00001000L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E14, "E14 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00002000L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E15, "E15 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00004000L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E16, "E16 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00008000L) != 0) ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E21, "E21 ()", Quantity.State, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.GetTestRslt(t) != null && (w.GetTestRslt(t).ErrorFlags & 0x00100000L) != 0) ? Strings.Yes : Strings.No; }));
            // These flags are read from the meter's own ErrorFlags, so they ignore the test id.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E25, "E25 ()", Quantity.State, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.ErrorFlags & 0x01000000L) != 0 ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E26, "E26 ()", Quantity.State, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.ErrorFlags & 0x02000000L) != 0 ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E27, "E27 ()", Quantity.State, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.ErrorFlags & 0x04000000L) != 0 ? Strings.Yes : Strings.No; }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.E28, "E28 ()", Quantity.State, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return (w.ErrorFlags & 0x08000000L) != 0 ? Strings.Yes : Strings.No; }));
            // Prints the test part index through FormatEnum, so the format lists part names
            // separated by '~'; a missing result uses index 0, which is the first name.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.TestPartStr, "Test part str.", Quantity.None, ItemCategory.Calc, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatEnum(f, w.GetMeterTestRslt(t) != null ? w.GetMeterTestRslt(t).TestRslt.Part : 0); }));
            // Reads the static counters the caller sets before printing; the value is argument {0}
            // of the format.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Table_row_nr, "Table row #", Quantity.PlainInteger, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return String.IsNullOrEmpty(f) ? TableRowNr.ToString() : String.Format(f, TableRowNr); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Table_column_nr, "Table column #", Quantity.PlainInteger, ItemCategory.Start, delegate(WaterMeter w, string t, Unit u, string f, string p) { return String.IsNullOrEmpty(f) ? TableColumnNr.ToString() : String.Format(f, TableColumnNr); }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.WMRemark, String.Format("{0} {1}", Strings.Water_Meter, Strings.Remark), Quantity.None, ItemCategory.Result, delegate(WaterMeter w, string t, Unit u, string f, string p) { return FormatStr(f, w.Remark); }));
            // Counters 1 to 5 come from the test result and are empty without one; counters 6 to
            // 10 come from the batch and are always printed.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Counter1, String.Format(Strings.Counter_0, 1), Quantity.PlainInteger, ItemCategory.Start,
                delegate(WaterMeter w, string t, Unit u, string f, string p)
                {
                    return w.GetTestRslt(t) != null ? FormatInt(f, w.GetTestRslt(t).Counter1) : String.Empty;
                }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Counter2, String.Format(Strings.Counter_0, 2), Quantity.PlainInteger, ItemCategory.Start,
               delegate(WaterMeter w, string t, Unit u, string f, string p)
               {
                   return w.GetTestRslt(t) != null ? FormatInt(f, w.GetTestRslt(t).Counter2) : String.Empty;
               }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Counter3, String.Format(Strings.Counter_0, 3), Quantity.PlainInteger, ItemCategory.Start,
               delegate(WaterMeter w, string t, Unit u, string f, string p)
               {
                   return w.GetTestRslt(t) != null ? FormatInt(f, w.GetTestRslt(t).Counter3) : String.Empty;
               }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Counter4, String.Format(Strings.Counter_0, 4), Quantity.PlainInteger, ItemCategory.Start,
               delegate(WaterMeter w, string t, Unit u, string f, string p)
               {
                   return w.GetTestRslt(t) != null ? FormatInt(f, w.GetTestRslt(t).Counter4) : String.Empty;
               }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Counter5, String.Format(Strings.Counter_0, 5), Quantity.PlainInteger, ItemCategory.Start,
               delegate(WaterMeter w, string t, Unit u, string f, string p)
               {
                   return w.GetTestRslt(t) != null ? FormatInt(f, w.GetTestRslt(t).Counter5) : String.Empty;
               }));
            // Batch-level counters are independent of the test id, so every row of a batch shows
            // the same value.
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Counter6, String.Format(Strings.Counter_0, 6), Quantity.PlainInteger, ItemCategory.Calc,
               delegate(WaterMeter w, string t, Unit u, string f, string p)
               {
                   return FormatInt(f, w.Batch.Counter6);
               }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Counter7, String.Format(Strings.Counter_0, 7), Quantity.PlainInteger, ItemCategory.Calc,
               delegate(WaterMeter w, string t, Unit u, string f, string p)
               {
                   return FormatInt(f, w.Batch.Counter7);
               }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Counter8, String.Format(Strings.Counter_0, 8), Quantity.PlainInteger, ItemCategory.Calc,
               delegate(WaterMeter w, string t, Unit u, string f, string p)
               {
                   return FormatInt(f, w.Batch.Counter8);
               }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Counter9, String.Format(Strings.Counter_0, 9), Quantity.PlainInteger, ItemCategory.Calc,
               delegate(WaterMeter w, string t, Unit u, string f, string p)
               {
                   return FormatInt(f, w.Batch.Counter9);
               }));
            AllItems.Add(new WMeterRsltItemSpec(ItemID.Counter10, String.Format(Strings.Counter_0, 10), Quantity.PlainInteger, ItemCategory.Calc,
               delegate(WaterMeter w, string t, Unit u, string f, string p)
               {
                   return FormatInt(f, w.Batch.Counter10);
               }));
        }
    }
}
