/*
 * Declares random shell selection: a rarity drawn from a probability lookup, and a shell drawn for
 * a given rarity.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell
{
    public interface IAetherShellRandomizer
    {
        ulong GetRandomShellForRarity(ulong rarity, IShellInformationLookup shellInformationLookup);

        ulong GetRandomRarity(IAetherShellRarityProbabilityLookup lookup);
    }
}
