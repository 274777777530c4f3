#region Using

using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;

#endregion

namespace RENSAREN.ServerClientCommons.Metagameplay.AetherShell
{
  /// <summary>
  /// Picks a random reward shell: first filters shells by category, then rolls a rarity, then picks
  /// a shell of that rarity from the filtered set.
  /// </summary>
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
      // Copies the category filter into a list, so a lazy sequence is enumerated exactly once,
      // here.
      var filteredShellInformationLookup = mAetherShellFilter.FilterShellByCategories(categoryFilter.ToList());

      // The rarity is rolled from the probability table without regard to the filter, so the
      // chosen rarity may have no shell within the filtered categories.
      return mAetherShellRandomizer.GetRandomShellForRarity(mAetherShellRandomizer.GetRandomRarity(probabilityLookup), filteredShellInformationLookup);
    }
    #endregion
  }
}
