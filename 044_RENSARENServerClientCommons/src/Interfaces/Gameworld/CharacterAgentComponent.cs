/*
 * Empty agent component type that carries no state or behavior of its own.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class CharacterAgentComponent : IAgentTypeComponent
    {
        public CharacterAgentComponent()
        {}
    }
}
