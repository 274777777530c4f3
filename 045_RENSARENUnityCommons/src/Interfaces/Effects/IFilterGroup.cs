namespace RENSAREN.UnityCommons.Interfaces.Effects
{
    /// <summary>
    /// A group of target filters. Effect parameters keep the targets each group let through, keyed
    /// by the group, so every group is filtered only once per activity.
    /// </summary>
    public interface IFilterGroup
    {
    }
}
