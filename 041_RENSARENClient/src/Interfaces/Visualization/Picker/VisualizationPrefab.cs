namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    /// <summary>
    /// A prefab shown on grid cells: the path it is loaded from, how far above the ground it is
    /// placed and the group it belongs to. A cell holds at most one object per group, so showing a
    /// prefab replaces the one of the same group. Fixed by the constructor.
    /// </summary>
    public class VisualizationPrefab
    {
        public string PrefabPath { get; private set; }
        public float YOffset { get; private set; }
        public string VisualizationObjectGroup { get; private set; }

        public VisualizationPrefab(string prefabPath, float yOffset, string visualizationObjectGroup)
        {
            PrefabPath = prefabPath;
            YOffset = yOffset;
            VisualizationObjectGroup = visualizationObjectGroup;
        }
    }
}
