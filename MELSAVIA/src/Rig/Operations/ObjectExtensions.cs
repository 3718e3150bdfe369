namespace MELSAVIA.Rig.Operations
{
    /// <summary>
    /// Null tests written as calls, used by the operations and their forms.
    /// </summary>
    public static class ObjectExtensions
    {
        public static bool IsNotNull(this object obj)
        {
            return obj != null;
        }
    }
}
