using System.Collections.Generic;
using System.Linq;

namespace MELSAVIA.Rig.Network.Camera
{
  public class RtpFrame
  {
    public enum STATE
    {
      Empty,
      OK,
      Error,
      Complete
    }
    public readonly int PayloadType;
    public IList<RtpPacket> Packets;
    public STATE State
    {
      get
      {
        return state;
      }
    }

    private STATE state;      
    public RtpFrame(int payloadType)
    {
      PayloadType = payloadType;
      Packets = new List<RtpPacket>();
      state = STATE.Empty;
    }

    /// <summary>
    /// Packets must share the frame's payload type and have consecutive sequence numbers; a packet
    /// with the marker bit set completes the frame.
    /// </summary>
    public STATE AddPacket(RtpPacket packet)
    {
      // Don't accept the new packet if the frame is in the error state or the payload type doesn't match
      if (state == STATE.Error || packet.PayloadType != PayloadType)
      {
        // Error is sticky; only Clear leaves it.
        return (state = STATE.Error);
      }

      if (state == STATE.Complete)
      {
        // Packets arriving after completion are ignored and the frame is left unchanged.
        return STATE.Complete;
      }

      // If this is not the first packet, make sure the incoming sequence number matches the expected sequence number
      if (state != STATE.Empty && packet.SequenceNumber != Packets.Last().SequenceNumber + 1)
      {
        // A gap or duplicate sequence number invalidates the whole frame.
        return (state = STATE.Error);
      }

      Packets.Add(packet);

      // If this is the last packet of the frame change the state to complete
      if (packet.Mark == true)
      {
        return (state = STATE.Complete);
      }
      else
      {
        return (state = STATE.OK);
      }
    }

    public void Clear()
    {
      Packets.Clear();
      state = STATE.Empty;
    }
  }
}
