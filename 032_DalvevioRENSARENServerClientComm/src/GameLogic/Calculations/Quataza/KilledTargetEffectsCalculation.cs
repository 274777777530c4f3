/*
 * Queues the follow-up effects of a kill when a target's logic changes are applied. The target
 * counts as killed when its Health status value is zero, a missing value also counting as zero,
 * and it has no InteractiveObjectStateComponent. For a kill, the source gets a Rage modification
 * and, unless it killed itself, a bark. The bark is chosen by priority: the source has the Enraged
 * status effect, then the stealth-kill flag, then a normal or final-enemy line. Nothing is applied
 * directly; every effect goes into the returned LogicStateResult queue.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class KilledTargetEffectsCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters parameters, Entity entity)
        {
            return new KilledTargetEffectsCalculationResult(entity, parameters.Source, parameters.CanStealthKill);
        }
    }

    public class KilledTargetEffectsCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;
        private readonly bool mIsStealthKill;

        public KilledTargetEffectsCalculationResult(Entity target, Entity source, bool isStealthKill) : base(target)
        {
            mSource = source;
            this.mIsStealthKill = isStealthKill;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var result = new LogicStateResult();
            
            if (Target.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.Health, 0f) == 0 && !Target.HasComponent<InteractiveObjectStateComponent>())
            {
                // A source without RageChangeThroughKilling yields 0f, and the Rage modification
                // is still queued with that value.
                float restoreOnKill = mSource.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.RageChangeThroughKilling, 0f);
                // Any StatusEffectComponent with the Enraged id selects the highest-priority bark
                // below.
                StatusEffectComponent blissAwareness = mSource.GetComponents<StatusEffectComponent>().FirstOrDefault(a => a.Id == GameLogicIDs.StatusEffects.Enraged);
                
                result.AddQueued(new ModifyEntityStatusValueCalculationResult(mSource, GameLogicIDs.AgentStatusValues.Rage, restoreOnKill));
                
                // When the target is the source itself, only the Rage modification is queued.
                if (Target != mSource)
                {
                    if (blissAwareness != null)
                    {
                        result.AddQueued(new BarkCalculationResult(mSource, "[level]/MercGenerics/Attack/KilledEnemyBlissed", false, 100));
                    }
                    else if (mIsStealthKill)
                    {
                        result.AddQueued(new BarkCalculationResult(mSource, "[level]/MercGenerics/Attack/KilledEnemyStealthy", false, 30));
                    }
                    else
                    {
                        TeamInfoComponent teamInfoComponent = gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();

                        // ElementAt(0) throws if there are no player-controller teams, so this
                        // branch needs at least one.
                        Team firstPlayerTeam = teamInfoComponent.GetAllPlayerControllerTeams().ToList().ElementAt(0);
                        var hostileTeams = teamInfoComponent.GetAllHostileTeamsForTeam(firstPlayerTeam);

                        // is one of the teams involved the player's team?
                        TeamComponent teamTarget = Target.GetComponent<TeamComponent>();
                        TeamComponent teamSource = mSource.GetComponent<TeamComponent>();
                        // If both entities have a TeamComponent and neither belongs to the first
                        // player team, the method returns early with only the Rage change queued.
                        // If either TeamComponent is missing, the bark logic continues.
                        if (teamTarget != null && teamSource != null && 
                            teamTarget.Team != firstPlayerTeam && teamSource.Team != firstPlayerTeam)
                        {
                            return result;
                        }
                        
                        // An entity in a hostile team counts as remaining when it is neither dead,
                        // despawned nor pacified. A single such entity picks the ordinary kill
                        // bark. For example, hostile teams holding only one pacified guard give
                        // false, so KilledFinalEnemy is queued instead.
                        var hasAlivePeople = hostileTeams.Any(team =>
                        {
                            return team.Any(entity =>
                            {
                                return !entity.IsAgentDeadOrDespawned() && !entity.IsAgentPacified();
                            });
                        });

                        result.AddQueued(hasAlivePeople
                            ? new BarkCalculationResult(mSource, "[level]/MercGenerics/Attack/KilledEnemy", false, 30)
                            : new BarkCalculationResult(mSource, "[level]/MercGenerics/Attack/KilledFinalEnemy", false, 100));
                    }
                }
            }
            
            return result;
        }
    }
}
