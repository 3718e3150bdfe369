/*
 * Holds one register reader slot per water meter, ProcessData.WMsCount in all, filled by name from
 * the entity's sensor list.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig
{
  /// <summary>
  /// пътя до водомерите(и регистрите)
  /// </summary>
  public class MetersPath
  {
	    public int ItemNr;
      public string Name;

      public IRegReader[] RegisterReaders;

      public MetersPath(string name, int itemNr)
      {
      ItemNr = itemNr;
      Name = name;
      RegisterReaders = new IRegReader[ProcessData.WMsCount];
      }

      public MetersPath(Config.Entities.MetersPath entity, IList<IComponent> components) :
        this(entity.Name, entity.ItemNr)
      {
        for (int i = 0; i < ProcessData.WMsCount; i++)
	{
		// A slot stays null when sensor i does not resolve to an IRegReader; the name-only
		// constructor leaves every slot null.
		RegisterReaders[i] = MelsaviaComponents.FindComponent(entity.GetSensor(i), components) as IRegReader;
	}
      }
    }
}
