/*
 * Increments its single-step achievement on every WorldMapAgentDelayedEvent, with no further
 * conditions. It keeps no state, so Dispose is empty and no snapshot is customized; the numeric
 * properties are fixed platform achievement ids.
 */
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.Client.Achievements
{
    public class RebelLeaderAchievement : AnAchievement, IEventListener<WorldMapAgentDelayedEvent>
    {
        public override int MaxCount 
        { 
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 22; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 29; }
        }

        public override int XboxOneAchievementId
        {
            get { return 36; }
        }

        public RebelLeaderAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData)
            : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// The event's data is not inspected; the first delivery increments the achievement. Any
        /// delivery after that depends on whether the achievement is still registered with the
        /// event system.
        /// </summary>
        public void On(WorldMapAgentDelayedEvent eventData)
        {
            mAchievementStorage.IncrementAchievement(this);
        }

        public override string ToString()
        {
            return "Rebel leader";
        }
    }
}
