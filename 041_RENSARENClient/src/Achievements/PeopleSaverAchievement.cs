/*
 * Increments its single-step achievement on a victory in the level "02-02_Prison" when a
 * particular campaign status value, stored in prisonersFreed, is exactly zero. The class keeps no
 * state, so Dispose is empty and no snapshot is customized.
 */
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons;

namespace RENSAREN.Client.Achievements
{
    public class PeopleSaverAchievement : AnAchievement, IEventListener<VictoryEvent>
    {
        public override int MaxCount 
        { 
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 19; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 15; }
        }

        public override int XboxOneAchievementId
        {
            get { return 22; }
        }

        public PeopleSaverAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData)
            : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        public void On(VictoryEvent eventData)
        {
            // The status value is read from the campaign entity with a default of 1f, so a
            // campaign that lacks this status never qualifies. The float is truncated to int by
            // the cast before the comparison.
            var prisonersFreed = (int)EntitySystemExtensions.GetStatusValueOrDefault(mMissionController.Mission.GameworldInstance.CampaignEntity, 1638418, 1f);

            // Both conditions are required. Example: a victory in "02-02_Prison" with the value at
            // 0 increments the achievement, while a value of 3, or any other level name, does
            // nothing.
            if (mMissionController.Mission.Level.Name == "02-02_Prison" && prisonersFreed == 0)
            {
                mAchievementStorage.IncrementAchievement(this);
            }
        }

        public override string ToString()
        {
            return "People saver";
        }
    }
}
