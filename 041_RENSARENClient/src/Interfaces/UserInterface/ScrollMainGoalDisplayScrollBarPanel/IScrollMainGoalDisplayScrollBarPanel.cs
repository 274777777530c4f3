/*
 * Declares the scrollbar companion of the main goal display, set up only with an update dispatcher
 * and exposing no scrollbar member.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.ScrollMainGoalDisplayScrollBarPanel
{
    public interface IScrollMainGoalDisplayScrollBarPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(IUpdateDispatcher updateDispatcher);
    }
}
