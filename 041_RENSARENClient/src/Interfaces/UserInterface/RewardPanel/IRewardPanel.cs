/*
 * Declares a reward panel fed by a level-up scene view model. It has three setup calls for the
 * level-up animation: show, hide and general.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.RewardPanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.Core.Compability.Interfaces.Timing;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    /// <summary>
    /// The reward panel interface.
    /// </summary>
    public interface IRewardPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// Of the three setup calls, only the show setup receives an update dispatcher.
        /// </summary>
        void SetupLevelUpAnimationShow(IUpdateDispatcher updateDispatcher);
        void SetupLevelUpAnimationHide();
        void SetupLevelUpAnimationGeneral();

        void SetData(ILevelUpSceneViewModel viewModel);
    }
}
