/*
 * Shows the range allowed for spawning, and TurnOff hides it.
 */
using System;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ISpawnVisualization : IDisposable
    {
        void Visualize(SpawnPositionRange spawnPositionRange);
        void TurnOff();
    }
}
