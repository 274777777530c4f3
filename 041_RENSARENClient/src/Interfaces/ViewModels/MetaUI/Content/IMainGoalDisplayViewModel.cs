/*
 * Presents the active main goal: its achievement, the achievements it references, its progress as
 * a float and as text, and whether a goal is active or a claim is running. ClaimActiveAchievement
 * starts a claim and MainGoalsLeft reports a count.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IMainGoalDisplayViewModel : IDisposable {
        IObservableValue<IAchievementViewModel> ActiveAchievementViewModelObservable { get; }
        IObservableCollection<IAchievementViewModel> ActiveReferencedAchievementViewModels { get; }
        IObservableValue<float> Progress { get; }
        IObservableValue<string> ProgressString { get; }
        IObservableValue<bool> HasActiveMainGoal { get; }
        /// <summary>
        /// Has a setter, so the helper can be supplied after the view model is built.
        /// </summary>
        IStaticGameDataHelper StaticGameDataHelper { get; set; }
        IObservableValue<bool> IsClaiming { get; }

        int MainGoalsLeft();

        /// <summary>
        /// Returns nothing, so callers follow the claim through IsClaiming.
        /// </summary>
        void ClaimActiveAchievement();
    }
}
