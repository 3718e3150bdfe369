/*
 * Identifies a component by its name and class name, and converts that pair to and from a
 * "Name:ClassName" string, an XML parameters block and stored Component entities.
 * fromParametersString reads every ItemsToPrint element and parses each direct "string" child
 * element with fromString.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using log4net;
using Config.Entities;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.Output.Printers.GroupPrinting.Single
{
  public class PrinterDef
  {
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(PrinterCfgCtrl));

    public string Name { get; set; }

    public string ObjName { get; set; }

    /// <summary>
    /// Two definitions are equal when both Name and ObjName match, case-sensitively.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj == null || (!(obj is PrinterDef)))
      {
        return false;
      }

      return Name.Equals(((PrinterDef)obj).Name) && ObjName.Equals(((PrinterDef)obj).ObjName);
    }

    public override string ToString()
    {
      return (Name + ":" + ObjName);
    }

    /// <summary>
    /// A linear scan returns the first entity with a matching name and class name, or null.
    /// </summary>
    public Component toComponent(IList<Component> components)
    {
      foreach (Component cmp in components)
      {
        if (cmp.Name.Equals(Name) && cmp.ClassName.Equals(ObjName))
        {
          return cmp;
        }
      }

      return null;
    }

    /// <summary>
    /// For "P1:Output.X", Name is "P1" and ObjName is "Output.X". Parts after a second colon are
    /// dropped. Text without a colon throws inside the try, is logged and gives null.
    /// </summary>
    public static PrinterDef fromString(string formated)
    {
      try
      {
        PrinterDef defn = new PrinterDef();

        string[] elems = formated.Split(':');
        defn.Name = elems[0];
        defn.ObjName = elems[1];

        return defn;
      }
      catch (Exception ex)
      {
        log.Error(ex.StackTrace);
      }

      return null;
    }

    public static List<PrinterDef> fromParametersString(string parameters)
    {
      List<PrinterDef> list = new List<PrinterDef>();

      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      doc.LoadXml(parameters);
      XmlNodeList split_nodes = doc.GetElementsByTagName("ItemsToPrint");

      foreach (XmlNode node in split_nodes)
      {
        foreach (XmlNode child in node.ChildNodes)
        {
          if ((child.NodeType == XmlNodeType.Element) && (child.Name == "string"))
          {
            // A string that fromString cannot split adds null to the list.
            list.Add(PrinterDef.fromString(child.InnerText));
          }
        }
      }

      return list;
    }

    public static PrinterDef fromComponent(Component component)
    {

      PrinterDef defn = new PrinterDef();

      defn.Name = component.Name;
      defn.ObjName = component.ClassName;

      return defn;
    }
  }
}
