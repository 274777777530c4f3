/*
 * Places visualization prefabs on grid cells, optionally tied to a hoverable entity, and ClearAll
 * removes them.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ICellVisualization
    {
        void ShowPrefab(IntVector2D cellPosition, VisualizationPrefab prefab);

        void ClearAll();

        void ShowPrefab(IntVector2D cellPosition, VisualizationPrefab prefab, IHoverableEntity entity);
    }
}
