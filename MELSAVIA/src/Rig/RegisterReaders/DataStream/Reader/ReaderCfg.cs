/*
 * Configures one Reader: its 1-based Position, persisted with the static XmlSerializer, and its
 * ProcParams, which XmlIgnore keeps out of that XML. The factory constructor names the component
 * Reader with parent MefImport, and GetControl offers the stored MefImport components as parents.
 * Position is edited through the indexed parameter interface, and ValidateParam limits it to
 * 1..WMsCount.
 */
using System;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using System.Xml.Serialization;
using Common;
using System.Collections.Generic;
using System.Linq;

namespace MELSAVIA.Rig.RegisterReaders.DataStream.Reader
{
    public class ReaderCfg : ComponentCfgBase, IChildComponentCfg, IParamsProvider
	{

	    private string[] paramNames = new string[] { "Position" };
	    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(ReaderCfg) })[0];
        public int Position;

        /// <summary>
        /// Not serialized with Position. The private constructor creates it with defaults, and
        /// GetRuntimeProcParamsProvider returns this same instance.
        /// </summary>
        [XmlIgnore]
        public ProcParams ProcParams;

	    public override XmlSerializer GetSerializer() { return Serializer; }

	    public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            // Filters by exact class-name text, so this string has to match the name under which
            // the loader component is stored.
            IEnumerable<Config.Entities.Component> scntrlrCmpnts =
                from cmpnt in cmpntEntities where
                    cmpnt.ClassName == "RegisterReaders.DataStream.MefImport" select cmpnt;
            return new Configs.ParamsProvider.ComponentCfgCtrl(this, scntrlrCmpnts);
        }
		public override IParamsProvider GetRuntimeProcParamsProvider()
		{
            return ProcParams;
		}
		public override IParamsProvider CreateProcParamsProvider()
		{
		    // Returns a new provider with defaults on every call, unlike
		    // GetRuntimeProcParamsProvider, which returns the instance held here.
		    return new ProcParams(true);
		}
        
        /// <summary>
        /// Every instance, clones included, starts with default ProcParams.
        /// </summary>
        private ReaderCfg()
	    {
            ProcParams = new ProcParams(true);
        }

        public ReaderCfg(IComponentFactory factory)
            : this()
        {
            Factory = factory;

            Name = "Reader";
            ParentName = "MefImport";
            InitializeAll();
        }

        public String ComponentName
        {
            get
            { return Name; }
        }

        public void InitializeAll()
        {
            Position = 1;
        }

        public String ParamName(int i)
        {
            return paramNames[i];
        }

        public int ParamsCount()
        {
            return paramNames.Length;
        }

        public ICollection<String> ParamValues(int i)
        {
            if (i == 0)
            {
                IList<String> ret = new List<String>();
                // Offers 1 to WMsCount, the same range ValidateParam accepts. For example, with
                // WMsCount 4 the list is 1, 2, 3, 4.
                for (int j = 1; j <= MELSAVIA.Data.WMsCount; j++)
                {
                    ret.Add(j.ToString());
                }
                return ret;
            }
            return null;
        }

        public String ToString(int i)
        {
            if (i == 0)
                return Position.ToString();
            else
                return String.Format("{0}: Position = {1}", Name, Position);
        }

        public CfgUpdateFlags UpdateParam(int i, String strValue)
        {
            if (i == 0)
            {
                // int.Parse does no range check, so ValidateParam is where 1..WMsCount is
                // enforced.
                Position = int.Parse(strValue);
                return CfgUpdateFlags.CreateOrUpdateMyEntity;
            }
            return CfgUpdateFlags.NoUpdate;
        }

        public bool ValidateParam(int i, String strValue, out String message)
        {
            message = String.Empty;
            if (i == 0)
            {
                int v;
                // A parse failure or an out-of-range value falls through to the message that names
                // the parameter.
                if (int.TryParse(strValue, out v) && v > 0 && v <= MELSAVIA.Data.WMsCount)
                    return true;
            }
            else
            {
                message = "Invalid index";
                return false;
            }
            message = ParamName(i) + " is invalid";
            return false;
        }

        private void CopyContentTo(ReaderCfg prms)
        {
            prms.Position = Position;
        }

        public IParamsProvider Clone()
        {
            // Only Position is copied; the clone's ProcParams are fresh defaults from the private
            // constructor.
            var ret = new ReaderCfg();
            CopyContentTo(ret);
            return ret;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }
}
