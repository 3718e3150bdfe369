namespace Config.Entities
{
  /// <summary>
  /// Has Name interface.
  /// </summary>
  public interface IHasName
  {
    /// <summary>
    /// Persistent identity, read-only for callers.
    /// </summary>
    int Id { get; }
    /// <summary>
    /// Display name used to identify the item.
    /// </summary>
    string Name { get; set; }
  }
}
