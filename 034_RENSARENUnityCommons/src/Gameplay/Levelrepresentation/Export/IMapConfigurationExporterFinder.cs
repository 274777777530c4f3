/*
 * Locates the map configuration exporter.
 */
namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IMapConfigurationExporterFinder {
        IMapConfigurationExporter Find();
    }
}
