/*
 * XML-serialised configuration of the combined flow meter, plus a parameter provider that an
 * editing control reads and writes by index. The six indices 0..5 follow paramNames: three meter
 * names, the inactive meter, the display format and the unit. Meter names are chosen from a list
 * captured by GetControl, with "---" standing for none and stored as an empty string. Clone copies
 * only these parameter values into a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSAVIA.Rig.Generic;
using Config.Entities;
using Common;
using SchematicDrawing;
using Component = Config.Entities.Component;

namespace MELSAVIA.Rig.Uni
{
    namespace FlowMetersInParallel
    {
        public class FlowMeterCfg : ComponentCfgBase, IChildComponentCfg, IParamsProvider, IDrawingItemWithMeasuredVal
        {
            public string Flowmeter1;
            public string Flowmeter2;
            public string Flowmeter3;
            public string InactiveFlowmtr;
            /// <summary>
            /// Index order here is the one used by every switch in ParamValues, ToString,
            /// UpdateParam and ValidateParam.
            /// </summary>
            private readonly string[] paramNames =
            {
                "Flow meter 1", "Flow meter 2", "Flow meter 3", "Inactive flow meter",
                "Display format", "Unit of flow on a display"
            };

            /// <summary>
            /// A deferred Where query over the list given to GetControl, so each ParamValues call
            /// enumerates that list as it is at that moment.
            /// </summary>
            private IEnumerable<Component> flowMeters;

            public override XmlSerializer GetSerializer() { return Serializer; }
            /// <summary>
            /// Built once from the type and shared by all instances through GetSerializer.
            /// </summary>
            public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(FlowMeterCfg) })[0];
            public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
            {
                // Meter choices are entities whose ClassName is exactly "FlowMeter"; UniCB
                // entities are handed to the control as the possible parents.
                flowMeters = cmpntEntities.Where(x => x.ClassName == "FlowMeter");
                var uniCBs = cmpntEntities.Where(x => x.ClassName == "ControlBoard.Uni");
                return new Configs.ParamsProvider.ComponentCfgCtrl(this, uniCBs);
            }

            public string MsrdFormat { get; set; }
            public Unit MsrdUnit { get; set; }
            public Shape Shape { get; set; }
            public int X { get; set; }
            public int Y { get; set; }
            public Sz Sz { get; set; }
            public Orient Orient { get; set; }
            public bool Flip { get; set; }
            public int LblX { get; set; }
            public int LblY { get; set; }
            public Orient LblOrient { get; set; }
            public int MsrdX { get; set; }
            public int MsrdY { get; set; }
            public Orient MsrdOrient { get; set; }
            [XmlIgnore]
            public IList<GNode> GNodes { get; set; }
            /// <summary>
            /// The display limits are not persisted; FlowMeter.Initialize sets the upper one at
            /// runtime.
            /// </summary>
            [XmlIgnore]
            public double MsrdValLimLo { get; set; }
            [XmlIgnore]
            public double MsrdValLimHi { get; set; }

            /// <summary>
            /// Used by Clone; makes sure GNodes is never null.
            /// </summary>
            private FlowMeterCfg() { GNodes = new List<GNode>(); }
            public FlowMeterCfg(IComponentFactory factory, string name) : this()
            {
                Shape = Shape.ParallelFlowM;
                Sz = Sz.S;
                MsrdValLimLo = .0;
                Name = name;
                Factory = factory;
                ParentName = "UniCB";
                InitializeAll();
            }
            public string ComponentName { get { return Name; } }
            public void InitializeAll()
            {
                // Defaults: two active meters and an inactive one, while an empty Flowmeter3 means
                // no third meter.
                Flowmeter1 = "I11";
                Flowmeter2 = "I12";
                Flowmeter3 = string.Empty;
                InactiveFlowmtr = "I13";
                MsrdFormat = "{0:F3} m3/h";
                MsrdUnit = Unit.CubicMetersPerHour;
            }

            /// <summary>
            /// An index outside 0..5 throws from the array access.
            /// </summary>
            public string ParamName(int i) { return paramNames[i]; }
            public int ParamsCount() { return paramNames.Length; }
            public ICollection<string> ParamValues(int i)
            {
                switch (i)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        // A null result here makes ValidateParam reject indices 0 to 3 before
                        // GetControl has run.
                        if (flowMeters == null) return null;
                        var tmp = new List<string>();
                        foreach (var fm in flowMeters)
                            tmp.Add(fm.Name);
                        // "---" is offered as the choice for no meter; UpdateParam stores it as an
                        // empty string.
                        tmp.Add("---");
                        return tmp;
                    // Index 4 is free text, so it has no choice list and falls to default.
                    case 5:
                        return new[] { "m3/h", "l/h" };
                    default:
                        return null;
                }
            }

            public string ToString(int i)
            {
                switch (i)
                {
                    case 0: return !string.IsNullOrEmpty(Flowmeter1) ? Flowmeter1 : "---";
                    case 1: return !string.IsNullOrEmpty(Flowmeter2) ? Flowmeter2 : "---";
                    case 2: return !string.IsNullOrEmpty(Flowmeter3) ? Flowmeter3 : "---";
                    case 3: return !string.IsNullOrEmpty(InactiveFlowmtr) ? InactiveFlowmtr : "---";
                    case 4: return MsrdFormat;
                    case 5: return GetDescription.ToDescription(MsrdUnit);
                    // Any other index, such as the -1 used by the components' ToString, gives a
                    // one-line summary of all fields.
                    default: return string.Format("Name={0} {1} {2} {3} ~{4} fmt={5} unit={6} Lo={7} Hi={8}",
                        Name, Flowmeter1, Flowmeter2, Flowmeter3, InactiveFlowmtr, MsrdFormat, GetDescription.ToDescription(MsrdUnit), MsrdValLimLo, MsrdValLimHi);
                }
            }

            public CfgUpdateFlags UpdateParam(int i, string str)
            {
                switch (i)
                {
                    // Each valid index reports HwParams; only an unknown index reports None.
                    case 0: Flowmeter1 = (str != "---") ? str : string.Empty; return CfgUpdateFlags.HwParams;
                    case 1: Flowmeter2 = (str != "---") ? str : string.Empty; return CfgUpdateFlags.HwParams;
                    case 2: Flowmeter3 = (str != "---") ? str : string.Empty; return CfgUpdateFlags.HwParams;
                    case 3: InactiveFlowmtr = (str != "---") ? str : string.Empty; return CfgUpdateFlags.HwParams;
                    case 4: MsrdFormat = str; return CfgUpdateFlags.HwParams;
                    // Any string other than "l/h" selects m3/h.
                    case 5: MsrdUnit = str == "l/h" ? Unit.LitersPerHour : Unit.CubicMetersPerHour; return CfgUpdateFlags.HwParams;
                    default: break;
                }
                return CfgUpdateFlags.None;
            }

            public bool ValidateParam(int i, string str, out string message)
            {
                message = string.Empty;
                switch (i)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 5:
                        // Names and unit must appear in their choice list; for indices 0 to 3 this
                        // fails until GetControl has supplied the meter list.
                        var values = ParamValues(i);
                        if (values != null && values.Contains(str)) return true;
                        break;
                    case 4:
                        return true;
                    default:
                        message = "Invalid index";
                        return false;
                }
                // Reached only when a list check fails.
                message = ParamName(i) + " is invalid";
                return false;
            }

            private void CopyContentTo(FlowMeterCfg prms)
            {
                prms.Flowmeter1 = Flowmeter1;
                prms.Flowmeter2 = Flowmeter2;
                prms.Flowmeter3 = Flowmeter3;
                prms.InactiveFlowmtr = InactiveFlowmtr;
                prms.MsrdFormat = MsrdFormat;
                prms.MsrdUnit = MsrdUnit;
            }
            public IParamsProvider Clone()
            {
                // The copy leaves Name, Factory, ParentName and drawing properties at defaults and
                // gets a new empty GNodes.
                var prms = new FlowMeterCfg();
                CopyContentTo(prms);
                return prms;
            }

            public bool UpdateEmbeddedDbEntity()
            {
                // Nothing to update; always reports success.
                return true;
            }
        }
    }
}
