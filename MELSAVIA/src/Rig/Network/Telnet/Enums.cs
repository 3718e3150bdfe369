/*
 * Thirteen command actions, with VOID zero and the default; Category orders outcomes Error,
 * Warning, Success from zero.
 */
namespace MELSAVIA.Rig.Network.Telnet
{
    public enum CmdAction
    {
        VOID,
        CONNECT,
        SET_PROMPT,
        CLEAR_RESPONSE,
        SEND_STRING,
        SEND_MSRMNT_CMD,
        SEND_COMMAND,
        REBOOT_RECONNECT,
        EXIT_RECONNECT,
        DISCONNECT,
        TERMINATE,
        LABEL,
        NOTIFICATION,
    };

    public enum Category { Error, Warning, Success };
}
