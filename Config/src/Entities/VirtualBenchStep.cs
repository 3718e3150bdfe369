/*
 * Holds one numbered step with a duration and a back-reference to its parent sequence.
 */
namespace Config.Entities
{
  public class VirtualBenchStep : IHasItemNr
  {
    public virtual int Id { get; protected set; }

    public virtual int ItemNr { get; set; }
    public virtual int Duration { get; set; }


    // Parent
    public virtual VirtualBenchSequence VirtualBenchSequence { get; set; }

    /// <summary>
    /// Duration starts at 5, and the two-argument constructor chains here to keep that default.
    /// </summary>
    public VirtualBenchStep() 
    {
      Duration = 5;
    }

    public VirtualBenchStep(int itemNr, VirtualBenchSequence sequence) : this()
    {
      ItemNr = itemNr;
      VirtualBenchSequence = sequence;
    }
    /// <summary>
    /// The clone shares the parent reference until a caller such as the sequence Clone reassigns
    /// it.
    /// </summary>
    public virtual VirtualBenchStep Clone()
    {
      // The duration is copied, so the clone keeps the configured value.
      VirtualBenchStep theClone = new VirtualBenchStep(this.ItemNr, this.VirtualBenchSequence);
      theClone.Duration = this.Duration;
      return theClone;
    }

  }
}
