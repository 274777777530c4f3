/*
 * Declares the upcoming display scene, which is filled from an upcoming display view model and an
 * update dispatcher.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayScene
{
    public interface IUpcomingDisplayScene : IUserInterfaceScene
    {
        void SetData(IUpcomingDisplayViewModel upcomingDisplayViewModel, IUpdateDispatcher updateDispatcher);
    }
}
