/*
 * Counts a one-time achievement when a player-controlled entity executes the resting skill
 * GameLogicIDs.RestingSkills.ApplyItemModification. The SkillWasExecutedEvent handler drops events
 * without a source or skill, sources lacking a ControlComponent and AI-controlled sources. It then
 * compares the skill id and increments the inherited achievement storage.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Achievements
{
    public class ModderAchievement : AnAchievement, Dalvevio.Events.IEventListener<SkillWasExecutedEvent>
    {
        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 18; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 27; }
        }

        public override int XboxOneAchievementId
        {
            get { return 34; }
        }

        public ModderAchievement(IAchievementStorage achievementStorage, IMissionController missionController,
            IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
        }

        public override void Dispose()
        {
        }

        public void On(SkillWasExecutedEvent eventData)
        {
            ControlComponent sourceControlComponent;
            if (eventData.Source != null && eventData.Skill != null && eventData.Source.TryGetComponent(out sourceControlComponent))
            {
                if (!sourceControlComponent.IsAIControlled)
                {
                    // Each matching execution calls IncrementAchievement again. This handler keeps
                    // no record of earlier calls.
                    if (eventData.Skill.Id == GameLogicIDs.RestingSkills.ApplyItemModification)
                    {
                        this.mAchievementStorage.IncrementAchievement(this);
                    }
                }
            }

        }

        public override string ToString()
        {
            return "Modder";
        }
    }
}
