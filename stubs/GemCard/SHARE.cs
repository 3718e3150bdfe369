// Stand-in for the GemCard smart-card library (SHARE): how a card connection is shared.
namespace GemCard
{
    public enum SHARE
    {
        Exclusive = 1,
        Shared = 2,
        Direct = 3
    }
}
