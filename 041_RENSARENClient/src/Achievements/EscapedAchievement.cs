/*
 * Counts a one-time achievement when a victory happens while the current mission's level is named
 * "01-01_Dungeon". The VictoryEvent handler reads the level through the inherited mission
 * controller, not from the event. It therefore depends on the mission and level being set when
 * victory fires.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

/// <summary>
/// Got out of the dungeon
/// </summary>
namespace RENSAREN.Client.Achievements
{
    public class EscapedAchievement : AnAchievement, Dalvevio.Events.IEventListener<VictoryEvent>
    {
        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 10; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 1; }
        }

        public override int XboxOneAchievementId
        {
            get { return 8; }
        }

        public EscapedAchievement(IAchievementStorage achievementStorage, IMissionController missionController,
            IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// The event data itself is not inspected, so any victory raised during that level counts.
        /// </summary>
        public void On(VictoryEvent eventData)
        {
            // The comparison is exact and case-sensitive, so a renamed level stops this
            // achievement from counting.
            if (mMissionController.Mission.Level.Name == "01-01_Dungeon")
            {
                this.mAchievementStorage.IncrementAchievement(this);
            }
        }

        public override string ToString()
        {
            return "Escaped";
        }
    }
}
