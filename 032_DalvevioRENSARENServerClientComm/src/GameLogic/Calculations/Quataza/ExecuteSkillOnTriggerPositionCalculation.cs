/*
 * Builds a skill or activity execution aimed at a trigger's position. It reads the trigger id,
 * source character id, skill id, configuration index and executing-entity selection from the
 * trigger context, then looks up the trigger's spawn preview on the environment entity. Next it
 * finds the source entity and converts the preview's center of gravity to a grid cell. The id is
 * first tried as a skill definition, whose chosen configuration supplies the activity context, and
 * otherwise as a global activity run with an empty context. Failures return null and are logged,
 * except a missing source when SkipIfSourceDoesntExist is set.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ExecuteSkillOnTriggerPositionCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Names every context key the calculation reads. Unlike the target-from-context
        /// calculation, it needs a trigger id instead of target character and area entries.
        /// </summary>
        private static readonly IEnumerable<string> sRequiredContextEntries = new string[]
        {
            TriggerActivity.ContextEntries.CharacterId,
            TriggerActivity.ContextEntries.SkillId,
            TriggerActivity.ContextEntries.SkillConfiguration,
            TriggerActivity.ContextEntries.TriggerId,
            TriggerActivity.ContextEntries.ExecutingEntitySelection,
        };

        public bool SkipIfSourceDoesntExist { get; set; }
        public override IEnumerable<string> RequiredContextEntries { get; } = sRequiredContextEntries;

        protected override global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity)
        {
            string triggerId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.TriggerId);
            string sourceCharacterId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.CharacterId);
            int skillId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.SkillId);
            int targetConfiguration = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.SkillConfiguration);
            ExecuteSkillCalculationResult.ExecutingEntitySelection executingEntitySelection = (ExecuteSkillCalculationResult.ExecutingEntitySelection)calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.ExecutingEntitySelection);

            // The trigger is resolved before the source, so an unknown trigger id is logged even
            // when SkipIfSourceDoesntExist would have silenced a missing source. GetComponent is
            // called without a check, so the environment entity must carry a trigger position
            // component.
            if (!calculationParameters.EnvironmentEntity.GetComponent<ITriggerPositionComponent>().TryGet(triggerId, out SpawnPreviewInformation spawnPreviewInformation))
            {
                global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error($"{nameof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.ExecuteSkillOnTriggerPositionCalculation)}.{nameof(GenerateCalculationResult)}(): Couldn't find trigger id '{triggerId}'");
                return null;
            }

            global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity sourceEntity = null;
            // On duplicate character ids the last match wins.
            foreach (KeyValuePair<global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity, GameplayPropertiesComponent> entityAndProperties in calculationParameters.EntitySystem.GetEntitiesAndComponent<GameplayPropertiesComponent>())
            {
                if (entityAndProperties.Value.CharacterId == sourceCharacterId)
                {
                    sourceEntity = entityAndProperties.Key;
                }
            }

            if (sourceEntity == null)
            {
                if (!SkipIfSourceDoesntExist)
                {
                    global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error($"{nameof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.ExecuteSkillOnTriggerPositionCalculation)}.{nameof(GenerateCalculationResult)}(): Didn't find entity for source '{sourceCharacterId}'");
                }

                return null;
            }

            // The preview's center of gravity is mapped to cell coordinates once and shared by
            // both result branches below.
            global::RENSAREN.Core.Compatibility.Math.IntVector2D cellCoordinates = calculationParameters.GameworldInstance.RuntimeGrid.MapToCellCoordinates(spawnPreviewInformation.CenterOfGravity);

            // Skill definitions take precedence. If the id names a skill, the activity fallback
            // below is never reached, even when the configuration index turns out to be invalid.
            if (calculationParameters.GameworldInstance.StaticData.GameData.Skills.TryGet(skillId, out SkillDefinition skillDefinition))
            {
                if (targetConfiguration >= skillDefinition.Configurations.Count || targetConfiguration < 0)
                {
                    global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error($"{nameof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.ExecuteSkillOnTriggerPositionCalculation)}.{nameof(GenerateCalculationResult)}(): Invalid skill configuration {targetConfiguration} for {skillDefinition.Name}");
                    return null;
                }

                SerializableActivityContext activityContext = skillDefinition.Configurations[targetConfiguration].ActivityContext;

                // No target entity and an area of 0 are passed, so the skill is aimed only at the
                // trigger cell.
                return new ExecuteSkillCalculationResult(skillId, sourceEntity, activityContext, cellCoordinates, null, 0, executingEntitySelection);
            }

            // Handles ids that are global activities but not skills. The configuration index is
            // ignored here, and the run gets a NullTriggerActivityContext because no skill
            // configuration exists to supply one.
            if (calculationParameters.GameworldInstance.StaticData.Globals.Activities.DoesContain((ulong)skillId))
            {
                return new ExecuteSkillCalculationResult(skillId, sourceEntity, new NullTriggerActivityContext(), cellCoordinates, null, 0, executingEntitySelection);
            }

            global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error($"{nameof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.ExecuteSkillOnTriggerPositionCalculation)}.{nameof(GenerateCalculationResult)}(): Didn't find skill definition or activity for {Gameworld.GameLogicIDs.GetShortPropertyName(skillId)}");
            return null;
        }
    }
}
