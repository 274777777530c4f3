/*
 * Gives spawn calculations a shared helper that turns a template id and a team id into a one-off
 * character spawn at the activity's target position. The spawn is only recorded as a source result
 * in the result builder, for the result's own state change to carry out later.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public abstract class ASpawnCalculation : ASourceCalculation {
        public ASpawnCalculation() {
        }

        protected void AddCharacterSpawnInfoToCalculationResult(ActivityParameters activityContext, int templateId, int teamId) {
            // The spawn uses the fixed spawn point id -100 instead of a level spawn point, a 1x1
            // spawn area, no role spawn, no death activities and the default squad info.
            CharacterSpawnInfo csi = new CharacterSpawnInfo(
                new SpawnPointId(-100), teamId, templateId,
                new SpawnPosition(activityContext.TargetPosition, new IntVector2D(1, 1)), new SpawnpointDefinition {
                    Template = templateId,
                    IsRoleSpawn = false,
                    DeathActivities = new ActivityRef[0]
                }, SquadSpawnInfo.Default);
            activityContext.ResultBuilder.AddSourceResult(new SpawnIntoSourceTeamCalculationResult(activityContext.Source, csi, activityContext.SourceWorkspace.TriggerActivityContext));
        }
    }
}
