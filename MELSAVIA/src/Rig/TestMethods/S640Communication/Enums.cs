/*
 * Here CommErr gives HeadDisabledByUser 2; the iPerlCommunication CommErr gives it 18.
 */
namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public enum CommErr { None, CommFailed, HeadDisabledByUser }
    public enum Result { None, OK, Error, Timeout }
    public enum S640Activity { Start, End }
    public enum S640Units { CubicMeters, Gallons }
}
