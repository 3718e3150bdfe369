/*
 * Links a component, by name, to a test with its own parameter text, and carries a params provider
 * that is set from outside. Export writes the name and the parameters on two lines, with newlines
 * turned into "~". Import reverses that and binds the result to the test it is given.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Config.Entities
{
  public class ComponentTest
  {
    private Common.IParamsProvider paramsProvider;
    public virtual int Id { get; protected set; }
    public virtual string CmpntName { get; set; }
    public virtual string Parameters { get; set; }
    public virtual Test Test { get; set; }

    public virtual Common.IParamsProvider GetParamsProvider()
    {
      return paramsProvider;
    }

    public virtual void SetParamsProvider(Common.IParamsProvider paramsProvider)
    {
      this.paramsProvider = paramsProvider;
    }

    protected ComponentTest()
    {
      
    }

    public ComponentTest(string name, string parameters, Test test)
    {
      CmpntName = name;
      Parameters = parameters;
      this.Test = test;
    }

    /// <summary>
    /// The copy stays attached to the same Test object, and the params provider is not copied.
    /// </summary>
    public virtual ComponentTest Clone()
    {
      return new ComponentTest(this.CmpntName, this.Parameters, this.Test);
    }

    public virtual void Export(StreamWriter output)
    {
      output.WriteLine(CmpntName);
      output.WriteLine(Parameters.Replace(Environment.NewLine, "~"));
    }

    public static ComponentTest Import(StreamReader input, Test newTest)
    {        
      string name = input.ReadLine();
      // Null marks the end of the read: an empty or absent name, or a parameter line that cannot
      // be read.
      if (string.IsNullOrEmpty(name)) return null;
      try
      {
        string parameters = input.ReadLine().Replace("~", Environment.NewLine);
        return new ComponentTest(name, parameters, newTest);
      }
      catch (Exception)
      {
        return null;       
      }
    }
  }
}
