/*
 * Counts a one-time achievement when an AI-controlled entity dies and the last entity recorded as
 * attacking it is player-controlled. The EntityDiedEvent handler walks from the dead entity to its
 * LastAttackedByComponent, then to the attacker's ControlComponent. It increments the inherited
 * achievement storage only if every link in that chain exists.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Achievements
{
    public class FirstBloodAchievement : AnAchievement, Dalvevio.Events.IEventListener<EntityDiedEvent>
    {
        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 11; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 9; }
        }

        public override int XboxOneAchievementId
        {
            get { return 16; }
        }

        public FirstBloodAchievement(IAchievementStorage achievementStorage, IMissionController missionController, 
            IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        public void On(EntityDiedEvent eventData)
        {
            LastAttackedByComponent lastAttackedBy;
            ControlComponent lastattackerControlComponent;
            ControlComponent victimControlComponent;

            // Six conditions are checked in short-circuit order: the dead entity exists; it has a
            // LastAttackedByComponent with a non-null attacker; the attacker has a
            // ControlComponent and is human; the victim has a ControlComponent and is AI. For
            // example, a player killing an AI enemy counts. A player killing another player does
            // not, nor does an AI killing an AI. A victim with no recorded attacker never counts.
            if (eventData.Entity != null &&
                eventData.Entity.TryGetComponent(out lastAttackedBy) && lastAttackedBy.LastAttacker != null
                && lastAttackedBy.LastAttacker.TryGetComponent(out lastattackerControlComponent)
                && !lastattackerControlComponent.IsAIControlled
                && eventData.Entity.TryGetComponent(out victimControlComponent)
                && victimControlComponent.IsAIControlled)
            {
                mAchievementStorage.IncrementAchievement(this); 
            }

        }
        public override string ToString()
        {
            return "First blood";
        }
    }
}
