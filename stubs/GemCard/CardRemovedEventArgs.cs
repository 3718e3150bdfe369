// Stand-in for the GemCard smart-card library (CardRemovedEventArgs): a card was taken out of a reader.
using System;

namespace GemCard
{
    public class CardRemovedEventArgs : EventArgs
    {
    }
}
