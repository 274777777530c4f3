/*
 * Holds a faction's display fields and tells the serialization of the base presentation class
 * which of them to write. GetSubclassMembers yields one named member per property, in declaration
 * order.
 */
#region Using

using System.Collections.Generic;
using JsonFx.Json;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
  /// <summary>
  /// Presentation of a faction: its name, icon, long description and color. Agents and
  /// achievements refer to it.
  /// </summary>
  public class FactionPresentationData : APresentationData
  {
    #region Properties

    public string Name { get; set; }

    public string Icon { get; set; }

    public string LongDescription { get; set; }

    public Color FactionColor { get; set; }

    protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
    {
      // The key and the name given to SerializableMember are both the property's own name.
      // Renaming a property without changing these strings leaves the two out of step.
      yield return new KeyValuePair<string, SerializableMember>("Name", new SerializableMember(this, "Name"));
      yield return new KeyValuePair<string, SerializableMember>("Icon", new SerializableMember(this, "Icon"));
      yield return new KeyValuePair<string, SerializableMember>("LongDescription", new SerializableMember(this, "LongDescription"));
      yield return new KeyValuePair<string, SerializableMember>("FactionColor", new SerializableMember(this, "FactionColor"));
    }

    #endregion
  }
}
