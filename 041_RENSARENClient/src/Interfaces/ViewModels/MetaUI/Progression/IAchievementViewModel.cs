/*
 * Presents one achievement: service id, cash reward, progress as text and float, completion,
 * claimed and seen flags, presentation and achievement data, and ids of referenced achievements.
 * Update refreshes it from an IAchievement.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Dalvevio.Unity.NGUI.DataBinding;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression {
    public interface IAchievementViewModel {
        long ServiceId { get; }
        IObservableVariable<int> CashReward { get; }
        IObservableVariable<string> ProgressString { get; }
        IObservableValue<bool> IsComplete { get; }
        IObservableValue<bool> IsClaimed { get; }
        IObservableValue<bool> IsSeen { get; }
        bool IsMetaAchievement { get; }
        AchievementPresentationData PresentationData { get; }
        AchievementData AchievementData { get; }
        /// <summary>
        /// Referenced ids are longs, the same type as ServiceId.
        /// </summary>
        IEnumerable<long> ReferencedAchievements { get; }
        int Value { get; }
        int Maximum { get; }
        float Progress { get; }

        /// <summary>
        /// Takes fresh achievement data, so one view model can be kept and refreshed in place.
        /// </summary>
        void Update(IAchievement achievement);
    }
}
