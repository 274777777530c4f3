/*
 * Builds achievement filters that all read from one fake achievement timeline. Each filter is
 * bound to one of the timeline's lookups: by character, by account, or over all entries. Every
 * call creates a new filter instance, but all instances share the same timeline object.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    internal sealed class AchievementFiltersFactory : IAchievementFiltersFactory
    {
        public AchievementFiltersFactory(IFakeAchievementTimeline fakeAchievementTimeline)
        {
            mFakeAchievementTimeline = fakeAchievementTimeline;
        }

        public ICurrentAchievementsFilter GetCharacterAchievementsFilter()
        {
            // The method group is bound to the timeline now but invoked only when the filter is
            // queried, so the filter sees the entries the timeline holds at query time.
            return new CurrentAchievementsFilter(mFakeAchievementTimeline.GetCharacters);
        }

        public ICurrentAchievementsFilter GetAccountAchievementsFilter()
        {
            return new CurrentAchievementsFilter(mFakeAchievementTimeline.GetAccounts);
        }

        public ICurrentAchievementsFilter GetAllAchievementsFilter()
        {
            // When FakeAchievementsBuilder is the timeline, its GetAll ignores the id, so this
            // filter considers every entry whatever id it is given.
            return new CurrentAchievementsFilter(mFakeAchievementTimeline.GetAll);
        }

        public ICutOffAchievementsFilterById GetCutOffAchievementsFilterByCharacter()
        {
            return new CutOffAchievementsFilterById(mFakeAchievementTimeline.GetCharacters);
        }

        public ICutOffAchievementsFilterById GetCutOffAchievementsFilterByAccount()
        {
            return new CutOffAchievementsFilterById(mFakeAchievementTimeline.GetAccounts);
        }

        private readonly IFakeAchievementTimeline mFakeAchievementTimeline;
    }
}
