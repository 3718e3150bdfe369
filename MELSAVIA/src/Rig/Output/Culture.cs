/*
 * Output languages; system is zero, and Count equals eight languages.
 */
namespace MELSAVIA.Rig.Output
{
    public enum Culture { system, CS, DE, EN, IT, PL, RU, SK, Count }
}
