/*
 * Attaches a visualization prefab to an entity as a marker, and ClearAll removes the markers.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IMarkerVisualization
    {
        void ShowPrefab(IVisualEntity entity, VisualizationPrefab prefab);
        void ClearAll();
    }
}
