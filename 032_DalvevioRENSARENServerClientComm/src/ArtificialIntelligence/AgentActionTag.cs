/*
 * Names an agent action, and two tags are equal when their names match in any letter case under
 * the invariant culture.
 */
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence
{
  public class AgentActionTag
  {
    #region Naming
    public string Name { get; set; }
    #endregion


    #region Runtime
    public AgentActionTag() {
      Name = "NO NAME";
    }
    public AgentActionTag(string name) {
      Name = name;
    }
    #endregion


    #region Equality function
    public override bool Equals(object obj) {
      var actionTag = obj as AgentActionTag;
      // Any other type, or null, is never equal to a tag.
      if (actionTag == null) return false;

      return string.Equals(Name, actionTag.Name, StringComparison.InvariantCultureIgnoreCase);
    }

    public override int GetHashCode() {
      // Uses the same case-insensitive comparer as Equals, so "Shoot" and "shoot" share a hash
      // code. A null Name hashes to 0. Changing Name after a tag is placed in a hash set or
      // dictionary makes it unfindable there.
      return (Name != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name) : 0);
    }

    public override string ToString() {
      return $"ActionTag[{Name}]";
    }
    #endregion
  }
}
