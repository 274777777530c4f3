/*
 * Read-only sight input for an entity: its cell position and the LosEntity used in line-of-sight
 * queries.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IEntitySightParameters
    {
        IntVector2D Position { get; }

        LosEntity LosEntity { get; }
    }
}
