#region Using

using System.Collections.Generic;
using JsonFx.Json;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
  /// <summary>
  /// A tutorial dialog: the context that triggers it, and the icon, title and text it shows. It is
  /// shown once per player, remembered by its id.
  /// </summary>
  public class TutorialPresentationData : APresentationData, ITutorialElement
  {
    #region Properties

    public string TriggeredOn { get; set; }

    public string Icon { get; set; }

    public string Title { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// The tutorial storage keeps ids as int; the ulong Id is narrowed.
    /// </summary>
    int ITutorialElement.Id
    {
      get { return (int)Id; }
    }

    protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
    {
      yield return new KeyValuePair<string, SerializableMember>("TriggeredOn", new SerializableMember(this, "TriggeredOn"));
      yield return new KeyValuePair<string, SerializableMember>("Icon", new SerializableMember(this, "Icon"));
      yield return new KeyValuePair<string, SerializableMember>("Title", new SerializableMember(this, "Title"));
      yield return new KeyValuePair<string, SerializableMember>("Description", new SerializableMember(this, "Description"));
    }

    #endregion
  }
}
