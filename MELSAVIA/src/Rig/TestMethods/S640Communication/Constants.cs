/*
 * The log folder path ends in a backslash, so file names append directly.
 */
namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public static class Constants
    {
        public const string SirtLogDir              = @"C:\MELSAVIA\SirtLog\";
    }
}
