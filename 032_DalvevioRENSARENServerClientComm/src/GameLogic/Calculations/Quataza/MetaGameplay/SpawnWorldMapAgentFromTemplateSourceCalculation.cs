/*
 * Spawns a world map agent from an entity template for the source. Both calculations take the
 * template id from TemplateId, or from the SpawnableEntity number in the trigger activity context
 * when TemplateId is 0. A result is added only if the id is nonzero and the entity factory returns
 * a template. The chance variant first rolls a random number and skips everything when the roll
 * misses.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    /// <summary>
    /// Spawns an agent in the world map.
    /// </summary>
    public class SpawnWorldMapAgentFromTemplateSourceCalculation : ASourceCalculation
    {
        public int TemplateId { get; set; }

        [UsedImplicitly]
        public SpawnWorldMapAgentFromTemplateSourceCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // For example, TemplateId 0 with a context value of 0 ends with no result. A nonzero
            // TemplateId ignores the context entirely.
            var templateId = TemplateId;
            if (templateId == 0)
            {
                templateId = activityParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.SpawnableEntity);
            }
            if (templateId == 0)
            {
                return;
            }

            var entityTemplate = activityParameters.GameworldInstance.EntityFactory.GetEntityTemplate(templateId);
            if (entityTemplate != null)
            {
                // The source is passed for both entity arguments, and the result is registered as
                // an entity result of the source.
                var result = new SpawnWorldMapAgentCalculationResult(entityTemplate, activityParameters.Source, activityParameters.Source);
                activityParameters.ResultBuilder.AddEntityResult(activityParameters.Source, result);
            }
        }
    }

    /// <summary>
    /// Spawns an agent in the world map having a chance to succeed (if it fails, no agent will be spawned). 
    /// </summary>
    public class SpawnWorldMapAgentFromTemplateChanceSourceCalculation : ASourceCalculation
    {
        public int TemplateId { get; set; }
        /// <summary>
        /// The roll ranges over 0 to 99, so a Chance of 100 or more always passes and a Chance of 0
        /// or less never does. The default is 100.
        /// </summary>
        public int Chance { get; set; }

        [UsedImplicitly]
        public SpawnWorldMapAgentFromTemplateChanceSourceCalculation()
        {
            Chance = 100;
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // The roll is taken before the template is resolved, so a random number is used up
            // even when no agent spawns. For example, roll 37 with Chance 50 passes, while roll 62
            // does not.
            var roll = activityParameters.RandomNumberGenerator.GetRandomUnsignedInt() % 100;
            if (roll < Chance)
            {
                var templateId = TemplateId;
                if (templateId == 0)
                {
                    templateId = activityParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.SpawnableEntity);
                }
                if (templateId == 0)
                {
                    return;
                }

                var entityTemplate = activityParameters.GameworldInstance.EntityFactory.GetEntityTemplate(templateId);
                if (entityTemplate != null)
                {
                    var result = new SpawnWorldMapAgentCalculationResult(entityTemplate, activityParameters.Source, activityParameters.Source);
                    activityParameters.ResultBuilder.AddEntityResult(activityParameters.Source, result);
                }
            }
        }
    }
}
