/*
 * Describes one feeding path: flow bounds and selector copied from the entity, a pump looked up as
 * an IValve, a position entry for each feeding regulating valve, and the valves to open and close,
 * all resolved by name among the built components. Names that resolve to nothing or to the wrong
 * kind leave the pump null or are left out of the valve lists.
 */
using System.Collections.Generic;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig
{
  public class FeedingPath
  {
		public int ItemNr;

		public string Name;

		public double Qfrom;
		public double Qto;	
		public string Selector;

		public IValve Pump;
    public IList<RegValvePosition> RegVPositions;
		public IList<IValve> ValvesOpen;
		public IList<IValve> ValvesClose;

    public FeedingPath(string name, int itemNr)
    {
      ItemNr = itemNr;
      Name = name;
			RegVPositions = new List<RegValvePosition>();
			ValvesOpen = new List<IValve>();
			ValvesClose = new List<IValve>();
    }

    public FeedingPath(Config.Entities.FeedingPath entity, IList<IComponent> components) :
  this(entity.Name, entity.ItemNr)
    {
			Qfrom = entity.Qfrom;
			Qto = entity.Qto;
			Selector = entity.Selector;

		Pump = MelsaviaComponents.FindComponent(entity.Pump, components) as IValve;
			RegVPositions.Clear();
      // Every IRegValve with Feeding category except RegValveTandem gets an entry with position
      // -1; the list is then passed by ref to the string parser, so that helper may replace the
      // list itself.
      foreach (IComponent component in components)
      {
		if (component is IRegValve reValve && reValve.Category == ValveCategory.Feeding && !(reValve is Uni.RegValveTandem.RegValveTandem))
		{
			RegVPositions.Add(new RegValvePosition(reValve));
		}
      }
      Utils.UpdateRegVPositionsFromStr(ref RegVPositions, entity.RegVPositions);

      string[] sValvesOpen = entity.ValvesOpen.Split(new[] { ';' });

			ValvesOpen = new List<IValve>();
			foreach (string sValveOpen in sValvesOpen)
      {
			IComponent component = MelsaviaComponents.FindComponent(sValveOpen, components);
        if (component is IValve)
        {
          ValvesOpen.Add(component as IValve);
        }
      }

		string[] sValvesClose = entity.ValvesClose.Split(new[] { ';' });
			ValvesClose = new List<IValve>();
			foreach (string sValveClose in sValvesClose)
      {
			IComponent component = MelsaviaComponents.FindComponent(sValveClose, components);
        if (component is IValve valve)
        {
		ValvesClose.Add(valve);
        }
      }
    }

    public override string ToString()
    {
      return string.Format("{0} Pump={1}", Name, Pump != null ? Pump.Name : "---");
    }
  }
}
