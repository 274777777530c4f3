/*
 * An internal, disposable builder that takes cells one at a time through AddCell and has a
 * separate StartBuilding step.
 */
using System;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    internal interface ICellMeshBuilder : IDisposable {
        void AddCell(CellViewModel cell);
        void StartBuilding();
    }
}
