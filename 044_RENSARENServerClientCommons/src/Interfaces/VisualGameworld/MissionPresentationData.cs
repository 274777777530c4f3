/*
 * Holds a mission's tile prefab and aether transfer effect names and exposes both to the base
 * class's serialization through GetSubclassMembers.
 */
#region Using

using System.Collections.Generic;
using JsonFx.Json;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
  public class MissionPresentationData : APresentationData
  {
    #region Properties

    private string mTilePrefab;
    private string mAetherTransferEffect;

    public string TilePrefab
    {
      get
      {
        return mTilePrefab;
      }

      set
      {
        mTilePrefab = value;
      }
    }

    public string AetherTransferEffect
    {
      get
      {
        return mAetherTransferEffect;
      }

      set
      {
        mAetherTransferEffect = value;
      }
    }

    /// <summary>
    /// As an iterator this yields its two pairs lazily and creates fresh SerializableMember objects
    /// on every enumeration; the names must match the property names exactly, because nothing
    /// checks them at compile time.
    /// </summary>
    protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
    {
      yield return new KeyValuePair<string, SerializableMember>("TilePrefab", new SerializableMember(this, "TilePrefab"));
      yield return new KeyValuePair<string, SerializableMember>("AetherTransferEffect", new SerializableMember(this, "AetherTransferEffect"));
    }

    #endregion
  }
}
