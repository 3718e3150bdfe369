// Stand-in for the GemCard smart-card library (CardInsertedEventArgs): a card was put into a reader.
using System;

namespace GemCard
{
    public class CardInsertedEventArgs : EventArgs
    {
    }
}
