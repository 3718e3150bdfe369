/*
 * Internal contract: a pass flag for each integer index i.
 */
namespace MELSAVIA.Rig.TestMethods.PulsesTestManual
{
    internal interface IHasGetPassed
    {
        bool GetPassed(int i);
    }
}
