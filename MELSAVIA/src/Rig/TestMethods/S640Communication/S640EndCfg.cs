/*
 * Holds the configuration of the S640 communication end component: two timeouts, a file-exchange
 * path, two serial-number modes and three yes/no switches. They are edited through the same
 * index-based interface as ProcParams, with paramNames, ParamValues, ToString, UpdateParam and
 * ValidateParam sharing indices 0..7. Each instance also carries a ProcParams, built with defaults
 * by the private constructor and handed out by GetRuntimeProcParamsProvider. It is marked
 * XmlIgnore, so it is never saved with this configuration. The public constructor chains to the
 * private one, sets name, factory and an empty parent, then loads defaults through InitializeAll.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.Linq;
using MELSAVIA.Rig.Generic;
using Common;
using MELSAVIA.Rig.Configs.NameOnly;
using MELSAVIA.Rig.Configs.ParamsProvider;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public class S640EndCfg : ComponentCfgBase, IComponentCfg, IParamsProvider, I640Cfg
    {
        public int OptoDataTimeout { get; set; }
        public string FileExchangePath { get; set; }
        public int FileExchangeTimeout { get; set; }
        public SerialNumbers SerialNumbers { get; set; }
        public SerialNumbers AssignedNumbers { get; set; }
        public bool SkipBadMeters { get; set; }
        public bool SimultWithEvacuation { get; set; }
        public bool EndSessionWhenCompleted { get; set; }

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// The entity list is not used; every call returns a new ComponentCfgCtrl bound to this
        /// configuration.
        /// </summary>
        public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
        {
            return new ComponentCfgCtrl(this, null);
        }

        private string[] paramNames = new string[]
        {
            "Awaiting optical data timeout [s] (0 = off)",
            "File exchange path",
            "File exchange timeout [s] (0 = off)",
            "Housing numbers mode",
            "Assigned S/N-s mode",
            "Skip bad meters when entering s/n",
            "Simultaneous with evacuation",
            "End session when completed OK"
        };

        /// <summary>
        /// S640EndFactory.CmpntCfgFromCmpntEntity passes this serializer to
        /// ComponentCfgBase.CreateFromDbEntity.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(S640EndCfg) })[0];
        
        /// <summary>
        /// Not written to or read from XML, so procedure settings stored in this configuration's
        /// XML never reach this field.
        /// </summary>
        [XmlIgnore]
        public ProcParams ProcParams;
        
        public override IParamsProvider GetRuntimeProcParamsProvider()
        {
            return this.ProcParams;
        }

        public override IParamsProvider CreateProcParamsProvider()
        {
            return new ProcParams(true);
        }

        /// <summary>
        /// Shared by the public constructor and Clone, so every instance starts with its own
        /// ProcParams filled by InitializeAll.
        /// </summary>
        private S640EndCfg()
        {
            this.ProcParams = CreateProcParamsProvider() as ProcParams;
        }

        #region constructor
        /// <summary>
        /// Base configuration constructor. 
        /// Initializes the parent/child relationship; sets its name and factory; 
        /// and calls InitializeAll() for configuration content initialization. 
        /// </summary>
        /// <param name="name">The configuration's name</param>
        /// <param name="factory">The component factory this configuration belongs to</param>
        public S640EndCfg(string name, IComponentFactory factory)
            : this()
        {
            this.Name = name;
            this.Factory = factory;
            this.ParentName = string.Empty;
            this.InitializeAll();
        }
        #endregion

        #region configuration content initialization

        /// <summary>
        /// I640Cfg: unique component name
        /// </summary>
        public string ComponentName { get { return this.Name; } }

        /// <summary>
        /// Configuration content initialization routine. 
        /// Used for the configuration object initialization only on first creation of the object. 
        /// Servs as a part of the constructor
        /// </summary>
        /// <remarks>Implement this method to initialize configuration content of the edit fields.</remarks>
        public void InitializeAll()
        {
            // Both timeouts are in seconds, 0 turning them off per their display names;
            // ValidateParam accepts 0..2000, so these defaults of 120 and 420 lie within range.
            this.OptoDataTimeout = 120;
            this.FileExchangePath = "C:\\eRegister Programming\\DataTransfer";
            this.FileExchangeTimeout = 420;
            this.SerialNumbers = S640Communication.SerialNumbers.None;
            this.AssignedNumbers = S640Communication.SerialNumbers.None;
            this.SkipBadMeters = false;
            this.SimultWithEvacuation = true;
            this.EndSessionWhenCompleted = false;
        }
        #endregion

        #region operator interface
        public string ParamName(int i) { return this.paramNames[i]; }
        public int ParamsCount()
        {
            return this.paramNames.Length;
        }
        /// <summary>
        /// Indices 3 and 4 list four SerialNumbers names; indices 5 to 7 list yes before no.
        /// Free-text indices return null.
        /// </summary>
        public ICollection<string> ParamValues(int i)
        {
            switch (i)
            {
                case 3: case 4: 
                    return new List<string>() { 
                        SerialNumbers.None.ToString(), 
                        SerialNumbers.DisplayReadonly.ToString(), 
                        SerialNumbers.EnterManually.ToString(),
                        SerialNumbers.FromProductionTracing.ToString()
                    };
                case 5: case 6: case 7: return new List<string>() { Strings.yes, Strings.no };
                default:
                    return null;
            }
        }

        /// <summary>
        /// An index outside 0..7 falls through to a summary line, e.g. "S640Comm.End:
        /// FileExchangePath = '&lt;path&gt;' FileExchangeTimeout = 420s" for a default
        /// configuration.
        /// </summary>
        public string ToString(int i)
        {
            switch (i)
            {
                case 0:
                    return this.OptoDataTimeout.ToString();
                case 1:
                    return this.FileExchangePath;
                case 2:
                    return this.FileExchangeTimeout.ToString();
                case 3:
                    return this.SerialNumbers.ToString();
                case 4:
                    return this.AssignedNumbers.ToString();
                case 5:
                    return this.SkipBadMeters ? Strings.yes : Strings.no;
                case 6:
                    return this.SimultWithEvacuation ? Strings.yes : Strings.no;
                case 7:
                    return this.EndSessionWhenCompleted ? Strings.yes : Strings.no;
            }
            return string.Format("{0}: FileExchangePath = '{1}' FileExchangeTimeout = {2}s",
                this.Name, this.FileExchangePath, this.FileExchangeTimeout);
        }

        /// <summary>
        /// Returns IsUpdated after any stored change. It returns None for an unknown index or an
        /// unmatched serial-number name, which change nothing. int.Parse throws on non-numeric
        /// text.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, string strValue)
        {            
            switch (i)
            {
                case 0: this.OptoDataTimeout = int.Parse(strValue); return CfgUpdateFlags.IsUpdated;
                case 1: this.FileExchangePath = strValue; return CfgUpdateFlags.IsUpdated;
                case 2: this.FileExchangeTimeout = int.Parse(strValue); return CfgUpdateFlags.IsUpdated;
                case 3:
                    // Walks the underlying values from None up to, but not including, Count and
                    // compares each name, so a member at or past Count can never be chosen.
                    for (SerialNumbers u = SerialNumbers.None; u < SerialNumbers.Count; ++u)
                        if (u.ToString() == strValue)
                        {
                            this.SerialNumbers = u;
                            return CfgUpdateFlags.IsUpdated;
                        }
                    break;
                case 4:
                    for (SerialNumbers u = SerialNumbers.None; u < SerialNumbers.Count; ++u)
                        if (u.ToString() == strValue)
                        {
                            this.AssignedNumbers = u;
                            return CfgUpdateFlags.IsUpdated;
                        }
                    break;
                case 5: this.SkipBadMeters = (strValue == Strings.yes); return CfgUpdateFlags.IsUpdated;
                case 6: this.SimultWithEvacuation = (strValue == Strings.yes); return CfgUpdateFlags.IsUpdated;
                case 7: this.EndSessionWhenCompleted = (strValue == Strings.yes); return CfgUpdateFlags.IsUpdated;
            }
            return CfgUpdateFlags.None;
        }

        /// <summary>
        /// Timeouts must parse to 0..2000 inclusive, so "2500" and "-1" fail. The path accepts any
        /// text. Choice indices need an exact match with ParamValues.
        /// </summary>
        public bool ValidateParam(int i, string strValue, out string message)
        {
            message = string.Empty;
            switch (i)
            {
                case 0: case 2:
                    int tm;
                    if (int.TryParse(strValue, out tm) && tm >= 0 && tm <= 2000) return true;
                    break;
                case 1:
                    return true;
                case 3: case 4: case 5: case 6: case 7: 
                    if (this.ParamValues(i).Contains(strValue))
                        return true;
                    break;
                default:
                    message = "Invalid index";
                    return false;
            }
            message = this.ParamName(i) + " is invalid";
            return false;
        }
        #endregion

        /// <summary>
        /// Copies only the eight settings, not Name, Factory, ParentName or ProcParams.
        /// </summary>
        private void CopyContentTo(S640EndCfg prms)
        {
            prms.OptoDataTimeout = this.OptoDataTimeout;
            prms.FileExchangePath = this.FileExchangePath;
            prms.FileExchangeTimeout = this.FileExchangeTimeout;
            prms.SerialNumbers = this.SerialNumbers;
            prms.AssignedNumbers = this.AssignedNumbers;
            prms.SkipBadMeters = this.SkipBadMeters;
            prms.SimultWithEvacuation = this.SimultWithEvacuation;
            prms.EndSessionWhenCompleted = this.EndSessionWhenCompleted;
        }

        /// <summary>
        /// The copy keeps the fresh default ProcParams made by the private constructor, not this
        /// instance's.
        /// </summary>
        public IParamsProvider Clone()
        {
            S640EndCfg x = new S640EndCfg();
            this.CopyContentTo(x);
            return x;
        }

        /// <summary>
        /// Does nothing and reports success on every call.
        /// </summary>
        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }
}
