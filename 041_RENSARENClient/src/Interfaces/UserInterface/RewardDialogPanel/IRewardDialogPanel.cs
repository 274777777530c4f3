namespace RENSAREN.Client.Interfaces.UserInterface.RewardDialogPanel
{
    using System;

    using RENSAREN.Client.Interfaces.UserInterface.MatchesPlayedDialogPanel;
    using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

    /// <summary>
    /// The reward dialog panel interface.
    /// </summary>
    public interface IRewardDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// Gets the continue button.
        /// </summary>
        ILogicButton ContinueButton { get; }

        /// <summary>
        /// The set data.
        /// </summary>
        /// <param name="matchStatisticsProvider">The match statistics provider.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="isWon">if set to <c>true</c> [is won].</param>
        /// <param name="matchesPlayedDialogPanel">The matches played dialog panel.</param>
        /// <param name="continueAction">The continue action.</param>
        /// <param name="isRankedMatch">if set to <c>true</c> [is ranked match].</param>
        /// <param name="uiContext">The ui context.</param>
        void SetData(IMatchStatisticsProvider matchStatisticsProvider, IRewardScreenStateViewModel viewModel, bool isWon, IMatchesPlayedDialogPanel matchesPlayedDialogPanel, Action<ILogicElement, MouseActionEventArgs> continueAction, bool isRankedMatch, IUIContext uiContext);
    }
}
