/*
 * Holds the single setting of the MEF loader, the directory searched for the data-stream
 * implementation, and exposes it to the configuration editor through the indexed parameter
 * interface. The value is persisted with the static XmlSerializer. The factory constructor names
 * the component MefImport, gives it an empty parent name and sets the default relative directory.
 */
using System;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using System.Xml.Serialization;
using Common;
using System.Collections.Generic;

namespace MELSAVIA.Rig.RegisterReaders.DataStream.MefImport
{
    public class MefImportCfg : ComponentCfgBase, IComponentCfg, IParamsProvider
	{

	    private string[] paramNames = new string[] { "Catalog directory" };

	    /// <summary>
	    /// One serializer, created once, is shared by every instance through GetSerializer.
	    /// </summary>
	    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new Type[] { typeof(MefImportCfg) })[0];

        public String CatalogDir;

	    public override XmlSerializer GetSerializer() { return Serializer; }

	    public IComponentCfgCtrl GetControl(IList<Config.Entities.Component> cmpntEntities)
        {
            // Passes null where ReaderCfg passes candidate parent components, matching the empty
            // ParentName this config gets.
            return new Configs.ParamsProvider.ComponentCfgCtrl(this, null);
        }


        /// <summary>
        /// Sets no defaults; Clone copies only CatalogDir into an instance made here.
        /// </summary>
        private MefImportCfg()
	    {
          
        }

        public MefImportCfg(IComponentFactory factory)
            : this()
        {
            Factory = factory;

            Name = "MefImport";
            ParentName = string.Empty;
            InitializeAll();
        }

        public String ComponentName
        {
            get
            { return Name; }
        }

        public void InitializeAll()
        {
            // Default for a new configuration; UpdateParam with index 0 replaces it.
            CatalogDir = @"..\..\..\DataStreamMeter\bin";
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
            return null;
        }

        /// <summary>
        /// Index 0 returns the bare directory for the editor. Any other index, including the -1
        /// that MefImport.ToString passes, returns a labelled summary.
        /// </summary>
        public String ToString(int i)
        {
            if (i == 0)
                return CatalogDir;
            else
                return String.Format("{0}: CatalogDir = {1}", Name, CatalogDir);
        }

        /// <summary>
        /// Index 0 is the only parameter; any other index changes nothing and reports NoUpdate.
        /// </summary>
        public CfgUpdateFlags UpdateParam(int i, String strValue)
        {
            if (i == 0)
            {
                CatalogDir = strValue;
                return CfgUpdateFlags.CreateOrUpdateMyEntity;
            }
            return CfgUpdateFlags.NoUpdate;
        }

        public bool ValidateParam(int i, String strValue, out String message)
        {
            message = String.Empty;
            if (i == 0)
            {
                return true;
            }
            else
            {
                message = "Invalid index";
                return false;
            }
           
        }

        private void CopyContentTo(MefImportCfg prms)
        {
            prms.CatalogDir = CatalogDir;
        }

        public IParamsProvider Clone()
        {
            var ret = new MefImportCfg();
            // Only CatalogDir is copied, so the clone has no Factory or Name.
            CopyContentTo(ret);
            return ret;
        }

        public bool UpdateEmbeddedDbEntity()
        {
            return true;
        }
    }
}
