/*
 * Describes a multi-step conversation window: an outer record with an identifier, a pause flag, a
 * callback value and a list of nested items. Each item holds the icons, speaker name, desktop and
 * mobile text and bubble-side flags for one line. Both levels build their member maps by name, and
 * the outer map registers the item list as its ConversationList property.
 */
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{
    public class ConversationData : IIdentifiable, IJsonSerializableObject
    {
        /// <summary>
        /// One line of the conversation; unlike the outer class it does not implement
        /// IIdentifiable, so items carry no Id of their own.
        /// </summary>
        public class ConversationItem : IJsonSerializableObject
        {
            #region Properties

            public string IconSpeakerLeft { get; set; }

            public string IconSpeakerRight { get; set; }

            public string SpeakerName { get; set; }

            public string SpokenText { get; set; }

            public string SpokenTextMobile { get; set; }

            public bool IsChatBubbleLeft { get; set; }

            public bool SpeakerLeftChangeWithoutFadeOut { get; set; }

            public bool SpeakerRightChangeWithoutFadeOut { get; set; }

            #endregion Properties

            #region IJsonSerializableObject

            /// <summary>
            /// All eight item properties are registered by name; a new property also needs an entry
            /// here to take part in the member map.
            /// </summary>
            public IDictionary<string, SerializableMember> GetMemberMap()
            {
                return new MemberMapBuilder<ConversationItem>(this)
                        .Property("IconSpeakerLeft")
                        .Property("IconSpeakerRight")
                        .Property("SpeakerName")
                        .Property("SpokenText")
                        .Property("SpokenTextMobile")
                        .Property("IsChatBubbleLeft")
                        .Property("SpeakerLeftChangeWithoutFadeOut")
                        .Property("SpeakerRightChangeWithoutFadeOut")
                        .Build();
            }

            #endregion IJsonSerializableObject
        }

        #region Properties

        public ulong Id { get; set; }
        public bool PauseGame { get; set; }
        /// <summary>
        /// Typed as IEnumerable, so items come in whatever order the assigned sequence yields.
        /// </summary>
        public IEnumerable<ConversationItem> ConversationList { get; set; }
        public int TriggerCallback { get; set; }

        #endregion Properties

        #region IJsonSerializableObject

        /// <summary>
        /// The nested items are reached only through the ConversationList entry, which relies on
        /// ConversationItem having its own member map.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<ConversationData>(this)
                    .Property("Id")
                    .Property("PauseGame")
                    .Property("ConversationList")
                    .Property("TriggerCallback")
                    .Build();
        }

        #endregion IJsonSerializableObject
    }
}
