/*
 * Holds one diverter's settings: its route bit, ADC channel with sink and tank readings,
 * percentage thresholds, default switch times, calibration certificate data and schematic
 * placement. The class is saved and loaded as XML through one shared serializer that GetSerializer
 * returns. Deserialization uses the private constructor, which only creates the empty graph lists.
 * The public constructor chains to it and then fills in working defaults. GetControl supplies the
 * editor control.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSAVIA.Boxes;
using Common;
using Config.Entities;
using Sz = SchematicDrawing.Sz;
using SchematicDrawing;

using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Resources;

namespace MELSAVIA.Rig.Uni
{
    namespace Diverter
    {
        /// <summary>
        /// Diverter configuration; thresholds are percentages of the span between the sink and tank
        /// ADC readings.
        /// </summary>
        public class DiverterCfg : ComponentCfgBase, IChildComponentCfg, ICalibInfoCfg, IRouteBasedDrawingItem
        {
            /// <summary>
            /// FromTypes returns one serializer per type passed, so index 0 is the one for
            /// DiverterCfg; keeping it static means it is built once and reused by every instance.
            /// </summary>
            public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(DiverterCfg) })[0];

            public override XmlSerializer GetSerializer() { return Serializer; }
            /// <summary>
            /// Each call creates a new DiverterCfgCtrl.
            /// </summary>
            public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
            {
                return new DiverterCfgCtrl();
            }

            public int DivNr1 { get; set; }
            /// <summary>
            /// Bit position in the 128-bit route word; Diverter rejects values outside 0–127.
            /// </summary>
            public int BitNr { get; set; }
            public bool Inverted { get; set; }

            public int AdcNr;
            public int AdcValueToSink;
            public int AdcValueToTank;
            public int StartThresholdPct;
            public int ThresholdLoPct;
            public int ThresholdHiPct;
            public int DfltSwithTimeStartMs;
            public int DfltSwithTimeEndMs;
            public DivResolution Resolution;

            public string CalibCertificateNr { get; set; }
            public string CertPath { get; set; }
            public DateTime CalibDate { get; set; }
            public DateTime CalibValidDate { get; set; }

            public Shape Shape { get; set; }
            public int X { get; set; }
            public int Y { get; set; }
            public Sz Sz { get; set; }
            public Orient Orient { get; set; }
            public bool Flip { get; set; }
            public int LblX { get; set; }
            public int LblY { get; set; }
            public Orient LblOrient { get; set; }
            /// <summary>
            /// These two graph lists are left out of the XML, so after loading they hold only what
            /// the private constructor gives them.
            /// </summary>
            [XmlIgnore]
            public IList<GNode> GNodes { get; set; }
            [XmlIgnore]
            public IList<GEdge> EdgesToSet { get; set; }

            /// <summary>
            /// The XmlSerializer relies on this parameterless constructor.
            /// </summary>
            private DiverterCfg()
            {
                // Both construction paths pass through here, so GNodes and EdgesToSet start as
                // empty lists rather than null.
                GNodes = new List<GNode>();
                EdgesToSet = new List<GEdge>();
            }
            public DiverterCfg(IComponentFactory factory) : this()
            {
                Shape = Shape.Div;
                Sz = Sz.S;
                Factory = factory;
                Name = "Div";
                ParentName = "UniCB";
                DivNr1 = 1;
                BitNr = 0;
                AdcNr = 5;

                // With the tank reading above the sink reading, a higher percentage means a
                // position nearer the tank.
                AdcValueToSink = 100;
                AdcValueToTank = 500;
                StartThresholdPct = 50;
                ThresholdLoPct = 10;
                ThresholdHiPct = 90;
                DfltSwithTimeStartMs = 1;
                DfltSwithTimeEndMs = 1;
                Resolution = DivResolution.Resolution_8mm_5mmPerSec;

                // Only the certificate number gets an empty default; CertPath stays null and both
                // dates stay at DateTime.MinValue until they are set.
                CalibCertificateNr = string.Empty;
            }

            public string ToString(int i)
            {
                // A null or empty ParentName prints as "-". Switch times, resolution, calibration
                // and drawing fields are not part of this text.
                return string.Format("Name={0}, Parent={1}, Nr={2}, Bit={3}, ADC#={4}, ADC2Sink={5}, ADC2Tank={6}, Gate={7}%, Lo={8}%, Hi={9}%",
                    Name, (string.IsNullOrEmpty(ParentName) ? "-" : ParentName), DivNr1, BitNr, AdcNr, AdcValueToSink, AdcValueToTank, StartThresholdPct, ThresholdLoPct, ThresholdHiPct);
            }
        }
    }
}
