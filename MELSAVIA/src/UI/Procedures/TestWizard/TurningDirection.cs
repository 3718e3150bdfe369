/*
 * Two directions; Count equals 2, and Clockwise is the default.
 */
namespace MELSAVIA.UI.Procedures.TestWizard
{
    public enum TurningDirection { Clockwise, Counterclockwise, Count };
}
