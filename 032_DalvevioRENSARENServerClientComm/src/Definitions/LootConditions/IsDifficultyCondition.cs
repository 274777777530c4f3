/*
 * Passes when the campaign difficulty is one of the listed levels.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions
{
  public class IsDifficultyCondition : AAvailabilityCondition
  {
    public List<int> Difficulties { get; set; }
    
    public override bool IsFulfilledBy(ILootTableParameters parameters) {
      // The cast truncates, so 2.7 is read as 2. A missing difficulty value counts as 0. A null
      // Difficulties list throws on Contains.
      var difficultyLevel = (int)parameters.GameworldInstance.CampaignEntity
        .GetStatusValueOrDefault(GameLogicIDs.CampaignStatusValues.Difficulty, 0f);
      return Difficulties.Contains(difficultyLevel);
    }
  }
}
