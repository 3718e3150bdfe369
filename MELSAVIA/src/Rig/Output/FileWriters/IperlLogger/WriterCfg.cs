/*
 * Holds the IperlLogger writer settings: a destination folder and three on/off flags for year,
 * month and day folders. They are stored with XmlSerializer. Through IParamsProvider an editor
 * sees them as four indexed string parameters: index 0 is the path, and indices 1 to 3 are the
 * flags shown as Strings.yes or Strings.no. ParamName, ParamValues, ToString, ValidateParam and
 * UpdateParam all share this index scheme, so a new parameter needs paramNames and each of these
 * switches extended together.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Configs.ParamsProvider;

namespace MELSAVIA.Rig.Output.FileWriters.IperlLogger
{
    using Generic;
    using Resources;

    public class WriterCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
    {
        /// <summary>
        /// The order of these names fixes the indices used by every switch below.
        /// </summary>
        private string [] paramNames = new string []
        {
            "Destination path",
            "Year folders",
            "Month folders",
            "Day folders"
        };
        /// <summary>
        /// FromTypes returns serializers in the order of the types given, so [0] is the one for
        /// WriterCfg.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(WriterCfg) })[0];

        // Destination path for file to write
        public string DestinationPath;

        // Indicates if year folders are used
        // true  - year folders are used
        // false - otherwise
        public bool YearFolders;

        // Indicates if month folders are used
        // true  - month folders are used
        // false - otherwise
        public bool MonthFolders;

        // Indicates if day folders are used
        // true  - day folders are used
        // false - otherwise
        public bool DayFolders;

        public override System.Xml.Serialization.XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this, null);
        }

        private WriterCfg()
        {
        }

        public WriterCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
            // Fills in the defaults: the logs folder, with all three folder levels on.
            InitializeAll();
        }

        public string ComponentName { get { return Name; } }

        public void InitializeAll()
        {
            DestinationPath = @"C:\Melsavia\Logs\";
            YearFolders = true;
            MonthFolders = true;
            DayFolders = true;
        }

        public string ParamName(int i)
        {
            // An index outside 0 to 3 throws IndexOutOfRangeException.
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<string> ParamValues(int i)
        {
            // Null for the path marks a free-text parameter, while indices 1 to 3 offer the yes/no
            // choices.
            switch (i)
            {
                case 1:
                case 2:
                case 3:
                    return new string[] { Strings.yes, Strings.no };
                default:
                    return null;
            }
        }

        public string ToString(int i)
        {
            // With the defaults, -1 gives "FileWriters.IperlLogger: Dest.=C:\Melsavia\Logs\,
            // Y=True, M=True, D=True", since the flags print through bool.ToString.
            if (i == -1)
                return Name + ": Dest.=" +
                        DestinationPath + ", Y=" + YearFolders + ", M=" + MonthFolders + ", D=" + DayFolders;
            switch (i)
            {
                case 0: return DestinationPath;
                case 1: return YearFolders ? Strings.yes : Strings.no;
                case 2: return MonthFolders ? Strings.yes : Strings.no;
                case 3: return DayFolders ? Strings.yes : Strings.no;
                default: return String.Empty;
            }
        }

        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0:
                    DestinationPath = strValue;
                    return CfgUpdateFlags.COMPONENT_GRAPHICS;
                case 1:
                    // Any text other than exactly Strings.yes sets the flag to false. Checking is
                    // left to ValidateParam.
                    YearFolders = strValue == Strings.yes;
                    return CfgUpdateFlags.COMPONENT_GRAPHICS;
                case 2:
                    MonthFolders = strValue == Strings.yes;
                    return CfgUpdateFlags.COMPONENT_GRAPHICS;
                case 3:
                    DayFolders = strValue == Strings.yes;
                    return CfgUpdateFlags.COMPONENT_GRAPHICS;
                default: return CfgUpdateFlags.NONE;
            }
        }

        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0:
                    return true;
                case 1:
                case 2:
                case 3:
                    // The comparison is exact and case-sensitive against the localised strings.
                    if (strValue == Strings.yes || strValue == Strings.no)
                        return true;
                    message = ParamName(i) + " is invalid";
                    return false;
                default:
                    message = "Invalid index";
                    return false;
            }
        }

        private void CopyContentTo(WriterCfg prms)
        {
            prms.DestinationPath = DestinationPath;
            prms.YearFolders = YearFolders;
            prms.MonthFolders = MonthFolders;
            prms.DayFolders = DayFolders;
        }

        public IParamsProvider Clone()
        {
            // Only the four settings are copied, so the clone has no Name, Factory or ParentName.
            WriterCfg p = new WriterCfg();
            CopyContentTo(p);
            return p;
        }

        /// <summary>
        /// Method that will update related DB entity with the data
        /// provided from the embedded configuration class - if necessary.
        /// </summary>
        /// <returns>
        /// Boolean flag stating if update is successful or not.
        /// </returns>
        public bool UpdateEmbeddedDbEntity()
        {
            // Nothing needs writing back, so this always reports success.
            return true;
        }
    }
}
