/*
 * Immutable record pairing a parameter provider with an index and a row, all set once in the
 * constructor.
 */
namespace MELSAVIA.UI.Procedures
{
    public class ProviderAndIx
    {
        public readonly Common.IParamsProvider Provider;
        public readonly int Index;
        public readonly int Row;

        public ProviderAndIx(Common.IParamsProvider provider, int index, int row)
        {
            Provider = provider;
            Index = index;
            Row = row;
        }
    }
}
