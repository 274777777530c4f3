namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    /// <summary>
    /// Marks the reachability rules of the runtime grid; RuntimeReachability holds them as static
    /// helpers.
    /// </summary>
    public interface IRuntimeReachability
    {
    }
}
