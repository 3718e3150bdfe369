/*
 * Holds the settings the Start component passes to S640CommSeq through I640Cfg, and edits them as
 * seven indexed parameters. The name table, ParamValues, ToString, UpdateParam and ValidateParam
 * all share the same index order. The public properties are serialized with the component config,
 * while ProcParams is kept out of the XML and is always built fresh by the private constructor. A
 * new named config starts from the InitializeAll defaults, and Clone copies only the seven
 * parameter values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public class S640StartCfg : ComponentCfgBase, IComponentCfg, IParamsProvider, I640Cfg
    {
        /// <summary>
        /// Defines indices 0 to 6 for every indexed method below; ParamName throws outside that
        /// range.
        /// </summary>
        private string[] paramNames = new string[]
        {
            "Awaiting optical data timeout [s] (0 = off)",
            "File exchange path",
            "File exchange timeout [s] (0 = off)",
            "Housing numbers mode",
            "Assigned S/N-s mode",
            "Skip bad meters when entering s/n",
            "Simultaneous with purging"
        };

        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new System.Type[] { typeof(S640StartCfg) })[0];
        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            return new Configs.ParamsProvider.ComponentCfgCtrl(this, null);
        }
 
        /// <summary>
        /// Kept out of the XML. The private constructor fills it through CreateProcParamsProvider,
        /// and GetRuntimeProcParamsProvider returns it.
        /// </summary>
        [XmlIgnore]
        public ProcParams ProcParams;
        public override IParamsProvider GetRuntimeProcParamsProvider()
        {
            return ProcParams;
        }
        public override IParamsProvider CreateProcParamsProvider()
        {
            return new ProcParams(true);
        }

        private S640StartCfg()
        {
            // Calls the override below, so every instance starts with a new default ProcParams.
            ProcParams = CreateProcParamsProvider() as ProcParams;
        }
        public S640StartCfg(string name, IComponentFactory factory) : this()
        {
            Name = name;
            Factory = factory;
            ParentName = string.Empty;
            // A new named config takes the defaults: timeouts of 180 and 420, both serial number
            // modes set to None, bad meters not skipped, and purging overlap on.
            InitializeAll();
        }

        public string ComponentName => Name;
        public int OptoDataTimeout { get; set; }
        public string FileExchangePath { get; set; }
        public int FileExchangeTimeout { get; set; }
        public SerialNumbers SerialNumbers { get; set; }
        public SerialNumbers AssignedNumbers { get; set; }
        public bool SkipBadMeters { get; set; }
        public bool SimultWithPurging { get; set; }

        public void InitializeAll()
        {
            OptoDataTimeout = 180;
            FileExchangePath = @"C:\eRegister Programming\DataTransfer";
            FileExchangeTimeout = 420;
            SerialNumbers = SerialNumbers.None;
            AssignedNumbers = SerialNumbers.None;
            SkipBadMeters = false;
            SimultWithPurging = true;
        }
        public string ParamName(int i)
        {
            return paramNames[i];
        }
        public int ParamsCount()
        {
            return paramNames.Length;
        }
        /// <summary>
        /// Indices 3 and 4 offer the four SerialNumbers names, and 5 and 6 the localized yes and
        /// no. Every other index has no fixed choice list and returns null.
        /// </summary>
        public ICollection<string> ParamValues(int i)
        {
            if (i == 3 || i == 4)
            {
                return new List<string> { SerialNumbers.None.ToString(), SerialNumbers.DisplayReadonly.ToString(), SerialNumbers.EnterManually.ToString(), SerialNumbers.FromProductionTracing.ToString() };
            }
            else if (i == 5 || i == 6)
            {
                return new List<string> { Resources.Strings.yes, Resources.Strings.no };
            }
            return null;
        }
        public string ToString(int i)
        {
            switch (i)
            {
                case 0: return OptoDataTimeout.ToString();
                case 1: return FileExchangePath;
                case 2: return FileExchangeTimeout.ToString();
                case 3: return SerialNumbers.ToString();
                case 4: return AssignedNumbers.ToString();
                case 5: return SkipBadMeters ? Resources.Strings.yes : Resources.Strings.no;
                case 6: return SimultWithPurging ? Resources.Strings.yes : Resources.Strings.no;
            }
            // Any other index, such as -1, yields a one-line summary with the name and file
            // exchange settings instead of a single value.
            return string.Format("{0}: FileExchangePath = '{1}' FileExchangeTimeout = {2}s", Name, FileExchangePath, FileExchangeTimeout);
        }
        /// <summary>
        /// Numeric indices use int.Parse, which throws on non-numeric text, so values should pass
        /// ValidateParam first. Every accepted change returns CfgChanged.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {
            switch (i)
            {
                case 0: OptoDataTimeout = int.Parse(strValue); return CfgUpdateFlags.CfgChanged;
                case 1: FileExchangePath = strValue; return CfgUpdateFlags.CfgChanged;
                case 2: FileExchangeTimeout = int.Parse(strValue); return CfgUpdateFlags.CfgChanged;
                case 3:
                    {
                        // Walks the enum from None up to FromProductionTracing comparing names, so
                        // only a name in that range is applied. An unknown name breaks out and
                        // returns NoUpdate without changing the mode.
                        for (SerialNumbers sp = SerialNumbers.None; sp <= SerialNumbers.FromProductionTracing; ++sp)
                        {
                            if (sp.ToString() == strValue)
                            {
                                SerialNumbers = sp;
                                return CfgUpdateFlags.CfgChanged;
                            }
                        }

                        break;
                    }

                case 4:
                    {
                        for (SerialNumbers sp = SerialNumbers.None; sp <= SerialNumbers.FromProductionTracing; ++sp)
                        {
                            if (sp.ToString() == strValue)
                            {
                                AssignedNumbers = sp;
                                return CfgUpdateFlags.CfgChanged;
                            }
                        }
                        break;
                    }
                case 5:
                    {
                        // Any string other than the exact localized yes, including a misspelling,
                        // turns the flag off.
                        SkipBadMeters = strValue == Resources.Strings.yes;
                        return CfgUpdateFlags.CfgChanged;
                    }
                case 6:
                    {
                        SimultWithPurging = strValue == Resources.Strings.yes;
                        return CfgUpdateFlags.CfgChanged;
                    }
            }

            return CfgUpdateFlags.NoUpdate;
        }
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;

            switch (i)
            {
                case 0:
                case 2:
                    int val;
                    // Both timeouts must be integers from 0 to 2000: "420" passes, while "2500" or
                    // "-1" fails with a message built from ParamName.
                    if (int.TryParse(strValue, out val) && val >= 0 && val <= 2000)
                    {
                        return true;
                    }
                    break;
                case 1:
                    // Any path string is accepted, including an empty one.
                    return true;
                case 3:
                case 4:
                case 5:
                case 6:
                    // ParamValues never returns null for these indices, and the match is
                    // case-sensitive against the offered names.
                    if (ParamValues(i).Contains(strValue))
                    {
                        return true;
                    }
                    break;
                default: message = "Invalid index";
                    return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }
        private void CopyContentTo(S640StartCfg prms)
        {
            prms.OptoDataTimeout = OptoDataTimeout;
            prms.FileExchangePath = FileExchangePath;
            prms.FileExchangeTimeout = FileExchangeTimeout;
            prms.SerialNumbers = SerialNumbers;
            prms.AssignedNumbers = AssignedNumbers;
            prms.SkipBadMeters = SkipBadMeters;
            prms.SimultWithPurging = SimultWithPurging;
        }
        /// <summary>
        /// Built through the private constructor, so the clone has a fresh default ProcParams and
        /// no Name or Factory; only the seven parameters are copied.
        /// </summary>
        public IParamsProvider Clone()
        {
            var prms = new S640StartCfg();
            CopyContentTo(prms);
            return prms;
        }
        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }
}
