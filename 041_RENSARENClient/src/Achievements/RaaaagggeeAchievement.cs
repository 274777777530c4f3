/*
 * Counts a one-time achievement when a player-controlled entity executes any skill whose id
 * appears among the hero skill templates. The constructor copies those template ids into a list
 * once. The SkillWasExecutedEvent handler filters out incomplete events and AI sources, then
 * checks membership and increments the inherited achievement storage.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Mission;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using System.Collections.Generic;

namespace RENSAREN.Client.Achievements
{
    public class RaaaagggeeAchievement : AnAchievement, Dalvevio.Events.IEventListener<SkillWasExecutedEvent>
    {
        /// <summary>
        /// Fixed at construction from GetHeroSkillTemplates. An empty template list means no
        /// execution can ever match.
        /// </summary>
        private readonly List<int> mRageSkills;

        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 20; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 11; }
        }

        public override int XboxOneAchievementId
        {
            get { return 18; }
        }

        public RaaaagggeeAchievement(IAchievementStorage achievementStorage, IMissionController missionController, 
            IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
            mRageSkills = new List<int>();

            // Duplicate template ids would be kept, but they do not change the Contains result.
            foreach (var skill in mGameData.Skills.GetHeroSkillTemplates())
            {
                this.mRageSkills.Add(skill.Id);
                
            }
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
                    // Any single listed skill is enough, and every later matching execution
                    // increments again. Example with template ids {3, 7}: a player executing 7
                    // increments at once, while an AI executing 3 does not.
                    if (mRageSkills.Contains(eventData.Skill.Id))
                    {
                        this.mAchievementStorage.IncrementAchievement(this);
                    }
                }
            }

        }
        public override string ToString()
        {
            return "Raaaagggee";
        }
    }
}
