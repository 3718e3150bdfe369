/*
 * Holds the float parts of a measurement uncertainty, with an Id that only this class or a
 * subclass can assign.
 */
using Common;

namespace Config.Entities
{
  /// <inheritdoc/>
  public class Uncertainty : IUncertainty
  {
    public virtual int Id { get; protected set; }
    public virtual float Measurement { get; set; }
    public virtual float MainUncertainty { get; set; }
    public virtual float Resolution { get; set; }
    public virtual float DriftPerYr { get; set; }
    public virtual float Conditions { get; set; }
    public virtual float UncertaintyOfCorrection { get; set; }
  }
}
