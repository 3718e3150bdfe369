// Stand-in for the GemCard smart-card library (DISCONNECT): what happens to the card on disconnect.
namespace GemCard
{
    public enum DISCONNECT
    {
        Leave = 0,
        Reset = 1,
        Unpower = 2,
        Eject = 3
    }
}
