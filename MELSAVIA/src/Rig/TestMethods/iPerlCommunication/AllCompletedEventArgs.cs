/*
 * Event data carrying one communication message string, set by the constructor and held in a
 * public field.
 */
using System;
using System.Windows.Forms;

using Results;
using MELSAVIA.Rig.Generic;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication
{
  public class AllCompletedEventArgs : EventArgs
  {
    public string CommMessage;

    public AllCompletedEventArgs(string commMessage)
    {
      this.CommMessage = commMessage;
    }
  } // end of class AllCompletedEventArgs : EventArgs
}
