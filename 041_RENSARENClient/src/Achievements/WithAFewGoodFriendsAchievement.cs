/*
 * Counts a one-time achievement on any victory while the multiplayer manager reports a multiplayer
 * game. The VictoryEvent handler ignores the event contents and the level. It reads only the
 * inherited multiplayer manager's IsMultiplayerGame flag at the moment victory fires, then
 * increments the inherited achievement storage.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;

/// <summary>
/// Won a mission in a multiplayer game
/// </summary>
namespace RENSAREN.Client.Achievements
{
    public class WithAFewGoodFriendsAchievement : AnAchievement, Dalvevio.Events.IEventListener<VictoryEvent>
    {
        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 33; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 19; }
        }

        public override int XboxOneAchievementId
        {
            get { return 26; }
        }

        public WithAFewGoodFriendsAchievement(IAchievementStorage achievementStorage, IMissionController missionController,
            IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        public void On(VictoryEvent eventData)
        {
            // Solo victories never count here. Every multiplayer victory calls
            // IncrementAchievement again, and this class keeps no record of earlier calls.
            if (mMultiplayerManager.IsMultiplayerGame)
            {
                this.mAchievementStorage.IncrementAchievement(this);
            }
        }

        public override string ToString()
        {
            return "With a few good friends";
        }
    }
}
