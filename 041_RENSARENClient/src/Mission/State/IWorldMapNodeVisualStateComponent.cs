namespace RENSAREN.Client.Mission.State
{
    /// <summary>
    /// Visual state of a world map node; it keeps no values of its own and only passes status value
    /// changes on as a refresh of the node.
    /// </summary>
    public interface IWorldMapNodeVisualStateComponent : IVisualStateComponent
    {
    }
}
