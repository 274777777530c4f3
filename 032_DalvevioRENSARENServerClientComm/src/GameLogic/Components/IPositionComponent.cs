/*
 * Contract for a component that holds an entity's grid cell and the direction it faces.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public interface IPositionComponent : IInstantiableComponent
    {
        IntVector2D GridPosition { get; }
        IntVector2D ViewDirection { get; }
        /// <summary>
        /// The flag defaults to true, so a caller that omits it lets the facing change along with
        /// the position.
        /// </summary>
        void Update(IntVector2D gridPosition, bool changeViewDirection = true);
        void SetViewDirection(IntVector2D viewDirection);
    }
}
