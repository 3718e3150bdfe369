/*
 * Pairs a regulating valve with a position.
 */
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig
{
  public class RegValvePosition
  {
    public IRegValve RegValve;
    public float Position;
      
    public RegValvePosition(IRegValve regValve, float position)
    {
      RegValve = regValve;
      Position = position;
    }

    public RegValvePosition(IRegValve regValve)
    {
      RegValve = regValve;
      // Path classes create entries this way before applying their position strings.
      Position = -1f;
    }
  }
}
