using System;

namespace MELSAVIA.Rig.RegisterReaders.S640Stream
{
    /// <summary>
    /// Represents the event arguments carrying a received frame
    /// </summary>
    public class FrameReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// String representation of the Frame
        /// </summary>
        public string Data;

        /// <summary>
        /// Creates a new  FrameReceivedEventArgs.
        /// </summary>
        /// <param name="data">String data of the frame.</param>
        public FrameReceivedEventArgs (string data)
        {
            // The text is stored exactly as received and is not checked against the frame length.
            Data = data;
        }
    }
}
