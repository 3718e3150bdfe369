/*
 * Links a component, by name, to a procedure with its own parameter text, and carries a params
 * provider that is set from outside. Export writes two lines per link and turns the newlines in
 * the parameters into "~" so they fit on one line. Import reverses that and binds the result to
 * the procedure it is given.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Config.Entities
{
  public class ComponentProcedure
  {
    private Common.IParamsProvider paramsProvider;
    public virtual int Id { get; protected set; }
    public virtual string CmpntName { get; set; }
    public virtual string Parameters { get; set; }
    public virtual Procedure Procedure { get; set; }

    public virtual Common.IParamsProvider GetParamsProvider()
    {
      return paramsProvider;
    }

    public virtual void SetParamsProvider(Common.IParamsProvider paramsProvider)
    {
      this.paramsProvider = paramsProvider;
    }

    protected ComponentProcedure()
    {
      
    }

    public ComponentProcedure(string name, string parameters, Procedure procedure)
    {
      CmpntName = name;
      Parameters = parameters;
      this.Procedure = procedure;
    }

    /// <summary>
    /// Keeps the name and parameters but attaches the copy to the given procedure; the params
    /// provider is not carried over.
    /// </summary>
    public virtual ComponentProcedure Clone(Procedure newProcedure)
    {
      return new ComponentProcedure(this.CmpntName, this.Parameters, newProcedure);
    }

    public virtual void Export(StreamWriter output)
    {
      output.WriteLine(CmpntName);
      output.WriteLine(Parameters.Replace(Environment.NewLine, "~"));
    }

    public static ComponentProcedure Import(StreamReader input, Procedure newProcedure)
    {        
      string name = input.ReadLine();
      // An empty or absent name line ends the read with null. A parameter line that cannot be read
      // also yields null through the catch.
      if (string.IsNullOrEmpty(name)) return null;
      try
      {
        string parameters = input.ReadLine().Replace("~", Environment.NewLine);
        return new ComponentProcedure(name, parameters, newProcedure);
      }
      catch (Exception)
      {
        return null;       
      }
    }
  }
}
