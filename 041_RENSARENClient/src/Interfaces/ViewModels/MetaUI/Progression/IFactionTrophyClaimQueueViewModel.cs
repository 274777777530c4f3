/*
 * Steps through unclaimed achievements: a count, an observable for the next one, and a void call
 * that advances, so the result arrives through the observable.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression {
    public interface IFactionTrophyClaimQueueViewModel {
        int UnclaimedAchievementsCount { get; }
        IObservableValue<IAchievementViewModel> NextUnclaimedAchievement { get; }
        void GetNextUnclaimedAchievement();
    }
}
