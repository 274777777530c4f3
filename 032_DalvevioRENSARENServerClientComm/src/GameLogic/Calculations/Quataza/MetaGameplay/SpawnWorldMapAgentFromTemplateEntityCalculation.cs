/*
 * Chooses which entity template to spawn as a world map agent and adds a
 * SpawnWorldMapAgentCalculationResult for the target. The id comes from TemplateId, or, when that
 * is 0, from the SpawnableEntity entry of the source workspace's trigger activity context. The
 * entity factory then turns the id into a template.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class SpawnWorldMapAgentFromTemplateEntityCalculation : AnEntityCalculation
    {
        public int TemplateId { get; set; }

        [UsedImplicitly]
        public SpawnWorldMapAgentFromTemplateEntityCalculation()
        {
        }

        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            int templateId = TemplateId;

            // 0 counts as unset. For example, TemplateId 0 with a context value of 17 uses
            // template 17, while a nonzero TemplateId ignores the context.
            if (templateId == 0)
            {
                templateId = entityCalculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(
                    ContextEntries.SpawnableEntity);
            }

            // Still 0 after the fallback means no template is named, so no result is added and
            // nothing is logged.
            if (templateId == 0)
            {
                return;
            }

            IEntityTemplate entityTemplate =
                entityCalculationParameters.GameworldInstance.EntityFactory.GetEntityTemplate(templateId);

            if (entityTemplate != null)
            {
                var result = new SpawnWorldMapAgentCalculationResult(entityTemplate,
                    entityCalculationParameters.Target,
                    entityCalculationParameters.Source);
                entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Target, result);
            }
            else
            {
                // An id with no template only logs an error; no spawn result is added.
                Logger.Debug.Error(string.Format("{0}.{1}): Template for id {2} not found!",
                    "SpawnWorldMapAgentFromTemplateEntityCalculation", "ApplyTo",
                    GameLogicIDs.GetShortPropertyName(templateId)));
            }
        }
    }
}
