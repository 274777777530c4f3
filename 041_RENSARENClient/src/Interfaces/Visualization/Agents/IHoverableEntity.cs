/*
 * Raises events when hovering starts and ends and reports whether the entity is hovered.
 */
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    public interface IHoverableEntity {
        event Action OnHoverEnter;
        event Action OnHoverLeave;
        bool Hovered { get; } 
    }
}
