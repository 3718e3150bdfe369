/*
 * Event data for one finished communication: the thread id, the meter number, the head, the water
 * meter, a message and an error code, all set together by the constructor.
 */
using System;

using MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead;
using Results.Entities;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication
{
  public class CommCompletedEventArgs : EventArgs
  {
    public int ThreadId;
    public int WMNr0;
    public IperlHead Ihead;
    public WaterMeter Wm;
    public string CommMessage;
    public CommErr CommErr;

    public CommCompletedEventArgs(int threadId, int wmNr0, IperlHead ihead, WaterMeter wm, string commMessage, CommErr commErr)
    {
      ThreadId = threadId;
      WMNr0 = wmNr0;
      Ihead = ihead;
      Wm = wm;
      CommMessage = commMessage;
      CommErr = commErr;
    }

    /// <summary>
    /// Writes "null" in place of a missing head or message. Wm has no such fallback, so it must not
    /// be null here.
    /// </summary>
    public override string ToString()
    {
      return string.Format("Thread={0} WMNr0={1} IHead={2} WM={3} CommMsg={4} CommErr={5}",
                                  ThreadId, WMNr0, Ihead != null ? Ihead.Name : "null",
                                  Wm.WMPosition, CommMessage != null ? CommMessage : "null",
                                  CommErr);
    }
  } // end of class CommCompletedEventArgs : EventArgs
}
