/*
 * Declares two contracts: a disposable panel bound through Bind to a spawn-selection view model,
 * and a jump component that steps left or right, resets, and reports the current selection as an
 * untyped object.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Client.UserInterface.ViewModels.CombatUI;

namespace RENSAREN.Client.Interfaces.UserInterface.AgentDescription
{
    public interface IAgentDescription : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void Bind(SpawnSelectionViewModel viewModel);
    }

    public interface IDragablePanelJumpComponent
    {
        void JumpToNextLeft();
        void JumpToNextRight();
        void Reset();
        object CurrentlySelectedUILogic { get; }
    }
}
