/*
 * Kinds of target an action can filter for, from enemies to interactive objects.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    public enum TargetFilter
    {
        Enemy,
        Allies,
        Civilian,
        Pacified,
        InteractiveObject,
    }
}
