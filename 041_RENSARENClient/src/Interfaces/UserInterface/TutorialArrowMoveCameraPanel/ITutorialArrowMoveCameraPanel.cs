/*
 * Declares a tutorial arrow panel for camera movement whose SetData takes no arguments.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowMoveCameraPanel
{
    public interface ITutorialArrowMoveCameraPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData();
    }
}
