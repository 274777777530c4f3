using System.Collections.Generic;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Serialization;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// A requirement based on save points. Passing this requirement will unlock or hide features starting at the
    /// save point which is indicated by the fields.
    /// </summary>
    public class SavePointFeatureUnlockRequirement : IJsonSerializableObject
    {
        /// <summary>
        /// The save point to show the feature at.
        /// </summary>
        public int ShowAtSavePoint { get; set; }

        /// <summary>
        /// The save point to unlock the feature at.
        /// </summary>
        public int UnlockAtSavePoint { get; set; }

        /// <summary>
        /// The save point to hide the feature at.
        /// </summary>
        public int HideAtSavePoint { get; set; }

        /// <summary>
        /// The associated achievement.
        /// </summary>
        public long AssociatedAchievement { get; set; }

        /// <summary>
        /// Idenfier for which feature to use. This is set to the index of the feature in the xml file.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Lists the members that take part in JSON serialization. A property left off this chain
        /// is not part of the map.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // These strings must match the property names above exactly, so renaming a property
            // means renaming its string here too.
            return new MemberMapBuilder<SavePointFeatureUnlockRequirement>(this)
                .Property("ID")
                .Property("ShowAtSavePoint")
                .Property("UnlockAtSavePoint")
                .Property("HideAtSavePoint")
                .Property("AssociatedAchievement")
                .Build();
        }
    }
}
