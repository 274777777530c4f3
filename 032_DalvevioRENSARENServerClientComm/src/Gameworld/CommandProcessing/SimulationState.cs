/*
 * Two run states; Running comes first, so it is the default value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public enum SimulationState { Running, Stopped }
}
