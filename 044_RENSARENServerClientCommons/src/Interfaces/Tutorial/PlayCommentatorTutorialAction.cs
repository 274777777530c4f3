/*
 * A tutorial step that plays a commentator clip given by a path string, serialized as one
 * property.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
  public class PlayCommentatorTutorialAction : ITutorialAction, IJsonSerializableObject
  {
    public string CommentatorClipPath { get; set; }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<PlayCommentatorTutorialAction>(this).Property("CommentatorClipPath").Build();
    }
  }
}
