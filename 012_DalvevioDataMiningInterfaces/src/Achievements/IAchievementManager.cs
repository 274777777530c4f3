/*
 * Public API to grant or revoke an achievement for an account or a character, each call returning
 * a bool. Every operation has two overloads: one taking a numeric achievement type and marked
 * obsolete, and one taking a string alias.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using System;

    public interface IAchievementManager
    {
        #region Grant & Revoke without Alias

        /// <summary>
        /// Calling these obsolete overloads produces a compiler warning; the alias overloads below
        /// take the same entity id.
        /// </summary>
        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        bool GrantAchievementForAccount(string accountId, long achievementType);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        bool GrantAchievementForCharacter(string characterId, long achievementType);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        bool RevokeAchievementForAccount(string accountId, long achievementType);

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        bool RevokeAchievementForCharacter(string characterId, long achievementType);

        #endregion

        #region Grant & Revoke with Alias

        bool GrantAchievementForAccount(string accountId, string alias);

        bool GrantAchievementForCharacter(string characterId, string alias);

        bool RevokeAchievementForAccount(string accountId, string alias);

        bool RevokeAchievementForCharacter(string characterId, string alias);

        #endregion
    }
}
