// Stand-in for the GemCard smart-card library (PROTOCOL): the transmission protocols accepted.
namespace GemCard
{
    public enum PROTOCOL
    {
        Undefined = 0,
        T0 = 1,
        T1 = 2,
        T0orT1 = T0 | T1,
        Tx = T0 | T1
    }
}
