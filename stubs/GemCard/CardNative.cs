// Stand-in for the GemCard smart-card library (CardNative, its PC/SC reader class): no registry
// serves it and there is no reader on this machine, so it lists no readers and has no card.
using System;

namespace GemCard
{
    /// <summary>
    /// Smart-card reader access. This stand-in sees no reader: ListReaders gives an empty list,
    /// and anything that needs a card throws, as the library does when no card answers.
    /// </summary>
    public class CardNative
    {
        /// <summary>
        /// Raised when a card is put into the watched reader; never raised here, as no reader exists.
        /// </summary>
        public event EventHandler<CardInsertedEventArgs> OnCardInserted;

        /// <summary>
        /// Raised when the card is taken out of the watched reader; never raised here.
        /// </summary>
        public event EventHandler<CardRemovedEventArgs> OnCardRemoved;

        /// <summary>
        /// Names of the readers attached to the machine: none.
        /// </summary>
        public string[] ListReaders()
        {
            return new string[0];
        }

        /// <summary>
        /// Connects to the card in the given reader; with no such reader it throws.
        /// </summary>
        public void Connect(string reader, SHARE shareMode, PROTOCOL preferredProtocols)
        {
            throw new Exception(string.Format("No smart card reader '{0}' is present", reader));
        }

        /// <summary>
        /// Releases the connection to the card.
        /// </summary>
        public void Disconnect(DISCONNECT disposition)
        {
        }

        /// <summary>
        /// Sends a command to the connected card; without a connected card it throws.
        /// </summary>
        public APDUResponse Transmit(APDUCommand apduCmd)
        {
            throw new Exception("No smart card is connected");
        }

        /// <summary>
        /// Starts watching the given reader for card insertion and removal; with no such reader it throws.
        /// </summary>
        public void StartCardEvents(string reader)
        {
            throw new Exception(string.Format("No smart card reader '{0}' is present", reader));
        }

        /// <summary>
        /// Stops watching the reader; nothing is watched here.
        /// </summary>
        public void StopCardEvents()
        {
        }
    }
}
