/*
 * Wraps a sequence of predefined chat messages so it can be exposed to JsonFx as a single member.
 */
using System.Collections.Generic;

using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
  public class ChatData : IJsonSerializableObject
  {
    public IEnumerable<PredefinedChatMessageData> PredefinedChatMessageData { get; set; }

    #region IJsonSerializableObject Members

    /// <summary>
    /// The map has one entry, keyed by the same name as the property it binds.
    /// </summary>
    public IDictionary<string, SerializableMember> GetMemberMap ()
    {
      var memberMap = new Dictionary<string, SerializableMember> {
        { 
          "PredefinedChatMessageData", 
          new SerializableMember (this, "PredefinedChatMessageData")
        }
      };

      return memberMap;
    }

    #endregion

  }
}
