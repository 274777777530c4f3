/*
 * Listens for objective state changes and increments its achievement when a particular objective
 * reaches the Complete state. It has a single step (MaxCount 1), fixed platform achievement ids
 * and an empty SteamStatName. It keeps no state of its own, so Dispose has nothing to release and
 * no snapshot is customized.
 */
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Achievements
{
    public class BlissSaverAchievement : AnAchievement, IEventListener<ObjectiveStateChangedEvent>
    {
        public override int MaxCount 
        { 
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 3; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 16; }
        }

        public override int XboxOneAchievementId
        {
            get { return 23; }
        }

        public BlissSaverAchievement(IAchievementStorage achievementStorage, IMissionController missionController, IMultiplayerManager multiplayerManager, IGameData gameData)
            : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Events without a state component are ignored. Both conditions must hold: the objective's
        /// current state id must equal BattleObjectiveStates.Complete, and its InternalName must be
        /// exactly "Main_StopBlackMercs". Any other objective completing, or this one entering
        /// another state, does nothing.
        /// </summary>
        public void On(ObjectiveStateChangedEvent eventData)
        {
            if (eventData.StateComponent != null){
                if (eventData.StateComponent.CurrentState.Id == GameLogicIDs.BattleObjectiveStates.Complete && eventData.StateComponent.InternalName == "Main_StopBlackMercs")
                {
                    mAchievementStorage.IncrementAchievement(this);
                }
            }
        }

        public override string ToString()
        {
            return "Bliss saver";
        }
    }
}
