using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Config.Entities;

using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.BuiltIn.ValveEx
{
  /// <summary>
  /// Configuration of a logical-function valve: the bit at BitPosition of the control board route
  /// is the AND or OR of the states of 2 to 5 input valves (or pumps), optionally inverted.
  /// </summary>
  public class ValveCfg : ComponentCfgBase, IComponentCfg
  {
    /// <summary>
    /// Built once and shared, because XmlSerializer builds a serializer assembly each time it is
    /// made for a type.
    /// </summary>
    public static XmlSerializer Serializer = XmlSerializer.FromTypes(new[] { typeof(ValveCfg) })[0];

    public override XmlSerializer GetSerializer()
    {
      return Serializer;
    }

    public IComponentCfgCtrl GetControl(IList<Component> cmpntEntities)
    {
      return new ValveCfgCtrl();
    }

    /// <summary>Bit-position (0..127) of the output in the 128-bit route of the control board.</summary>
    public int BitPosition;

    /// <summary>True: the output is the negation of the logical function of the inputs.</summary>
    public bool InvertOutput;

    public ValveExOperation LogicalOp;

    /// <summary>How many of Input1..Input5 are used (2..5).</summary>
    public int InputValvesCount;

    public string Input1;
    public string Input2;
    public string Input3;
    public string Input4;
    public string Input5;

    /// <summary>
    /// Private constructor for the XML serializer.
    /// </summary>
    private ValveCfg()
    {
    }

    /// <summary>
    /// Defaults for a new logical valve: bit 0, OR of two (not yet chosen) inputs, not inverted.
    /// </summary>
    public ValveCfg(IComponentFactory factory) : this()
    {
      Factory = factory;
      Name = "VEx";
      ParentName = string.Empty;
      BitPosition = 0;
      InvertOutput = false;
      LogicalOp = ValveExOperation.Or;
      InputValvesCount = 2;
      Input1 = string.Empty;
      Input2 = string.Empty;
      Input3 = string.Empty;
      Input4 = string.Empty;
      Input5 = string.Empty;
    }

    /// <summary>
    /// The names of the inputs in use, in order (the first InputValvesCount of Input1..Input5).
    /// </summary>
    public IList<string> InputNames()
    {
      string[] all = { Input1, Input2, Input3, Input4, Input5 };
      IList<string> names = new List<string>();
      for (int i = 0; i < Math.Min(InputValvesCount, all.Length); i++)
        names.Add(all[i]);
      return names;
    }

    public string ToString(int i)
    {
      return string.Format("{0} bit={1} out={2}{3}({4})",
        Name, BitPosition, InvertOutput ? "NOT " : string.Empty, LogicalOp.ToString().ToUpper(),
        string.Join(",", InputNames()));
    }
  }
}
