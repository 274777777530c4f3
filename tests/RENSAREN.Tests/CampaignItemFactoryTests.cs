using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.Client;
using RENSAREN.Client.Mission;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using UnityEngine;
using Xunit;
using static RENSAREN.Tests.CampaignMissionBuildTests; // BuildMission
using static RENSAREN.Tests.MissionFlowTests; // Fake<T>

namespace RENSAREN.Tests
{
    /// <summary>
    /// The campaign's visualization item factory: on the campaign's battle, as its layer builds
    /// it (CampaignMissionBuildTests), the turn, the mission end, the level changes and the team
    /// list's actions move on only when the visualization manager's queue plays the factory's items.
    /// </summary>
    [Collection("Engine")]
    public class CampaignItemFactoryTests : IDisposable
    {
        private const int StandardActions = 458754;

        public CampaignItemFactoryTests() { PlayerLoop.Reset(); }

        public void Dispose() { PlayerLoop.Reset(); }

        /// <summary>
        /// A campaign started through its layer, running its small battle.
        /// </summary>
        private static (CampaignLayer, CampaignMissionInstance, List<string>) CreateCampaign()
        {
            var campaign = BuildMission(SmallBattleLevel());
            return (campaign.Layer, (CampaignMissionInstance)campaign.Mission, campaign.LoadedLevels);
        }

        /// <summary>
        /// Steps the campaign's update loop, the system layer's, for the given seconds.
        /// </summary>
        private static void Play(CampaignLayer campaign, float seconds)
        {
            for (var time = 0f; time < seconds; time += 0.5f)
                ((UpdateDispatcher)campaign.SystemLayer.UpdateDispatcher).Update(new DeltaTime(0.5f, 0.5f));
        }

        /// <summary>
        /// A won battle's way back to the world map is in CampaignMissionBuildTests.
        /// </summary>
        [Fact]
        public void ALostBattleStaysAfterItsEndWasShown()
        {
            var (campaign, mission, levels) = CreateCampaign();
            Play(campaign, 1f);
            // Until its end, leaving the battle counts as an abort.
            Assert.Equal(MissionOutcome.Abort, mission.MissionOutcome);
            mission.GameworldInstance.MissionOutcomeTrackingSystem.Track(new VictoryEvaluationResultBuilder().WithMissionEnd(true).WithVictoriousTeams(1).Build());

            // The command after which the simulation finds the battle over.
            mission.InteractionServices.MissionCommands.EndTurn(GameLogicIDs.Activities.EndTeamTurn, mission.InteractionServices.Selection.ActiveEntity.Entity);
            Play(campaign, 1f);
            Assert.Equal(MissionOutcome.Defeat, mission.MissionOutcome);

            Play(campaign, 4.5f);
            Assert.Empty(levels);
        }

        [Fact]
        public void TheWorldMapLoadsTheBattleWhenTheQueueReachesIt()
        {
            var (campaign, mission, levels) = CreateCampaign();

            // As WorldMapSimulation.StartBattle publishes it.
            using (new VisualizationUnitPublisher(mission.GameworldInstance))
                mission.GameworldInstance.VisualizationItemFactory.PublishLoadLevelVisualizationItem("Battle01");
            Assert.Empty(levels);

            Play(campaign, 0.5f);
            Assert.Equal(new[] { "Battle01" }, levels);
            Assert.Equal(MissionOutcome.Abort, mission.MissionOutcome);
        }

        /// <summary>
        /// The level's spawned mercenary joins the team list with its actions once the first turn
        /// makes its team the selection's; a change of those in the gameworld reaches it when the
        /// queue plays it.
        /// </summary>
        [Fact]
        public void ASpawnedCharacterJoinsTheTeamListWithItsActionsAndFollowsTheirChanges()
        {
            var campaign = BuildMission(SmallBattleLevel());
            var merc = campaign.Level.Merc;
            campaign.Frame(3);
            var member = campaign.Mission.InteractionServices.Selection.ActiveTeam.TeamEntities.Single();
            // The turn's start filled the actions up (to their open maximum in the test's data).
            var actions = (int)merc.GetComponent<StatusValueContainer>()[StandardActions].Value;
            Assert.Same(merc, member.Entity);
            Assert.Equal(actions, member.StandardActions.Value);

            using (new VisualizationUnitPublisher(campaign.Mission.GameworldInstance))
                campaign.MetaSystemsContext.StatusValueSystem.SetModifiedValue(merc, StandardActions, 0);
            Assert.Equal(actions, member.StandardActions.Value);
            campaign.Frame();
            Assert.Equal(0, member.StandardActions.Value);
        }
    }
}
