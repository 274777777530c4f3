/*
 * String constants naming special event types: score updates, achievement accomplishment and
 * revocation, and grant and revoke commands. Each value is identical to its constant's name.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using Dalvevio.Core.Compatibility.Annotations;

    [NamespaceClass]
    public static class SpecialEventType
    {
        public const string ScoreUpdated = "ScoreUpdated";
        public const string AchievementAccomplished = "AchievementAccomplished";
        public const string AchievementRevoked = "AchievementRevoked";
        public const string GrantAchievementCommand = "GrantAchievementCommand";
        public const string RevokeAchievementCommand = "RevokeAchievementCommand";
    }
}
