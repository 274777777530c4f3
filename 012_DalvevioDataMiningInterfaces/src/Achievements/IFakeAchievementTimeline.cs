/*
 * Supplies FakeAchievement sequences for an id, split into character, account and all sets.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using System.Collections.Generic;

    internal interface IFakeAchievementTimeline
    {
        IEnumerable<FakeAchievement> GetCharacters(string id);

        IEnumerable<FakeAchievement> GetAccounts(string id);

        IEnumerable<FakeAchievement> GetAll(string id);
    }
}
