/*
 * Maps goal IDs from GameLogicIDs.AIGoals to factory methods, each of which builds one AIAgentGoal
 * through the fluent AIAgentGoalBuilder. GetGoal is the only public entry. It looks up the factory
 * for an ID and calls it with that same ID, the agent and a priority. Each factory names the goal
 * and sets its priority. It then adds preconditions and goal values, which are comparisons on
 * AIAgentStateValueDefinitions entries, and ends with Build. Every call returns a newly built
 * goal, and the lookup table is the only shared state; it is filled once and only read after that.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Goals
{
    public static class AIAgentGoals
    {
        /// <summary>
        /// Lookup table from goal ID to factory; the factory takes (id, agent, priority). The
        /// collection initializer calls Add for each entry, so a repeated ID key throws during
        /// static initialization, and the class then fails on first use. The key
        /// EngageEnemyFromCover is served by the EngageEnemy factory, and ForcePatrol and Patrol
        /// build goals with identical conditions, differing only in name and ID. An ID that is
        /// missing here makes GetGoal throw.
        /// </summary>
        private static readonly Dictionary<int, Func<int, IAIAgent, int, AIAgentGoal>> sGoals = new Dictionary<int, Func<int, IAIAgent, int, AIAgentGoal>>
        {
            { GameLogicIDs.AIGoals.TestGoal2, TestGoal2 },
            { GameLogicIDs.AIGoals.TestGoal1, TestGoal1 },
            { GameLogicIDs.AIGoals.HealSelf, HealSelf },
            { GameLogicIDs.AIGoals.StopBleedingSelf, StopBleeding },
            { GameLogicIDs.AIGoals.InjectBlissSelf, InjectBlissSelf },
            { GameLogicIDs.AIGoals.SoldierPanic, SoldierPanic },
            { GameLogicIDs.AIGoals.CivilianPanic, CivilianPanic },
            { GameLogicIDs.AIGoals.AlertTeamOrAuthority, AlertTeamOrAuthority },
            { GameLogicIDs.AIGoals.EngageEnemyFromCover, EngageEnemy },
            { GameLogicIDs.AIGoals.EngageEnemyMoving, EngageEnemyMoving },
            { GameLogicIDs.AIGoals.DefendArea, DefendArea },
            { GameLogicIDs.AIGoals.FindEnemy, FindEnemy },
            { GameLogicIDs.AIGoals.FindEnemyAgressively, FindEnemyAgressively },
            { GameLogicIDs.AIGoals.InvestigatePointsOfInterest, InvestigatePointsOfInterest },
            { GameLogicIDs.AIGoals.IdleRoam, IdleRoam },
            { GameLogicIDs.AIGoals.IdleStationary, IdleStationary },
            { GameLogicIDs.AIGoals.Patrol, Patrol },
            { GameLogicIDs.AIGoals.PatrolSuspicious, PatrolSuspicious },
            { GameLogicIDs.AIGoals.ReduceBoredom, ReduceBoredom },
            { GameLogicIDs.AIGoals.GuardDuty, GuardDuty },
            { GameLogicIDs.AIGoals.LookoutAtGuardPoint, LookoutAtGuardPoint },
            { GameLogicIDs.AIGoals.MoveToAoI, MoveToAreaOfInterest },
            { GameLogicIDs.AIGoals.CalmDownFromSuspicious, CalmDownFromSuspicious },
            { GameLogicIDs.AIGoals.CalmDownFromAlarmed, CalmDownFromAlarmed },
            { GameLogicIDs.AIGoals.RecoverFromPacified, RecoverFromPacified },
            { GameLogicIDs.AIGoals.CallReinforcements, CallReinforcements },
            { GameLogicIDs.AIGoals.LookAtLastSuspiciousPosition, LookAtLastSuspiciousPosition },
            { GameLogicIDs.AIGoals.ThrowSmokeGrenades, ThrowSmokeGrenades },
            { GameLogicIDs.AIGoals.ForcePatrol, ForcePatrol },
            { GameLogicIDs.AIGoals.BurnRemainingActions, BurnRemainingActions },
        };

        /// <summary>
        /// Applies only when StandardActionPoints is at most 3; for example, 3 qualifies and 4 does
        /// not. The goal is met once RemainingActionsToBurn has dropped to 0 or below.
        /// </summary>
        private static AIAgentGoal BurnRemainingActions(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("BurnRemainingActions")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.StandardActionPoints <= 3)
                       .WithGoalValue(AIAgentStateValueDefinitions.RemainingActionsToBurn <= 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Same precondition and goal values as Patrol: a set patrol route (PatrolRouteSet equal to
        /// one) is required. The goal is met when the agent is at the patrol point (distance &lt;=
        /// 0) and no activity executions remain there. Only the name and the ID passed in tell the
        /// two apart.
        /// </summary>
        private static AIAgentGoal ForcePatrol(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("ForcePatrol")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.PatrolRouteSet.IsOne())
                       .WithGoalValue(AIAgentStateValueDefinitions.PatrolPointDistance <= 0)
                       .WithGoalValue(AIAgentStateValueDefinitions.PatrolPointActivityExecutionsLeft <= 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Targets AwarenessState 1 starting from exactly 2. It also requires more than 3 rounds in
        /// the current awareness state, so it first applies in round 4, and Rage of at most 5. A
        /// Rage of 6 blocks the goal whatever the round count.
        /// </summary>
        private static AIAgentGoal RecoverFromPacified(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("RecoverFromPacified")
                       .WithPriority(priority)
                       .WithGoalValue(AIAgentStateValueDefinitions.AwarenessState.IsOne())
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState == 2f)
                       .WithPrecondition(AIAgentStateValueDefinitions.RoundsInAwarenessState > 3)
                       .WithPrecondition(AIAgentStateValueDefinitions.Rage <= 5)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Moves AwarenessState from 1 down to 0. It requires more than 5 rounds in state 1 and
        /// more than 3 rounds since the team last had enemy contact. With 6 rounds in state and 3
        /// rounds since contact, it does not yet apply.
        /// </summary>
        private static AIAgentGoal CalmDownFromAlarmed(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("CalmDownFromAlarmed")
                       .WithPriority(priority)
                       .WithGoalValue(AIAgentStateValueDefinitions.AwarenessState.IsZero())
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState.IsOne())
                       .WithPrecondition(AIAgentStateValueDefinitions.RoundsInAwarenessState > 5)
                       .WithPrecondition(AIAgentStateValueDefinitions.RoundsSinceTeamEnemyContact > 3)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Moves AwarenessState from 0 down to -1, but only when the team's minimum awareness is
        /// already -1. It also needs more than 2 rounds in state 0 and no assigned points of
        /// interest, so pending investigations block it.
        /// </summary>
        private static AIAgentGoal CalmDownFromSuspicious(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("CalmDownFromSuspicious")
                       .WithPriority(priority)
                       .WithGoalValue(AIAgentStateValueDefinitions.AwarenessState.IsMinusOne())
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState.IsZero())
                       .WithPrecondition(AIAgentStateValueDefinitions.TeamMinimumAwarenessState.IsMinusOne())
                       .WithPrecondition(AIAgentStateValueDefinitions.RoundsInAwarenessState > 2)
                       .WithPrecondition(AIAgentStateValueDefinitions.PointsOfInterestAssigned == 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Requires an active squad command; the goal is met once the agent reports being inside
        /// the squad command area. This is the same area flag that DefendArea needs as a
        /// precondition and that EngageEnemy accepts in its OR condition.
        /// </summary>
        private static AIAgentGoal MoveToAreaOfInterest(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("MoveToAreaOfInterest")
                       .WithPriority(priority)
                       .WithGoalValue(AIAgentStateValueDefinitions.IsInSquadCommandArea.IsOne())
                       .WithPrecondition(AIAgentStateValueDefinitions.HasActiveSquadCommand.IsOne())
                       .Build();
            return goal;
        }

        /// <summary>
        /// Preconditions require AwarenessState of -1 or lower, a set guard point and a
        /// GuardPointDistance of zero. The agent must therefore already stand on the point. The
        /// goal keeps the distance at 0 or below and also needs LookoutDuty to reach zero.
        /// </summary>
        private static AIAgentGoal LookoutAtGuardPoint(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("LookoutAtGuardPoint")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState <= -1)
                       .WithGoalValue(AIAgentStateValueDefinitions.GuardPointDistance <= 0)
                       .WithGoalValue(AIAgentStateValueDefinitions.LookoutDuty.IsZero())
                       .WithPrecondition(AIAgentStateValueDefinitions.GuardPointIsSet.IsOne())
                       .WithPrecondition(AIAgentStateValueDefinitions.GuardPointDistance.IsZero())
                       .Build();
            return goal;
        }

        /// <summary>
        /// Unlike LookoutAtGuardPoint, it has no awareness or distance precondition; only a set
        /// guard point is required. All three goal values must hold: no guard-point activity
        /// executions left, a distance of 0 or below, and a view-direction deviation of at most
        /// 0.1. A deviation of 0.15 leaves the goal unmet.
        /// </summary>
        private static AIAgentGoal GuardDuty(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("GuardDuty")
                       .WithPriority(priority)
                       .WithGoalValue(AIAgentStateValueDefinitions.GuardPointActivityExecutionsLeft == 0)
                       .WithGoalValue(AIAgentStateValueDefinitions.GuardPointDistance <= 0)
                       .WithGoalValue(AIAgentStateValueDefinitions.GuardPointViewDirectionDeviation <= 0.1f)
                       .WithPrecondition(AIAgentStateValueDefinitions.GuardPointIsSet.IsOne())
                       .Build();
            return goal;
        }

        /// <summary>
        /// Has no precondition, so it is available in any state. It is met once Boredom is 0 or
        /// below.
        /// </summary>
        private static AIAgentGoal ReduceBoredom(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("ReduceBoredom")
                       .WithPriority(priority)
                       .WithGoalValue(AIAgentStateValueDefinitions.Boredom <= 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Requires a set patrol route. The goal is met at the current patrol point (distance &lt;=
        /// 0) once its activity executions are used up.
        /// </summary>
        private static AIAgentGoal Patrol(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("Patrol")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.PatrolRouteSet.IsOne())
                       .WithGoalValue(AIAgentStateValueDefinitions.PatrolPointDistance <= 0)
                       .WithGoalValue(AIAgentStateValueDefinitions.PatrolPointActivityExecutionsLeft <= 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// The patrol goal restricted to AwarenessState exactly 0. Its route precondition and goal
        /// values match Patrol.
        /// </summary>
        private static AIAgentGoal PatrolSuspicious(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("PatrolSuspicious")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState.IsZero())
                       .WithPrecondition(AIAgentStateValueDefinitions.PatrolRouteSet.IsOne())
                       .WithGoalValue(AIAgentStateValueDefinitions.PatrolPointDistance <= 0)
                       .WithGoalValue(AIAgentStateValueDefinitions.PatrolPointActivityExecutionsLeft <= 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Limited to AwarenessState of -1 or lower. The goal is met only when both the movement
        /// and the standard action points reach 0 or below. With 2 movement points and 0 standard
        /// points left, it is still unmet.
        /// </summary>
        private static AIAgentGoal IdleRoam(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("IdleRoam")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState <= -1)
                       .WithGoalValue(AIAgentStateValueDefinitions.MovementActionPoints <= 0)
                       .WithGoalValue(AIAgentStateValueDefinitions.StandardActionPoints <= 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Has only the AwarenessState &lt;= -1 precondition and adds no goal value.
        /// </summary>
        private static AIAgentGoal IdleStationary(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("IdleStationary")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState <= -1)
                       .Build();
            return goal;
        }

        /// <summary>
        /// WithPreconditions passes both conditions in one call: AwarenessState below 1 and at
        /// least one assigned point of interest. The goal is met when the assigned count falls to
        /// 0, which is also what CalmDownFromSuspicious requires before it applies.
        /// </summary>
        private static AIAgentGoal InvestigatePointsOfInterest(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("InvestigatePointsOfInterest")
                       .WithPriority(priority)
                       .WithPreconditions(AIAgentStateValueDefinitions.AwarenessState < 1f, AIAgentStateValueDefinitions.PointsOfInterestAssigned > 0)
                       .WithGoalValue(AIAgentStateValueDefinitions.PointsOfInterestAssigned == 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Applies at AwarenessState above 0, but only if the team sees no enemy now and the
        /// last-round-and-visible count is also zero. The goal is met once at least one team enemy
        /// is visible.
        /// </summary>
        private static AIAgentGoal FindEnemy(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("FindEnemy")
                       .WithPriority(priority)
                       .WithPreconditions(AIAgentStateValueDefinitions.AwarenessState > 0f,
                                          AIAgentStateValueDefinitions.VisibleTeamEnemyCount.IsZero(),
                                          AIAgentStateValueDefinitions.LastRoundAndVisibleTeamEnemyCount.IsZero())
                       .WithGoalValue(AIAgentStateValueDefinitions.VisibleTeamEnemyCount >= 1)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Same as FindEnemy except that the last-round-and-visible precondition is dropped. It can
        /// therefore apply in a round right after enemies were seen but have since gone out of
        /// view.
        /// </summary>
        private static AIAgentGoal FindEnemyAgressively(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("FindEnemyAgressively")
                       .WithPriority(priority)
                       .WithPreconditions(AIAgentStateValueDefinitions.AwarenessState > 0f,
                                          AIAgentStateValueDefinitions.VisibleTeamEnemyCount.IsZero())
                       .WithGoalValue(AIAgentStateValueDefinitions.VisibleTeamEnemyCount >= 1)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Requires AwarenessState of at least 0, at least one recent-or-visible team enemy, an
        /// active squad command and being inside the command area. All four are added with separate
        /// calls. The goal is met when the known team enemy count reaches zero.
        /// </summary>
        private static AIAgentGoal DefendArea(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("DefendArea")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState >= 0f)
                       .WithPrecondition(AIAgentStateValueDefinitions.RecentAndVisibleTeamEnemyCount > 0)
                       .WithPrecondition(AIAgentStateValueDefinitions.IsInSquadCommandArea.IsOne())
                       .WithPrecondition(AIAgentStateValueDefinitions.HasActiveSquadCommand.IsOne())
                       .WithGoalValue(AIAgentStateValueDefinitions.KnownTeamEnemyCount.IsZero())
                       .Build();
            return goal;
        }

        /// <summary>
        /// Needs AwarenessState of at least 0, an active squad command and at least one visible
        /// squad threat. It does not require being inside the command area, unlike DefendArea. Its
        /// goal also drives the known team enemy count to zero.
        /// </summary>
        private static AIAgentGoal EngageEnemyMoving(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("EngageEnemyMoving")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState >= 0f)
                       .WithPrecondition(AIAgentStateValueDefinitions.HasActiveSquadCommand.IsOne())
                       .WithPrecondition(AIAgentStateValueDefinitions.VisibleSquadThreatCount > 0)
                       .WithGoalValue(AIAgentStateValueDefinitions.KnownTeamEnemyCount.IsZero())
                       .Build();
            return goal;
        }

        /// <summary>
        /// Registered under EngageEnemyFromCover. Besides AwarenessState &gt;= 0 and a nonzero
        /// last-round-and-visible enemy count, WithPreconditionsOR accepts either of two cases: the
        /// agent is in the squad command area, or it has no active squad command. An agent that has
        /// a command but is outside its area does not qualify.
        /// </summary>
        private static AIAgentGoal EngageEnemy(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("EngageEnemy")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState >= 0f)
                       .WithPrecondition(AIAgentStateValueDefinitions.LastRoundAndVisibleTeamEnemyCount > 0)
                       .WithPreconditionsOR(AIAgentStateValueDefinitions.IsInSquadCommandArea.IsOne(),
                                            AIAgentStateValueDefinitions.HasActiveSquadCommand.IsZero())
                       .WithGoalValue(AIAgentStateValueDefinitions.KnownTeamEnemyCount.IsZero())
                       .Build();
            return goal;
        }

        /// <summary>
        /// The OR precondition admits AwarenessState equal to exactly 1 or exactly 0, so -1 and 2
        /// are excluded. The goal is met when UnsharedInformation is 0 or below.
        /// </summary>
        private static AIAgentGoal AlertTeamOrAuthority(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("AlertTeamOrAuthority")
                       .WithPriority(priority)
                       .WithGoalValue(AIAgentStateValueDefinitions.UnsharedInformation <= 0)
                       .WithPreconditionsOR(AIAgentStateValueDefinitions.AwarenessState.IsOne(),
                                            AIAgentStateValueDefinitions.AwarenessState.IsZero())
                       .Build();
            return goal;
        }

        /// <summary>
        /// Applies only at AwarenessState 1. It is met once CallForReinforcements is 0 or below.
        /// </summary>
        private static AIAgentGoal CallReinforcements(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("CallReinforcements")
                       .WithPriority(priority)
                       .WithGoalValue(AIAgentStateValueDefinitions.CallForReinforcements <= 0)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState.IsOne())
                       .Build();
            return goal;
        }

        /// <summary>
        /// Requires AwarenessState below 1 and a stored last suspicious position. Both goal values
        /// must hold: the view deviation toward that position is exactly 0, and the stored-position
        /// flag is cleared back to 0.
        /// </summary>
        private static AIAgentGoal LookAtLastSuspiciousPosition(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("LookAtLastSuspiciousPosition")
                       .WithPriority(priority)
                       .WithPreconditions(AIAgentStateValueDefinitions.AwarenessState < 1f,
                                          AIAgentStateValueDefinitions.HasLastSuspiciousPosition > 0)
                       .WithGoalValue(AIAgentStateValueDefinitions.LastSuspiciousPositionViewDirectionDeviation == 0f)
                       .WithGoalValue(AIAgentStateValueDefinitions.HasLastSuspiciousPosition == 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Applies at AwarenessState 1 and is met when Safety is strictly greater than 2.75. A
        /// value of exactly 2.75 leaves it unmet.
        /// </summary>
        private static AIAgentGoal CivilianPanic(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("CivilianPanic")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState.IsOne())
                       .WithGoalValue(AIAgentStateValueDefinitions.Safety > 2.75f)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Applies at AwarenessState of 2 or above and is met when Surrender reaches at least 1.
        /// </summary>
        private static AIAgentGoal SoldierPanic(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("SoldierPanic")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState >= 2f)
                       .WithGoalValue(AIAgentStateValueDefinitions.Surrender >= 1f)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Allowed at AwarenessState up to 2. The goal adds two Health comparisons, one against the
        /// relative healing threshold and one against the absolute threshold from
        /// AIAgentGoalsHelper.
        /// </summary>
        private static AIAgentGoal HealSelf(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("HealSelf")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState <= 2)
                       .WithGoalValue(AIAgentStateValueDefinitions.Health >= AIAgentGoalsHelper.HealingHealthThresholdRelative)
                       .WithGoalValue(AIAgentStateValueDefinitions.Health >= AIAgentGoalsHelper.HealingHealthThresholdAbsolute)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Registered under StopBleedingSelf. Health must be at or below both bandaging thresholds,
        /// relative and absolute, and AwarenessState must be 2 or lower. The goal is met when
        /// HasAffliction for the Bleeding affliction ID evaluates to 0.
        /// </summary>
        private static AIAgentGoal StopBleeding(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("StopBleeding")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.AwarenessState <= 2)
                       .WithPrecondition(AIAgentStateValueDefinitions.Health <= AIAgentGoalsHelper.BandagingHealthThresholdRelative)
                       .WithPrecondition(AIAgentStateValueDefinitions.Health <= AIAgentGoalsHelper.BandagingHealthThresholdAbsolute)
                       .WithGoalValue(AIAgentStateValueDefinitions.HasAffliction(GameLogicIDs.Afflictions.Bleeding) == 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Has no awareness precondition. Health must be at or below both enraging thresholds. Each
        /// condition carries a text label: the first is passed as a second argument to
        /// WithPrecondition, the second is attached through AddHint. The goal is met when Enraged
        /// equals 1.
        /// </summary>
        private static AIAgentGoal InjectBlissSelf(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("InjectBlissSelf")
                       .WithPriority(priority)
                       .WithPrecondition(AIAgentStateValueDefinitions.Health <= AIAgentGoalsHelper.EnragingHealthThresholdRelative, "rel. health threshold")
                       .WithPrecondition((AIAgentStateValueDefinitions.Health <= AIAgentGoalsHelper.EnragingHealthThresholdAbsolute).AddHint("abs. health threshold"))
                       .WithGoalValue(AIAgentStateValueDefinitions.Enraged == 1)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Uses the same action-tag state value on both sides. The precondition needs the
        /// ThrowSmokeGrenade tag present (== 1), and the goal is met once that tag reads 0.
        /// </summary>
        private static AIAgentGoal ThrowSmokeGrenades(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("ThrowSmokeGrenades")
                       .WithPriority(priority)
                       .WithPreconditions(AIAgentStateValueDefinitions.HasActionTag(AgentActionTags.ThrowSmokeGrenade) == 1)
                       .WithGoalValue(AIAgentStateValueDefinitions.HasActionTag(AgentActionTags.ThrowSmokeGrenade) == 0)
                       .Build();
            return goal;
        }

        /// <summary>
        /// Configured only through WithGoalValueNeverSatisfied, with no precondition.
        /// </summary>
        private static AIAgentGoal TestGoal1(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("TestGoal1")
                       .WithPriority(priority)
                       .WithGoalValueNeverSatisfied()
                       .Build();
            return goal;
        }

        /// <summary>
        /// Configured only through WithGoalValueAlwaysSatisfied, with no precondition.
        /// </summary>
        private static AIAgentGoal TestGoal2(int id, IAIAgent aiAgent, int priority)
        {
            var goal = new AIAgentGoalBuilder(id, aiAgent)
                       .WithName("TestGoal2")
                       .WithPriority(priority)
                       .WithGoalValueAlwaysSatisfied()
                       .Build();
            return goal;
        }

        /// <summary>
        /// Note the argument order: callers pass (goalID, priority, agent), and the factory is
        /// invoked as (goalID, agent, priority). An unregistered ID throws KeyNotFoundException
        /// with the ID in its message. A registered one yields a newly built goal on every call.
        /// </summary>
        public static AIAgentGoal GetGoal(int goalID, int priority, IAIAgent aiAgent)
        {
            if (sGoals.TryGetValue(goalID, out var getGoal) == false)
                throw new KeyNotFoundException($"No goal found with id {goalID}");

            var goal = getGoal(goalID, aiAgent, priority);
            return goal;
        }
    }
}
