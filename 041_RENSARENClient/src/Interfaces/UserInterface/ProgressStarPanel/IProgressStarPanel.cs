/*
 * Declares a progress star panel that is set by a count of active stars and has a separate call
 * that flashes a star.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ProgressStarPanel
{
    using System;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IProgressStarPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// The interface places no range on activeStars.
        /// </summary>
        void SetActiveState(int activeStars);

        void FlashStar();
    }
}
