/*
 * Adds a prefab path to the presentation data of a tile effect and supplies it as the only
 * subclass member for serialization.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;



namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
    public class TileEffectPresentationData : APresentationData
    {
        private string m_PrefabPath;
        public string PrefabPath
        {
            get { return m_PrefabPath; }
            set { m_PrefabPath = value; }
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
        {
            // Registered by name, so the string must keep matching the property name.
            return new MemberMapBuilder<TileEffectPresentationData>(this)
                .Property("PrefabPath")
                .Build();
        }
    }
}
