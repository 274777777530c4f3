/*
 * Kinds of visible change, with explicit values 0 to 6 that stay fixed even if the members are
 * reordered.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public enum VisualOccurence
    {
        AppearingNear = 0,
        AppearingFar = 1,
        Disappearing = 2,

        HealthChange = 3,

        AwarenessChange = 4,

        ConsciousnessChange = 5,

        InteractiveObjectStateChange = 6,
    }
}
