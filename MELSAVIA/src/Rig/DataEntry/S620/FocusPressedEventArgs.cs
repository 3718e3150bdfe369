/*
 * Event arguments that carry an integer and a CodeLocation; both are set by the constructor and
 * exposed as public fields.
 */
using System;

using SharedDatabase;

namespace MELSAVIA.Rig.DataEntry.S620
{
    public class FocusPressedEventArgs : EventArgs
    {
        public int IxPolozky;
        public CodeLocation CodeLocation;

        public FocusPressedEventArgs(int ixPolozky, CodeLocation codeLocation)
        {
            this.IxPolozky = ixPolozky;
            this.CodeLocation = codeLocation;
        }
    }
}
