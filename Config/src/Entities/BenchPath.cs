/*
 * Holds one bench path's settings: a flow range Qfrom to Qto with its unit, a selector, and named
 * up, down and delta temperature, pressure and electric meters. It also holds a stop valve and the
 * lists of valves to open and close. Both constructors leave the valve lists as empty strings
 * rather than null. Clone builds a renamed copy through the two-argument constructor.
 */
namespace Config.Entities
{
  public class BenchPath : IHasName, IHasItemNr, IHasValves
  {
    public virtual int Id { get; protected set; }
    public virtual int ItemNr { get; set; }
    public virtual string Name { get; set; }
    public virtual string OriName { get; set; }

    public virtual double Qfrom { get; set; }
    public virtual double Qto { get; set; }
    public virtual Common.Unit FlowUnit { get; set; }
    
    public virtual string Selector { get; set; }

    public virtual string TempMtrUp { get; set; }
    public virtual string TempMtrDown { get; set; }
    public virtual string PressMtrUp { get; set; }
    public virtual string PressMtrDown { get; set; }
    public virtual string PressMtrDelta { get; set; }
    public virtual string ElectricMtrUp { get; set; }
    public virtual string ElectricMtrDown { get; set; }
    public virtual string ElectricMtrDelta { get; set; }
    public virtual string StopBFValve { get; set; }
    public virtual string ValvesOpen { get; set; }
    public virtual string ValvesClose { get; set; }

    /// <summary>
    /// Flags kept beside the flow range values; Clone does not copy them, so a clone starts with
    /// both false.
    /// </summary>
    public virtual bool QfromTextChngd { get; set; }
    public virtual bool QtoTextChngd { get; set; }

    public BenchPath()
    {
      ValvesOpen = string.Empty;
      ValvesClose = string.Empty;
    }

    public BenchPath(string name, int itemNr)
      : this()
    {
      Name = name;
      ItemNr = itemNr;
    }

    /// <summary>
    /// Copies every setting except Id, OriName and the two text-changed flags, and the caller
    /// supplies the new name and item number. For example, cloning with "Copy" and 7 gives a path
    /// with Name "Copy" and ItemNr 7 but the same flow range, meters and valves.
    /// </summary>
    public virtual BenchPath Clone(string name, int itemNr)
    {
      BenchPath clone = new BenchPath(name, itemNr);
      clone.Qfrom = Qfrom;
      clone.Qto = Qto;
      clone.FlowUnit = FlowUnit;

      clone.Selector = Selector;
      clone.TempMtrUp = TempMtrUp;
      clone.TempMtrDown = TempMtrDown;
      clone.PressMtrUp = PressMtrUp;
      clone.PressMtrDown = PressMtrDown;
      clone.PressMtrDelta = PressMtrDelta;
      clone.ElectricMtrUp = ElectricMtrUp;
      clone.ElectricMtrDown = ElectricMtrDown;
      clone.ElectricMtrDelta = ElectricMtrDelta;
      clone.StopBFValve = StopBFValve;
      clone.ValvesOpen = ValvesOpen;
      clone.ValvesClose = ValvesClose;

      return clone;
    }
  }
}
