using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    /// <summary>
    /// ViewModel for the splash screen
    /// </summary>
    public interface ISplashScreenViewModel : IVisibilityControllableViewModel
    {
        /// <summary>
        /// Indicates whether to show a text like "continue with mouse click".
        /// </summary>
        IObservableValue<bool> ShowContinueText { get; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        IObservableValue<string> MessageTextId { get; }

        /// <summary>
        /// Sets the can continue.
        /// </summary>
        /// <param name="continueAction">The continue action.</param>
        void CanContinue(Action continueAction);

        /// <summary>
        /// Shows the information..
        /// </summary>
        /// <param name="locaId">The text information.</param>
        void ShowMessage(string locaId);

        /// <summary>
        /// Runs the action given to CanContinue.
        /// </summary>
        void Continue();
    }
}
