/*
 * Panel contract with no methods, only three events: move left, move right and confirm. Callers
 * interact with it solely by subscribing to these events.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.AgentSpawnSelectionControls
{
    public interface IAgentSpawnSelectionControls :IUserInterfaceBase, IValidProvider, IDisposable
    {
        event EventHandler<System.EventArgs> OnMoveLeft;
        event EventHandler<System.EventArgs> OnMoveRight;
        event EventHandler<System.EventArgs> OnConfirm;
    }
}
