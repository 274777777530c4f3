/*
 * Builds a skill execution aimed at a character. It reads source and target character ids, skill
 * id, area, configuration index and executing-entity selection from the trigger context, then maps
 * both ids to entities. It validates the skill and configuration against static game data and
 * returns an ExecuteSkillCalculationResult aimed at the target's grid cell. Each lookup failure
 * returns null instead of a result and is logged as an error, except a missing source while
 * SkipIfSourceDoesntExist is set. The executing-entity selection is passed through unchecked, and
 * out-of-range values are handled when the result is applied.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ExecuteSkillOnTargetFromContextCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Lists each context key GenerateCalculationResult reads. It is held in one static array
        /// shared by all instances and exposed through RequiredContextEntries.
        /// </summary>
        private static readonly IEnumerable<string> sRequiredContextEntries = new string[]
        {
            TriggerActivity.ContextEntries.CharacterId,
            TriggerActivity.ContextEntries.SkillId,
            TriggerActivity.ContextEntries.TargetCharacterId,
            TriggerActivity.ContextEntries.TargetArea,
            TriggerActivity.ContextEntries.SkillConfiguration,
            TriggerActivity.ContextEntries.ExecutingEntitySelection,
        };

        /// <summary>
        /// When true, a missing source entity yields null without an error log; a missing target is
        /// logged either way.
        /// </summary>
        public bool SkipIfSourceDoesntExist { get; set; }
        public override IEnumerable<string> RequiredContextEntries { get; } = sRequiredContextEntries;

        protected override global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity)
        {
            string sourceCharacterId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.CharacterId);
            int skillId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.SkillId);
            string targetCharacterId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.TargetCharacterId);
            int targetArea = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.TargetArea);
            int targetConfiguration = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.SkillConfiguration);
            ExecuteSkillCalculationResult.ExecutingEntitySelection executingEntitySelection = (ExecuteSkillCalculationResult.ExecutingEntitySelection)calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.ExecutingEntitySelection);
            global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity sourceEntity = null;
            global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity targetEntity = null;
            // One pass over every entity with gameplay properties resolves both ids. For duplicate
            // character ids the last match wins, and equal source and target ids resolve to the
            // same entity.
            foreach (KeyValuePair<global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity, GameplayPropertiesComponent> entityAndProperties in calculationParameters.EntitySystem.GetEntitiesAndComponent<GameplayPropertiesComponent>())
            {
                if (entityAndProperties.Value.CharacterId == sourceCharacterId)
                {
                    sourceEntity = entityAndProperties.Key;
                }

                if (entityAndProperties.Value.CharacterId == targetCharacterId)
                {
                    targetEntity = entityAndProperties.Key;
                }
            }

            if (sourceEntity == null)
            {
                if (!SkipIfSourceDoesntExist)
                {
                    global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error($"{nameof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.ExecuteSkillOnTargetFromContextCalculation)}.{nameof(GenerateCalculationResult)}(): Didn't find entity for source '{sourceCharacterId}'");
                }

                return null;
            }

            if (targetEntity == null)
            {
                global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error($"{nameof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.ExecuteSkillOnTargetFromContextCalculation)}.{nameof(GenerateCalculationResult)}(): Didn't find entity for targe '{targetCharacterId}'");
                return null;
            }

            if (!calculationParameters.GameworldInstance.StaticData.GameData.Skills.TryGet(skillId, out SkillDefinition skillDefinition))
            {
                global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error($"{nameof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.ExecuteSkillOnTargetFromContextCalculation)}.{nameof(GenerateCalculationResult)}(): Didn't find skill definition for {Gameworld.GameLogicIDs.GetShortPropertyName(skillId)}");
                return null;
            }

            // Valid indexes run from 0 to Count - 1. With three configurations, 0, 1 and 2 pass,
            // while 3 and -1 are rejected here instead of reaching the indexer below.
            if (targetConfiguration >= skillDefinition.Configurations.Count || targetConfiguration < 0)
            {
                global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error($"{nameof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.ExecuteSkillOnTargetFromContextCalculation)}.{nameof(GenerateCalculationResult)}(): Invalid skill configuration {targetConfiguration} for {skillDefinition.Name}");
                return null;
            }

            // The target entity supplies both the target cell, through its current agent grid
            // position, and the target itself. The activity context comes from the chosen skill
            // configuration, not from the trigger context.
            return new ExecuteSkillCalculationResult(skillId, sourceEntity, skillDefinition.Configurations[targetConfiguration].ActivityContext, targetEntity.GetAgentGridPosition(), targetEntity, targetArea, executingEntitySelection);
        }
    }
}
