/*
 * Agent state shared by the entity system and game logic. Health and aether are writable, while
 * the disabled flag and movement range are read-only.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic
{
    public interface IEntitySystemToGamelogicBridgeComponent
    {
        bool IsAgentDisabled { get; }
        int CurrentHealth { get; set; }
        AetherValue CurrentAether { get; set; }

        int MovementRange { get; }
    }
}
