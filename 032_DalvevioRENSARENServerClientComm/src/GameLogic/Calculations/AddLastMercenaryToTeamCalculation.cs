/*
 * Produces a result that recruits the mercenary whose template id is stored on the campaign
 * entity, or returns no result when that id is 0.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class AddLastMercenaryToTeamCalculation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public AddLastMercenaryToTeamCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // AddLastMercenaryToTeamCalculationResult resets this value to 0 when applied, so
            // later runs return null until a new id is stored.
            int templateId = (int)calculationParameters.GameworldInstance.CampaignEntity.GetStatusValueOrDefault(StatusValueIdentifier.LastMercenaryTemplateId, 0);
            if (templateId == 0)
            {
                return null;
            }

            return new AddLastMercenaryToTeamCalculationResult(entity, templateId);
        }
    }
}
