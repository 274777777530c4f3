/*
 * Counts a one-time achievement once a player has executed every skill from the hero skill
 * templates at least once. The constructor fills a fixed list of those skill ids. The
 * SkillWasExecutedEvent handler records each new human-executed id and increments the inherited
 * storage when no id is left unused. GetSnapshot exposes the used-id list and ApplySnapshot
 * replaces it, so saved progress must be applied before new events arrive.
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
    public class MasterRagerAchievement : AnAchievement, Dalvevio.Events.IEventListener<SkillWasExecutedEvent>
    {
        /// <summary>
        /// Holds the ids from GetHeroSkillTemplates, read once at construction. If that template
        /// list is empty, no executed skill can match and the achievement never counts.
        /// </summary>
        private readonly List<int> mAllRageSkills;
        /// <summary>
        /// Holds the ids already executed by a human. It is not readonly because ApplySnapshot
        /// swaps in the restored list.
        /// </summary>
        private List<int> mUsedRageSkills;

        public override int MaxCount
        {
            get { return 1; }
        }

        public override int SteamAchievementId
        {
            get { return 16; }
        }

        public override string SteamStatName
        {
            get { return ""; }
        }

        public override int Ps4AchievementId
        {
            get { return 20; }
        }

        public override int XboxOneAchievementId
        {
            get { return 27; }
        }

        public MasterRagerAchievement(IAchievementStorage achievementStorage, IMissionController missionController,
            IMultiplayerManager multiplayerManager, IGameData gameData) : base(achievementStorage, missionController, multiplayerManager, gameData)
        {
            mAllRageSkills = new List<int>();
            mUsedRageSkills = new List<int>();

            foreach (var skill in mGameData.Skills.GetHeroSkillTemplates())
            {
                this.mAllRageSkills.Add(skill.Id);         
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
                    // Only ids that are in the full set and not yet recorded get added, so repeats
                    // and other skills change nothing. Example with ids {3, 7}: executing 3
                    // records it and the loop returns at 7. Executing 7 then finds nothing missing
                    // and increments. Executing 3 again fails the first check and does nothing.
                    if (!mUsedRageSkills.Contains(eventData.Skill.Id) && mAllRageSkills.Contains(eventData.Skill.Id))
                    {
                        this.mUsedRageSkills.Add(eventData.Skill.Id);

                        // Completion is rechecked only on the event that adds a new id. Any unused
                        // id ends the handler early.
                        foreach (var skill in mAllRageSkills)
                        {
                            if (!mUsedRageSkills.Contains(skill))
                                return;
                        }

                        this.mAchievementStorage.IncrementAchievement(this);

                    }
                }
            }

        }

        public override string ToString()
        {
            return "Master Rager";
        }

        public override IAchievementSnapshot GetSnapshot()
        {
            // The snapshot holds the live list object, not a copy, so ids recorded after this call
            // also appear in it.
            return new MasterRagerAchievementSnapshot()
            {
                CurrentCount = this.CurrentCount,
                UsedRageSkills = this.mUsedRageSkills
            };
        }

        public override void ApplySnapshot(IAchievementSnapshot snapshot)
        {
            base.ApplySnapshot(snapshot);
            // The snapshot must be a MasterRagerAchievementSnapshot. Any other type makes the
            // as-cast yield null, and the next line throws.
            MasterRagerAchievementSnapshot ragerSnapshot = snapshot as MasterRagerAchievementSnapshot;

            this.mUsedRageSkills = ragerSnapshot.UsedRageSkills;

        }

        /// <summary>
        /// Adds the used-id list to the shared snapshot shape, so the list travels together with
        /// the count.
        /// </summary>
        private class MasterRagerAchievementSnapshot : AnAchievementSnapshot
        {
            public List<int> UsedRageSkills;
        }
    }
}
