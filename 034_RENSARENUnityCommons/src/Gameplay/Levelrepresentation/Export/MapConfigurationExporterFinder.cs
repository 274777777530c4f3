/*
 * Locates the scene's single MapConfigurationComponent and returns it as the map configuration
 * exporter.
 */
using System.Linq;
using RENSAREN.UnityCommons.Gameplay.MissionEnd;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    public class MapConfigurationExporterFinder : IMapConfigurationExporterFinder
    {
        public IMapConfigurationExporter Find()
        {
            var configurationComponent = UnityEngine.Object.FindObjectsOfType<MapConfigurationComponent>();
            // Zero or several configuration objects both log an error and return null. Callers
            // then skip building a level.
            if (configurationComponent.Any() == false)
            {
                UnityEngine.Debug.LogError("MapConfiguration object not found!");
                return null;
            }

            if (configurationComponent.Count() > 1)
            {
                UnityEngine.Debug.LogError("More than one MapConfiguration objects found.");
                return null;
            }

            // Reached only when exactly one component exists, so Single cannot throw here.
            return configurationComponent.Single();
        }
    }
}
