/*
 * Read-only health, armor range and evasion values of an agent loadout.
 */
namespace RENSAREN.ServerClientCommons.Gameworld
{
    public interface ITemporaryAgentLoadout
    {
        float Health { get; }

        float ArmorMin { get; }
        float ArmorMax { get; }

        float Evasion { get; }
    }
}
