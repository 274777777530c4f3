/*
 * Decides with a random roll whether the target position is hit. It writes the outcome to the
 * workspace's TargetPositionHitQuality and returns no calculation result. The outcome starts as
 * Miss and becomes Hit only when the roll does not exceed the chance for success. On Easy
 * difficulty that chance gains 0.1 when the entity is a player agent.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class ResolveHitQualityOnTargetPositionCalculation : ASharedEntityCalculation {

        public ResolveHitQualityOnTargetPositionCalculation() {}

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity) {

            // Reset first, so every early return leaves the outcome as Miss.
            calculationParameters.SourceWorkspace.TargetPositionHitQuality = HitQuality.Miss;

            float? chanceForSuccess = calculationParameters.SourceWorkspace.ChanceForSuccess;
            // Chances below 0.001 count as zero. ChanceForSuccess is nullable, and a null value
            // makes both this comparison and the roll comparison below false, so the outcome ends
            // as Hit.
            if (chanceForSuccess < 0.001f) {
                return null;
            }

            if(calculationParameters.GameworldInstance != null && calculationParameters.GameworldInstance.CampaignEntity != null && (int)EntitySystemExtensions.GetStatusValueOrDefault(calculationParameters.GameworldInstance.CampaignEntity, GameLogicIDs.CampaignStatusValues.Difficulty, 0.0f) == GameLogicIDs.DifficultySettingsKeys.Easy && entity.HasComponent<IsPlayerAgentComponent>())
            {
                // For example, a base of 0.5 becomes 0.6, so a roll of 0.55 hits where it would
                // otherwise miss.
                chanceForSuccess += 0.1f;
            }

            double randomDouble = calculationParameters.RandomNumberGenerator.GetRandomDouble();
            // A roll exactly equal to the chance still counts as a hit.
            if (randomDouble > chanceForSuccess) {
                return null;
            }

            calculationParameters.SourceWorkspace.TargetPositionHitQuality = HitQuality.Hit;

            return null;
        }
    }
}
