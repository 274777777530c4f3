/*
 * Collects each active NamedArea in the loaded scenes and turns it into a NamedAreaDefinition.
 * Each definition carries the area's name and priority, plus positions derived from the colliders
 * on the area and its children.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class NamedAreaExporter : INamedAreaExporter
    {
        public NamedAreaDefinition[] ExportAllAreas()
        {
            return UnityEngine.Object.FindObjectsOfType<NamedArea>().Select(CreateDefinition).ToArray();
        }

        private NamedAreaDefinition CreateDefinition(NamedArea area)
        {
            return new NamedAreaDefinition
            {
                Name = area.Name,
                Priority = area.Priority,
                Positions = TeamSpecificArea.DetermineArea(area.GetComponentsInChildren<Collider>(), area.Name)
            };
        }
    }
}
