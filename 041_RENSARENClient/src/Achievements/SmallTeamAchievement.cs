/*
 * Increments its single-step achievement on a victory in the level "04-02_CastleIndoor" when
 * exactly two player agents exist in the gameworld's entity system. The class keeps no state, so
 * Dispose is empty and no snapshot is customized.
 */
using System;
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace RENSAREN.Client.Achievements
{
    public class SmallTeamAchievement : AnAchievement, IEventListener<VictoryEvent>
    {
        public override int MaxCount 
        { 
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 23; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 32; }
        }

        public override int XboxOneAchievementId
        {
            get { return 39; }
        }

        public SmallTeamAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData)
            : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        public void On(VictoryEvent eventData)
        {
            // Player agents are counted as entities carrying IsPlayerAgentComponent, using LINQ
            // Count over the query result at the moment of victory. Example: a victory with two
            // agents increments the achievement, while one or three agents, or another level, do
            // nothing.
            if (mMissionController.Mission.Level.Name == "04-02_CastleIndoor" && mMissionController.Mission.GameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>().Count() == 2)
            {
                mAchievementStorage.IncrementAchievement(this);
            }
        }

        public override string ToString()
        {
            return "Small team";
        }
    }
}
