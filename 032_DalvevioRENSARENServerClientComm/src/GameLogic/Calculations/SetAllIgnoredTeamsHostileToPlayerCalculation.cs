/*
 * Makes each team that ignores team 0 an enemy of all other teams. ApplyTo only queues a result
 * aimed at the source. The work happens when that result applies its state change to the
 * environment's TeamInfoComponent.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class SetAllIgnoredTeamsHostileToPlayerCalculation : ASourceCalculation {

        public SetAllIgnoredTeamsHostileToPlayerCalculation() {}

        public override void ApplyTo(ActivityParameters activityContext) {
            activityContext.ResultBuilder.AddSourceResult(new SetAllIgnoredTeamsHostileToPlayerCalculationResult(activityContext.Source));
        }

        private class SetAllIgnoredTeamsHostileToPlayerCalculationResult : ACalculationResult {
            public SetAllIgnoredTeamsHostileToPlayerCalculationResult(Entity target) : base(target) {
            }

            public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
                TeamInfoComponent teamInfoComponent = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
                // The ids are copied into an array first, so both loops walk a fixed list while
                // relationships are rewritten.
                int[] teamIds = teamInfoComponent.Select(t => t.ID).ToArray();
                foreach (int teamIdA in teamIds) {
                    // This is read once per team before the inner loop, so relationships set
                    // inside that loop cannot change the decision for teamIdA. For example, with
                    // teams 0, 1 and 2 where only team 1 ignores team 0, the calls are (1,0) and
                    // (1,2).
                    bool ignoresTeamZero = teamInfoComponent.GetRelationship(teamIdA, 0) ==
                                           Relationship.IgnoreRelationship;
                    foreach (int teamIdB in teamIds) {
                        if ((teamIdA != teamIdB) && ignoresTeamZero) {
                            // Only teams that ignore team 0 appear as the first argument. Teams
                            // that don't ignore team 0 get no call in that position.
                            teamInfoComponent.SetRelationship(teamIdA, teamIdB, Relationship.EnemyRelationship);
                        }
                    }
                }

                return ControlFlowResult.Continue;
            }
        }
    }
}
