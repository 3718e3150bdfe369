namespace MELSAVIA.Rig.DataContainer
{
    /// <summary>
    /// Shared definitions of the data container components.
    /// </summary>
    public static class SysDef
    {
        /// <summary>
        /// Index given to IComponentCfg.ToString(i) for the whole configuration instead of one
        /// parameter (the components' ToString use -1 for that).
        /// </summary>
        public const int AllProperties = -1;
    }
}
