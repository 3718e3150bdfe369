namespace Common
{
    /// <summary>
    /// Mounting position of a meter type.
    /// </summary>
    public enum Mounting
    {
        Midle = 0
    }
}
