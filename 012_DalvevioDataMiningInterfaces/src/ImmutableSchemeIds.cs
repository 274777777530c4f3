/*
 * Numbers achievement and score scheme kinds with explicit values 0 to 14, plus Invalid.
 */
namespace Dalvevio.DataMining.Interfaces
{
    public enum ImmutableSchemeIds
    {
        /// <summary>
        /// Explicit values keep each number fixed even if members are reordered.
        /// </summary>
        CountOfEventsAchievement = 0,
        CountOfSelectedEventsAchievement = 1,
        Get3AchievementsAchievement = 2,
        StreakOfEventBracketsAchievement = 3,
        CountOfEventsScore = 4,
        LatestValueFromEventScore = 5,
        MinimumValueOfParameterOfSelectedEventsScore = 6,
        SumOfParameterOfEventsScores = 7,
        SumOfSelectedEventParameterAchievement = 8,
        BasedOnAchievementsAchievement = 9,
        CountOfSelectedEventsScore = 10,
        SumOfSelectedEventParameterScore = 11,
        BasedOnScoreAchievementAchievement = 12,
        LatestValueFromSelectedEventScore = 13,
        BestValueFromSelectedEvent = 14,

        /// <summary>
        /// 0x7FFFFFFF is int.MaxValue, 2147483647, well above the numbered schemes.
        /// </summary>
        Invalid = 0x7FFFFFFF
    }
}
