/*
 * Terminal surface: clear the screen, write characters or text, read Text.
 */
namespace MELSAVIA.Rig.Network.Telnet
{
    public interface IVirtualTerminal
    {
        void ClearScreen();
        void WriteVt(char c);
        void WriteVt(string txt);
        string Text { get; }
    };
}
