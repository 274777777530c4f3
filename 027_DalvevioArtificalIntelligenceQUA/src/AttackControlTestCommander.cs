/*
 * Keeps exactly one squad of an AI team attacking the outer perimeter while the rest defend the
 * inner perimeter. On taking command, each area's minimum guard counts are reset from its own
 * guard points. The first update gives every squad a defend command on an inner-perimeter area.
 * Each later update looks for a non-empty squad that is already attacking. If there is none, it
 * sends a random non-empty, non-attacking squad to attack.
 */
using System;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    #region Main
    public class AttackControlTestCommander : AnAgentAITeamCommander
    {
        public AttackControlTestCommander(IAIAgent aiAgent, IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
            : base(aiAgent, aiTeam, gameworldInstance, randomNumberGenerator)
        {
        }

        public override void OnCommandAssumed()
        {
            // minimum occupied guard points is just the points in the area
            AreasOfInterest.Apply(a =>
            {
                // Only tags already present as keys are updated and none are added. The keys are
                // copied first, so the loop does not enumerate the collection it writes to.
                foreach (var guardTag in a.MinOccupiedGuardPoints.Keys.ToList())
                {
                    // Example: if an area has three guard points and two carry tag X, X's minimum
                    // becomes 2.
                    a.MinOccupiedGuardPoints[guardTag] = a.GuardPoints.Count(b => b.GuardPointTags.Contains(guardTag));
                }
            });
        }

        protected override void OnFirstUpdate()
        {
            foreach (var aiSquad in AITeam.GetSquads(false))
            {
                // Each squad draws its area separately, so several squads may end up defending the
                // same area.
                aiSquad.SetCommand(new DEV_DefendAISquadCommand(RandomNumberGenerator.SelectRandomItem(AreasOfInterest.Where(a => a.AreaTags.Contains(Tags.AreaOfInterest.InnerPerimeter)).ToList())));
            }
        }

        protected override void OnUpdate(int currentRound)
        {
            var targetAreaOfInterest = AreasOfInterest.FirstOrDefault(a => a.AreaTags.Contains(Tags.AreaOfInterest.OuterPerimeter));
            // Only non-empty squads count. A new squad is sent only when no such squad still holds
            // an attack command.
            var defendingSquad = AITeam.GetSquads(false).Where(squad => squad.Any()).FirstOrDefault(a => a.CurrentCommand is DEV_AttackAISquadCommand);
            
            // Every update needs at least one outer-perimeter area. Without one, it fails before
            // any squad is given an order.
            if (targetAreaOfInterest == null) throw new Exception();

            if (defendingSquad == null || !defendingSquad.Any())
            {
                defendingSquad = null;
                // Candidates are the non-empty squads whose command is not an attack. This set can be
                // empty even when squads exist.
                var squadCandidates = AITeam.GetSquads(false).Where(squad => squad.Any()).Where(a => !(a.CurrentCommand is DEV_AttackAISquadCommand)).ToList();
                if (squadCandidates.Any()) defendingSquad = RandomNumberGenerator.SelectRandomItem(squadCandidates);
                if (defendingSquad == null)
                {
                    // This point is reached only when every squad is empty or already attacking.
                    // The commanding agent starts a conversation before the update is aborted.
                    GameworldInstance.VisualizationItemFactory.StartConversation(CommandingAgent.Entity, null, "[level]/Commander/SoreLoser", null);
                    Logger.Debug.Error("AttackControlTestCommander.OnUpdate(): Commander sabotaged the game!");
                    throw new HissyFit();
                }

                Logger.Debug.Error($"AttackControlTestCommander.OnUpdate(): Sending {defendingSquad} to fight!");
                defendingSquad.SetCommand(new DEV_AttackAISquadCommand(targetAreaOfInterest));
            }
        }

        public override void OnAgentAdded(IAIAgent aiAgent)
        {
        }

        public override void OnAgentDied(IAIAgent deadAgent)
        {
        }

        public override void OnAgentRemoved(IAIAgent aiAgent)
        {
        }

        /// <summary>
        /// Thrown only from OnUpdate, so a caller can tell this failure apart from a missing outer
        /// perimeter.
        /// </summary>
        private class HissyFit : Exception
        {
            public HissyFit()
            {
            }
        }
    }
    #endregion Main
}
