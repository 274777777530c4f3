/*
 * Picks a random aether shell in two rolls. The filter narrows the shells to the requested
 * categories, and the rarity table is cut down to the rarities present in that narrowed set and
 * then renormalized. The randomizer rolls a rarity from the reduced table and then rolls a shell
 * of that rarity from the narrowed set.
 */
#region Using

using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;

#endregion

namespace RENSAREN.ServerClientCommons.Metagameplay.AetherShell
{
  public class AetherShellDropManager: IAetherShellDropManager
  {
    #region Members

    private readonly IAetherShellRandomizer mAetherShellRandomizer;
    private readonly IAetherShellFilter mAetherShellFilter;

    #endregion
    
    #region Constructors
    public AetherShellDropManager(IAetherShellRandomizer aetherShellRandomizer, IAetherShellFilter aetherShellFilter)
    {
      mAetherShellFilter = aetherShellFilter;
      mAetherShellRandomizer = aetherShellRandomizer;
    }
    #endregion

    #region Methods
    public ulong GetRandomShell(IEnumerable<ulong> categoryFilter, IAetherShellRarityProbabilityLookup probabilityLookup)
    {
      // ToList materializes the category sequence once before filtering; a null sequence throws
      // ArgumentNullException here.
      var filteredShellInformationLookup = mAetherShellFilter.FilterShellByCategories(categoryFilter.ToList());

      // The rarity is rolled only among the rarities that have a shell in the filtered set, their
      // chances scaled so that they again add up to the whole.
      var rarities = probabilityLookup.Where(r => filteredShellInformationLookup.Any(s => filteredShellInformationLookup.GetRarityForShell(s) == r)).ToList();
      // Sum of the kept chances. For example, with 0.6, 0.3 and 0.1, where no filtered shell has
      // the last rarity, total is 0.9 and the kept chances become about 0.667 and 0.333. If the
      // filtered set is empty, no rarity is kept and an empty table reaches GetRandomRarity.
      var total = rarities.Sum(r => probabilityLookup.GetRarityForShell(r));
      var filteredProbabilityLookup = new TokenAetherShellRarityProbabilityLookup(rarities.ToDictionary(r => r, r => probabilityLookup.GetRarityForShell(r) / total));

      return mAetherShellRandomizer.GetRandomShellForRarity(mAetherShellRandomizer.GetRandomRarity(filteredProbabilityLookup), filteredShellInformationLookup);
    }
    #endregion
  }
}
