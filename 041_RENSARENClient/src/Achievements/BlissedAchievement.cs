/*
 * Increments its single-step achievement when a BlissedEvent concerns an entity that is not AI
 * controlled. It keeps no state of its own, so Dispose is empty and no snapshot is customized; the
 * numeric properties are fixed platform achievement ids.
 */
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace RENSAREN.Client.Achievements
{
    public class BlissedAchievement : AnAchievement, IEventListener<BlissedEvent>
    {
        public override int MaxCount 
        { 
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 5; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 22; }
        }

        public override int XboxOneAchievementId
        {
            get { return 29; }
        }

        public BlissedAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData)
            : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// A null entity is skipped. An entity without a ControlComponent also fails
        /// TryGetComponent and is skipped, so only entities that have the component and report
        /// IsAIControlled false count. AI-controlled entities being blissed never increment.
        /// </summary>
        public void On(BlissedEvent eventData)
        {
            if (eventData.Entity != null)
            {
                ControlComponent componentControl;
                if (eventData.Entity.TryGetComponent(out componentControl) && componentControl.IsAIControlled == false)
                {
                    mAchievementStorage.IncrementAchievement(this);
                }
            }
        }

        public override string ToString()
        {
            return "Blissed!";
        }
    }
}
