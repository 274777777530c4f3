using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MasterImages
{
    /// <summary>
    /// A player avatar picture that can be bought in the shop. The show-only flags hide it from
    /// the list until it is owned or its shop requirements are met.
    /// </summary>
    public class MasterImageData : APresentationData
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        public string BackgroundTexture { get; set; }
        public bool ShowOnlyIfOwned { get; set; }
        public bool ShowOnlyIfUnlocked { get; set; }

        /// <summary>
        /// Id of the thank-you presentation shown after buying it.
        /// </summary>
        public ulong ThankYouData { get; set; }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
        {
            yield return new KeyValuePair<string, SerializableMember>("Name", new SerializableMember(this, "Name"));
            yield return new KeyValuePair<string, SerializableMember>("Description", new SerializableMember(this, "Description"));
            yield return new KeyValuePair<string, SerializableMember>("Icon", new SerializableMember(this, "Icon"));
            yield return new KeyValuePair<string, SerializableMember>("BackgroundTexture", new SerializableMember(this, "BackgroundTexture"));
            yield return new KeyValuePair<string, SerializableMember>("ShowOnlyIfOwned", new SerializableMember(this, "ShowOnlyIfOwned"));
            yield return new KeyValuePair<string, SerializableMember>("ShowOnlyIfUnlocked", new SerializableMember(this, "ShowOnlyIfUnlocked"));
            yield return new KeyValuePair<string, SerializableMember>("ThankYouData", new SerializableMember(this, "ThankYouData"));
        }
    }
}
