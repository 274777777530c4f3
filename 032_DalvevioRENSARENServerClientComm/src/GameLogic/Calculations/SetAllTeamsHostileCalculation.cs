/*
 * Makes every pair of distinct teams enemies. ApplyTo queues a result aimed at the source.
 * Applying that result walks the environment's TeamInfoComponent and sets the relationship to
 * Enemy for each ordered pair of different team ids.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class SetAllTeamsHostileCalculation : ASourceCalculation {

        public SetAllTeamsHostileCalculation() {}

        public override void ApplyTo(ActivityParameters activityContext) {
            activityContext.ResultBuilder.AddSourceResult(new SetAllTeamsHostileCalculationResult(activityContext.Source));
        }

        private class SetAllTeamsHostileCalculationResult : ACalculationResult {
            public SetAllTeamsHostileCalculationResult(Entity target) : base(target) {}

            public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
                TeamInfoComponent teamInfoComponent = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
                // The ids are copied first, so the loops iterate a fixed list while relationships
                // change.
                int[] teamIds = teamInfoComponent.Select(t => t.ID).ToArray();
                foreach (int teamIdA in teamIds) {
                    foreach (int teamIdB in teamIds) {
                        // Pairs of a team with itself are skipped, and both orders of every other
                        // pair are set, so three teams mean six SetRelationship calls.
                        if (teamIdA != teamIdB) {
                            teamInfoComponent.SetRelationship(teamIdA, teamIdB, Relationship.EnemyRelationship);
                        }
                    }
                }

                return ControlFlowResult.Continue;
            }
        }
    }
}
