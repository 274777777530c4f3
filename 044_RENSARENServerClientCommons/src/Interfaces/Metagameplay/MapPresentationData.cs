using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// A map as the menus show it. MapName must match the map's name in the mission maps.
    /// </summary>
    public class MapPresentationData : APresentationData, IMapPresentationData
    {
        public string MapName { get; set; }

        public string DisplayName { get; set; }

        public string Icon { get; set; }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
        {
            yield return new KeyValuePair<string, SerializableMember>("MapName", new SerializableMember(this, "MapName"));
            yield return new KeyValuePair<string, SerializableMember>("DisplayName", new SerializableMember(this, "DisplayName"));
            yield return new KeyValuePair<string, SerializableMember>("Icon", new SerializableMember(this, "Icon"));
        }
    }
}
