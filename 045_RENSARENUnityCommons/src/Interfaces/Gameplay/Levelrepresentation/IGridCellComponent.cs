/*
 * Describes the Unity component on a grid cell GameObject, with a settable cell radius, walkable
 * and cover types, and dirty marking.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation
{
    public interface IGridCellComponent
    {
        float CellRadius { get; set; }

        CellWalkableType WalkableType { get; }
        CellCoverType CoverType { get; }
        GameObject GameObject { get; }

        /// <summary>
        /// Takes the walkable type first and the cover type second, the reverse of the order in
        /// IEditableGridCell.SetCellType.
        /// </summary>
        void UpdateCellType(CellWalkableType walkableType, CellCoverType coverType);
        void SetDirty(Action<UnityEngine.Object> dirtyFct);
    }
}
