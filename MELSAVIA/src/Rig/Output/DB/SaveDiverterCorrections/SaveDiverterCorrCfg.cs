/*
 * Holds the settings of the diverter-correction saver, stored as XML. These are up to six diverter
 * names, the name fragments that mark short and long tests, and the short test's diversion count.
 * They also include the certificate number format and validity period written on calibration.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.DB.SaveDiverterCorrections
{
    public class SaveDiverterCorrCfg : ComponentCfgBase, IComponentCfg
    {
        public string Diverter1;

        public string Diverter2;

        public string Diverter3;

        public string Diverter4;

        public string Diverter5;

        public string Diverter6;

        public string PatternForShortTests;
        public string PatternForLongTests;
        public int ShortTestDiversionsCount;

        public string CertificateFmt;
        public int ValidityDays;

        public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(SaveDiverterCorrCfg) })[0];

        public override XmlSerializer GetSerializer()
        {
            return Serializer;
        }

        public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
        {
            return new SaveDiverterCorrCfgCtrl();
        }

        /// <summary>
        /// Fixed at 6 to match the Diverter1 to Diverter6 fields; Run loops from 1 to this value.
        /// </summary>
        public int DivertersCount()
        {
            return 6;
        }

        /// <summary>
        /// Maps slots 1 to 6 onto their fields; any other number gives null.
        /// </summary>
        public string GetDiverterName(int d)
        {
            switch (d)
            {
                case 1: return Diverter1;
                case 2: return Diverter2;
                case 3: return Diverter3;
                case 4: return Diverter4;
                case 5: return Diverter5;
                case 6: return Diverter6;
                default: return null;
            }
        }

        /// <summary>
        /// The defaults set two diverters and leave the other slots null. CertificateFmt and
        /// ValidityDays keep null and 0.
        /// </summary>
        private SaveDiverterCorrCfg()
        {
            ParentName = string.Empty;

            Diverter1 = "Div1";

            Diverter2 = "Div2";

            Diverter3 = null;

            Diverter4 = null;

            Diverter5 = null;

            Diverter6 = null;
            // The correction formula divides by this count minus one, so 10 divides by 9.
            ShortTestDiversionsCount = 10;

            PatternForShortTests = "short";
            PatternForLongTests = "long";
        }

        public SaveDiverterCorrCfg(string name, IComponentFactory factory) : this()
        {
            Name = name;
            this.Factory = factory;
        }


        /// <summary>
        /// Lists the diverter slots under the label Flowmtr and shows --- for a null or empty name.
        /// </summary>
        public string ToString(int i)
        {
            return string.Format("Name={0}, Flowmtr1={1}, Flowmtr2={2}, Flowmtr3={3}, Flowmtr4={4}, Flowmtr5={5}, Flowmtr6={6}", Name,
                            string.IsNullOrEmpty(Diverter1) ? "---" : Diverter1,
                            string.IsNullOrEmpty(Diverter2) ? "---" : Diverter2,
                            string.IsNullOrEmpty(Diverter3) ? "---" : Diverter3,
                            string.IsNullOrEmpty(Diverter4) ? "---" : Diverter4,
                            string.IsNullOrEmpty(Diverter5) ? "---" : Diverter5,
                            string.IsNullOrEmpty(Diverter6) ? "---" : Diverter6);
        }

    }
}
