/*
 * Counts a one-time achievement when the objective state component named "Sub_StopPoisoning"
 * enters the Complete state. The ObjectiveStateChangedEvent handler reads the state component from
 * the event, so other objectives are ignored, as are other state changes of the same objective. On
 * a match it increments the inherited achievement storage.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

/// <summary>
/// Prevented the poisoning of the reservoir of drinking water (Quest: Stop Poisoning)
/// </summary>
namespace RENSAREN.Client.Achievements
{
    public class WaterSaverAchievement : AnAchievement, Dalvevio.Events.IEventListener<ObjectiveStateChangedEvent>
    {
        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 31; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 14; }
        }

        public override int XboxOneAchievementId
        {
            get { return 21; }
        }

        public WaterSaverAchievement(IAchievementStorage achievementStorage, IMissionController missionController,
            IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        public void On(ObjectiveStateChangedEvent eventData)
        {

            // An event without a state component is dropped. Both the state and the name must then
            // match. For example, this objective moving to any state other than
            // GameLogicIDs.BattleObjectiveStates.Complete does not count, and neither does another
            // objective completing.
            if (eventData.StateComponent != null &&
                eventData.StateComponent.CurrentState.Id == GameLogicIDs.BattleObjectiveStates.Complete &&
                eventData.StateComponent.InternalName == @"Sub_StopPoisoning")
            {
                this.mAchievementStorage.IncrementAchievement(this);
            }
        }
        public override string ToString()
        {
            return "Water saver";
        }
    }
}
