/*
 * Holds the settings of the camera purchase-order data-entry component. The public fields are
 * written and read through one shared XmlSerializer, while the OCR procedure parameters are kept
 * out of that XML and reached through the params-provider overrides.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using Config.Entities;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder
{
    public class EntryFormCfg : ComponentCfgBase, IComponentCfg
    {
        #region --- members etc ---

        public bool HideOrder;
        public bool EnterSerialNrsAtTheEnd;
        public bool ShowCycleEndForm;
        public bool SaveImages;
        /// <summary>
        /// Excluded from the component XML; filled with defaults in the constructor and handed out
        /// as the runtime params provider.
        /// </summary>
        [XmlIgnore]
        public ProcParams ProcParams;

        /// <summary>
        /// Built once and shared by GetSerializer and by Factory when a config is restored from a
        /// database entity.
        /// </summary>
        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(EntryFormCfg) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        /// <summary>
        /// Summary text used by EntryForm.ToString for logging.
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("Name={0}, HideOrder={1} SNsAtTheEnd={2}, EndForm={3}, SaveImages={4}",
                Name, HideOrder, EnterSerialNrsAtTheEnd, ShowCycleEndForm, SaveImages);
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new EntryFormCfgCtrl();
        }

        #region - procedure parameters in config -

        public override IParamsProvider GetRuntimeProcParamsProvider()
        {
            return (IParamsProvider)ProcParams;
        }

        /// <summary>
        /// Fresh defaults: an empty workspace and the stream "default".
        /// </summary>
        public override IParamsProvider CreateProcParamsProvider()
        {
            return new ProcParams(true);
        }

        #endregion

        #endregion

        #region --- life cycle ---

        /// <summary>
        /// Defaults for every new config; the public constructor chains here and then binds the
        /// factory.
        /// </summary>
        private EntryFormCfg()
        {
            ProcParams = new ProcParams(true);
            this.Name = "DataEntry-for-Camera-PO";
            this.ParentName = string.Empty;
            this.HideOrder = false;
            this.EnterSerialNrsAtTheEnd = false;
            this.ShowCycleEndForm = false;
            this.SaveImages = false;
        }

        public EntryFormCfg(IComponentFactory factory)
            : this()
        {
            this.Factory = factory;
        }

        #endregion
    }
}
