/*
 * Holds the settings of the data-entry component as public fields that one shared XmlSerializer
 * reads and writes. CloseButton is stored as a character: '+', tab, or anything else, which means
 * none.
 */
using System.Xml.Serialization;
using MELSAVIA.UI.Bench.Components;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.DataEntry.S620
{
    public class EntryFormCfg : ComponentCfgBase, IChildComponentCfg
    {
        public int MaxWMsCount;
        public char CloseButton;
        public bool ProductionTracing;
        public bool OrdersFromProdTracing;

        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(EntryFormCfg) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(System.Collections.Generic.IList<Config.Entities.Component> cmpntEntities)
        {
            return new EntryFormCfgCtrl();
        }

        private EntryFormCfg()
        {
        }

        /// <summary>
        /// The defaults attach the component to a parent named ProductionMonitoring, with 20
        /// meters, '+' as the close key and tracing enabled.
        /// </summary>
        public EntryFormCfg(string name, IComponentFactory factory)
            : this()
        {
            Name = name;
            ParentName = "ProductionMonitoring";
            Factory = factory;
            MaxWMsCount = 20;
            CloseButton = '+';
            ProductionTracing = true;
            OrdersFromProdTracing = false;
        }

        public string ToString(int i)
        {
            // CloseButton is shown as "+", "Tab" or "none"; any other character, such as '\0',
            // counts as none.
            return $"Name={Name}, MaxWMsCount={MaxWMsCount}, CloseButton={((CloseButton == '+') ? "+" : ((CloseButton == '\t') ? "Tab" : "none"))}, ProdTracing={ProductionTracing}, OrdersFromProdTr={OrdersFromProdTracing}, Parent={(string.IsNullOrEmpty(ParentName) ? "-" : ParentName)}";
        }
    }
}
