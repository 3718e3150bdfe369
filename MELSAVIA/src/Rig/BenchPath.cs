/*
 * Describes one bench flow path: the flow bounds and selector string copied from a configuration
 * entity, plus the temperature, pressure and adjustable meters and valves it uses, each looked up
 * by name among the already-built components. Lookups go through MelsaviaComponents.FindComponent
 * and a cast, so a name that resolves to nothing or to a component of another kind leaves the
 * matching field null. The valve lists come from semicolon-separated name strings in the entity.
 */
using System.Collections.Generic;

using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig
{
  public class BenchPath
  {
		public int ItemNr;

		public string Name;

		public double Qfrom;
		public double Qto;	
		public string Selector;

    public ITempMeter TempMtrUp;
    public ITempMeter TempMtrDown;

		public IPressureMeter PressMtrUp;
    public IPressureMeter PressMtrDown;
    public IPressureMeter PressMtrDelta;

		public IAdjustableMeter ElectricMtrUp;
    public IAdjustableMeter ElectricMtrDown;
    public IAdjustableMeter ElectricMtrDelta;

    public IValve StopBFValve;

    public IList<IValve> ValvesOpen;
		public IList<IValve> ValvesClose;

    /// <summary>
    /// Sets only identity and empty valve lists; meters, valves and flow bounds keep their defaults
    /// until assigned.
    /// </summary>
    public BenchPath(string name, int itemNr)
    {
      ItemNr = itemNr;
      Name = name;
      ValvesOpen = new List<IValve>();
      ValvesClose = new List<IValve>();
    }

    public BenchPath(Config.Entities.BenchPath entity, IList<IComponent> components) :
  this(entity.Name, entity.ItemNr)
    {
			Qfrom = entity.Qfrom;
			Qto = entity.Qto;
			Selector = entity.Selector;

      TempMtrUp = MelsaviaComponents.FindComponent(entity.TempMtrUp, components) as ITempMeter;
      TempMtrDown = MelsaviaComponents.FindComponent(entity.TempMtrDown, components) as ITempMeter;

      PressMtrUp = MelsaviaComponents.FindComponent(entity.PressMtrUp, components) as IPressureMeter;
      PressMtrDown = MelsaviaComponents.FindComponent(entity.PressMtrDown, components) as IPressureMeter;
      PressMtrDelta = MelsaviaComponents.FindComponent(entity.PressMtrDelta, components) as IPressureMeter;

      // The pattern match leaves the field null when the lookup fails or returns something that is
      // not an IAdjustableMeter, the same outcome as the as casts above.
      if (MelsaviaComponents.FindComponent(entity.ElectricMtrUp, components) is IAdjustableMeter ElMtrSource)
		ElectricMtrUp = ElMtrSource;
      if (MelsaviaComponents.FindComponent(entity.ElectricMtrDown, components) is IAdjustableMeter ElMtrDest)
		ElectricMtrDown = ElMtrDest;
      if (MelsaviaComponents.FindComponent(entity.ElectricMtrDelta, components) is IAdjustableMeter ElMtrDelta)
		ElectricMtrDelta = ElMtrDelta;

      StopBFValve = MelsaviaComponents.FindComponent(entity.StopBFValve, components) as IValve;

		// Names are separated by ';'; a null string throws here, and an empty segment such as the
		// middle of "A;;B" is looked up like any other name and dropped unless it resolves to an
		// IValve.
		string[] sValvesOpen = entity.ValvesOpen.Split(new[] { ';' });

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
      return string.Format("{0} StopBF={1}", Name, StopBFValve != null ? StopBFValve.Name : "---");
    }
  }
}
