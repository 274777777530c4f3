/*
 * The three states GetAchievementState reports for an achievement.
 */
namespace Dalvevio.Platform
{
    public enum AchievementState
    {
        Unavailable,
        InProgress,
        Achieved
    }
}
