/*
 * Counts a one-time achievement when a player-controlled entity reaches a graph node in one
 * specific group. The NodeReachedEvent handler filters out AI sources and events missing an entity
 * or node. It then compares the node's GraphNodeComponent group id with a fixed value before
 * incrementing the inherited achievement storage.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Achievements
{
    public class BlissedGroundsAchievement : AnAchievement, Dalvevio.Events.IEventListener<NodeReachedEvent>
    {
        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 4; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 5; }
        }

        public override int XboxOneAchievementId
        {
            get { return 12; }
        }

        public BlissedGroundsAchievement(IAchievementStorage achievementStorage, IMissionController missionController, 
            IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        public void On(Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events.NodeReachedEvent eventData)
        {
            ControlComponent controlComponent;
            // Events are dropped before the group check if they have no entity or node, or if the
            // entity lacks a ControlComponent or is AI-controlled.
            if (eventData.Entity != null && eventData.Node != null && eventData.Entity.TryGetComponent(out controlComponent)
                 && !controlComponent.IsAIControlled)
            {
                // The group id is matched exactly, so a node in any other group does not count.
                if(eventData.Node.GraphNodeComponent.GroupId == 1048584)
                    mAchievementStorage.IncrementAchievement(this); 
            }

        }
        public override string ToString()
        {
            return "Blissed grounds";
        }
    }
}
