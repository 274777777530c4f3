/*
 * Empty agent type component with no state, so only its type distinguishes it.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld {
    public class CoreComponent : IAgentTypeComponent {
        public CoreComponent() {}
    }
}
