/*
 * Describes one skin: the prefab to load, the textures and material names it replaces, its shop
 * entry, and the thank-you record it refers to. The constructor fills both replacement collections
 * with empty ones, so a skin with no replacements needs no null checks. GetSubclassMembers lists
 * every property under its own name for serialization by the base class.
 */
#region Using

using System.Collections.Generic;
using JsonFx.Json;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
  /// <summary>
  /// A skin of a character or ship: its prefab, the textures and materials it swaps in, and how
  /// the shop shows it.
  /// </summary>
  public class SkinPresentationData : APresentationData, ISkinData
  {
    public SkinPresentationData()
    {
      ReplacementTextures = new List<SkinTextureReplacement>();
      // The setters are public, so a caller can still replace either collection later, including
      // with null.
      ReplacementMaterials = new Dictionary<string, string>();
    }

    #region Properties

    public string PrefabPath { get; set; }

    public string ShopIdentifier { get; set; }

    public List<SkinTextureReplacement> ReplacementTextures { get; set; }

    public IDictionary<string, string> ReplacementMaterials { get; set; }

    /// <summary>
    /// An id rather than the record itself. It is a ulong, like the id that
    /// StaticPresentationData.ThankYou looks a record up by.
    /// </summary>
    public ulong ThankYouData { get; set; }

    public string DisplayName { get; set; }

    public string Icon { get; set; }

    public string RenderTextureStudioPrefabPath { get; set; }

    protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
    {
      yield return new KeyValuePair<string, SerializableMember>("PrefabPath", new SerializableMember(this, "PrefabPath"));
      yield return new KeyValuePair<string, SerializableMember>("ShopIdentifier", new SerializableMember(this, "ShopIdentifier"));
      yield return new KeyValuePair<string, SerializableMember>("ReplacementTextures", new SerializableMember(this, "ReplacementTextures"));
      yield return new KeyValuePair<string, SerializableMember>("ReplacementMaterials", new SerializableMember(this, "ReplacementMaterials"));
      yield return new KeyValuePair<string, SerializableMember>("ThankYouData", new SerializableMember(this, "ThankYouData"));
      yield return new KeyValuePair<string, SerializableMember>("DisplayName", new SerializableMember(this, "DisplayName"));
      yield return new KeyValuePair<string, SerializableMember>("Icon", new SerializableMember(this, "Icon"));
      yield return new KeyValuePair<string, SerializableMember>("RenderTextureStudioPrefabPath", new SerializableMember(this, "RenderTextureStudioPrefabPath"));
    }

    #endregion
  }
}
