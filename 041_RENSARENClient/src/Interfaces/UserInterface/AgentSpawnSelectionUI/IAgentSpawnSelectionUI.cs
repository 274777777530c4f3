/*
 * Scene-level contract bound through Bind to the same spawn-selection view model type that the
 * agent description panel uses.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Client.UserInterface.ViewModels.CombatUI;

namespace RENSAREN.Client.Interfaces.UserInterface.AgentSpawnSelectionUI
{
    public interface IAgentSpawnSelectionUI : IUserInterfaceScene, IDisposable
    {
        void Bind(SpawnSelectionViewModel viewModel);
    }
}
