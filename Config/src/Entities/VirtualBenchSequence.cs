/*
 * Groups virtual bench steps under a named, numbered sequence. Each step points back to its
 * parent, and Clone rebuilds those back-references for the copy.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Config.Entities
{
  /// <summary>
  /// Virtual bench sequence of virtual bench steps.
  /// </summary>
  public class VirtualBenchSequence : IHasName, IHasItemNr
  {
    public virtual int Id { get; protected set; }

    public virtual int ItemNr { get; set; }
    public virtual string Name { get; set; }
    public virtual string OriName { get; set; }
    public virtual string Description { get; set; }
    public virtual IList<VirtualBenchStep> VirtualBenchSteps { get; set; }

    public VirtualBenchSequence() 
    {
      VirtualBenchSteps = new List<VirtualBenchStep>();
    }

    public VirtualBenchSequence(string name, int itemNr) : this()
    {
      Name = name;
      ItemNr = itemNr;
    }

    /// <summary>
    /// Only Name, Description and the steps are carried over. Every other field keeps the defaults
    /// of the parameterless constructor.
    /// </summary>
    public virtual VirtualBenchSequence Clone()
    {
      VirtualBenchSequence theClone = new VirtualBenchSequence();
      theClone.Name = this.Name;
      theClone.Description = this.Description;

      foreach (VirtualBenchStep step in this.VirtualBenchSteps)
      {
        VirtualBenchStep stepClone = step.Clone();
        // Each cloned step still points at the original sequence, so it is re-parented here.
        // Otherwise edits through the clone's steps would reach the original sequence.
        stepClone.VirtualBenchSequence = theClone;
        theClone.VirtualBenchSteps.Add(stepClone);
      }

      return theClone;
    }


    public virtual void Export(StreamWriter output)
    {
    }

    public static VirtualBenchSequence Import(StreamReader input)
    {
      return new VirtualBenchSequence();
    }

    public virtual string Compare(StreamReader inp)
    {
      StringBuilder res = new StringBuilder();
      return res.ToString();
    }
  }
}
