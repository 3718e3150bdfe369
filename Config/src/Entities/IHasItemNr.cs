namespace Config.Entities
{
  /// <summary>
  /// Has Item nr interface.
  /// </summary>
  public interface IHasItemNr
  {
    /// <summary>
    /// Persistent identity, read-only for callers.
    /// </summary>
    int Id { get; }
    /// <summary>
    /// Position of the item in its parent's ordered list.
    /// </summary>
    int ItemNr { get; set; }
  }
}
