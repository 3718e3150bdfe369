namespace Config.Entities
{
  /// <summary>
  /// Has valves interface.
  /// </summary>
  public interface IHasValves
  {
    /// <summary>
    /// Valve lists kept as plain strings.
    /// </summary>
    string ValvesOpen { get; set; }
    /// <summary>
    /// Same format as ValvesOpen, but listing the valves to close.
    /// </summary>
    string ValvesClose { get; set; }
  }
}
