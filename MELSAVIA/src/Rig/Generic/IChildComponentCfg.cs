namespace MELSAVIA.Rig.Generic
{
    /// <summary>
    /// Configuration of a component that works under a parent component (a control board, a
    /// radio, a camera...), named by ParentName. When loaded, a child in FullDemo mode takes the
    /// debug level of its parent.
    /// </summary>
    public interface IChildComponentCfg : IComponentCfg
    {
    }
}
