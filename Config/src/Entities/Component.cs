/*
 * Describes a configured component by its name, class name, parent, debug mode, log level and a
 * free-text parameter block, plus lists of corrections and uncertainties. Export and Import move
 * the scalar fields through a plain text stream, one per line in a fixed order with the parameters
 * last, so Import must read in the order that Export writes. Clone and CreateFromCfg fill the same
 * scalar fields and leave the correction and uncertainty lists empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Config.Entities
{
  public class Component : IHasName, IHasItemNr
  {                    
    public virtual int Id { get; protected set; }           
    public virtual int ItemNr { get; set; }
    public virtual string Name { get; set; }    
    public virtual string ClassName { get; set; }
    public virtual string Parent { get; set; }
    public virtual Common.DebugMode DebugMode { get; set; }
    public virtual Common.LogLevel LogLevel { get; set; }
    public virtual string Parameters { get; set; }
    public virtual IList<MeasurementCorrection> Corrections { get; set; }
    public virtual IList<Uncertainty> Uncertainties { get; set; }

    /// <summary>
    /// Starts with empty strings and empty lists, so name, class name and the lists are never null
    /// on a new component; Parent and Parameters stay null until they are set.
    /// </summary>
    public Component()
    {
      Name = string.Empty;
      ClassName = string.Empty;
      Corrections = new List<MeasurementCorrection>();
      Uncertainties = new List<Uncertainty>();
    }

    public static Component CreateFromCfg(string name, string className, string parentName, int itemNr, Common.DebugMode debugLevel, Common.LogLevel logLevel, string parameters)
    {
      Component component = new Component();
      component.ItemNr = itemNr;
      component.Name = name;
      component.ClassName = className;
      component.Parent = parentName;
      component.DebugMode = debugLevel;
      component.LogLevel = logLevel;
      component.Parameters = parameters;
      
      return component;
    }

    /// <summary>
    /// Copies the scalar fields only. The copy gets new empty Corrections and Uncertainties lists,
    /// and its Id stays unset.
    /// </summary>
    public virtual Component Clone()
    {
      Component clone = new Component();
      clone.ItemNr = this.ItemNr;
      clone.Name = this.Name;
      clone.ClassName = this.ClassName;
      clone.Parent = this.Parent;
      clone.DebugMode = this.DebugMode;
      clone.LogLevel = this.LogLevel;
      clone.Parameters = this.Parameters;

      return clone;
    }

    /// <summary>
    /// Writes name, class name, parent, debug mode and log level one per line, then the parameters
    /// with no trailing newline. It then closes the writer, so nothing more can be written to that
    /// stream afterwards.
    /// </summary>
    public virtual void Export(StreamWriter output)
    {
      output.WriteLine(Name);
      output.WriteLine(ClassName);
      output.WriteLine(Parent);
      output.WriteLine(DebugMode.ToString());
      output.WriteLine(LogLevel.ToString());
      output.Write(Parameters);      
      output.Close();
    }

    public static Component Import(StreamReader input)
    {
      Component input_component = new Component();
      input_component.Name = input.ReadLine();
      input_component.ClassName = input.ReadLine();
      input_component.Parent = input.ReadLine();
      // The mode is matched by its enum name, so a line that names no value leaves DebugMode at
      // its default.
      string line = input.ReadLine();
      foreach (Common.DebugMode mode in Enum.GetValues(typeof(Common.DebugMode)))
      {
        if (line.Equals(mode.ToString()))
        {
          input_component.DebugMode = mode;
          break;
        }
      }
      line = input.ReadLine();
      foreach (Common.LogLevel level in Enum.GetValues(typeof(Common.LogLevel)))
      {
        if (line.Equals(level.ToString()))
        {
          input_component.LogLevel = level;
          break;
        }
      }
      // Every line after the fifth, up to the end of the stream, goes into the parameters, with a
      // newline after each. For example, an exported "a", newline, "b" comes back as "a", newline,
      // "b", newline.
      input_component.Parameters = string.Empty;
      line = input.ReadLine();
      while (line != null)
      {
        input_component.Parameters += line;
        input_component.Parameters += Environment.NewLine;
        line = input.ReadLine();
      }
      return input_component;
    }

    public virtual string ToString(string indent)
    {
      string text = string.Empty;
      // ItemNr is shown one-based, so a stored 0 prints as 1.
      text += indent + "ItemNr = " + (ItemNr + 1).ToString() + Environment.NewLine;
      text += indent + "Name = " + Name + Environment.NewLine;
      text += indent + "ClassName = " + ClassName + Environment.NewLine;
      // The parent line is left out entirely when Parent is null.
      if (Parent != null)
      {
        text += indent + "ParentName = " + Parent + Environment.NewLine;
      }
      text += indent + "DebugLevel = " + DebugMode.ToString() + Environment.NewLine;
      text += indent + "LogLevel = " + LogLevel.ToString() + Environment.NewLine;
      text += indent + "Parameters = " + Parameters + Environment.NewLine;
      
      return text;     
    }
    public override string ToString()
    {
      return string.Format("{0} ({1})", Name, ClassName);        
    }
  }
}
