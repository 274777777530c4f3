/*
 * Spawns one character from a randomly chosen template into the source's team. The activity's
 * random number generator picks an id from Templates, the source's TeamComponent supplies the team
 * id, and the base spawn helper adds the spawn info to the result.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class RandomSpawnIntoSourceTeamCalculation : ASpawnCalculation
    {
        public int[] Templates { get; set; }

        [UsedImplicitly]
        public RandomSpawnIntoSourceTeamCalculation()
        {
        }
        
        public override void ApplyTo(ActivityParameters activityContext)
        {
            int templateId = activityContext.RandomNumberGenerator.SelectRandomItem(Templates);
            
            var sourceTeam = activityContext.EntitySystem.GetComponent<TeamComponent>(activityContext.Source);
            AddCharacterSpawnInfoToCalculationResult(activityContext, templateId, sourceTeam.Team.ID);
        }
    }
}
