/*
 * Declares an upcoming display panel that exposes its icon texture and text label and is driven by
 * an update dispatcher.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayPanel
{
    public interface IUpcomingDisplayPanel : IUserInterfaceBase, IValidProvider
    {
        ILogicSimpleTexture UpcomingIcon { get; }

        ILogicLabel UpcomingText { get; }

        void SetData(IUpdateDispatcher updateDispatcher);
    }
}
