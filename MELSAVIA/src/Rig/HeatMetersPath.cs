/*
 * Describes a heat-meter path: warm and cold temperature bounds copied from the entity and eight
 * temperature meters, a first and second reference and working meter for each of the warm and cold
 * sides, found by name among the built components.
 */
using System.Collections.Generic;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig
{
  /// <summary>
  /// пътя до топломерите
  /// </summary>
  public class HeatMetersPath
  {
    public int ItemNr;

    public string Name;

    /// <summary>
    /// Copied as given from the entity; nothing in this class checks that From lies below To.
    /// </summary>
    public float TempWarmFrom;
    public float TempWarmTo;

    public float TempColdFrom;
    public float TempColdTo;

    public ITempMeter TMeterRefWarm1;
    public ITempMeter TMeterRefWarm2;
    public ITempMeter TMeterRefCold1;
    public ITempMeter TMeterRefCold2;
    public ITempMeter TMeterWorkWarm1;
    public ITempMeter TMeterWorkWarm2;
    public ITempMeter TMeterWorkCold1;
    public ITempMeter TMeterWorkCold2;

    /// <summary>
    /// Leaves all eight meters null and all bounds at zero.
    /// </summary>
    public HeatMetersPath(string name, int itemNr)
    {
      ItemNr = itemNr;
      Name = name;
    }

    public HeatMetersPath(Config.Entities.HeatMetersPath entity, IList<IComponent> components) : 
      this(entity.Name, entity.ItemNr)
    {
      TempWarmFrom = entity.TempWarmFrom;
      TempWarmTo = entity.TempWarmTo;

      TempColdFrom = entity.TempColdFrom;
      TempColdTo = entity.TempColdTo;

      // Each lookup is cast with as, so a name that does not resolve to an ITempMeter leaves that
      // meter null without an error.
      TMeterRefWarm1 = MelsaviaComponents.FindComponent(entity.TMeterRefWarm1, components) as ITempMeter;
      TMeterRefWarm2 = MelsaviaComponents.FindComponent(entity.TMeterRefWarm2, components) as ITempMeter;
      TMeterRefCold1 = MelsaviaComponents.FindComponent(entity.TMeterRefCold1, components) as ITempMeter;
      TMeterRefCold2 = MelsaviaComponents.FindComponent(entity.TMeterRefCold2, components) as ITempMeter;
      TMeterWorkWarm1 = MelsaviaComponents.FindComponent(entity.TMeterWorkWarm1, components) as ITempMeter;
      TMeterWorkWarm2 = MelsaviaComponents.FindComponent(entity.TMeterWorkWarm2, components) as ITempMeter;
      TMeterWorkCold1 = MelsaviaComponents.FindComponent(entity.TMeterWorkCold1, components) as ITempMeter;
      TMeterWorkCold2 = MelsaviaComponents.FindComponent(entity.TMeterWorkCold2, components) as ITempMeter;
    }

    public override string ToString()
    {
      return string.Format("{0}", Name);
    }

  }
}
