/*
 * Holds the live-stream test's overlay settings and exposes them as six indexed parameters for
 * editing and storage. The index order of the name table is shared by ToString, UpdateParam and
 * ValidateParam, so an editor is expected to validate a string before applying it. Values come
 * either from the InitializeAll defaults or from the XML stored in a ComponentTest entity, and
 * Clone copies only the six values.
 */
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.LiveStream
{
    public class TestParams : TestParamsBase, IParamsProvider, ITestParams
    {
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new System.Type[] { typeof(TestParams) })[0];

        public bool ShowOverlayRect;
        public int OverlayLeft;
        public int OverlayTop;
        public int OverlayWidth;
        public int OverlayHeight;
        public int OverlayThickness;

        /// <summary>
        /// Index order here defines parameter indices 0 to 5; ParamName throws outside that range.
        /// </summary>
        private string[] paramNames = new string[]
        {
                "Show overlay rectangle", 
                "Left",
                "Top",
                "Width",
                "Height",
                "Thickness"
        };

        /// <summary>
        /// Leaves every value at its type default (false and 0); Clone uses it before copying.
        /// </summary>
        public TestParams()
        {
        }
        public TestParams(bool initialize)
        {
            if (initialize)
            {
                InitializeAll();
            }
        }
        /// <summary>
        /// Stores the entity, component name and test but reads no values, so all six stay at their
        /// type defaults.
        /// </summary>
        public TestParams(Config.Entities.ComponentTest testParamsEntity, string componentName, Config.Entities.Test test)
        {
            this.testParamsEntity = testParamsEntity;
            this.componentName = componentName;
            this.test = test;
        }

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public override void InitializeAll()
        {
            ShowOverlayRect = false;
            OverlayLeft = 130;
            OverlayTop = 50;
            OverlayWidth = 380;
            OverlayHeight = 380;
            OverlayThickness = 2;
        }

        public override string ParamName(int i)
        {
            return paramNames[i];
        }

        public override int ParamsCount()
        {
            return paramNames.Length;
        }

        public override string ToString(int i)
        {
            switch (i)
            {
                case 0: return ShowOverlayRect ? Resources.Strings.yes : Resources.Strings.no;
                case 1: return OverlayLeft.ToString();
                case 2: return OverlayTop.ToString();
                case 3: return OverlayWidth.ToString();
                case 4: return OverlayHeight.ToString();
                case 5: return OverlayThickness.ToString();
                default: return string.Empty;
            }
        }

        /// <summary>
        /// int.Parse throws on non-numeric text, so the string should pass ValidateParam first.
        /// Each index returns NoUpdate, and only the exact localized yes turns the overlay on.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string str)
        {
            switch (i)
            {
                case 0: ShowOverlayRect = str == Resources.Strings.yes; return CfgUpdateFlags.NoUpdate;
                case 1: OverlayLeft = int.Parse(str); return CfgUpdateFlags.NoUpdate;
                case 2: OverlayTop = int.Parse(str); return CfgUpdateFlags.NoUpdate;
                case 3: OverlayWidth = int.Parse(str); return CfgUpdateFlags.NoUpdate;
                case 4: OverlayHeight = int.Parse(str); return CfgUpdateFlags.NoUpdate;
                case 5: OverlayThickness = int.Parse(str); return CfgUpdateFlags.NoUpdate;
                default: return CfgUpdateFlags.NoUpdate;
            }
        }
        public bool ValidateParam(int i, string str, out string message)
        {
            message = string.Empty;
            bool ok = false;
            switch (i)
            {
                case 0: ok = (str == Resources.Strings.yes || str == Resources.Strings.no); break;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    {
                        int iValue;
                        // Accepts any non-negative integer with no upper bound, so "0" passes
                        // while "-5" for index 1 yields the message "Left is invalid".
                        ok = int.TryParse(str, out iValue) && iValue >= 0;
                        break;
                    }
                default: message = "Invalid index"; return false;
            }
            if (!ok)
            {
                message = ParamName(i) + " is invalid";
            }
            return ok;
        }
        private void CopyContentTo(TestParams prms)
        {
            prms.ShowOverlayRect = ShowOverlayRect;
            prms.OverlayLeft = OverlayLeft;
            prms.OverlayTop = OverlayTop;
            prms.OverlayWidth = OverlayWidth;
            prms.OverlayHeight = OverlayHeight;
            prms.OverlayThickness = OverlayThickness;
        }
        public IParamsProvider Clone()
        {
            var prms = new TestParams();
            CopyContentTo(prms);
            return prms;
        }
        /// <summary>
        /// A null entity changes nothing. The entity, component name and test are recorded only
        /// after the XML deserializes. Any exception, including one from malformed or missing
        /// Parameters, is swallowed and leaves the current values as they were.
        /// </summary>
        public override void UpdateFromDbEntity(Config.Entities.ComponentTest dbEntity)
        {
            if (dbEntity == null)
            {
                return;
            }

            try
            {
                TestParams prms = Serializer.Deserialize(new System.IO.StringReader(dbEntity.Parameters)) as TestParams;
                testParamsEntity = dbEntity;
                componentName = dbEntity.CmpntName;
                test = dbEntity.Test;
                // A result of another type keeps the current values but still updates the recorded
                // entity.
                if (prms != null)
                {
                    prms.CopyContentTo(this);
                }
            }
            catch { }
        }
    }
}
