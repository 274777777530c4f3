/*
 * Counts a one-time achievement when a player-controlled entity reaches the node built from the
 * palace node template in GameLogicIDs. The NodeReachedEvent handler filters the event first. It
 * then reports progress to the inherited achievement storage. The other overrides only return
 * fixed per-platform ids and a display name.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Achievements
{
    public class BackAtTheCastleAchievement : AnAchievement, Dalvevio.Events.IEventListener<NodeReachedEvent>
    {
        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 1; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 6; }
        }

        public override int XboxOneAchievementId
        {
            get { return 13; }
        }

        public BackAtTheCastleAchievement(IAchievementStorage achievementStorage, IMissionController missionController,
            IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        public void On(Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events.NodeReachedEvent eventData)
        {
            ControlComponent controlComponent;
            TemplateReferenceComponent templateReferenceComponent;
            // Short-circuit order matters here: the entity and node are null-checked before
            // TryGetComponent runs. An entity without a ControlComponent, or one that is
            // AI-controlled, is dropped.
            if (eventData.Entity != null && eventData.Node != null && eventData.Entity.TryGetComponent(out controlComponent)
                 && !controlComponent.IsAIControlled)
            {
                // The template is read from the node's own entity. A node lacking a
                // TemplateReferenceComponent, or pointing at any other template, never counts.
                if(eventData.Node.Entity.TryGetComponent(out templateReferenceComponent) && templateReferenceComponent.Reference == GameLogicIDs.NodeTemplates.ElliotsPalace)
                    mAchievementStorage.IncrementAchievement(this); 
            }

        }
        public override string ToString()
        {
            return "Back at the castle";
        }
    }
}
