/*
 * Holds the data for a single-speaker dialogue window: an identifier, a speaker name, one icon,
 * separate desktop and mobile text, an integer callback value and a flag to pause the game. Unlike
 * ConversationData, it carries a single line rather than a list.
 */
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{
    public class DialogueData : IIdentifiable, IJsonSerializableObject
    {
        #region Properties

        public ulong Id { get; set; }

        public string SpeakerName { get; set; }

        public string SpokenText { get; set; }

        public string SpokenTextMobile { get; set; }

        public string IconSpeaker { get; set; }

        public int TriggerCallback { get; set; }

        public bool PauseGame { get; set; }

        #endregion Properties

        #region IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Registers all seven properties by name, in declaration order.
            return new MemberMapBuilder<DialogueData>(this)
                    .Property("Id")
                    .Property("SpeakerName")
                    .Property("SpokenText")
                    .Property("SpokenTextMobile")
                    .Property("IconSpeaker")
                    .Property("TriggerCallback")
                    .Property("PauseGame")
                    .Build();
        }

        #endregion IJsonSerializableObject
    }
}
