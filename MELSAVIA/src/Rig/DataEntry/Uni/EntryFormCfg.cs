/*
 * Holds the settings of three data-entry forms (cycle beginning, cycle end and test start/end) and
 * presents them to a generic editor as one indexed parameter list. ParamsCount sizes the list,
 * ParamName labels each index, ParamValues offers the choices, ToString shows the current text,
 * ValidateParam checks an edit and UpdateParam applies it. Indices 0 to 25 are fixed fields. After
 * them come groups of four per item or column in five sections, sized by counts that the GetOri
 * helpers freeze on first read, so resizing through a count parameter leaves the index layout as
 * it was. Clone copies the values into a fresh instance, and one cached serializer handles XML.
 */
using Common;
using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;
using System;
using MELSAVIA.Rig.Configs.ParamsProvider;

namespace MELSAVIA.Rig.DataEntry.Uni
{
    /// <summary>
    /// Settings for the cycle-beginning (Bg), cycle-end (En) and test start/end (Test) data-entry
    /// forms, exposed to the editor as a flat list of indexed parameters. Each item or column list
    /// is held as four parallel arrays: Content, Caption, Action and Width. All four always have
    /// the same length, and the Content array's length is the count.
    /// </summary>
    public class EntryFormCfg : ComponentCfgBase, MELSAVIA.Rig.Generic.IComponentCfg, IParamsProvider
    {
        /// <summary>
        /// Fixed parameters map onto these scalar fields. The Bg fields back indices 0 to 2 and 5
        /// to 7, the En fields 8 to 10 and 13 to 15, and the Test fields 16 to 18 and 20 to 25. The
        /// gaps (3, 4, 11, 12 and 19) are counts, which have no field of their own and are read
        /// from the Content array lengths.
        /// </summary>
        public bool BgShowForm;
        public string BgTitle;
        /// <summary>
        /// BgSize, EnSize and TestSize are edited through the FontSz descriptions from S to L. A
        /// text that matches none of them leaves the size as it was.
        /// </summary>
        public FontSz BgSize;
        public bool BgIsLrOrder;
        public bool BgIsCameraPicture;
        /// <summary>
        /// Close-key strings (indices 7, 15 and 25) are stored as typed. ValidateParam accepts any
        /// text for them, including an empty string, which is also the default.
        /// </summary>
        public string BgFormCloseKeys;
        public bool EnShowForm;
        public string EnTitle;
        public FontSz EnSize;
        public bool EnIsLrOrder;
        public bool EnIsCameraPicture;
        public string EnFormCloseKeys;
        public bool TestStartEndShowForm;
        public string TestTitle;
        public FontSz TestSize;
        /// <summary>
        /// Index 20. Like the other booleans, it is shown and edited as the localized yes or no
        /// string.
        /// </summary>
        public bool TestStartBoxAlwaysEn;
        public bool TestIsLrOrder;
        public bool TestIsCameraPicture;
        /// <summary>
        /// Picture names (indices 23 and 24) are free text and default to empty.
        /// </summary>
        public string TestStartPicName;
        public string TestEndPicName;
        public string TestFormCloseKeys;
        /// <summary>
        /// Entry n of BgItemContent, BgItemCaption, BgItemAction and BgItemWidth together describe
        /// beginning-form item n. Bg items are the first dynamic section, so editor index 26 + 4n +
        /// k reaches this item's content, caption, action or width for k = 0, 1, 2 or 3.
        /// </summary>
        public Ct[] BgItemContent;
        public string[] BgItemCaption;
        public Ac[] BgItemAction;
        public int[] BgItemWidth;
        /// <summary>
        /// Beginning-form columns. Their groups start right after the Bg item groups, at 26 + 4 ×
        /// the frozen Bg item count, which is 30 with the defaults.
        /// </summary>
        public Ct[] BgColumnContent;
        public string[] BgColumnCaption;
        public Ac[] BgColumnAction;
        public int[] BgColumnWidth;
        /// <summary>
        /// End-form items follow the Bg columns. With the defaults they take editor indices 34 to
        /// 41.
        /// </summary>
        public Ct[] EnItemContent;
        public string[] EnItemCaption;
        public Ac[] EnItemAction;
        public int[] EnItemWidth;
        /// <summary>
        /// End-form columns. With the defaults they take editor indices 42 to 49.
        /// </summary>
        public Ct[] EnColumnContent;
        public string[] EnColumnCaption;
        public Ac[] EnColumnAction;
        public int[] EnColumnWidth;
        /// <summary>
        /// Test columns form the last section. The test form has columns but no common-item arrays,
        /// so it has only one count, at index 19. With the defaults they take indices 50 to 61.
        /// </summary>
        public Ct[] TestColumnContent;
        public string[] TestColumnCaption;
        public Ac[] TestColumnAction;
        public int[] TestColumnWidth;
        /// <summary>
        /// Runtime process parameters are not written to or read from the XML file.
        /// </summary>
        [XmlIgnore]
        public ProcParams ProcParams;

        /// <summary>
        /// One serializer is built and cached for the type. This avoids XmlSerializer.FromTypes
        /// generating a new serialization assembly on every call.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] {typeof(EntryFormCfg)})[0];

        /// <summary>
        /// Every instance hands out the same static serializer, so repeated saves and loads reuse
        /// one object.
        /// </summary>
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// The component list is not used. The control is created for this configuration only.
        /// </summary>
        public MELSAVIA.Rig.Generic.IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            // A new control is created on each call and bound to this instance.
            return new ComponentCfgCtrl(this, null);
        }

        /// <summary>
        /// Returns the object held in the ProcParams field itself. Whatever the caller changes
        /// through it stays attached to this configuration.
        /// </summary>
        public override IParamsProvider GetRuntimeProcParamsProvider()
        {
            return ProcParams;
        }
        public override IParamsProvider CreateProcParamsProvider()
        {
            // Each call builds a new ProcParams that is independent of the ProcParams field. The
            // argument matches the one the private constructor passes.
            return new ProcParams(true);
        }

        /// <summary>
        /// A null list counts as empty. The count always comes from the Content array.
        /// </summary>
        public int GetBgItemsCount()
        {
            if (BgItemContent == null)
                return 0;
            else
                return BgItemContent.Length;
        }
        /// <summary>
        /// The other count getters follow the same null-as-empty rule. ToString reports these live
        /// counts at indices 3, 4, 11, 12 and 19, while ParamsCount, ParamName and the section
        /// offsets use the frozen counts, so the two can differ after an edit.
        /// </summary>
        public int GetBgColumnsCount()
        {
            if (BgColumnContent == null)
                return 0;
            else
                return BgColumnContent.Length;
        }
        public int GetEnItemsCount()
        {
            if (EnItemContent == null)
                return 0;
            else
                return EnItemContent.Length;
        }
        public int GetEnColumnsCount()
        {
            if (EnColumnContent == null)
                return 0;
            else
                return EnColumnContent.Length;
        }
        public int GetTestColumnsCount()
        {
            if (TestColumnContent == null)
                return 0;
            else
                return TestColumnContent.Length;
        }
        /// <summary>
        /// Captures the frozen count before resizing, so the parameter layout keeps reflecting the
        /// count seen first. The first min(old, new) entries are kept and any added slots get None,
        /// an empty caption, Clear and width 0. Example: going from 2 to 4 keeps entries 0 and 1
        /// and adds two defaults; going from 2 to 1 drops entry 1. A null list counts as 0 and is
        /// rebuilt at the new size.
        /// </summary>
        private void SetBgItemsCount(int newCount)
        {
            // Capture must come before the resize. If it ran afterwards, a first-ever edit from 1
            // to 3 would freeze 3 instead of 1 and shift every later section by eight indices.
            if (oriBgItemsCount < 0)
                oriBgItemsCount = GetBgItemsCount();
            // Returning early when the count is unchanged keeps the existing arrays, rather than
            // replacing them with copies.
            if (newCount == GetBgItemsCount())
                return;
            // The old length is taken from the Content array alone, so the other three arrays must
            // be at least that long.
            int oldCount = BgItemContent == null ? 0 : BgItemContent.Length;
            // The old arrays are held in locals so the copy loop can read them after the fields
            // point to new arrays. On a null list these are null too, but oldCount is then 0, so
            // they are never indexed.
            Ct[] oldContents = BgItemContent;
            string[] oldCaptions = BgItemCaption;
            Ac[] oldActions = BgItemAction;
            int[] oldWidths = BgItemWidth;
            // All four arrays are rebuilt at the same length, which keeps the parallel-array rule.
            // A negative newCount makes array creation throw OverflowException, and
            // ValidateParam's n >= 0 check keeps such values out.
            BgItemContent = new Ct[newCount];
            BgItemCaption = new string[newCount];
            BgItemAction = new Ac[newCount];
            BgItemWidth = new int[newCount];
            // Example: old Content {SerialNr} with newCount 3 gives {SerialNr, None, None}, with
            // captions {old, empty, empty}, actions {old, Clear, Clear} and widths {old, 0, 0}.
            // Shrinking the same list to 0 skips the loop and leaves four empty arrays.
            for (int i = 0; i < newCount; ++i)
            {
                if (i < oldCount)
                {
                    BgItemContent[i] = oldContents[i];
                    BgItemCaption[i] = oldCaptions[i];
                    BgItemAction[i] = oldActions[i];
                    BgItemWidth[i] = oldWidths[i];
                }
                else
                {
                    // These fill values are what ToString shows for a frozen slot past the live
                    // count. The displayed text therefore does not change when a shrunk list grows
                    // back.
                    BgItemContent[i] = Ct.None;
                    BgItemCaption[i] = string.Empty;
                    BgItemAction[i] = Ac.Clear;
                    BgItemWidth[i] = 0;
                }
            }
        }
        /// <summary>
        /// Same capture-then-resize as SetBgItemsCount, applied to the four beginning-form column
        /// arrays and their own frozen count.
        /// </summary>
        private void SetBgColumnsCount(int newCount)
        {
            if (oriBgColumnsCount < 0)
                oriBgColumnsCount = GetBgColumnsCount();
            if (newCount == GetBgColumnsCount())
                return;
            int oldCount = BgColumnContent == null ? 0 : BgColumnContent.Length;
            Ct[] oldContents = BgColumnContent;
            string[] oldCaptions = BgColumnCaption;
            Ac[] oldActions = BgColumnAction;
            int[] oldWidths = BgColumnWidth;
            BgColumnContent = new Ct[newCount];
            BgColumnCaption = new string[newCount];
            BgColumnAction = new Ac[newCount];
            BgColumnWidth = new int[newCount];
            for (int i = 0; i < newCount; ++i)
            {
                if (i < oldCount)
                {
                    BgColumnContent[i] = oldContents[i];
                    BgColumnCaption[i] = oldCaptions[i];
                    BgColumnAction[i] = oldActions[i];
                    BgColumnWidth[i] = oldWidths[i];
                }
                else
                {
                    BgColumnContent[i] = Ct.None;
                    BgColumnCaption[i] = string.Empty;
                    BgColumnAction[i] = Ac.Clear;
                    BgColumnWidth[i] = 0;
                }
            }
        }
        /// <summary>
        /// Same resize for the end-form item arrays.
        /// </summary>
        private void SetEnItemsCount(int newCount)
        {
            if (oriEnItemsCount < 0)
                oriEnItemsCount = GetEnItemsCount();
            if (newCount == GetEnItemsCount())
                return;
            int oldCount = EnItemContent == null ? 0 : EnItemContent.Length;
            Ct[] oldContents = EnItemContent;
            string[] oldCaptions = EnItemCaption;
            Ac[] oldActions = EnItemAction;
            int[] oldWidths = EnItemWidth;
            EnItemContent = new Ct[newCount];
            EnItemCaption = new string[newCount];
            EnItemAction = new Ac[newCount];
            EnItemWidth = new int[newCount];
            for (int i = 0; i < newCount; ++i)
            {
                if (i < oldCount)
                {
                    EnItemContent[i] = oldContents[i];
                    EnItemCaption[i] = oldCaptions[i];
                    EnItemAction[i] = oldActions[i];
                    EnItemWidth[i] = oldWidths[i];
                }
                else
                {
                    EnItemContent[i] = Ct.None;
                    EnItemCaption[i] = string.Empty;
                    EnItemAction[i] = Ac.Clear;
                    EnItemWidth[i] = 0;
                }
            }
        }
        /// <summary>
        /// Same resize for the end-form column arrays.
        /// </summary>
        private void SetEnColumnsCount(int newCount)
        {
            if (oriEnColumnsCount < 0)
                oriEnColumnsCount = GetEnColumnsCount();
            if (newCount == GetEnColumnsCount())
                return;
            int oldCount = EnColumnContent == null ? 0 : EnColumnContent.Length;
            Ct[] oldContents = EnColumnContent;
            string[] oldCaptions = EnColumnCaption;
            Ac[] oldActions = EnColumnAction;
            int[] oldWidths = EnColumnWidth;
            EnColumnContent = new Ct[newCount];
            EnColumnCaption = new string[newCount];
            EnColumnAction = new Ac[newCount];
            EnColumnWidth = new int[newCount];
            for (int i = 0; i < newCount; ++i)
            {
                if (i < oldCount)
                {
                    EnColumnContent[i] = oldContents[i];
                    EnColumnCaption[i] = oldCaptions[i];
                    EnColumnAction[i] = oldActions[i];
                    EnColumnWidth[i] = oldWidths[i];
                }
                else
                {
                    EnColumnContent[i] = Ct.None;
                    EnColumnCaption[i] = string.Empty;
                    EnColumnAction[i] = Ac.Clear;
                    EnColumnWidth[i] = 0;
                }
            }
        }
        /// <summary>
        /// Same resize for the test-form column arrays. A shrink drops the trailing columns
        /// together with their captions, actions and widths.
        /// </summary>
        private void SetTestColumnsCount(int newCount)
        {
            if (oriTestColumnsCount < 0)
                oriTestColumnsCount = GetTestColumnsCount();
            if (newCount == GetTestColumnsCount())
                return;
            int oldCount = TestColumnContent == null ? 0 : TestColumnContent.Length;
            Ct[] oldContents = TestColumnContent;
            string[] oldCaptions = TestColumnCaption;
            Ac[] oldActions = TestColumnAction;
            int[] oldWidths = TestColumnWidth;
            TestColumnContent = new Ct[newCount];
            TestColumnCaption = new string[newCount];
            TestColumnAction = new Ac[newCount];
            TestColumnWidth = new int[newCount];
            for (int i = 0; i < newCount; ++i)
            {
                if (i < oldCount)
                {
                    TestColumnContent[i] = oldContents[i];
                    TestColumnCaption[i] = oldCaptions[i];
                    TestColumnAction[i] = oldActions[i];
                    TestColumnWidth[i] = oldWidths[i];
                }
                else
                {
                    TestColumnContent[i] = Ct.None;
                    TestColumnCaption[i] = string.Empty;
                    TestColumnAction[i] = Ac.Clear;
                    TestColumnWidth[i] = 0;
                }
            }
        }
        /// <summary>
        /// Reads the frozen count, capturing it from the current length on first use.
        /// </summary>
        private int GetOriBgItemsCount()
        {
            if (oriBgItemsCount < 0)
                oriBgItemsCount = GetBgItemsCount();
            return oriBgItemsCount;
        }
        /// <summary>
        /// The same capture-on-first-read applies to each section. Whichever call runs first fixes
        /// the value for the life of this instance: one of these getters, ParamsCount, or a
        /// SetXxxCount call.
        /// </summary>
        private int GetOriBgColumnsCount()
        {
            if (oriBgColumnsCount < 0)
                oriBgColumnsCount = GetBgColumnsCount();
            return oriBgColumnsCount;
        }
        private int GetOriEnItemsCount()
        {
            if (oriEnItemsCount < 0)
                oriEnItemsCount = GetEnItemsCount();
            return oriEnItemsCount;
        }
        private int GetOriEnColumnsCount()
        {
            if (oriEnColumnsCount < 0)
                oriEnColumnsCount = GetEnColumnsCount();
            return oriEnColumnsCount;
        }
        private int GetOriTestColumnsCount()
        {
            if (oriTestColumnsCount < 0)
                oriTestColumnsCount = GetTestColumnsCount();
            return oriTestColumnsCount;
        }

        /// <summary>
        /// Each of these counts is -1 until first read. It is then captured once from the current
        /// array length and never reset here. This freezes the parameter index layout for this
        /// instance. Changing a count resizes the arrays but does not move the indices of later
        /// sections.
        /// </summary>
        private int oriBgItemsCount = -1;
        private int oriBgColumnsCount = -1;
        private int oriEnItemsCount = -1;
        private int oriEnColumnsCount = -1;
        private int oriTestColumnsCount = -1;

        /// <summary>
        /// Positions in this array are the fixed indices 0 to 25 that every switch in this class
        /// hard-codes. Inserting or reordering an entry shifts all of them and all the dynamic
        /// indices after them.
        /// </summary>
        private string[] paramNames = new string[] { "Beginning: Show form", "Beginning: Form title", "Beginning: Font ize",
            "Beginning: Common items count", "Beginning: Columns count", "Beginning: Left-to-right order", "Beginning: Show camera picture",
            "Beginning: Keys to close the form",
            "End: Show form", "End: Form title", "End: Font size",
            "End: Common items count", "End: Columns count", "End: Left-to-right order", "End: Show camera picture",
            "End: Keys to close the form",
            "Test start/end: Show form", "Test start/end: Form title", "Test start/end: Font size",
            "Test start/end: Columns count", "Test start/end: Start text box always enabled",
            "Test start/end: Left-to-right order", "Test start/end: Show camera picture", "Test start/end: Start picture name",
            "Test start/end: End picture name", "Test start/end: Keys to close the form" };

        /// <summary>
        /// Every instance, including clones, starts with a fresh ProcParams.
        /// </summary>
        private EntryFormCfg()
        {
            // ProcParams is set before anything else, so both the public constructor and Clone
            // find it already present.
            this.ProcParams = new ProcParams(true);
        }
        /// <summary>
        /// New components start from the defaults set by InitializeAll, with an empty parent name.
        /// </summary>
        public EntryFormCfg(MELSAVIA.Rig.Generic.IComponentFactory factory, string name) :
            this()
        {
            this.Factory = factory;
            this.Name = name;
            this.ParentName = string.Empty;
            // InitializeAll runs after the private constructor, so a new component has both a
            // fresh ProcParams and the default arrays. Its frozen counts stay at -1 until first
            // read.
            InitializeAll();
        }

        public string ComponentName { get { return Name; } }

        /// <summary>
        /// Default layout. The beginning form has one order item and one serial-number column. The
        /// end form has two items and two columns. The test form has serial number, start state and
        /// end state columns, each 200 wide. The end form is hidden by default.
        /// </summary>
        public void InitializeAll()
        {
            // Every field is overwritten, but the frozen counts are not reset. If they were
            // already captured, ParamsCount keeps the earlier layout even though the arrays now
            // have the default lengths.
            BgShowForm = true;
            BgTitle = "Enter water meter data";
            BgSize = FontSz.M;
            BgIsLrOrder = false;
            BgIsCameraPicture = false;
            BgFormCloseKeys = string.Empty;
            EnShowForm = false;
            EnTitle = "Enter water meter data";
            EnSize = FontSz.M;
            EnIsLrOrder = false;
            EnIsCameraPicture = false;
            EnFormCloseKeys = string.Empty;
            TestStartEndShowForm = true;
            TestTitle = "Enter states of water meters";
            TestSize = FontSz.M;
            TestStartBoxAlwaysEn = false;
            TestIsLrOrder = false;
            TestIsCameraPicture = false;
            TestStartPicName = string.Empty;
            TestEndPicName = string.Empty;
            TestFormCloseKeys = string.Empty;
            // Each list is set as four literal arrays of equal length. These defaults give counts
            // of 1, 1, 2, 2 and 3, that is 9 dynamic groups and 62 parameters in total once
            // frozen.
            BgItemContent = new Ct[] { Ct.BatchAndWmOrder };
            BgItemCaption = new string[] { "Order nr." };
            BgItemAction = new Ac[] { Ac.HistoryLast };
            BgItemWidth = new int[] { 200 };
            BgColumnContent = new Ct[] { Ct.SerialNr };
            BgColumnCaption = new string[] { "S/N" };
            BgColumnAction = new Ac[] { Ac.Clear };
            BgColumnWidth = new int[] { 200 };
            EnItemContent = new Ct[] { Ct.BatchAndWmOrder, Ct.BatchRemark };
            EnItemCaption = new string[] { "Order nr.", "Remark" };
            EnItemAction = new Ac[] { Ac.LoadReadOnly, Ac.HistoryLast };
            EnItemWidth = new int[] { 200, 200 };
            EnColumnContent = new Ct[] { Ct.SerialNr, Ct.EndState };
            EnColumnCaption = new string[] { "S/N", "End state" };
            EnColumnAction = new Ac[] { Ac.LoadReadOnly, Ac.Clear };
            EnColumnWidth = new int[] { 200, 200 };
            TestColumnContent = new Ct[] { Ct.SerialNr, Ct.StartState, Ct.EndState };
            TestColumnCaption = new string[] { "S/N", "Start state", "End state" };
            TestColumnAction = new Ac[] { Ac.LoadReadOnly, Ac.Clear, Ac.Clear };
            TestColumnWidth = new int[] { 200, 200, 200 };
        }

        /// <summary>
        /// Indices 0 to 25 map to paramNames. After that come groups of four (content, caption,
        /// action, width) in this order: Bg items, Bg columns, En items, En columns, Test columns.
        /// Each section is sized by its frozen count. Example with the defaults: 26 is "Beginning:
        /// Item 1 content", 30 is "Beginning: Column A content" and 34 is "End: Item 1 content".
        /// </summary>
        public string ParamName(int i)
        {
            // Fixed names come straight from paramNames by position. A negative i also takes this
            // branch and makes the lookup throw IndexOutOfRangeException.
            if (i < paramNames.Length)
                return paramNames[i];
            else
            {
                // From here i is relative to the first dynamic parameter. Each section subtracts
                // its own 4 × frozen count before the next test, so at each test i is relative to
                // the start of that section.
                i -= paramNames.Length;
                if (i < 4 * GetOriBgItemsCount())
                {
                    // Items are numbered from 1: relative 0 to 3 is item 1, and 4 to 7 is item 2.
                    int n = i / 4 + 1;
                    // i is non-negative here, so i % 4 is always 0 to 3 and the default branch is
                    // not reached.
                    switch (i % 4)
                    {
                        case 0:
                            return string.Format("Beginning: Item {0} content", n);
                        case 1:
                            return string.Format("Beginning: Item {0} caption", n);
                        case 2:
                            return string.Format("Beginning: Item {0} action", n);
                        case 3:
                            return string.Format("Beginning: Item {0} width", n);
                        default:
                            break;
                    }
                }
                // The subtraction matters only when the block above did not match, since a match
                // returns. Sections must be walked in the same order here as in ToString,
                // ParamValues and UpdateParam, or labels and values would refer to different
                // fields.
                i -= 4 * GetOriBgItemsCount();
                if (i < 4 * GetOriBgColumnsCount())
                {
                    // Columns are lettered from code 65, so column 0 is 'A', column 1 is 'B', and
                    // so on. Items are numbered from 1.
                    char letter = Convert.ToChar(i / 4 + 65);
                    switch (i % 4)
                    {
                        case 0:
                            return string.Format("Beginning: Column {0} content", letter);
                        case 1:
                            return string.Format("Beginning: Column {0} caption", letter);
                        case 2:
                            return string.Format("Beginning: Column {0} action", letter);
                        case 3:
                            return string.Format("Beginning: Column {0} width", letter);
                        default:
                            break;
                    }
                }
                i -= 4 * GetOriBgColumnsCount();
                // End-form items. With the defaults, absolute 34 is 'End: Item 1 content' and 41
                // is 'End: Item 2 width' (relative 7: 7 / 4 + 1 = 2, and 7 % 4 = 3 gives width).
                if (i < 4 * GetOriEnItemsCount())
                {
                    int n = i / 4 + 1;
                    switch (i % 4)
                    {
                        case 0:
                            return string.Format("End: Item {0} content", n);
                        case 1:
                            return string.Format("End: Item {0} caption", n);
                        case 2:
                            return string.Format("End: Item {0} action", n);
                        case 3:
                            return string.Format("End: Item {0} width", n);
                        default:
                            break;
                    }
                }
                i -= 4 * GetOriEnItemsCount();
                // End-form columns, lettered like the beginning-form ones. With the defaults,
                // absolute 42 to 45 are column A and 46 to 49 are column B.
                if (i < 4 * GetOriEnColumnsCount())
                {
                    char letter = Convert.ToChar(i / 4 + 65);
                    switch (i % 4)
                    {
                        case 0:
                            return string.Format("End: Column {0} content", letter);
                        case 1:
                            return string.Format("End: Column {0} caption", letter);
                        case 2:
                            return string.Format("End: Column {0} action", letter);
                        case 3:
                            return string.Format("End: Column {0} width", letter);
                        default:
                            break;
                    }
                }
                i -= 4 * GetOriEnColumnsCount();
                // Test columns are the last section. With the defaults they span 50 to 61, so 61
                // gives 'Test start/end: Column C width' (relative 11: 11 / 4 = 2 gives 'C', and
                // 11 % 4 = 3 gives width).
                if (i < 4 * GetOriTestColumnsCount())
                {
                    char letter = Convert.ToChar(i / 4 + 65);
                    switch (i % 4)
                    {
                        case 0:
                            return string.Format("Test start/end: Column {0} content", letter);
                        case 1:
                            return string.Format("Test start/end: Column {0} caption", letter);
                        case 2:
                            return string.Format("Test start/end: Column {0} action", letter);
                        case 3:
                            return string.Format("Test start/end: Column {0} width", letter);
                        default:
                            break;
                    }
                }
                // An index past the last frozen section has no name and yields an empty string.
                return string.Empty;
            }
        }
        public int ParamsCount()
        {
            // The total is the 26 fixed parameters plus four per frozen item or column. With the
            // defaults (1, 1, 2, 2 and 3 entries) this is 26 + 4 * 9 = 62.
            int n = GetOriBgItemsCount() + GetOriBgColumnsCount() + GetOriEnItemsCount() + GetOriEnColumnsCount() + GetOriTestColumnsCount();
            // Calling this freezes all five sections at once, because each GetOri call captures
            // its count if that has not happened yet.
            return paramNames.Length + 4 * n;
        }
        /// <summary>
        /// Returns the allowed values for list-type parameters. Null means free text or a number.
        /// </summary>
        public ICollection<string> ParamValues(int i)
        {
            // lst is filled only by the font-size and action branches. The other branches return a
            // new array or null.
            var lst = new List<string>();
            // Fixed indices that are neither boolean nor font size (titles, counts, close keys,
            // picture names) fall to the default case and get null.
            if (i < paramNames.Length)
                switch (i)
                {
                    case 0:
                    case 5:
                    case 6:
                    case 8:
                    case 13:
                    case 14:
                    case 16:
                    case 20:
                    case 21:
                    case 22:
                        // Every boolean parameter offers exactly these two localized strings.
                        // UpdateParam treats anything other than the "yes" string as false.
                        return new string[2] { MELSAVIA.Resources.Strings.yes, MELSAVIA.Resources.Strings.no };
                    case 2:
                    case 10:
                    case 18:
                        // The loop walks the enum from S to L by incrementing it, so it depends on
                        // those members being numerically contiguous. The same applies to the Ac
                        // loops running from Clear to HistoryPickupWm.
                        for (FontSz v = FontSz.S; v <= FontSz.L; ++v)
                            lst.Add(Common.GetDescription.ToDescription(v));
                        // The list holds one description per FontSz value from S to L, in
                        // ascending order. It is also the set ValidateParam checks font-size edits
                        // against.
                        return lst;
                    default:
                        return null;
                }
            // Past the fixed block, only i % 4 chooses the kind of list. The section matters only
            // for the content lists below.
            i -= paramNames.Length;
            switch (i % 4)
            {
                case 0:
                    // With i relative to the end of the fixed block, content choices depend on the
                    // section. Bg items and En items get the batch-level content list. All column
                    // sections get the per-meter list. With the defaults, relative 0 to 3 is Bg
                    // items, 8 to 15 is En items, and 4 to 7 is Bg columns.
                    if ((i < 4 * GetOriBgItemsCount()) ||
                        ((i >= 4 * (GetOriBgItemsCount() + GetOriBgColumnsCount())) &&
                         (i < 4 * (GetOriBgItemsCount() + GetOriBgColumnsCount() + GetOriEnItemsCount()))))
                    {
                        // Batch-level list of seven Ct values. Example with the defaults: relative
                        // 8 (absolute 34) passes the second test, because 8 ≥ 4 × (1 + 1) and 8 <
                        // 4 × (1 + 1 + 2) = 16. Str2Content matches text against every Ct value,
                        // so only ValidateParam, through this list, keeps per-meter values such as
                        // SerialNr out of Bg and En items.
                        return new string[] {
                            Common.GetDescription.ToDescription(Ct.None),
                            Common.GetDescription.ToDescription(Ct.YearOfCalibration),
                            Common.GetDescription.ToDescription(Ct.ArchivePath),
                            Common.GetDescription.ToDescription(Ct.BatchOrder),
                            Common.GetDescription.ToDescription(Ct.BatchAndWmOrder),
                            Common.GetDescription.ToDescription(Ct.BatchRemark),
                            Common.GetDescription.ToDescription(Ct.BatchAndWmRemark)
                        };
                    }
                    else
                    {
                        // Per-meter list of thirteen values, used for Bg columns, En columns and
                        // Test columns. Example with the defaults: relative 16 (absolute 42, End
                        // column A content) fails the first test since 16 ≥ 4, and fails the
                        // second since 16 is not below 16, so it lands here.
                        return new string[] {
                            Common.GetDescription.ToDescription(Ct.None),
                            Common.GetDescription.ToDescription(Ct.SerialNr),
                            Common.GetDescription.ToDescription(Ct.SerialNrAux),
                            Common.GetDescription.ToDescription(Ct.RadioAddress),
                            Common.GetDescription.ToDescription(Ct.YearOfCalibration),
                            Common.GetDescription.ToDescription(Ct.StartState),
                            Common.GetDescription.ToDescription(Ct.StartStateAux),
                            Common.GetDescription.ToDescription(Ct.EndState),
                            Common.GetDescription.ToDescription(Ct.EndStateAux),
                            Common.GetDescription.ToDescription(Ct.ArchivePath),
                            Common.GetDescription.ToDescription(Ct.WmOrder),
                            Common.GetDescription.ToDescription(Ct.WmRemark),
                            Common.GetDescription.ToDescription(Ct.PrintLabel)
                        };
                    }
                case 2:
                    // Actions use one list for every section: each Ac value from Clear to
                    // HistoryPickupWm, the same range Str2Action searches.
                    for (Ac v = Ac.Clear; v <= Ac.HistoryPickupWm; ++v)
                        lst.Add(Common.GetDescription.ToDescription(v));
                    return lst;
                default:
                    break;
            }
            // Captions (i % 4 == 1) and widths (i % 4 == 3) have no value list.
            return null;
        }
        /// <summary>
        /// Returns the text the editor shows for index i. For boolean and font-size indices it uses
        /// the same localized yes/no strings and descriptions that ParamValues offers.
        /// </summary>
        public string ToString(int i)
        {
            // A negative index returns a one-line summary instead of a parameter value.
            if (i < 0) //debug
            {
                // The summary covers only Name and the show-form flags of the beginning and end
                // forms.
                string se = string.Format("Name={0}, Show cycle beginning form={1}, Show cycle end form={2}",
                    Name, BgShowForm, EnShowForm);
                return se;
            }
            if (i < paramNames.Length)
            {
                // n is shared by the count cases, which report the live array lengths rather than
                // the frozen counts. After index 3 is set from 1 to 2, this shows 2 while the
                // layout still holds one Bg item group.
                int n;
                switch (i)
                {
                    case 0:
                        if (!BgShowForm)
                            return MELSAVIA.Resources.Strings.no;
                        else
                            return MELSAVIA.Resources.Strings.yes;
                    case 1:
                        return BgTitle;
                    case 2:
                        return Common.GetDescription.ToDescription(BgSize);
                    case 3:
                        n = GetBgItemsCount();
                        return n.ToString();
                    case 4:
                        n = GetBgColumnsCount();
                        return n.ToString();
                    case 5:
                        if (!BgIsLrOrder)
                            return MELSAVIA.Resources.Strings.no;
                        else
                            return MELSAVIA.Resources.Strings.yes;
                    case 6:
                        if (!BgIsCameraPicture)
                            return MELSAVIA.Resources.Strings.no;
                        else
                            return MELSAVIA.Resources.Strings.yes;
                    case 7:
                        return BgFormCloseKeys;
                    case 8:
                        if (!EnShowForm)
                            return MELSAVIA.Resources.Strings.no;
                        else
                            return MELSAVIA.Resources.Strings.yes;
                    case 9:
                        return EnTitle;
                    case 10:
                        return Common.GetDescription.ToDescription(EnSize);
                    case 11:
                        n = GetEnItemsCount();
                        return n.ToString();
                    case 12:
                        n = GetEnColumnsCount();
                        return n.ToString();
                    case 13:
                        if (!EnIsLrOrder)
                            return MELSAVIA.Resources.Strings.no;
                        else
                            return MELSAVIA.Resources.Strings.yes;
                    case 14:
                        if (!EnIsCameraPicture)
                            return MELSAVIA.Resources.Strings.no;
                        else
                            return MELSAVIA.Resources.Strings.yes;
                    case 15:
                        return EnFormCloseKeys;
                    case 16:
                        if (!TestStartEndShowForm)
                            return MELSAVIA.Resources.Strings.no;
                        else
                            return MELSAVIA.Resources.Strings.yes;
                    case 17:
                        return TestTitle;
                    case 18:
                        return Common.GetDescription.ToDescription(TestSize);
                    case 19:
                        n = GetTestColumnsCount();
                        return n.ToString();
                    case 20:
                        if (!TestStartBoxAlwaysEn)
                            return MELSAVIA.Resources.Strings.no;
                        else
                            return MELSAVIA.Resources.Strings.yes;
                    case 21:
                        if (!TestIsLrOrder)
                            return MELSAVIA.Resources.Strings.no;
                        else
                            return MELSAVIA.Resources.Strings.yes;
                    case 22:
                        if (!TestIsCameraPicture)
                            return MELSAVIA.Resources.Strings.no;
                        else
                            return MELSAVIA.Resources.Strings.yes;
                    case 23:
                        return TestStartPicName;
                    case 24:
                        return TestEndPicName;
                    case 25:
                        return TestFormCloseKeys;
                    default:
                        // Every index from 0 to 25 has a case above, so this default is not
                        // reached for them.
                        return string.Empty;
                }
            }
            // The dynamic part walks the sections as ParamName does. Here n is a 0-based array
            // position and m selects content, caption, action or width.
            i -= paramNames.Length;
            // The frozen count can exceed the current count after the list is shrunk. Slots past
            // the current end then report the same defaults that a resize fills in: None, an empty
            // caption, Clear and "0".
            if (i < 4 * GetOriBgItemsCount())
            {
                // Example with the defaults: absolute 29 gives relative 3, so n = 0 and m = 3, and
                // the result is the width of Bg item 1, shown as 200.
                int n = i / 4;
                int m = i % 4;
                switch (m)
                {
                    case 0:
                        if (n >= GetBgItemsCount())
                            return Common.GetDescription.ToDescription(Ct.None);
                        else
                            return Common.GetDescription.ToDescription(BgItemContent[n]);
                    case 1:
                        if (n >= GetBgItemsCount())
                            return string.Empty;
                        else
                            return BgItemCaption[n];
                    case 2:
                        if (n >= GetBgItemsCount())
                            return Common.GetDescription.ToDescription(Ac.Clear);
                        else
                            return Common.GetDescription.ToDescription(BgItemAction[n]);
                    case 3:
                        if (n >= GetBgItemsCount())
                            return "0";
                        else
                            return BgItemWidth[n].ToString();
                    default:
                        break;
                }
            }
            // This runs only when the block above did not return, which for a non-negative i means
            // i lay beyond the Bg item section.
            i -= 4 * GetOriBgItemsCount();
            if (i < 4 * GetOriBgColumnsCount())
            {
                int n = i / 4;
                int m = i % 4;
                switch (m)
                {
                    case 0:
                        if (n >= GetBgColumnsCount())
                            return Common.GetDescription.ToDescription(Ct.None);
                        else
                            return Common.GetDescription.ToDescription(BgColumnContent[n]);
                    case 1:
                        if (n >= GetBgColumnsCount())
                            return string.Empty;
                        else
                            return BgColumnCaption[n];
                    case 2:
                        if (n >= GetBgColumnsCount())
                            return Common.GetDescription.ToDescription(Ac.Clear);
                        else
                            return Common.GetDescription.ToDescription(BgColumnAction[n]);
                    case 3:
                        if (n >= GetBgColumnsCount())
                            return "0";
                        else
                            return BgColumnWidth[n].ToString();
                    default:
                        break;
                }
            }
            i -= 4 * GetOriBgColumnsCount();
            if (i < 4 * GetOriEnItemsCount())
            {
                int n = i / 4;
                int m = i % 4;
                switch (m)
                {
                    case 0:
                        if (n >= GetEnItemsCount())
                            return Common.GetDescription.ToDescription(Ct.None);
                        else
                            return Common.GetDescription.ToDescription(EnItemContent[n]);
                    case 1:
                        if (n >= GetEnItemsCount())
                            return string.Empty;
                        else
                            return EnItemCaption[n];
                    case 2:
                        if (n >= GetEnItemsCount())
                            return Common.GetDescription.ToDescription(Ac.Clear);
                        else
                            return Common.GetDescription.ToDescription(EnItemAction[n]);
                    case 3:
                        if (n >= GetEnItemsCount())
                            return "0";
                        else
                            return EnItemWidth[n].ToString();
                    default:
                        break;
                }
            }
            i -= 4 * GetOriEnItemsCount();
            if (i < 4 * GetOriEnColumnsCount())
            {
                int n = i / 4;
                int m = i % 4;
                switch (m)
                {
                    case 0:
                        if (n >= GetEnColumnsCount())
                            return Common.GetDescription.ToDescription(Ct.None);
                        else
                            return Common.GetDescription.ToDescription(EnColumnContent[n]);
                    case 1:
                        if (n >= GetEnColumnsCount())
                            return string.Empty;
                        else
                            return EnColumnCaption[n];
                    case 2:
                        if (n >= GetEnColumnsCount())
                            return Common.GetDescription.ToDescription(Ac.Clear);
                        else
                            return Common.GetDescription.ToDescription(EnColumnAction[n]);
                    case 3:
                        if (n >= GetEnColumnsCount())
                            return "0";
                        else
                            return EnColumnWidth[n].ToString();
                    default:
                        break;
                }
            }
            i -= 4 * GetOriEnColumnsCount();
            if (i < 4 * GetOriTestColumnsCount())
            {
                int n = i / 4;
                int m = i % 4;
                switch (m)
                {
                    case 0:
                        if (n >= GetTestColumnsCount())
                            return Common.GetDescription.ToDescription(Ct.None);
                        else
                            return Common.GetDescription.ToDescription(TestColumnContent[n]);
                    case 1:
                        if (n >= GetTestColumnsCount())
                            return string.Empty;
                        else
                            return TestColumnCaption[n];
                    case 2:
                        if (n >= GetTestColumnsCount())
                            return Common.GetDescription.ToDescription(Ac.Clear);
                        else
                            return Common.GetDescription.ToDescription(TestColumnAction[n]);
                    case 3:
                        if (n >= GetTestColumnsCount())
                            return "0";
                        else
                            return TestColumnWidth[n].ToString();
                    default:
                        break;
                }
            }
            // An index past the Test section, at or beyond ParamsCount, yields an empty string.
            return string.Empty;
        }
        /// <summary>
        /// Applies one edited value. Changing a count (indices 3, 4, 11, 12, 19) resizes the
        /// arrays. It does not change ParamsCount or the indices of later sections, because those
        /// use the frozen counts. An edit to a slot beyond the current count is ignored, yet UI is
        /// still returned.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            // NoChange is returned for an unmatched font-size description, and for a fixed index
            // with no case, which only a negative i reaches. Every other path returns UI.
            if (i < paramNames.Length)
            {
                switch (i)
                {
                    case 0:
                        BgShowForm = str == MELSAVIA.Resources.Strings.yes;
                        return CfgUpdateFlags.UI;
                    case 1:
                        BgTitle = str;
                        return CfgUpdateFlags.UI;
                    case 2:
                        // Each FontSz description from S to L is compared in turn, and the first
                        // exact match is assigned.
                        for (FontSz v = FontSz.S; v <= FontSz.L; ++v)
                            if (str == Common.GetDescription.ToDescription(v))
                            {
                                BgSize = v;
                                return CfgUpdateFlags.UI;
                            }
                        // An unrecognized size description leaves the field unchanged and reports
                        // NoChange.
                        return CfgUpdateFlags.NoChange;
                    case 3:
                        // int.Parse throws on non-numeric text. ValidateParam rejects such text
                        // and negative counts for these indices.
                        SetBgItemsCount(int.Parse(str));
                        // UI is returned even when SetBgItemsCount returned early because the
                        // count was already equal.
                        return CfgUpdateFlags.UI;
                    case 4:
                        SetBgColumnsCount(int.Parse(str));
                        return CfgUpdateFlags.UI;
                    case 5:
                        BgIsLrOrder = str == MELSAVIA.Resources.Strings.yes;
                        return CfgUpdateFlags.UI;
                    case 6:
                        BgIsCameraPicture = str == MELSAVIA.Resources.Strings.yes;
                        return CfgUpdateFlags.UI;
                    case 7:
                        BgFormCloseKeys = str;
                        return CfgUpdateFlags.UI;
                    case 8:
                        EnShowForm = str == MELSAVIA.Resources.Strings.yes;
                        return CfgUpdateFlags.UI;
                    case 9:
                        EnTitle = str;
                        return CfgUpdateFlags.UI;
                    case 10:
                        for (FontSz v = FontSz.S; v <= FontSz.L; ++v)
                            if (str == Common.GetDescription.ToDescription(v))
                            {
                                EnSize = v;
                                return CfgUpdateFlags.UI;
                            }
                        return CfgUpdateFlags.NoChange;
                    case 11:
                        SetEnItemsCount(int.Parse(str));
                        return CfgUpdateFlags.UI;
                    case 12:
                        SetEnColumnsCount(int.Parse(str));
                        return CfgUpdateFlags.UI;
                    case 13:
                        EnIsLrOrder = str == MELSAVIA.Resources.Strings.yes;
                        return CfgUpdateFlags.UI;
                    case 14:
                        EnIsCameraPicture = str == MELSAVIA.Resources.Strings.yes;
                        return CfgUpdateFlags.UI;
                    case 15:
                        EnFormCloseKeys = str;
                        return CfgUpdateFlags.UI;
                    case 16:
                        TestStartEndShowForm = str == MELSAVIA.Resources.Strings.yes;
                        return CfgUpdateFlags.UI;
                    case 17:
                        TestTitle = str;
                        return CfgUpdateFlags.UI;
                    case 18:
                        for (FontSz v = FontSz.S; v <= FontSz.L; ++v)
                            if (str == Common.GetDescription.ToDescription(v))
                            {
                                TestSize = v;
                                return CfgUpdateFlags.UI;
                            }
                        return CfgUpdateFlags.NoChange;
                    case 19:
                        SetTestColumnsCount(int.Parse(str));
                        return CfgUpdateFlags.UI;
                    case 20:
                        TestStartBoxAlwaysEn = str == MELSAVIA.Resources.Strings.yes;
                        return CfgUpdateFlags.UI;
                    case 21:
                        TestIsLrOrder = str == MELSAVIA.Resources.Strings.yes;
                        return CfgUpdateFlags.UI;
                    case 22:
                        TestIsCameraPicture = str == MELSAVIA.Resources.Strings.yes;
                        return CfgUpdateFlags.UI;
                    case 23:
                        TestStartPicName = str;
                        return CfgUpdateFlags.UI;
                    case 24:
                        TestEndPicName = str;
                        return CfgUpdateFlags.UI;
                    case 25:
                        TestFormCloseKeys = str;
                        return CfgUpdateFlags.UI;
                    default:
                        return CfgUpdateFlags.NoChange;
                }
            }
            // Dynamic edits walk the sections as ToString does. Each block checks n against the
            // live count of that section before writing, since the frozen count may be larger
            // after a shrink.
            i -= paramNames.Length;
            if (i < 4 * GetOriBgItemsCount())
            {
                int n = i / 4;
                if (n < GetBgItemsCount())
                {
                    switch (i % 4)
                    {
                        case 0:
                            // Unmatched text is stored as None and replaces the previous value.
                            BgItemContent[n] = Str2Content(str);
                            return CfgUpdateFlags.UI;
                        case 1:
                            BgItemCaption[n] = str;
                            return CfgUpdateFlags.UI;
                        case 2:
                            // Unmatched text is stored as Clear and replaces the previous value.
                            BgItemAction[n] = Str2Action(str);
                            return CfgUpdateFlags.UI;
                        case 3:
                            // int.Parse throws on non-numeric text. ValidateParam checks widths
                            // with TryParse.
                            BgItemWidth[n] = int.Parse(str);
                            return CfgUpdateFlags.UI;
                        default:
                            break;
                    }
                }
            }
            i -= 4 * GetOriBgItemsCount();
            if (i < 4 * GetOriBgColumnsCount())
            {
                int n = i / 4;
                if (n < GetBgColumnsCount())
                {
                    switch (i % 4)
                    {
                        case 0:
                            BgColumnContent[n] = Str2Content(str);
                            return CfgUpdateFlags.UI;
                        case 1:
                            BgColumnCaption[n] = str;
                            return CfgUpdateFlags.UI;
                        case 2:
                            BgColumnAction[n] = Str2Action(str);
                            return CfgUpdateFlags.UI;
                        case 3:
                            BgColumnWidth[n] = int.Parse(str);
                            return CfgUpdateFlags.UI;
                        default:
                            break;
                    }
                }
            }
            i -= 4 * GetOriBgColumnsCount();
            if (i < 4 * GetOriEnItemsCount())
            {
                int n = i / 4;
                if (n < GetEnItemsCount())
                {
                    switch (i % 4)
                    {
                        case 0:
                            EnItemContent[n] = Str2Content(str);
                            return CfgUpdateFlags.UI;
                        case 1:
                            EnItemCaption[n] = str;
                            return CfgUpdateFlags.UI;
                        case 2:
                            EnItemAction[n] = Str2Action(str);
                            return CfgUpdateFlags.UI;
                        case 3:
                            EnItemWidth[n] = int.Parse(str);
                            return CfgUpdateFlags.UI;
                        default:
                            break;
                    }
                }
            }
            i -= 4 * GetOriEnItemsCount();
            if (i < 4 * GetOriEnColumnsCount())
            {
                int n = i / 4;
                if (n < GetEnColumnsCount())
                {
                    switch (i % 4)
                    {
                        case 0:
                            EnColumnContent[n] = Str2Content(str);
                            return CfgUpdateFlags.UI;
                        case 1:
                            EnColumnCaption[n] = str;
                            return CfgUpdateFlags.UI;
                        case 2:
                            EnColumnAction[n] = Str2Action(str);
                            return CfgUpdateFlags.UI;
                        case 3:
                            EnColumnWidth[n] = int.Parse(str);
                            return CfgUpdateFlags.UI;
                        default:
                            break;
                    }
                }
            }
            i -= 4 * GetOriEnColumnsCount();
            if (i < 4 * GetOriTestColumnsCount())
            {
                int n = i / 4;
                // The test section is reached only after all four earlier frozen sections have
                // been subtracted. With the defaults, absolute 50 is relative 0 here.
                if (n < GetTestColumnsCount())
                {
                    switch (i % 4)
                    {
                        case 0:
                            TestColumnContent[n] = Str2Content(str);
                            return CfgUpdateFlags.UI;
                        case 1:
                            TestColumnCaption[n] = str;
                            return CfgUpdateFlags.UI;
                        case 2:
                            TestColumnAction[n] = Str2Action(str);
                            return CfgUpdateFlags.UI;
                        case 3:
                            TestColumnWidth[n] = int.Parse(str);
                            return CfgUpdateFlags.UI;
                        default:
                            break;
                    }
                }
            }
            // This is reached when the index is past every section or the slot is beyond the
            // current count. It still reports UI even though nothing was written.
            return CfgUpdateFlags.UI;
        }
        /// <summary>
        /// Maps a display description back to a content value. Text that matches nothing becomes
        /// None rather than failing.
        /// </summary>
        private Ct Str2Content(string str)
        {
            // Every Ct value is tried, not only those in the section's ParamValues list.
            // Enum.GetValues returns the values in ascending order, so if two values share a
            // description the lower one is chosen.
            foreach (Ct v in Enum.GetValues(typeof(Ct)))
                if (str == Common.GetDescription.ToDescription(v))
                    return v;
            return Ct.None;
        }
        /// <summary>
        /// Text that matches no action description becomes Clear.
        /// </summary>
        private Ac Str2Action(string str)
        {
            // Only the range from Clear to HistoryPickupWm is searched, the same range ParamValues
            // offers for actions.
            for (Ac v = Ac.Clear; v <= Ac.HistoryPickupWm; ++v)
                if (str == Common.GetDescription.ToDescription(v))
                    return v;
            return Ac.Clear;
        }
        /// <summary>
        /// On success the message is empty. Any case that breaks out of the switch falls through to
        /// the localized "invalid" message built from the parameter name.
        /// </summary>
        public bool ValidateParam(int i, string str, out string message)
        {
            // n receives parsed counts and widths. message is an out parameter, so every path
            // assigns it before returning.
            int n;
            if (i < paramNames.Length)
            {
                switch (i)
                {
                    case 0:
                    case 2:
                    case 5:
                    case 6:
                    case 8:
                    case 10:
                    case 13:
                    case 14:
                    case 16:
                    case 18:
                    case 20:
                    case 21:
                    case 22:
                        // The message is cleared first. A failing check breaks out, and the
                        // Invalid_0 text at the end replaces the message.
                        message = string.Empty;
                        // For boolean and font-size indices, only the exact strings offered by
                        // ParamValues are accepted.
                        if (ParamValues(i).Contains(str))
                            return true;
                        else
                            break;
                    case 3:
                    case 4:
                    case 11:
                    case 12:
                    case 19:
                        // Zero passes. For a non-empty list, UpdateParam then leaves four empty
                        // arrays. A null list stays null, because its count already equals 0 and
                        // the resize returns early. The count getters report 0 either way.
                        message = string.Empty;
                        // For count indices, any non-negative integer passes here, including zero.
                        if (int.TryParse(str, out n) && n >= 0)
                            return true;
                        else
                            break;
                    case 1:
                    case 7:
                    case 9:
                    case 15:
                    case 17:
                    case 23:
                    case 24:
                    case 25:
                        // Titles, close keys and picture names accept any text, including empty.
                        message = string.Empty;
                        return true;
                    default:
                        // Every index 0 to 25 has a case above, so only a negative i reaches this
                        // branch.
                        message = "Invalid index";
                        return false;
                }
            }
            // Dynamic indices are checked against the frozen layout. Anything at or beyond
            // ParamsCount gets the "invalid" message, whose parameter name is empty past the end.
            if (i < ParamsCount())
            {
                // The remainder is taken relative to the first dynamic index. Absolute 30 gives
                // (30 - 26) % 4 = 0, a content parameter.
                switch ((i - paramNames.Length) % 4)
                {
                    case 0:
                    case 2:
                        message = string.Empty;
                        // Content and action must be one of the descriptions offered for that
                        // exact index. This also applies the item/column split of content lists.
                        if (ParamValues(i).Contains(str))
                            return true;
                        else
                            break;
                    case 1:
                        // Captions accept any text.
                        message = string.Empty;
                        return true;
                    case 3:
                        message = string.Empty;
                        // Widths accept any integer, including zero and negative values. Only
                        // counts carry the n >= 0 rule.
                        if (int.TryParse(str, out n))
                            return true;
                        else
                            break;
                    default:
                        // For i from 26 to ParamsCount - 1 the remainder is 0 to 3, so this
                        // default is not reached.
                        message = "Invalid index";
                        return false;
                }
            }
            // Invalid_0 is used as a format string, with the parameter name as its one argument.
            message = string.Format(MELSAVIA.Resources.Strings.Invalid_0, ParamName(i));
            return false;
        }
        /// <summary>
        /// Copies all settings into prms. New arrays are allocated, so later edits or resizes on
        /// either object do not affect the other. The frozen counts are not copied, so the target
        /// captures its own on first use.
        /// </summary>
        private void CopyContentTo(EntryFormCfg prms)
        {
            // Only the settings listed here are copied. This method does not assign Name,
            // ParentName, Factory or ProcParams on the target.
            prms.BgShowForm = BgShowForm;
            prms.BgTitle = BgTitle;
            prms.BgSize = BgSize;
            prms.BgIsLrOrder = BgIsLrOrder;
            prms.BgIsCameraPicture = BgIsCameraPicture;
            prms.BgFormCloseKeys = BgFormCloseKeys;
            prms.EnShowForm = EnShowForm;
            prms.EnTitle = EnTitle;
            prms.EnSize = EnSize;
            prms.EnIsLrOrder = EnIsLrOrder;
            prms.EnIsCameraPicture = EnIsCameraPicture;
            prms.EnFormCloseKeys = EnFormCloseKeys;
            prms.TestStartEndShowForm = TestStartEndShowForm;
            prms.TestTitle = TestTitle;
            prms.TestSize = TestSize;
            prms.TestStartBoxAlwaysEn = TestStartBoxAlwaysEn;
            prms.TestIsLrOrder = TestIsLrOrder;
            prms.TestIsCameraPicture = TestIsCameraPicture;
            prms.TestStartPicName = TestStartPicName;
            prms.TestEndPicName = TestEndPicName;
            prms.TestFormCloseKeys = TestFormCloseKeys;
            // Each section is sized from this instance's live count, so a null source list becomes
            // an empty array in the copy. Captions are copied as string references, which keeps
            // the copies independent because strings are immutable.
            prms.BgItemContent = new Ct[GetBgItemsCount()];
            prms.BgItemCaption = new string[GetBgItemsCount()];
            prms.BgItemAction = new Ac[GetBgItemsCount()];
            prms.BgItemWidth = new int[GetBgItemsCount()];
            for (int i = 0; i < GetBgItemsCount(); i++)
            {
                prms.BgItemContent[i] = this.BgItemContent[i];
                prms.BgItemCaption[i] = this.BgItemCaption[i];
                prms.BgItemAction[i] = this.BgItemAction[i];
                prms.BgItemWidth[i] = this.BgItemWidth[i];
            }
            prms.BgColumnContent = new Ct[GetBgColumnsCount()];
            prms.BgColumnCaption = new string[GetBgColumnsCount()];
            prms.BgColumnAction = new Ac[GetBgColumnsCount()];
            prms.BgColumnWidth = new int[GetBgColumnsCount()];
            for (int i = 0; i < GetBgColumnsCount(); i++)
            {
                prms.BgColumnContent[i] = this.BgColumnContent[i];
                prms.BgColumnCaption[i] = this.BgColumnCaption[i];
                prms.BgColumnAction[i] = this.BgColumnAction[i];
                prms.BgColumnWidth[i] = this.BgColumnWidth[i];
            }
            prms.EnItemContent = new Ct[GetEnItemsCount()];
            prms.EnItemCaption = new string[GetEnItemsCount()];
            prms.EnItemAction = new Ac[GetEnItemsCount()];
            prms.EnItemWidth = new int[GetEnItemsCount()];
            for (int i = 0; i < GetEnItemsCount(); i++)
            {
                prms.EnItemContent[i] = this.EnItemContent[i];
                prms.EnItemCaption[i] = this.EnItemCaption[i];
                prms.EnItemAction[i] = this.EnItemAction[i];
                prms.EnItemWidth[i] = this.EnItemWidth[i];
            }
            prms.EnColumnContent = new Ct[GetEnColumnsCount()];
            prms.EnColumnCaption = new string[GetEnColumnsCount()];
            prms.EnColumnAction = new Ac[GetEnColumnsCount()];
            prms.EnColumnWidth = new int[GetEnColumnsCount()];
            for (int i = 0; i < GetEnColumnsCount(); i++)
            {
                prms.EnColumnContent[i] = this.EnColumnContent[i];
                prms.EnColumnCaption[i] = this.EnColumnCaption[i];
                prms.EnColumnAction[i] = this.EnColumnAction[i];
                prms.EnColumnWidth[i] = this.EnColumnWidth[i];
            }
            // Test columns are copied last. After this, the target's five sections match this
            // instance's live counts, which the target freezes on its own first read.
            prms.TestColumnContent = new Ct[GetTestColumnsCount()];
            prms.TestColumnCaption = new string[GetTestColumnsCount()];
            prms.TestColumnAction = new Ac[GetTestColumnsCount()];
            prms.TestColumnWidth = new int[GetTestColumnsCount()];
            for (int i = 0; i < GetTestColumnsCount(); i++)
            {
                prms.TestColumnContent[i] = this.TestColumnContent[i];
                prms.TestColumnCaption[i] = this.TestColumnCaption[i];
                prms.TestColumnAction[i] = this.TestColumnAction[i];
                prms.TestColumnWidth[i] = this.TestColumnWidth[i];
            }
        }
        /// <summary>
        /// The clone is built through the parameterless constructor. It therefore gets its own
        /// ProcParams instead of sharing this instance's.
        /// </summary>
        public IParamsProvider Clone()
        {
            // The private constructor is used, so InitializeAll does not run. Every setting the
            // clone has comes from CopyContentTo.
            EntryFormCfg prms = new EntryFormCfg();
            CopyContentTo(prms);
            return prms;
        }
        /// <summary>
        /// There is no database entity to update, so this always reports success.
        /// </summary>
        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }
}
