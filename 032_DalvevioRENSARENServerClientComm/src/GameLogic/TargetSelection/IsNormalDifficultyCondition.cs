/*
 * Entity condition that holds when the campaign's difficulty status value equals the normal
 * difficulty key. The value is cast to int, which drops any fraction, and a missing value falls
 * back to the status value default.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;




namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    public class IsNormalDifficultyCondition : AnEntityCondition
    {
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            int difficultyLevel = (int)entityCalculationParameters.GameworldInstance.CampaignEntity.GetStatusValueOrDefault(GameLogicIDs.CampaignStatusValues.Difficulty);
            return difficultyLevel == GameLogicIDs.DifficultySettingsKeys.Normal;
        }
    }
}
