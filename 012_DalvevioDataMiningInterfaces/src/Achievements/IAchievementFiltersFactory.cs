/*
 * Hands out achievement filters: current-achievement filters for characters, accounts or all
 * entities, queried by id and time, and id-keyed cut-off filter lookups for characters or
 * accounts.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    internal interface IAchievementFiltersFactory
    {
        #region ICurrentAchievementsFilter methods

        ICurrentAchievementsFilter GetCharacterAchievementsFilter();
        ICurrentAchievementsFilter GetAccountAchievementsFilter();
        ICurrentAchievementsFilter GetAllAchievementsFilter();

        #endregion

        #region ICutOffAchievementsFilter methods

        ICutOffAchievementsFilterById GetCutOffAchievementsFilterByCharacter();
        ICutOffAchievementsFilterById GetCutOffAchievementsFilterByAccount();

        #endregion
    }
}
