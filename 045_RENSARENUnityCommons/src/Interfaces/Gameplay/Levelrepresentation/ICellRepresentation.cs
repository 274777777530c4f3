/*
 * Describes the scene object for one grid cell, with a bounding box, a settable source component
 * and dirty marking.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation
{
    public interface ICellRepresentation
    {
        float BoxRadius { get; }
        Vector3 BoxCenter { get; }
        IGridCellComponent Source { get; set; }
        GameObject GameObject { get; }

        void UpdateType();
        /// <summary>
        /// Receives the callback that marks a Unity object dirty instead of marking it itself.
        /// </summary>
        void SetDirty(Action<UnityEngine.Object> dirtyFct);
    }
}
