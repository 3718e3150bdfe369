// Stand-in for the GemCard smart-card library (APDUCommand): a command sent to a card.
namespace GemCard
{
    /// <summary>
    /// An ISO 7816-4 command: class, instruction, two parameters, optional data and the expected
    /// length of the answer.
    /// </summary>
    public class APDUCommand
    {
        private readonly byte cla, ins, p1, p2, le;
        private readonly byte[] data;

        public APDUCommand(byte bCla, byte bIns, byte bP1, byte bP2, byte[] baData, byte bLe)
        {
            cla = bCla;
            ins = bIns;
            p1 = bP1;
            p2 = bP2;
            data = baData;
            le = bLe;
        }
    }
}
