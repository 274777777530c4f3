/*
 * Redeems a shell package by reading its tokens from static data and asking the drop manager for
 * one random shell per token. Each draw uses the token's category filter and its drop
 * probabilities, wrapped in a TokenAetherShellRarityProbabilityLookup.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;

namespace RENSAREN.ServerClientCommons.Metagameplay.AetherShell
{
    public class AetherShellPackageProcessor : IAetherShellPackageProcessor
    {
        private readonly IStaticMetagameplayData mStaticData;
        private readonly IAetherShellDropManager mAetherShellDropManager;

        public AetherShellPackageProcessor(IStaticMetagameplayData staticData, IAetherShellDropManager aetherShellDropManager)
        {
            mStaticData = staticData;
            mAetherShellDropManager = aetherShellDropManager;
        }

        public IEnumerable<ulong> RedeemPackage(ulong shellPackageId)
        {
            var tokens = mStaticData.AetherShellPackages[shellPackageId].AetherShellPackageTokens;
            // Select is lazy: no shell is drawn until the result is enumerated, and each new
            // enumeration draws again. Callers that need stable results must materialize the
            // sequence once.
            return tokens.Select(
                            t => mAetherShellDropManager.GetRandomShell(t.AetherShellCategoryFilter, new TokenAetherShellRarityProbabilityLookup(t.DropProbabilities)));
        }
    }
}
