/*
 * Finds the feature unlock requirement whose ID is EndTutorialAndStartRotation in the static
 * metagameplay data and returns the achievement ID that unlocks it.
 */
using System;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public static class GameDataAchievementUtility
    {
		public static Int64 GetEndTutorialStartRotationAchievementId(IStaticData staticData)
		{
			return staticData.StaticMetagameplayData.AchievementFeatureUnlockRequirementData.FirstOrDefaultAotCompatible(a => a.ID == GameLogicIDs.FeatureUnlockRequirements.EndTutorialAndStartRotation).UnlockOnAchievement;
		}
    }
}
