/*
 * Empty component class with no state, and not an IAgentTypeComponent.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class InitiativeComponent {

        public InitiativeComponent()
        {}
    }
}
