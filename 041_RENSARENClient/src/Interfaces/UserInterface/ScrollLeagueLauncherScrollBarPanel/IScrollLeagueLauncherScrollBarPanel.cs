/*
 * Declares a panel set up with a UI context alone that exposes a scrollbar, the type that the
 * scroll panels' SetData methods take.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.ScrollLeagueLauncherScrollBarPanel
{
    public interface IScrollLeagueLauncherScrollBarPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(IUIContext uiContext);
        
        ILogicScrollbar ScrollBar { get; }
    }
}
