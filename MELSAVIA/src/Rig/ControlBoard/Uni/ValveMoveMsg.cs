/*
 * Builds a 43-byte frame: STX, a 1, the payload length, the message code, the command byte,
 * regValveNr at byte 27, zeros elsewhere, and a 16-bit additive checksum.
 */
namespace MELSAVIA.Rig.ControlBoard.Uni
{
    class ValveMoveMsg
    {
        Command cmd;
        int regValveNr;

        public int PayloadLen { get { return 38; } }
        public byte MessageCode { get { return 0x20; } }

        public ValveMoveMsg(Command cmd, int regValveNr)
        {
            this.cmd = cmd;
            this.regValveNr = regValveNr;
        }

        public byte[] GetMessage()
        {
            byte[] msg = new byte[PayloadLen + 5];
            msg[0] = Const.STX;
            msg[1] = 1;
            msg[2] = (byte) PayloadLen;
            msg[3] = MessageCode;
            msg[4] = (byte) cmd;
            msg[27] = (byte) regValveNr;
            msg[40] = 0;
            int sum = 0;
            // Sums bytes 1 to 40, leaving out STX; the total is at most 40 × 255 = 10200, so two
            // bytes hold it, low byte first.
            for (int i = 1; i < PayloadLen + 3; i++)
                sum += msg[i];
            msg[PayloadLen + 3] = (byte) (sum & 0xff);
            msg[PayloadLen + 4] = (byte) ((sum >> 8) & 0xff);
            return msg;
        }

        public override string ToString()
        {
            return $"ValveMoveMsg : {cmd}";
        }
    }
}
