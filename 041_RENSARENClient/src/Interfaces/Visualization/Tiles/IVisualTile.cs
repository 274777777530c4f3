/*
 * Defines a visual tile that changes to a named tile type, runs its effect and can be switched on
 * or off.
 */
using RENSAREN.Client.Interfaces.Visualization.Effects;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Visualization.Tiles
{
    public interface IVisualTile
    {
        void TransitionTo(string tileType);
        void Execute();
        void SetEnabled(bool value);
    }
}
