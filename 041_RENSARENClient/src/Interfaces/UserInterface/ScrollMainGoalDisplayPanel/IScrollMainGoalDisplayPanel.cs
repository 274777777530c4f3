/*
 * Declares a main goal display panel that exposes a content table and is driven by an update
 * dispatcher passed through SetData.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.ScrollMainGoalDisplayPanel
{
    public interface IScrollMainGoalDisplayPanel : IUserInterfaceBase, IValidProvider
    {
        ILogicTable ContentTable { get; }

        void SetData(IUpdateDispatcher updateDispatcher);
    }
}
