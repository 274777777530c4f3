namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Marks a system that a gameworld holds and hands out by its type or by any interface that
    /// derives from this one.
    /// </summary>
    public interface IGameworldSystem
    {
    }
}
