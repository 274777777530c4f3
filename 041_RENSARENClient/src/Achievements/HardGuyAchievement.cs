/*
 * Increments its single-step achievement on a victory when the current level is
 * "04-02_CastleIndoor" and the campaign difficulty equals the Hard setting. The difficulty is read
 * from a status value on the campaign entity at the moment of the event. The class keeps no state,
 * so Dispose is empty and no snapshot is customized.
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
    public class HardGuyAchievement : AnAchievement, IEventListener<VictoryEvent>
    {
        public override int MaxCount 
        { 
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 13; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 30; }
        }

        public override int XboxOneAchievementId
        {
            get { return 37; }
        }

        public HardGuyAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData)
            : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// A missing difficulty status reads as 0f. The float is truncated to int by the cast
        /// before it is compared with DifficultySettingsKeys.Hard. A victory on any other level, or
        /// on this level at another difficulty, does nothing.
        /// </summary>
        public void On(VictoryEvent eventData)
        {
            var difficulty = (int)EntitySystemExtensions.GetStatusValueOrDefault(mMissionController.Mission.GameworldInstance.CampaignEntity, GameLogicIDs.CampaignStatusValues.Difficulty, 0f);

            if (mMissionController.Mission.Level.Name == "04-02_CastleIndoor" && difficulty == GameLogicIDs.DifficultySettingsKeys.Hard)
            {
                mAchievementStorage.IncrementAchievement(this);
            }
        }

        public override string ToString()
        {
            return "Hard guy";
        }
    }
}
