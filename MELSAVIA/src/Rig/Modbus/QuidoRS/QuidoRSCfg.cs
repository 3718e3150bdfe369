/*
 * Holds the XML-serialized settings of one output board: its slave address, parent Modbus
 * component name, model variant, whether inputs are polled, and the watchdog bit. The
 * parameterless constructor sets the defaults, and the public one chains to it and stores the
 * factory. GetControl supplies a fresh editor control.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Modbus.QuidoRS
{
    public class QuidoRSCfg : ComponentCfgBase, IChildComponentCfg
    {
        private QuidoRSCfg() : base()
        {
            Name = "QuidoRS";
            ParentName = "Modbus";
            ModbusAddress = 49;
            Variant = QuidoVariant.QuidoRS_2_16;
            ReadInputs = false;
            WatchdogEnabled = false;
            WatchdogBitNr = 4;
        }

        #region Particular memberes

        public byte ModbusAddress;
        public QuidoVariant Variant;
        public bool ReadInputs;
        public bool WatchdogEnabled;
        /// <summary>
        /// Bit index shifted as 1 &lt;&lt; WatchdogBitNr by the device; ignored while
        /// WatchdogEnabled is false.
        /// </summary>
        public int WatchdogBitNr;
        #endregion

        #region IComponentCfg Members

        public static new XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(QuidoRSCfg) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }
        #endregion

        #region IComponentCfg Members

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new QuidoRSCfgCtrl();
        }

        public QuidoRSCfg(IComponentFactory factory) : this() { this.Factory = factory; }
        #endregion

        public string ToString(int i)
        {
            // The argument is unused, the watchdog settings are left out, and an empty parent
            // prints as -.
            return string.Format("{0}: Address={1}, Variant={2}, ReadInputs={3}, Parent={4}",
                Name,
                ModbusAddress,
                Variant,
                ReadInputs,
                string.IsNullOrEmpty(ParentName)? "-" : ParentName
            );
        }
    }
}
