/*
 * Maps service achievement items onto the game's IAchievement, either building a new Achievement
 * or overwriting every property of an existing one, so the adapter can update cached objects in
 * place.
 */
using System.Collections.Generic;
using Dalvevio.DataMining.Interfaces.Achievements;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using System.Linq;
using DataminingAchievement = Dalvevio.DataMining.Interfaces.Achievements.Achievement;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
    public static class DataminingAchievementExtensions 
    {
        public static IAchievement DtoToGameSpecific(this DataminingAchievement dataminingAchievement)
        {
            // A null ReferencedAchievements becomes an empty list and a non-null one is copied;
            // Flags is copied with ToList and has no null check.
            return new Achievement()
            {
                ServiceId = dataminingAchievement.AchievementType,
                CurrentValue = dataminingAchievement.ActualValue,
                MaxValue = dataminingAchievement.TargetValue,
                IsComplete = dataminingAchievement.IsComplete,
                ModificationTime = dataminingAchievement.ModificationTime,
                ReferencedAchievements = dataminingAchievement.ReferencedAchievements != null
                ? new List<long>(dataminingAchievement.ReferencedAchievements) : new List<long>(),
                Flags = dataminingAchievement.Flags.ToList()
            };
        }

        public static void UpdateGameSpecific(this DataminingAchievement dataminingAchievement, IAchievement gameAchievement)
        {
            gameAchievement.ServiceId = dataminingAchievement.AchievementType;
			gameAchievement.CurrentValue = dataminingAchievement.ActualValue;
            gameAchievement.MaxValue = dataminingAchievement.TargetValue;
			gameAchievement.IsComplete = dataminingAchievement.IsComplete;
			// Both lists are replaced with fresh copies rather than edited, so code holding the
			// old lists keeps the previous values.
			gameAchievement.ReferencedAchievements = dataminingAchievement.ReferencedAchievements != null
                    ? new List<long>(dataminingAchievement.ReferencedAchievements) : new List<long>();
			gameAchievement.ModificationTime = dataminingAchievement.ModificationTime;
            gameAchievement.Flags = dataminingAchievement.Flags.ToList();
        }
    }
}
