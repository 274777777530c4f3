/*
 * Holds a text string and a description string for a shop thank-you presentation, and hands both
 * to the APresentationData base by overriding GetSubclassMembers.
 */
using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop
{
    public class ThankYouPresentationData : APresentationData
    {
        private string mText;
        private string mDescription;

        public string Text
        {
            get => mText;
            set => mText = value;
        }

        /// <summary>
        /// A new dictionary is built on every call. Each key and each name passed to
        /// SerializableMember repeats a property name exactly, so renaming Text or Description
        /// means changing these strings as well.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
        {
            return new Dictionary<string, SerializableMember>
            {
                { "Text", new SerializableMember(this, "Text") },
                { "Description", new SerializableMember(this, "Description") }
            };
        }

        public string Description
        {
            get => mDescription;
            set => mDescription = value;
        }
    }
}
