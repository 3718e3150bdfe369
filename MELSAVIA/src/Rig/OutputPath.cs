/*
 * Describes one output path: flow bounds, selector and PID coefficient copied from the entity,
 * plus the flow meter, regulating valve, diverter, diverter temperature meter, scale or tank, up
 * to three start valves and the valves to open and close, all resolved by name among the built
 * components. Start valves with their invert flags and lags come from one '~'-separated string,
 * output regulating-valve positions from a separate string, and the open and close lists from
 * ';'-separated names. Unresolved names leave fields null or entries out of the lists.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig
{
  public class OutputPath
  {
       public int ItemNr;

       public string Name;

       public double Qfrom;
       public double Qto;	
       public string Selector;

       public IFlowMeter FlowMeter;
       public IRegValve RegValve;
       public float PidCoef;
       public IDiverter Diverter;
       public ITempMeter TempMtrDiv;
       public IScaleOrTank Scale;
       public IValve StartValve1;
       public bool InvertSV1;
       public IValve StartValve2;
       public bool InvertSV2;
       public int LagSV2;
       public IValve StartValve3;
       public bool InvertSV3;
       public int LagSV3;

       public IList<RegValvePosition> RegVPositions;
       public IList<IValve> ValvesOpen;
       public IList<IValve> ValvesClose;

    public OutputPath(string name, int itemNr)
    {
      ItemNr = itemNr;
      Name = name;
      RegVPositions = new List<RegValvePosition>();
      ValvesOpen = new List<IValve>();
      ValvesClose = new List<IValve>();
    }

    public OutputPath(Config.Entities.OutputPath entity, IList<IComponent> components) :
  this(entity.Name, entity.ItemNr)
    {
			Qfrom = entity.Qfrom;
			Qto = entity.Qto;
			Selector = entity.Selector;

      FlowMeter = MelsaviaComponents.FindComponent(entity.FlowMeter, components) as IFlowMeter;
      RegValve = MelsaviaComponents.FindComponent(entity.RegValve, components) as IRegValve;
			PidCoef = entity.PidCoef;
      Diverter = MelsaviaComponents.FindComponent(entity.Diverter, components) as IDiverter;
      TempMtrDiv = MelsaviaComponents.FindComponent(entity.TempMtrDiv, components) as ITempMeter;
      Scale = MelsaviaComponents.FindComponent(entity.Scale, components) as IScaleOrTank;

      // Fields by index: 0 valve 1, 1 invert 1, 2 valve 2, 3 invert 2, 4 lag 2, 5 valve 3, 6
      // invert 3, 7 lag 3; a null string gives an empty array, and every missing field falls back
      // to an empty name, false or 0.
      string[] sStartValves = entity.StartValve != null ? entity.StartValve.Split(new[] { '~' }) : (new string[0]);

      StartValve1 = MelsaviaComponents.FindComponent(sStartValves.Length> 0 ? sStartValves[0] : string.Empty, components) as IValve;
	  // Only the exact, case-sensitive text "i" sets an invert flag. For "V1~i~V2~~250": valve 1
	  // is V1 inverted, valve 2 is V2 not inverted with lag 250, and valve 3 is looked up under an
	  // empty name with lag 0.
	  InvertSV1 = sStartValves.Length> 1 ? sStartValves[1].Equals("i"): false;

      StartValve2 = MelsaviaComponents.FindComponent(sStartValves.Length> 2 ? sStartValves[2] : string.Empty, components) as IValve;
      InvertSV2 = sStartValves.Length> 3 ? sStartValves[3].Equals("i"): false;

      // Text that is not an integer gives a lag of 0.
      LagSV2 = sStartValves.Length > 4 && int.TryParse(sStartValves[4], out int result)? result : 0; 

      StartValve3 = MelsaviaComponents.FindComponent(sStartValves.Length > 5 ? sStartValves[5] : string.Empty, components) as IValve;
      InvertSV3 = sStartValves.Length> 6 ? sStartValves[6].Equals("i"): false;

      LagSV3 = sStartValves.Length > 7 && int.TryParse(sStartValves[7], out result) ? result : 0; 

			RegVPositions.Clear();
			// Collects every Output-category IRegValve except RegValveTandem with position -1,
			// before the ref call may update or replace the list.
			foreach (IComponent component in components)
      {
		if (component is IRegValve reValve && reValve.Category == ValveCategory.Output && !(reValve is Uni.RegValveTandem.RegValveTandem))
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
      return string.Format("{0} RV={1}, Flowm.={2}, Div.={3}, Scale={4}", 
            Name, 
            RegValve != null ? RegValve.Name : "---", 
            FlowMeter != null ? FlowMeter.Name : "---", 
            Diverter != null ? Diverter.Name : "---",
            Scale != null ? Scale.Name : "---" );
    }
  }

}
