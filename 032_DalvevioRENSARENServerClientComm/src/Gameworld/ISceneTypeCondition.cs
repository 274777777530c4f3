namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// A condition on the kind of scene (battle or world map), usable both for the source and for
    /// each target.
    /// </summary>
    public interface ISceneTypeCondition : ISourceCondition, IEntityCondition
    {
    }
}
